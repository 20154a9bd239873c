/*
 * Helpers for the driving-style report. Add completes a speed-overdraft event from the points of
 * its run before storing it. CalculateResults turns the raw per-vehicle statistics into marks out
 * of MaxMark, using the penalties and weights from the report parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;

namespace ZalbeNex.Reporting.ReportHelpers
{
    internal static class DrivingStyleStatsBuilderExtensions
    {
        private const int MaxMark = 100;

        internal static void Add(this List<DrivingStyleEventBase> events, DrivingStyleSpeedEvent speedEvent, List<RoutePoint> points)
        {
            // A null event or a null or empty run adds nothing to the list; the checks below need
            // a non-empty run for Max and Last.
            if (speedEvent == null || points == null || points.Count == 0)
            {
                return;
            }

            var maxSpeed = points.Select(pt => pt.Speed).Max();
            var endDateTime = points.Last().DateTime;
            // The event's position is the middle point of the run, index Count / 2: for 5 points
            // that is index 2, and for 4 points it is also index 2.
            var center = points[points.Count / 2];

            speedEvent.MaxSpeed = maxSpeed;
            speedEvent.EndDateTime = endDateTime;
            speedEvent.Latitude = center.Lat;
            speedEvent.Longitude = center.Lon;

            events.Add(speedEvent);
        }

        public static IEnumerable<VehicleDrivingStyleMarkedResults> CalculateResults(this IEnumerable<VehicleDrivingStyleResults> allResults, DrivingStyleReportParams options)
        {
            var results = new List<VehicleDrivingStyleMarkedResults>();

            int allowedOverspeedPenalty = options.AllowedOverspeedPenalty;
            int criticalOverspeedPenalty = options.CriticalOverspeedPenalty;
            int accelerationPenalty = options.AccelerationPenalty;
            int brakingPenalty = options.BrakingPenalty;

            // The three weights are scaled to sum to 1, so weights 2, 1 and 1 become 0.5, 0.25 and
            // 0.25. If all three are zero, the division yields NaN weights and every TotalMark
            // becomes NaN.
            double weightSum = options.SpeedWeight + options.AccelerationWeight + options.BrakingWeight;
            double speedModeWeight = options.SpeedWeight / weightSum;
            double accelerationWeight = options.AccelerationWeight / weightSum;
            double brakingWeight = options.BrakingWeight / weightSum;

            foreach (VehicleDrivingStyleResults r in allResults)
            {
                double tAllowed = r.TotalAllowedSpeedOverdraftsDurationPercent * 0.01;
                double tCritical = r.TotalCriticalSpeedOverdraftsDurationPercent * 0.01;
                int acceleration = r.AccelerationsPer100Km;
                int braking = r.BrakingsPer100Km;

                // Overdraft shares are converted from percents to fractions. With penalties 50 and
                // 100, 10% allowed and 2% critical time give 100 − 5 − 2 = 93. This mark is not
                // clamped, so large shares can make it negative.
                double speedModeMark = MaxMark - allowedOverspeedPenalty * tAllowed - criticalOverspeedPenalty * tCritical;
                // Per-100 rates are whole numbers: a penalty of 5 with 3 accelerations gives 85,
                // and the mark never drops below 0.
                int accelMark = Math.Max(MaxMark - accelerationPenalty * acceleration, 0);
                int brakeMark = Math.Max(MaxMark - brakingPenalty * braking, 0);
                // TotalMark is the weighted mean of the three marks. With the weights above, 93,
                // 85 and 100 give 46.5 + 21.25 + 25 = 92.75.
                double markSumm = speedModeMark * speedModeWeight + accelMark * accelerationWeight + brakeMark * brakingWeight;

                results.Add(new VehicleDrivingStyleMarkedResults(r)
                {
                    AccelerationsMark = accelMark,
                    BrakingsMark = brakeMark,
                    SpeedModeMark = speedModeMark,
                    TotalMark = markSumm
                });
            }

            return results;
        }
    }
}
