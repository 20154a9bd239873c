using System.Xml.Serialization;
using System.Linq;
using System;

namespace ZalbeNex.Data.Routes
{
    /// <summary>
    /// A stop period. It adds the stop's ordinal number, its coordinates and its place to the base
    /// period's time range and points.
    /// </summary>
    public sealed class RouteStopPeriod : RoutePeriodBase, IRouteStopPeriod
    {

        #region Declarations

        /// <summary>
        /// Порядковый номер стоянки
        /// </summary>
        [XmlAttribute("ПорядковыйНомерСтоянки")]
        public int StopNumber { get; set; }

        /// <summary>
        /// Широта. Для стоянки используем маркер.
        /// </summary>
        [XmlAttribute("Широта")]
        public double Lat { get; set; }
        /// <summary>
        /// Долгота. Для стоянки используем маркер.
        /// </summary>
        [XmlAttribute("Долгота")]
        public double Lon { get; set; }

        /// <summary>
        /// Описание стоянки (место/адрес)
        /// </summary>
        [XmlAttribute("Место")]
        public string Address { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Address starts empty rather than null.
        /// </summary>
        public RouteStopPeriod()
        {
            this.Address = "";
            this.PeriodType = RoutePeriodType.Stop;
        }

        #endregion

        #region Public implementation

        /// <summary>
        /// Возвращает время стоянки в интервале [begin, end]
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public TimeSpan CalcStopTime(DateTime begin, DateTime end)
        {
            // Интервал стоянки может выходить за пределы интервала begin-end.
            // Находим пересечение интервалов и возвращаем длительность этого пересечения.
            TimeSpan res = new TimeSpan(0, 0, 0);
            // The stop lies wholly inside [begin, end], so its full length counts.
            if (BeginDateTime >= begin && EndDateTime <= end)
            {
                res = res.Add(EndDateTime - BeginDateTime);
            }
            else if (BeginDateTime < begin && EndDateTime > end) // интервал стоянки больше заданного
            {
                // The stop covers the whole requested range, so the range length counts.
                res = res.Add(end - begin);
            }
            else if (BeginDateTime < begin && EndDateTime > begin) // часть интервала стоянки в конце заданного интервал[begin-end]
            {
                // The stop starts before begin and ends inside the range. For example, a stop from
                // 10:00 to 10:30 with begin at 10:15 gives 15 minutes.
                res = res.Add(EndDateTime - begin);
            }
            else if (EndDateTime > end && BeginDateTime < end) // часть интервала стоянки в начале заданного интервал[begin-end]
            {
                // The stop starts inside the range and runs past end.
                res = res.Add(end - BeginDateTime);
            }
            // A stop wholly outside the range returns zero, and so does one that only touches a
            // bound.
            return res;
        }

        protected override RoutePeriodBase TruncateWithoutValidation(DateTime beginDateTime, DateTime endDateTime)
        {
            // Points are kept only if their time is within the new bounds, with both ends
            // inclusive.
            var points = (from p in this.Points
                         where p.DateTime >= beginDateTime && p.DateTime <= endDateTime
                         select p).ToList<RoutePoint>();

            // The new period takes the requested bounds as given, without clipping them to this
            // period. The list is new, but the point objects are shared with this period.
            return new RouteStopPeriod { Address = this.Address, BeginDateTime = beginDateTime, EndDateTime = endDateTime, Lat = this.Lat, Lon = this.Lon, 
                                            Points = points, StopNumber = this.StopNumber };
        }

        #endregion

    }
}
