/*
 * Models a break segment of a route with a fixed position (Lat, Lon). Distance is computed over
 * all of its points by the base stage calculation, and the period reports no average speed.
 */
using System;
using System.Xml.Serialization;

namespace ZalbeNex.Data.Routes
{
    [Serializable]
    public sealed class RouteBreakPeriod : RoutePeriodBase, IRouteMovePeriod
    {
        public double Lat { get; set; }

        public double Lon { get; set; }

        public RouteBreakPeriod()
        {
            PeriodType = RoutePeriodType.Break;
        }

        public double CalcDistance()
        {
            Distance = CalcStage(0, Points.Count - 1, true);

            return Distance;
        }

        public double Distance { get; set; }
        /// <summary>
        /// Average speed is always NaN for a break, and any value assigned to it is discarded.
        /// </summary>
        public double AvgSpeed { get { return double.NaN; } set { } }

        protected override RoutePeriodBase TruncateWithoutValidation(DateTime beginDateTime, DateTime endDateTime)
        {
            // Truncation keeps the whole Points value and the position, and does not filter points
            // by the new time window.
            return new RouteBreakPeriod()
            {
                BeginDateTime = beginDateTime,
                EndDateTime = endDateTime,
                Points = Points,
                Lat=Lat,
                Lon=Lon
            };
        }
    }
}
