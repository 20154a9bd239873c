/*
 * Wraps a route period as a report period that carries a finer-grained report type next to the
 * base move/stop type, along with distance, speed, address and coordinates, all serialized as XML
 * attributes. An instance is built in one of four ways: from points with an explicit type, from
 * any RoutePeriodBase through the copying constructor or FromPeriod, by the XML serializer through
 * the parameterless constructor, or by truncating an existing period. Setting the base PeriodType
 * also overwrites the special type, so a specific special type must be assigned after the base
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data;
using ZalbeNex.Data.Routes;
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class SpecialRoutePeriod : RoutePeriodBase, IRouteMovePeriod, IRouteStopPeriod
    {
        /// <summary>
        ///  Для сериализации
        /// </summary>
        [XmlAttribute("SpecialPeriodType")]
        public string PeriodTypeXml
        {
            // Serialized as the enum member name. The setter parses it back with Enum.Parse, which
            // throws for a name that is not a PeriodType member, and it changes only the special
            // type, not the base type.
            get { return SpecialPeriodType.ToString(); }
            set { SpecialPeriodType = (PeriodType)Enum.Parse(typeof (PeriodType), value); ; }
        }

         /// <summary>
        /// Тип события
        /// </summary>
        public sealed override RoutePeriodType PeriodType
        {
            get { return base.PeriodType; }
            set 
            {
                // Any base type other than Move or Stop maps to NoGps.
                var st = ReportHelpers.PeriodType.NoGps;
                switch(value)
                {
                    case RoutePeriodType.Move:
                        st = ReportHelpers.PeriodType.Move;
                        break;
                    case RoutePeriodType.Stop:
                        st = ReportHelpers.PeriodType.Stop;
                        break;
                }
                SpecialPeriodType = st;
                base.PeriodType = value;
            }
        }

        #region Интерфейсы
        /// <summary>
        /// Пробег
        /// </summary>
        [XmlAttribute]
        public double Distance { get; set; }

        /// <summary>
        /// Дополнительный тип события, наследуемого от базового класса RoutePeriodType
        /// </summary>
        [XmlIgnore]
        public PeriodType SpecialPeriodType { get; set; }

        /// <summary>
        /// Адрес начала текущего события
        /// </summary>
        [XmlAttribute]
        public string Address { get; set; }

        /// <summary>
        /// Средняя скорость движения
        /// </summary>
        [XmlAttribute]
        public double AvgSpeed { get; set; }

        [XmlAttribute]
        public double Stage { get; set; }


        [XmlAttribute]
        public double StageSummary { get; set; }

        #endregion

        /// <summary>
        /// Indexed by the integer value of SpecialPeriodType, so the entries must stay in the same
        /// order as the PeriodType members.
        /// </summary>
        private readonly string[] _names =
            {
                "Движение",
                "Перевозка на трале",
                "Простой с выключенным двигателем",
                "Простой на холостом ходу",
                "Активная работа",
                "Движение к месту выгрузки",
                "Ожидание выгрузки",
                "Выгрузка",
                "Выгрузка в движении",
                "Выгрузка при работе",
                "Разворот",
                "Разрыв",
                "Заправка",
                "Слив"
            };

        /// <summary>
        /// A special type whose integer value falls outside 0 to 13 throws IndexOutOfRangeException
        /// here.
        /// </summary>
        public string PeriodName { get { return _names[(int)SpecialPeriodType]; } }
        [XmlAttribute]
        public double Lat { get; set; }
        [XmlAttribute]
        public double Lon { get; set; }

        #region Конструкторы
        /// <summary>
        /// Используется для сериализации
        /// </summary>
        public SpecialRoutePeriod()
        {
            // Keeps Points non-null for objects created by the XML serializer.
            Points = new List<RoutePoint>();
        }

        public SpecialRoutePeriod(List<RoutePoint> points, PeriodType periodType)
        {
            Address = "";
            Points = points;
            SpecialPeriodType = periodType;
        }

        public SpecialRoutePeriod(RoutePeriodBase period)
        {
            var movePeriod = period as IRouteMovePeriod;
            var stopPeriod = period as IRouteStopPeriod;
            // The point list is shared with the source period, not copied.
            Points = period.Points;
            BeginDateTime = period.BeginDateTime;
            EndDateTime = period.EndDateTime;
            // This goes through the overriding setter, which also derives SpecialPeriodType from
            // the base type. The later check then replaces that value with the source's own
            // special type when the source is already a SpecialRoutePeriod, so the two steps must
            // stay in this order.
            PeriodType = period.PeriodType;

            if (stopPeriod != null)
            {
                Lat = stopPeriod.Lat;
                Lon = stopPeriod.Lon;
                Address = stopPeriod.Address;
            }

            if (movePeriod != null)
            {
                Distance = movePeriod.Distance;
                Stage = movePeriod.Distance;
                AvgSpeed = movePeriod.AvgSpeed;
            }

            if (period is SpecialRoutePeriod)
            {
                SpecialPeriodType = ((SpecialRoutePeriod)period).SpecialPeriodType;
            }
        }

        public static SpecialRoutePeriod FromPeriod(RoutePeriodBase period)
        {
            // Returns the same instance when given a SpecialRoutePeriod, so changes to the result
            // also change the argument; any other period is copied.
            return (period is SpecialRoutePeriod) ? (SpecialRoutePeriod)period : new SpecialRoutePeriod(period);
        }
        #endregion

        protected override RoutePeriodBase TruncateWithoutValidation(DateTime beginDateTime, DateTime endDateTime)
        {
            // Both bounds are inclusive, and points outside them are dropped.
            var newpoints = Points.Where(p => p.DateTime >= beginDateTime && p.DateTime <= endDateTime).ToList();

            // Address, Distance and AvgSpeed are carried over unchanged, and the special type is
            // passed through the constructor.
            var newperiod = new SpecialRoutePeriod(newpoints, SpecialPeriodType)
            {
                BeginDateTime = beginDateTime,
                EndDateTime = endDateTime,
                Address = Address,
                Distance = Distance,
                AvgSpeed = AvgSpeed
            };

            return newperiod;
        }
    }
}
