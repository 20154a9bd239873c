/*
 * Tests route processing on synthetic tracks of one point a minute, built from legs of a given
 * length and speed. Each track goes through RouteDataProcessor.ProcessRoute with one fixed set of
 * settings, and the test checks the type and count of the periods that come back. A track with bad
 * points inserted checks the two filters, GetValidPoints and then FilterDuplicate. A last test
 * checks that a cloned trip point collection can be changed without touching the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalbeNex.Data.Routes;

namespace Data.Tests
{
    public class RouteTests
    {
        /// <summary>
        /// Fixed start of every synthetic track; each point's time is this plus its running minute
        /// index.
        /// </summary>
        private static readonly DateTime Start = new DateTime(2015, 3, 2, 8, 0, 0);

        // One point a minute; moving north at 36 km/h is 0.6 km, about 0.0054 degrees of latitude.
        private static List<RoutePoint> Track(params (int minutes, float speed)[] legs)
        {
            var points = new List<RoutePoint>();
            float lat = 55f;
            int minute = 0;
            // The minute counter runs across all legs, so times stay contiguous: legs (10, 36) and
            // (15, 0) give points at minutes 0 to 9 and then 10 to 24.
            foreach (var leg in legs)
            {
                for (int i = 0; i < leg.minutes; i++, minute++)
                {
                    // Only legs faster than 5 move the position; slower legs repeat the last
                    // latitude, so a leg of speed 2 reports motion while standing in place.
                    if (leg.speed > 5)
                        lat += 0.0054f;
                    points.Add(Point(Start.AddMinutes(minute), lat, leg.speed));
                }
            }
            return points;
        }

        private static RoutePoint Point(DateTime time, float lat, float speed)
        {
            // Every point gets STAT1 = 8; the filter test lowers one point's STAT1 to 2 and
            // expects GetValidPoints to drop that point.
            return new RoutePoint { DateTime = time, Lat = lat, Lon = 37f, Speed = speed, STAT1 = 8 };
        }

        private static RoutePeriodCollection Process(List<RoutePoint> points)
        {
            // Every test uses these same settings, so outcomes differ only by the track.
            return RouteDataProcessor.ProcessRoute(points, 5, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(30), false, 160, 4, false);
        }

        [Fact]
        public void TrackSplitsIntoMovesAndStops()
        {
            // 10 minutes moving, 15 at speed 0, then 10 moving: the stop's 15 points span 14
            // one-minute gaps, hence the lower bound of 14 minutes below.
            RoutePeriodCollection periods = Process(Track((10, 36), (15, 0), (10, 36)));

            Assert.Equal(new[] { typeof(RouteMovePeriod), typeof(RouteStopPeriod), typeof(RouteMovePeriod) },
                         periods.Cast<RoutePeriodBase>().Select(p => p.GetType()));
            var stop = (RouteStopPeriod)periods[1];
            Assert.True(stop.Duration >= TimeSpan.FromMinutes(14));
        }

        [Theory]
        [InlineData(2f, 1)]  // the vehicle still crept: a short halt stays part of the move
        [InlineData(0f, 3)]  // it stood still: a short stop is a stop all the same
        public void StopShorterThanTheMinimumTime(float speed, int periodsCount)
        {
            // Same shape with a 3-minute middle leg; the only difference between the two cases is
            // that leg's speed.
            RoutePeriodCollection periods = Process(Track((10, 36), (3, speed), (10, 36)));

            Assert.Equal(periodsCount, periods.Count);
        }

        [Fact]
        public void FiltersDropInvalidAndDuplicatePoints()
        {
            List<RoutePoint> points = Track((6, 36));
            // Latitude 0 with the usual longitude, at 90 s; GetValidPoints is expected to drop it.
            RoutePoint noFix = Point(Start.AddSeconds(90), 0f, 36);
            RoutePoint fewSatellites = Point(Start.AddSeconds(150), 55.02f, 36);
            fewSatellites.STAT1 = 2;
            // Same time as the track point at 180 s, captured before the inserts shift the
            // indices, but with another position and speed.
            RoutePoint duplicate = Point(points[3].DateTime, 55.2f, 50);
            // After both inserts the list runs 0 s, 60 s, 90 s, 150 s, 120 s, then the duplicate,
            // then the original 180 s point.
            points.InsertRange(2, new[] { noFix, fewSatellites });
            points.Insert(5, duplicate);

            // The duplicate survives validation; only FilterDuplicate must remove it.
            List<RoutePoint> valid = RouteDataProcessor.GetValidPoints(points, 4, false);
            List<RoutePoint> filtered = RouteDataProcessor.FilterDuplicate(valid);

            Assert.DoesNotContain(noFix, valid);
            Assert.DoesNotContain(fewSatellites, valid);
            Assert.Contains(duplicate, valid);
            Assert.DoesNotContain(duplicate, filtered);
            // Only times are compared: what remains must have exactly the six times of a clean
            // track.
            Assert.Equal(Track((6, 36)).Select(p => p.DateTime), filtered.Select(p => p.DateTime));
        }

        [Fact]
        public void ATripPointsClonesChangesLeaveTheOriginalPoints()
        {
            var points = new ZalbeNex.Routes.RouteTripPointCollection();
            points.Add(new ZalbeNex.Routes.RouteTripPoint(0, "A", Start, Start));

            // The clone gets one add and one remove; the original must still hold only point A, so
            // the two collections cannot share one list.
            var clone = (ZalbeNex.Routes.RouteTripPointCollection)points.Clone();
            clone.Add(new ZalbeNex.Routes.RouteTripPoint(1, "B", Start, Start));
            clone.RemoveAt(0);

            Assert.Equal(1, points.Count);
            Assert.Equal("A", points[0].Name);
        }
    }
}
