/*
 * Static debugging hooks: the route writers walk every period's points into WriteRoutePoint, and a
 * shared timestamp marks time between calls.
 */
using System;
using Scout.Common.Data;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Helpers
{
    public class DebugHelper
    {
        static public void WriteRoutePoint(RoutePoint point)
        {
        }

        static public void WriteDatabasePack(DatabasePack point)
        {
        }

        static public void WriteRoute(Route route)
        {
            WriteRoute(route.Periods);
        }

        static public void WriteRoute(RoutePeriodCollection periods)
        {
            foreach (RoutePeriodBase period in periods)
            {
                foreach (RoutePoint point in period.Points)
                {
                    WriteRoutePoint(point);
                }
            }
        }

        static public DateTime debugDt = DateTime.Now;

        static public void StartDebugTicks()
        {
            debugDt = DateTime.Now;
        }

        /// <summary>
        /// Measures the span since debugDt and then moves debugDt to now, so successive calls time
        /// consecutive intervals; StartDebugTicks resets the mark first.
        /// </summary>
        static public void WriteTicks(string msg)
        {
            TimeSpan dtSpan = DateTime.Now - debugDt;
            debugDt = DateTime.Now;
        }

    }
}
