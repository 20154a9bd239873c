/*
 * Turns raw GPS route points into a timeline of move, stop, break and no-GPS periods, and derives
 * zone visit records from points or periods. ProcessRoute is the main pipeline: it validates
 * points, optionally resolves same-timestamp duplicates, drops points at or above maxSpeed,
 * removes position jumps, and then DetectStopsAndMoves classifies each point and groups the runs
 * into periods. Later passes (DetectBreaks, MoveFilter, CorrectMove, AddNoGpsPeriods and the day
 * and shift splitters) rewrite an existing RoutePeriodCollection. Several filters work by setting
 * ReCoil or DeltaStage on the shared RoutePoint objects, and AnalogFilter writes smoothed analog
 * values back into points, so callers' point lists are changed as a side effect. The zone methods
 * walk points in time order, opening a ZoneFormular when a zone is entered and closing it when a
 * point falls outside; UpdateVisits, CalcTimeInZones and FillDateGroup then summarize those
 * visits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using NLog;
using Scout.Common.Libraries.Helpers;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.Routes.Validation;
using ZalbeNex.Data.Properties;

namespace ZalbeNex.Data.Routes
{
    /// <summary>
    /// Holds no per-call state; the only mutable static member is FilterDuplicateFlag, and changing
    /// it affects every later ProcessRoute call in the process.
    /// </summary>
    public static class RouteDataProcessor
    {
        #region Fields

        private const double KilometersInGrad = 111.12;
        /// <summary>
        /// Converts km/h to km/s. For example, 160 km/h × 1/3600 ≈ 0.0444 km/s, which FilterRecoil
        /// compares against a distance-per-second between two points.
        /// </summary>
        private const double KmhToKms = 1 / 3600d;

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region OverridedMethods

        /// <summary>
        /// When false, ProcessRoute skips FilterDuplicate, so several points with the same
        /// timestamp can reach the recoil filter and the stop/move detection.
        /// </summary>
        public static bool FilterDuplicateFlag { get; set; } = true;

        #endregion

        #region Methods

        /// <summary>
        /// The filter order matters. Duplicates are resolved before the speed cut, and the recoil
        /// filter only sees points below maxSpeed, so its anchor points are already plausible. The
        /// returned periods have adjacent same-type periods already merged by FilterRepeatedPeriods
        /// inside DetectStopsAndMoves.
        /// </summary>
        public static RoutePeriodCollection ProcessRoute(List<RoutePoint> points, double minStopSpeed, TimeSpan minStopTime, TimeSpan breakTime, bool useEngineFlag, double maxSpeed, int satellitesCount, bool isFilterFixPoint)
        {
            // The rules for a valid point are set by the validator that the factory builds from
            // the satellite threshold and the isFilterFixPoint switch.
            List<RoutePoint> validPoints = GetValidPoints(points, satellitesCount, isFilterFixPoint);

            if (FilterDuplicateFlag)
            {
                // Points that lose a timestamp tie keep ReCoil = true on the shared objects, even
                // though they are left out of the returned list.
                validPoints = FilterDuplicate(validPoints, minStopSpeed);
            }
            // The comparison is strict, so a point reporting exactly maxSpeed is dropped.
            validPoints = FilterBySpeed(validPoints, maxSpeed);
            validPoints = FilterRecoilEx(validPoints, points, breakTime, minStopSpeed, maxSpeed);

            RoutePeriodCollection periods = DetectStopsAndMoves(validPoints, minStopSpeed, minStopTime, useEngineFlag);

            return periods;
        }

        /// <summary>
        /// Merges no-GPS runs longer than MinBreakTime into periods in place. The combined list is
        /// sorted, and each period is then merged into its predecessor when both have the same
        /// PeriodType and the predecessor's end date equals this period's begin date. Otherwise, if
        /// the predecessor ends after this one begins, its end is cut back to that begin. Example:
        /// a stop from 10:00 to 10:20 followed by a no-GPS period from 10:15 to 10:40 leaves the
        /// stop ending at 10:15.
        /// </summary>
        public static void AddNoGpsPeriods(RoutePeriodCollection periods, List<RoutePoint> points, FilterParams filterParams)
        {
            // Strictly longer than MinBreakTime, so a run lasting exactly that long is ignored.
            List<RoutePeriodBase> NoGpsPeriods = GetNoGpsPeriods(points).Where(p => p.Duration > filterParams.MinBreakTime).ToList();
            if (NoGpsPeriods.Count == 0)
            {
                return;
            }

            List<RoutePeriodBase> allPeriods = periods.ToList();
            allPeriods.AddRange(NoGpsPeriods);
            // Ordering comes from RoutePeriodBase's own comparison. The merge loop below depends
            // on neighbours being adjacent in time.
            allPeriods.Sort();

            List<RoutePeriodBase> correctedPeriods = new List<RoutePeriodBase>();
            RoutePeriodBase prevPeriod = null;

            foreach (RoutePeriodBase period in allPeriods)
            {
                if (prevPeriod == null)
                {
                    prevPeriod = period;
                }
                else
                {
                    // A merge takes the later period's end time and appends its points, so the
                    // period objects held by the caller are changed.
                    if (prevPeriod.PeriodType == period.PeriodType && prevPeriod.EndDateTime.Date == period.BeginDateTime.Date)
                    {
                        prevPeriod.EndDateTime = period.EndDateTime;
                        prevPeriod.Points.AddRange(period.Points);
                    }
                    else
                    {
                        if (prevPeriod.EndDateTime > period.BeginDateTime)
                        {
                            prevPeriod.EndDateTime = period.BeginDateTime;
                        }
                        correctedPeriods.Add(prevPeriod);
                        prevPeriod = period;
                    }
                }
            }

            // allPeriods is never empty here because at least one no-GPS period was added, so
            // prevPeriod is set.
            correctedPeriods.Add(prevPeriod);

            // The same collection instance is refilled, so references the caller already holds
            // stay valid.
            periods.Clear();
            periods.AddRange(correctedPeriods);
        }

        /// <summary>
        /// Points whose Lat and Lon are both exactly 0 count as having no position. They are taken
        /// in input order, not sorted, and split into runs wherever two consecutive zero points are
        /// more than 3 minutes apart. Only runs of at least four points become RouteNoGpsPeriod.
        /// Example: zero points at 10:00, 10:01, 10:02, 10:03 and 10:10 give one period from 10:00
        /// to 10:03; the single 10:10 point is discarded.
        /// </summary>
        public static List<RoutePeriodBase> GetNoGpsPeriods(IEnumerable<RoutePoint> points)
        {
            List<RoutePoint> noGpsPoints = points.Where(o => (o.Lat == 0.0 && o.Lon == 0.0)).ToList();
            List<RoutePeriodBase> periods = new List<RoutePeriodBase>();
            RoutePoint previousPoint = null;
            List<RoutePoint> periodPoints = new List<RoutePoint>();

            for (int i = 0, count = noGpsPoints.Count; i < count; i++)
            {
                RoutePoint point = noGpsPoints[i];

                if (previousPoint != null)
                {
                    // Strict comparison, so a gap of exactly 3 minutes keeps the run going.
                    if (previousPoint.DateTime.AddMinutes(3) < point.DateTime)
                    {
                        if (periodPoints.Count > 3)
                        {
                            periods.Add(new RouteNoGpsPeriod { Points = periodPoints, BeginDateTime = periodPoints.First().DateTime, EndDateTime = periodPoints.Last().DateTime });
                        }
                        // A new list is needed instead of Clear because the finished period keeps
                        // a reference to the old list.
                        periodPoints = new List<RoutePoint>();
                    }
                }

                previousPoint = point;
                periodPoints.Add(previousPoint);
            }

            // Closes the run still open after the last point, under the same four-point minimum.
            if (periodPoints.Count > 3)
            {
                periods.Add(new RouteNoGpsPeriod { Points = periodPoints, BeginDateTime = periodPoints.First().DateTime, EndDateTime = periodPoints.Last().DateTime });
            }

            return periods;
        }

        /// <summary>
        /// Builds a new list in input order, keeping only points whose reported Speed is below
        /// maxSpeed.
        /// </summary>
        private static List<RoutePoint> FilterBySpeed(IEnumerable<RoutePoint> points, double maxSpeed)
        {
            List<RoutePoint> dataFiltered = new List<RoutePoint>();
            foreach (RoutePoint point in points)
            {
                if (point.Speed < maxSpeed)
                {
                    dataFiltered.Add(point);
                }
            }

            return dataFiltered;
        }

        #endregion

        /// <summary>
        /// Runs FilterRecoil separately for each calendar day, in order of the dates' first
        /// appearance. percent is the fraction of that day's points kept. If fewer than 28%
        /// survive, every point flagged ReCoil is removed from the day, the survivors' flags are
        /// cleared, and FilterRecoil runs again on that reduced list with new anchors; the first
        /// pass's result is discarded. Example: 100 points with 80 flagged gives 0.2, so the second
        /// pass is run; with 40 flagged it gives 0.6, and the first result is kept.
        /// </summary>
        public static List<RoutePoint> FilterRecoilEx(List<RoutePoint> validPoints, List<RoutePoint> notValidPoints, TimeSpan breakTime, double minStopSpeed, double maxSpeed = 160)
        {
            List<RoutePoint> result = new List<RoutePoint>();
            var groupedValidPointsByDay = validPoints.GroupBy(vp => vp.DateTime.Date);
            foreach (var group in groupedValidPointsByDay)
            {
                var groupPoints = group.ToList();
                // breakTime is passed in seconds because FilterRecoil compares it with a
                // difference in seconds.
                var detectedRecoil = FilterRecoil(groupPoints, notValidPoints, minStopSpeed, maxSpeed, breakTime.TotalSeconds);
                double percent = (double)(groupPoints.Count - detectedRecoil.Count) / groupPoints.Count;
                if (percent < 0.28)
                {
                    groupPoints.RemoveAll(pp => pp.ReCoil);
                    groupPoints.ForEach(pp => pp.ReCoil = false);
                    detectedRecoil = FilterRecoil(groupPoints, notValidPoints, minStopSpeed, maxSpeed, breakTime.TotalSeconds);
                }

                result.AddRange(detectedRecoil);
            }

            return result;
        }

        /// <summary>
        /// Walks the points while keeping prevPoint as the last accepted point. Each point is
        /// judged against that anchor, and a rejected point never becomes the anchor, so one bad
        /// jump cannot pull later points after it. Rejected points are marked with ReCoil instead
        /// of being removed, and only unmarked points are returned. With zero or one point the same
        /// list instance is returned unchanged; otherwise a new list is built.
        /// </summary>
        public static List<RoutePoint> FilterRecoil(List<RoutePoint> validPoints, List<RoutePoint> notValidPoints, double minStopSpeed, double maxSpeed, double breakTime)
        {
            if (validPoints.Count == 0)
            {
                return validPoints;
            }

            List<RoutePoint> result = new List<RoutePoint>();

            var localMaxSpeed = maxSpeed * KmhToKms;
            var prevPoint = validPoints.First();
            if (validPoints.Count > 1)
            {
                for (int i = 1, total = validPoints.Count; i < total; i++)
                {
                    // A point identical to the anchor in speed, course, position, satellite count
                    // and altitude, while the anchor reports speed above minStopSpeed, is treated
                    // as a repeated report from a moving vehicle. It is flagged and the anchor
                    // stays where it was.
                    var isEqualPoint = validPoints[i].Speed == prevPoint.Speed && prevPoint.Speed > minStopSpeed && validPoints[i].Course == prevPoint.Course && validPoints[i].Lat == prevPoint.Lat && validPoints[i].Lon == prevPoint.Lon && validPoints[i].SatelliteCount == prevPoint.SatelliteCount && validPoints[i].Altitude == prevPoint.Altitude;
                    if (isEqualPoint)
                    {
                        validPoints[i].ReCoil = true;
                        continue;
                    }

                    // When deltaTime is 0, deltaStage is also 0 and both ratios become 0. A
                    // nonzero distance divided by zero seconds gives positive infinity, so the
                    // max-speed test below catches such a point if it lies more than 0.1 apart.
                    var deltaTime = (validPoints[i].DateTime - prevPoint.DateTime).TotalSeconds;
                    var avgSpeed = (validPoints[i].Speed + prevPoint.Speed) / 2;
                    // Distance in km implied by the average reported speed. Example: speeds of 40
                    // and 60 km/h give 50 km/h, and over 36 s this is 50 × 1000 / 3600 × 36 / 1000
                    // = 0.5 km.
                    var deltaStage = avgSpeed * 1000 / 3600 * deltaTime / 1000;
                    var stageBetweenPoints = RoutePointHelper.CalcDistance(new List<RoutePoint> {
                           prevPoint, validPoints[i]
                        });
                    var realRouteSpeed = stageBetweenPoints / deltaTime;

                    // Ratios in both directions between the speed-implied distance and the
                    // geometric distance. Example: an implied 0.2 km against a measured 2 km gives
                    // ratioInRealKm = 10, which exceeds 8.5. A zero denominator gives a ratio of 0
                    // instead of dividing.
                    var ratioInKm = stageBetweenPoints != 0 ? deltaStage/stageBetweenPoints : 0;
                    var ratioInRealKm = deltaStage != 0 ? stageBetweenPoints / deltaStage : 0;

                    // Mismatches are only judged when the points are more than 0.15 km apart, so
                    // jitter at low distances is left to the max-speed test.
                    if ((ratioInKm > 5.5 || ratioInRealKm > 8.5) && stageBetweenPoints > 0.15 && !isEqualPoint)
                    {
                        // A mismatched jump longer than 1 km is rejected if it happened within
                        // breakTime. After a gap of at least breakTime, the far point is accepted
                        // as the new anchor, because the vehicle could really have travelled that
                        // far without reporting.
                        if (stageBetweenPoints > 1)
                        {
                            if (deltaTime < breakTime)
                            {
                                validPoints[i].ReCoil = true;
                                continue;
                            }

                            prevPoint = validPoints[i];
                            continue;

                        }
                        // For mismatches between 0.15 and 1 km, the point is rejected only if the
                        // average reported speed exceeds minStopSpeed + 7. Example: with
                        // minStopSpeed 5, an average of 13 is flagged and an average of 10 is
                        // accepted.
                        if (avgSpeed > minStopSpeed + 7)
                        {
                            validPoints[i].ReCoil = true;
                            continue;
                        }

                        prevPoint = validPoints[i];
                        continue;
                    }

                    // Catches physically implausible movement. Example: with maxSpeed 160 the
                    // limit is about 0.0444 km/s, so 0.5 km covered in 5 s (0.1 km/s) is flagged.
                    if (realRouteSpeed > localMaxSpeed && stageBetweenPoints > 0.1)
                    {
                        validPoints[i].ReCoil = true;
                    }
                    else
                    {
                        prevPoint = validPoints[i];
                    }
                }
            }
            else
            {
                return validPoints;
            }



            var filteredPoints = from p in validPoints
                                 where p.ReCoil == false
                                 select p;
            result.AddRange(filteredPoints);

            return result;
        }

        /// <summary>
        /// Groups points by exact DateTime. For each timestamp that has several points, the point
        /// nearest to the previously chosen point is kept and the rest are flagged ReCoil. Distance
        /// is the Euclidean distance in degrees, used only for ranking. Duplicates at the very
        /// first timestamp are all kept because there is nothing to compare them with. Ties at the
        /// minimum distance all survive, and the first of them becomes the next reference. Fewer
        /// than three points return the input list as it is.
        /// </summary>
        public static List<RoutePoint> FilterDuplicate(List<RoutePoint> points, double minStopSpeed = 10)
        {
            List<RoutePoint> result = new List<RoutePoint>();
            if (points.Count < 3)
            {
                return points;
            }
            // GroupBy keeps groups in order of first appearance, so prevPoint follows the timeline
            // only when the input is time-ordered.
            var groupedPoints = points.GroupBy(o => o.DateTime);
            RoutePoint prevPoint = null;
            foreach (var g in groupedPoints)
            {
                if (g.Count() > 1)
                {
                    if (prevPoint != null)
                    {
                        foreach (RoutePoint point in g)
                        {
                            var dLat = Math.Abs(point.Lat - prevPoint.Lat);
                            var dLon = Math.Abs(point.Lon - prevPoint.Lon);
                            // DeltaStage is stored on the shared point objects and stays there
                            // after this call.
                            point.DeltaStage = Math.Sqrt(dLat * dLat + dLon * dLon);
                        }
                        var minDelta = g.Min(m => m.DeltaStage);
                        // Special case for a moving vehicle with exactly two points on the
                        // timestamp: if the first has the same speed as the reference and a
                        // position other than (0,0), the first is flagged and the second becomes
                        // the reference. If the first sits at (0,0), the general nearest-point
                        // rule below decides instead.
                        if (g.Count() == 2 && prevPoint.Speed >= minStopSpeed)
                        {
                            var pointSpeedIsEqualPrevSpeed = Math.Abs((g.ToList()[0].Speed - prevPoint.Speed)) < 0.00001;
                            if (pointSpeedIsEqualPrevSpeed)
                            {
                                var firstPoint = g.ToList()[0];

                                var isFirstPointForDateCorrect =
                                    Math.Abs(firstPoint.Lat - 0) > 0.00001 &&
                                    Math.Abs(firstPoint.Lon - 0) > 0.00001;

                                if (isFirstPointForDateCorrect)
                                {
                                    g.ToList()[0].ReCoil = true;
                                    prevPoint = g.ToList()[1];
                                    continue;
                                }
                            }
                        }

                        // Strictly greater than the minimum, so every point tied at the minimum
                        // distance remains unflagged.
                        var remoteItems = g.Where(r => r.DeltaStage > minDelta);
                        foreach (RoutePoint p in remoteItems)
                        {
                            p.ReCoil = true;
                        }
                        var localMinDelta = g.Where(r => r.DeltaStage == minDelta);
                        prevPoint = localMinDelta.First();
                    }
                }
                else
                {
                    // A timestamp with a single point simply becomes the new reference, without
                    // any distance check.
                    prevPoint = g.First();
                }
            }
            // The result keeps the original order and leaves out points flagged here or flagged
            // earlier.
            var reCoilPoints = points.Where(o => o.ReCoil == false).ToList();
            result.AddRange(reCoilPoints);
            return result;
        }

        public static List<RoutePoint> GetValidPoints(List<RoutePoint> points, int validSatelliteCount, bool isFilterFixPoint)
        {
            IRouteValidator validator = ValidatorFactory.CreateGpsValidator(validSatelliteCount, isFilterFixPoint);
            return validator.ValidateTrack(points);
        }

        /// <summary>
        /// Splits move and stop periods wherever two consecutive points are more than
        /// routeBreakTime apart, and inserts a RouteBreakPeriod across each gap. A zero break time
        /// is replaced by 10 minutes. Example with 10 minutes: move points at 10:00, 10:05, 10:30
        /// and 10:35 become a move from 10:00 to 10:05, a break from 10:05 to 10:30, and a move
        /// from 10:30 to 10:35. Only move and stop periods are copied into the result. Adjacent
        /// periods of the same type are merged at the end.
        /// </summary>
        public static RoutePeriodCollection DetectBreaks(RoutePeriodCollection periods, TimeSpan routeBreakTime, TimeSpan minStopTime)
        {
            RoutePeriodCollection resultPeriods = new RoutePeriodCollection();
            if (routeBreakTime.Ticks == 0)
            {
                routeBreakTime = new TimeSpan(0, 10, 0);
            }

            int count = periods.Count;
            for (int i = 0; i < count; i++)
            {
                RoutePeriodBase period = periods[i];
                if (period is RouteMovePeriod)
                {
                    RouteMovePeriod movePeriod = (RouteMovePeriod)period;
                    // A period with fewer than two points has no gap to split, so it is passed
                    // through unchanged.
                    if (movePeriod.Points.Count < 2)
                    {
                        resultPeriods.Add(period);
                        continue;
                    }
                    List<RoutePoint> routeMoveSegment = new List<RoutePoint>();
                    routeMoveSegment.Add(movePeriod.Points[0]);
                    int routeCount = movePeriod.Points.Count;
                    for (int j = 1; j < routeCount; j++)
                    {
                        RoutePoint p0 = movePeriod.Points[j - 1];
                        RoutePoint p1 = movePeriod.Points[j];
                        var ts = p0.DateTime;
                        var te = p1.DateTime;
                        TimeSpan gap = te - ts;
                        if (gap > routeBreakTime)
                        {
                            // A piece with a single point, for example one point isolated between
                            // two gaps, produces no period; only the breaks around it are added.
                            if (routeMoveSegment.Count > 1)
                            {
                                AddMoveFromRoute(resultPeriods, routeMoveSegment);
                            }
                            AddBreakFromPoints(resultPeriods, p0, p1);
                            routeMoveSegment.Clear();
                            // p1 starts the next piece, so it appears both as the end of the break
                            // and as the first point of the following segment.
                            routeMoveSegment.Add(p1);
                            continue;
                        }
                        routeMoveSegment.Add(p1);
                    }
                    if (routeMoveSegment.Count > 1)
                    {
                        AddMoveFromRoute(resultPeriods, routeMoveSegment);
                    }
                    continue;
                }
                if (period is RouteStopPeriod)
                {
                    RouteStopPeriod stopPeriod = (RouteStopPeriod)period;
                    if (stopPeriod.Points.Count < 2)
                    {
                        resultPeriods.Add(period);
                        continue;
                    }
                    List<RoutePoint> routeStopSegment = new List<RoutePoint>();
                    routeStopSegment.Add(stopPeriod.Points[0]);
                    int routeCount = stopPeriod.Points.Count;
                    for (int j = 1; j < routeCount; j++)
                    {
                        RoutePoint p0 = stopPeriod.Points[j - 1];
                        RoutePoint p1 = stopPeriod.Points[j];
                        var ts = p0.DateTime;
                        var te = p1.DateTime;
                        TimeSpan gap = te - ts;
                        if (gap > routeBreakTime)
                        {
                            if (routeStopSegment.Count>1)
                            {
                                // Stop pieces go through AddStopFromRoute, so a piece shorter than
                                // minStopTime that has any nonzero speed comes back as a move.
                                AddStopFromRoute(resultPeriods, routeStopSegment, minStopTime, true);
                            }

                            AddBreakFromPoints(resultPeriods, p0, p1);

                            routeStopSegment.Clear();
                            routeStopSegment.Add(p1);
                            continue;
                        }
                        routeStopSegment.Add(p1);
                    }
                    if (routeStopSegment.Count > 1)
                    {
                        AddStopFromRoute(resultPeriods, routeStopSegment, minStopTime, true);
                    }
                }
            }

            return FilterRepeatedPeriods(resultPeriods);
        }

        /// <summary>
        /// Builds a break from three points: a clone of p0, a synthetic midpoint, and a clone of
        /// p1. The midpoint averages the two positions and the first two analog inputs, takes its
        /// course from the bearing from p0 to p1, and is timed one second after p0. It relies on a
        /// new RoutePoint already having an Ain array with at least two entries.
        /// </summary>
        private static void AddBreakFromPoints(RoutePeriodCollection resultPeriods, RoutePoint p0, RoutePoint p1)
        {
            RouteBreakPeriod breakPeriod = new RouteBreakPeriod();
            RoutePoint breakPoint = new RoutePoint();
            breakPoint.Lat = (p0.Lat + p1.Lat) / 2;
            breakPoint.Lon = (p0.Lon + p1.Lon) / 2;

            breakPeriod.BeginDateTime = p0.DateTime;
            breakPeriod.EndDateTime = p1.DateTime;

            var angle = GisHelper.CalcStageAngle(p0.Lat, p0.Lon, p1.Lat, p1.Lon);
            // Convert.ToInt16 rounds the angle to the nearest whole number instead of truncating
            // it.
            breakPoint.Course = Convert.ToInt16(angle.angle);

            breakPoint.DateTime = p0.DateTime.AddSeconds(1);
            breakPoint.Ain[0] = (ushort)((p1.Ain[0] + p0.Ain[0]) / 2);
            breakPoint.Ain[1] = (ushort)((p1.Ain[1] + p0.Ain[1]) / 2);

            breakPeriod.Points.Add(p0.Clone() as RoutePoint);
            breakPeriod.Points.Add(breakPoint);
            breakPeriod.Points.Add(p1.Clone() as RoutePoint);

            resultPeriods.Add(breakPeriod);
        }

        /// <summary>
        /// Turns moves that are both shorter than minStage and slower than minSpeed into stops, and
        /// folds each run of consecutive stops into the first stop of the run. Coordinates are
        /// averaged pairwise, so later stops weigh more: stops at latitudes 10, 20 and 30 end at
        /// (15 + 30) / 2 = 22.5, not 20. A move that stays a move, or any other period type, ends
        /// the run and is copied unchanged.
        /// </summary>
        public static RoutePeriodCollection MoveFilter(RoutePeriodCollection periods, double minStage, double minSpeed, TimeSpan minStopTime, bool isFilterFixPoints)
        {
            RoutePeriodCollection filteredPeriods = new RoutePeriodCollection();
            RouteStopPeriod lastStopPeriod = null;
            for (int i = 0, count = periods.Count; i < count; i++)
            {
                if (periods[i] is RouteMovePeriod)
                {
                    var movePeriod = periods[i] as RouteMovePeriod;
                    if (movePeriod != null)
                    {
                        // Distance and AvgSpeed are computed and stored on the move before the
                        // threshold test reads them.
                        movePeriod.CalcDistance(isFilterFixPoints);
                        movePeriod.CalcAvgSpeed();
                        if (movePeriod.Distance < minStage && movePeriod.AvgSpeed < minSpeed)
                        {
                            RouteStopPeriod stopFromMove = movePeriod.ToStopPeriod();
                            if (lastStopPeriod != null)
                            {
                                // Merging changes the first stop object of the run. When that stop
                                // came from the input collection, the caller's period is changed
                                // too.
                                lastStopPeriod.Lat = (lastStopPeriod.Lat + stopFromMove.Lat) / 2;
                                lastStopPeriod.Lon = (lastStopPeriod.Lon + stopFromMove.Lon) / 2;
                                lastStopPeriod.EndDateTime = stopFromMove.EndDateTime;
                                foreach (RoutePoint p in stopFromMove.Points)
                                {
                                    lastStopPeriod.Points.Add(p.Clone() as RoutePoint);
                                }
                            }
                            else
                            {
                                lastStopPeriod = stopFromMove;
                                filteredPeriods.Add(lastStopPeriod);
                            }
                        }
                        else
                        {
                            lastStopPeriod = null;
                            filteredPeriods.Add(movePeriod);
                        }
                    }
                    continue;
                }
                if (periods[i] is RouteStopPeriod)
                {
                    var stopPeriod = periods[i] as RouteStopPeriod;
                    if (lastStopPeriod != null)
                    {
                        if (stopPeriod != null)
                        {
                            lastStopPeriod.Lat = (lastStopPeriod.Lat + stopPeriod.Lat) / 2;
                            lastStopPeriod.Lon = (lastStopPeriod.Lon + stopPeriod.Lon) / 2;
                            lastStopPeriod.EndDateTime = stopPeriod.EndDateTime;
                            foreach (RoutePoint p in stopPeriod.Points)
                            {
                                lastStopPeriod.Points.Add(p.Clone() as RoutePoint);
                            }
                        }
                    }
                    else
                    {
                        lastStopPeriod = stopPeriod;
                        filteredPeriods.Add(stopPeriod);
                    }
                    continue;
                }
                filteredPeriods.Add(periods[i]);
                lastStopPeriod = null;
            }

            return filteredPeriods;
        }


        /// <summary>
        /// Classifies p2 against its predecessor. The speed used is the larger of the speed
        /// computed from distance and elapsed time and the reported p2.Speed. Example with
        /// minStopSpeed 5: a computed 3 km/h and a reported 7 km/h give 7, so the point is a Move.
        /// When useEngineFlag is set and the engine is off, the speed is forced to 0 and p2.Speed
        /// is also overwritten on the shared point.
        /// </summary>
        private static PointFormular CalcRouteFormular(RoutePoint p1, RoutePoint p2, double minStopSpeed, bool useEngineFlag)
        {
            PointFormular pf = new PointFormular();
            pf.GpsStage = GisHelper.CalcStage(p1, p2);
            pf.Span = p2.DateTime - p1.DateTime;
            pf.GpsSpeed = GisHelper.CalcSpeed(pf.GpsStage, pf.Span, minStopSpeed);

            if (p2.Speed > pf.GpsSpeed)
            {
                pf.GpsSpeed = p2.Speed;
            }

            if (useEngineFlag && !p2.EngineFlag)
            {
                pf.GpsSpeed = 0;
                p2.Speed = 0;
            }

            pf.PointType = pf.GpsSpeed < minStopSpeed ? PointType.Stop : PointType.Move;

            return pf;
        }

        /// <summary>
        /// The first point has no predecessor, so only its reported speed is used. Unlike the pair
        /// version, it does not zero p.Speed when the engine is off.
        /// </summary>
        private static PointFormular CalcRouteFormular(RoutePoint p, double minStopSpeed, bool useEngineFlag)
        {
            PointFormular pf = new PointFormular();
            pf.GpsSpeed = p.Speed;
            pf.GpsStage = 0;
            pf.Span = new TimeSpan(0, 0, 0);

            if (useEngineFlag && !p.EngineFlag)
            {
                pf.GpsSpeed = 0;
            }

            pf.PointType = pf.GpsSpeed < minStopSpeed ? PointType.Stop : PointType.Move;

            return pf;
        }

        /// <summary>
        /// Works in three passes. First each point is classified as Stop or Move, then isolated
        /// labels are smoothed using a one-point lookahead, and finally runs of equal labels are
        /// grouped. The runs are rebuilt with cloned points through AddMoveFromRoute and
        /// AddStopFromRoute, which turns short stops that have any motion into moves. Adjacent
        /// same-type results are then merged.
        /// </summary>
        private static RoutePeriodCollection DetectStopsAndMoves(List<RoutePoint> inputPoints, double minStopSpeed, TimeSpan minStopTime, bool useEngineFlag)
        {
            RoutePeriodCollection periods = new RoutePeriodCollection();
            int pointsCount = inputPoints.Count;
            if (pointsCount == 0)
            {
                return periods;
            }
            List<PointFormular> pointFormulars = new List<PointFormular>();

            // pointFormulars is index-aligned with inputPoints; entry i describes the step that
            // arrives at point i.
            pointFormulars.Add(CalcRouteFormular(inputPoints[0], minStopSpeed, useEngineFlag));
            for (int i = 1; i < pointsCount; i++)
            {
                pointFormulars.Add(CalcRouteFormular(inputPoints[i - 1], inputPoints[i], minStopSpeed, useEngineFlag));
            }

            // isFirstPoint means the walk is currently in a move state. In that state a Stop label
            // is kept only if the next point is also Stop; otherwise it is relabelled Move. In the
            // stop state a Move label switches the state only if the next point is also Move;
            // otherwise it becomes Stop. The lookahead reads labels that have not been rewritten
            // yet. Example: M S M M S S becomes M M M M S S.
            bool isFirstPoint = true;
            for (int i = 0; i < pointsCount; i++)
            {
                PointFormular pf = pointFormulars[i];
                if (isFirstPoint)
                {
                    if (pf.PointType == PointType.Stop)
                    {
                        if (i < inputPoints.Count - 1)
                        {
                            if (pointFormulars[i + 1].PointType == PointType.Stop)
                            {
                                isFirstPoint = false;
                            }
                            else
                            {
                                pf.PointType = PointType.Move;
                            }
                        }
                        else
                        {
                            // A trailing Stop while in the move state is turned into Move, unless
                            // it is the only point.
                            if (inputPoints.Count != 1)
                            {
                                pf.PointType = PointType.Move;
                            }
                        }
                    }
                }
                else
                    if (pf.PointType == PointType.Move)
                {
                    if (i < inputPoints.Count - 1)
                    {
                        if (pointFormulars[i + 1].PointType == PointType.Move)
                        {
                            isFirstPoint = true;
                        }
                        else
                        {
                            pf.PointType = PointType.Stop;
                        }
                    }
                    else
                    {
                        // A trailing Move while in the stop state is turned into Stop, so a single
                        // moving point at the end does not open a move period.
                        pf.PointType = PointType.Stop;
                    }
                }
            }

            // Only one of movePeriod and stopPeriod is open at a time. A label change clears the
            // other, so the next point of that kind starts a new period.
            RouteMovePeriod movePeriod = null;
            RouteStopPeriod stopPeriod = null;

            var sourcePeriods = new RoutePeriodCollection();

            int formularsCount = pointFormulars.Count;
            for (int i = 0; i < formularsCount; i++)
            {
                PointFormular pf = pointFormulars[i];
                if (pf.PointType == PointType.Move)
                {
                    stopPeriod = null;
                    if (movePeriod == null)
                    {
                        movePeriod = new RouteMovePeriod();
                        sourcePeriods.Add(movePeriod);
                    }
                    movePeriod.Points.Add(inputPoints[i]);
                    movePeriod.Formulars.Add(pf);
                    continue;
                }
                if (pf.PointType == PointType.Stop)
                {
                    movePeriod = null;
                    if (stopPeriod == null)
                    {
                        stopPeriod = new RouteStopPeriod();
                        sourcePeriods.Add(stopPeriod);
                    }
                    stopPeriod.Points.Add(inputPoints[i]);
                    stopPeriod.Formulars.Add(pf);
                    continue;
                }
            }

            foreach (RoutePeriodBase sp in sourcePeriods)
            {
                if (sp is RouteMovePeriod)
                {
                    AddMoveFromRoute(periods, sp.Points);
                    continue;
                }
                if (sp is RouteStopPeriod)
                {
                    AddStopFromRoute(periods, sp.Points, minStopTime, true);
                }
            }

            periods = FilterRepeatedPeriods(periods);
            return periods;
        }

        /// <summary>
        /// Merges each run of consecutive periods with the same PeriodType into its first period.
        /// Points are appended to that period and its end is set to the last appended point's time.
        /// Example: Move, Move, Stop becomes one merged Move followed by the Stop. The first period
        /// of each run is changed in place. Every merged period must have at least one point,
        /// because its last point is read.
        /// </summary>
        private static RoutePeriodCollection FilterRepeatedPeriods(RoutePeriodCollection periods)
        {
            if (periods.Count < 2)
            {
                return periods;
            }

            var filteredPeriods = new RoutePeriodCollection();

            var currentPeriod = periods[0];
            int periodCount = periods.Count;
            for (int i = 1; i < periodCount; i++)
            {
                if (periods[i].PeriodType == currentPeriod.PeriodType)
                {
                    currentPeriod.Points.AddRange(periods[i].Points);
                    currentPeriod.EndDateTime = periods[i].Points[periods[i].Points.Count - 1].DateTime;
                }
                else
                {
                    filteredPeriods.Add(currentPeriod);
                    currentPeriod = periods[i];
                }
                // The final period is added inside the loop on the last iteration, so nothing is
                // added after the loop.
                if (i == periods.Count - 1) filteredPeriods.Add(currentPeriod);
            }

            return filteredPeriods;
        }


        /// <summary>
        /// Joins neighbouring stops and moves so the drawn track has no gaps. A move that follows a
        /// stop gets a clone of the stop's last point inserted at its start, timed at the stop's
        /// end. A stop that follows a move gives the move a clone of its first point, timed at the
        /// stop's begin. The collection is changed in place and returned.
        /// </summary>
        public static RoutePeriodCollection CorrectMove(RoutePeriodCollection periods)
        {
            RouteMovePeriod move = null;
            RouteStopPeriod stop = null;
            foreach (RoutePeriodBase period in periods)
            {
                if (period is RouteMovePeriod)
                {
                    move = period as RouteMovePeriod;
                    if (stop != null)
                    {
                        RoutePoint lastPoint = stop.Points[stop.Points.Count - 1].Clone() as RoutePoint;
                        if (lastPoint != null)
                        {
                            // Only the day-of-month values are compared, not the full dates.
                            if (lastPoint.DateTime.Day != move.BeginDateTime.Day) continue;
                            lastPoint.DateTime = stop.EndDateTime;
                            move.Points.Insert(0, lastPoint);
                            move.BeginDateTime = lastPoint.DateTime;
                        }
                        stop = null;
                    }
                    continue;
                }
                if (period is RouteStopPeriod)
                {
                    stop = period as RouteStopPeriod;
                    if (move != null)
                    {
                        RoutePoint firstPoint = stop.Points.First().Clone() as RoutePoint;
                        if (firstPoint != null)
                        {
                            if (firstPoint.DateTime.Day != stop.BeginDateTime.Day) continue;
                            firstPoint.DateTime = stop.BeginDateTime;
                            move.Points.Add(firstPoint);
                            move.EndDateTime = firstPoint.DateTime;
                        }
                        move = null;
                    }
                    continue;
                }
                // Any other period type breaks the stop/move adjacency, so both trackers are
                // reset.
                move = null;
                stop = null;
            }

            return periods;
        }

        /// <summary>
        /// Expects at least one point. With alwaysAddStop set, a segment shorter than minStopTime
        /// that contains any point with speed above 0 is added as a move instead. Example: points
        /// from 10:00 to 10:02 with a 5-minute minStopTime and one point at 3 km/h become a move.
        /// Otherwise the stop gets cloned points and its Lat/Lon set to the arithmetic mean of all
        /// positions.
        /// </summary>
        private static void AddStopFromRoute(RoutePeriodCollection periods, List<RoutePoint> points, TimeSpan minStopTime, bool alwaysAddStop)
        {
            RouteStopPeriod stopPeriod = new RouteStopPeriod();

            stopPeriod.BeginDateTime = points[0].DateTime;
            stopPeriod.EndDateTime = points[points.Count - 1].DateTime;

            if (alwaysAddStop && stopPeriod.Duration < minStopTime && points.Where(p => p.Speed > 0).Any())
            {
                AddMoveFromRoute(periods, points);
                return;
            }

            foreach (RoutePoint p in points)
            {
                stopPeriod.Points.Add(p.Clone() as RoutePoint);
            }

            int routeCount = points.Count;
            for (int i = 0; i < routeCount; i++)
            {
                stopPeriod.Lat += points[i].Lat;
                stopPeriod.Lon += points[i].Lon;
            }
            stopPeriod.Lat = stopPeriod.Lat / points.Count;
            stopPeriod.Lon = stopPeriod.Lon / points.Count;

            periods.Add(stopPeriod);
        }

        /// <summary>
        /// Does nothing for an empty list. Otherwise it creates a move spanning the first to the
        /// last point's time, with cloned points so later edits do not reach the source.
        /// </summary>
        private static void AddMoveFromRoute(RoutePeriodCollection periods, List<RoutePoint> points)
        {
            if (points.Count <= 0)
            {
                return;
            }

            RouteMovePeriod movePeriod = new RouteMovePeriod();

            movePeriod.BeginDateTime = points[0].DateTime;
            movePeriod.EndDateTime = points[points.Count - 1].DateTime;

            foreach (RoutePoint p in points)
            {
                movePeriod.Points.Add(p.Clone() as RoutePoint);
            }

            periods.Add(movePeriod);
        }

        /// <summary>
        /// Fills gaps longer than sampleTime with synthetic points spaced sampleTime apart. Each
        /// synthetic point is a copy of the previous one with its analog values interpolated
        /// linearly; position and other fields are copied, not interpolated. Example with 60 s: a
        /// value of 10 at 10:00 and 40 at 10:03 adds 20 at 10:01 and 30 at 10:02. Any exception,
        /// such as an empty input, is logged and the points built so far are returned.
        /// </summary>
        public static List<RoutePoint> Resampling(List<RoutePoint> inputPoints, TimeSpan sampleTime, DeviceProfile profile)
        {
            List<RoutePoint> resultPoints = new List<RoutePoint>();
            try
            {
                AnalogSensorCollection sensors = profile.AnalogSensors;
                // CalculateAnalogValues fills AnalogValues on the input points themselves, so the
                // caller's points are changed as well as copied.
                inputPoints[0].CalculateAnalogValues(sensors);

                resultPoints.Add(inputPoints[0].Clone() as RoutePoint);
                int inputCount = inputPoints.Count - 1;

                for (int i = 1; i <= inputCount; i++)
                {
                    RoutePoint prevPoint = resultPoints[resultPoints.Count - 1];
                    RoutePoint point = inputPoints[i];
                    point.CalculateAnalogValues(sensors);

                    // Strict comparison, so a gap of exactly sampleTime adds no synthetic point.
                    // Each step measures the gap from the newest synthetic point.
                    while (point.DateTime - prevPoint.DateTime > sampleTime)
                    {
                        double gapSeconds = (point.DateTime - prevPoint.DateTime).TotalSeconds;

                        double[] valueDeltaArray = new double[point.AnalogValues.Length];
                        double[] deltaArray = new double[valueDeltaArray.Length];

                        RoutePoint rePoint = (RoutePoint)prevPoint.Clone();
                        rePoint.DateTime = prevPoint.DateTime.Add(sampleTime);
                        resultPoints.Add(rePoint);

                        for (int j = 0, count = valueDeltaArray.Length; j < count; j++)
                        {
                            valueDeltaArray[j] = point.AnalogValues[j] - prevPoint.AnalogValues[j];
                            // Within this loop the gap is always greater than sampleTime; the
                            // guard keeps a non-positive gap from producing a division.
                            if (gapSeconds > 0)
                            {
                                deltaArray[j] = valueDeltaArray[j] / gapSeconds;
                            }
                            rePoint.AnalogValues[j] = prevPoint.AnalogValues[j] + deltaArray[j] * sampleTime.TotalSeconds;
                        }
                        prevPoint = rePoint;
                    }
                    resultPoints.Add(point.Clone() as RoutePoint);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return resultPoints;
        }

        /// <summary>
        /// Applies each enabled sensor that has calibration points to the route's AllPoints in
        /// turn, in place.
        /// </summary>
        public static void AnalogFilter(Route route, IEnumerable<AnalogSensor> analogSensors)
        {
            List<RoutePoint> allPoints = route.AllPoints;
            foreach (AnalogSensor sensor in analogSensors)
            {
                if ((sensor.Enabled) && (sensor.CalibrationPoints.Count > 0))
                {
                    AnalogFilter(allPoints, sensor);
                }
            }
        }

        /// <summary>
        /// Replaces the sensor's AIN channel with a moving average over the points from i − wndSize
        /// up to, but not including, i + wndSize, clipped at the list ends. Values outside the
        /// sensor's bounds and points timed at DateTime.MinValue are skipped. Results are written
        /// back at once, so later windows already see smoothed earlier values. Example:
        /// FilterLength 4 gives wndSize 2, so i = 5 averages indices 3 to 6. A FilterLength below 2
        /// disables filtering.
        /// </summary>
        private static void AnalogFilter(IList<RoutePoint> points, AnalogSensor sensor)
        {
            int ain = sensor.AIN;
            int wndSize = sensor.FilterLength / 2;
            if (wndSize == 0)
            {
                return;
            }

            int pointsCount = points.Count;
            for (int i = 0; i <= pointsCount - 1; i++)
            {
                double value = 0;
                int wndBegin = (i > wndSize) ? i - wndSize : 0;
                int wndEnd = (i + wndSize > pointsCount) ? pointsCount : i + wndSize;

                int wndPointsCount = 0;
                for (int k = wndBegin; k < wndEnd; k++)
                {
                    double pointValue = points[k].AnalogValues[ain];
                    if (sensor.IsValueInBounds(pointValue) && (points[k].DateTime != DateTime.MinValue))
                    {
                        value += pointValue;
                        wndPointsCount++;
                    }
                }

                // A window with no usable value has no average, so the method throws with a
                // message naming the sensor.
                if (wndPointsCount == 0)
                {
                    throw new InvalidOperationException(string.Format(Resources.RouteDataProcessor_AnalogFilter_SensorCalibrationError, sensor.Name));
                }

                points[i].AnalogValues[ain] = value / wndPointsCount;
            }
        }

        /// <summary>
        /// Replaces route.Periods with periods clipped to calendar days. Each day window runs from
        /// midnight to 23:59:59 (3600 × 23 + 59 × 60 + 59 = 86399 s). The first window starts at
        /// the route's begin and the last ends at the route's end. Clipped pieces with no points
        /// are dropped. The do-while runs at least once, so even a route within one day passes
        /// through BreakPeriodsByTime.
        /// </summary>
        public static void RoutePeriodsByDays(this Route route)
        {
            RoutePeriodCollection resultPeriods = new RoutePeriodCollection();
            DateTime periodBeginDateTime = route.BeginDateTime;
            DateTime periodEndDateTime = (route.BeginDateTime.Date).AddSeconds(3600 * 23 + 59 * 60 + 59);

            if (periodEndDateTime > route.EndDateTime)
            {
                periodEndDateTime = route.EndDateTime;
            }

            DateTime periodDate = route.BeginDateTime.Date;

            do // Split on days
            {
                var periods = BreakPeriodsByTime(route.Periods, periodBeginDateTime, periodEndDateTime);

                foreach (RoutePeriodBase period in periods)
                {
                    if (period.Points.Count > 0)
                    {
                        resultPeriods.Add(period);
                    }
                }

                periodDate = periodDate.AddDays(1);
                periodBeginDateTime = periodDate;
                periodEndDateTime = periodDate.AddSeconds(3600 * 23 + 59 * 60 + 59);

                if (periodEndDateTime > route.EndDateTime)
                {
                    periodEndDateTime = route.EndDateTime;
                }
            } while ((periodDate <= route.EndDateTime.Date));

            route.Periods = resultPeriods;
        }

        /// <summary>
        /// Replaces route.Periods with periods clipped to shift windows. The first window runs from
        /// the route's begin to the end time of day on that date. Each later window starts at the
        /// route's begin time moved forward by whole days and lasts the hours and minutes of
        /// duration; days and seconds of duration are not used. A trailing break or no-GPS piece
        /// that ends less than 10 minutes before the shift end is removed.
        /// </summary>
        public static void RoutePeriodsByShifts(Route route, TimeSpan begin, TimeSpan end, TimeSpan duration)
        {
            RoutePeriodCollection resultPeriods = new RoutePeriodCollection();
            DateTime periodBeginDateTime = route.BeginDateTime;
            DateTime periodEndDateTime = route.BeginDateTime.Date.Add(new TimeSpan(end.Hours, end.Minutes, end.Seconds));
            
            if (periodEndDateTime > route.EndDateTime)
            {
                periodEndDateTime = route.EndDateTime;
            }

            DateTime shiftBeginDate = route.BeginDateTime; // Split on shifts
            do
            {
                RoutePeriodCollection periods = BreakPeriodsByTime(route.Periods, periodBeginDateTime, periodEndDateTime);
                if(periods.Count() != 0)
                {
                    if (periods.LastOrDefault().PeriodType == RoutePeriodType.Break || periods.LastOrDefault().PeriodType == RoutePeriodType.NoGps)
                    {
                        List<RoutePoint> routePoints = periods.LastOrDefault().Points;

                        if (routePoints.Count > 1)
                        {
                            // The last point of a trailing break or no-GPS period is dropped when
                            // it falls on a different date from the point before it.
                            if (routePoints[routePoints.Count - 1].DateTime.Date != routePoints[routePoints.Count - 2].DateTime.Date)
                            {
                                routePoints.RemoveAt(routePoints.Count - 1);
                            }
                        }

                        // The shift end is measured from shiftBeginDate, which on the first pass
                        // is the route's begin, not periodEndDateTime. Example: a start at 08:00
                        // with a 9-hour duration gives 17:00, so a trailing break ending at 16:55
                        // is removed.
                        var shiftEndDate = shiftBeginDate.Add(new TimeSpan(duration.Hours, duration.Minutes, 0));

                        if(routePoints[routePoints.Count - 1].DateTime < shiftEndDate)
                        {
                            if((shiftEndDate - routePoints[routePoints.Count - 1].DateTime) < new TimeSpan(0, 0, 10, 0))
                            {
                                periods.RemoveAt(periods.Count() - 1);
                            }
                        }
                    }
                }

                foreach (RoutePeriodBase period in periods)
                {
                    if (period.Points.Count > 0)
                    {
                        resultPeriods.Add(period);
                    }
                }

                shiftBeginDate = shiftBeginDate.AddDays(1);
                periodBeginDateTime = shiftBeginDate;
                periodEndDateTime = shiftBeginDate.Add(new TimeSpan(duration.Hours, duration.Minutes, 0));

                if (periodEndDateTime > route.EndDateTime)
                {
                    periodEndDateTime = route.EndDateTime;
                }
            } while ((shiftBeginDate <= route.EndDateTime));

            route.Periods = resultPeriods;
        }

        /// <summary>
        /// Clips each period to the window using four cases. A period wholly inside is added as the
        /// same object. A period starting before and ending inside is cut at the front. One
        /// starting inside and ending after is cut at the back. One covering the whole window is
        /// cut at both ends. Clipped copies take their points through PointsByTime. Only stop, move
        /// and, in the first two partial cases, break periods are clipped; other combinations add
        /// nothing.
        /// </summary>
        private static RoutePeriodCollection BreakPeriodsByTime(RoutePeriodCollection routePeriodCollection, DateTime periodBeginDateTime, DateTime periodEndDateTime)
        {
            RoutePeriodCollection periods = new RoutePeriodCollection();
            foreach (RoutePeriodBase period in routePeriodCollection)
            {
                if ((period.BeginDateTime >= periodBeginDateTime) && (period.EndDateTime <= periodEndDateTime))
                {
                    periods.Add(period);
                    continue;
                }
                // Requires the period to end strictly after the window starts, so a period ending
                // exactly at the window's begin is not carried into it.
                if ((period.BeginDateTime < periodBeginDateTime) && (period.EndDateTime <= periodEndDateTime) && (period.EndDateTime > periodBeginDateTime))
                {
                    if (period is RouteStopPeriod)
                    {
                        var stopPeriod = period as RouteStopPeriod;
                        RouteStopPeriod p = new RouteStopPeriod() { BeginDateTime = periodBeginDateTime, EndDateTime = stopPeriod.EndDateTime, Lat = stopPeriod.Lat, Lon = stopPeriod.Lon, Points = stopPeriod.PointsByTime(periodBeginDateTime, stopPeriod.EndDateTime) };
                        periods.Add(p);
                        continue;
                    }
                    if (period is RouteMovePeriod)
                    {
                        RouteMovePeriod movePeriod = period as RouteMovePeriod;
                        RouteMovePeriod p = new RouteMovePeriod() { BeginDateTime = periodBeginDateTime, EndDateTime = movePeriod.EndDateTime, Points = movePeriod.PointsByTime(periodBeginDateTime, movePeriod.EndDateTime) };
                        // Distance is recomputed over the points inside the window, but AvgSpeed
                        // comes from CalcAvgSpeed on the original, whole period.
                        p.Distance = movePeriod.CalcStage(movePeriod.Points.Where(pt => (pt.DateTime >= periodBeginDateTime) && (pt.DateTime <= movePeriod.EndDateTime)).ToList());
                        p.AvgSpeed = movePeriod.CalcAvgSpeed();
                        periods.Add(p);
                        continue;
                    }
                    if (period is RouteBreakPeriod)
                    {
                        var breakPeriod = period as RouteBreakPeriod;
                        // A break cut at the front is kept only if at least 10 minutes of it
                        // remain in the window. The copy reuses the original's full point list.
                        if (breakPeriod.EndDateTime - periodBeginDateTime >= new TimeSpan(0, 0, 10, 0))
                        {
                            RouteBreakPeriod p = new RouteBreakPeriod() { BeginDateTime = periodBeginDateTime, EndDateTime = breakPeriod.EndDateTime, Lat = breakPeriod.Lat, Lon = breakPeriod.Lon, Points = breakPeriod.Points };
                            periods.Add(p);
                        }
                        continue;
                    }
                }

                if ((period.BeginDateTime >= periodBeginDateTime) && (period.BeginDateTime < periodEndDateTime) && (period.EndDateTime > periodEndDateTime))
                {
                    if (period is RouteStopPeriod)
                    {
                        var stopPeriod = period as RouteStopPeriod;
                        RouteStopPeriod p = new RouteStopPeriod() { BeginDateTime = stopPeriod.BeginDateTime, EndDateTime = periodEndDateTime, Lat = stopPeriod.Lat, Lon = stopPeriod.Lon, Points = stopPeriod.PointsByTime(stopPeriod.BeginDateTime, periodEndDateTime) };
                        periods.Add(p);
                        continue;
                    }
                    if (period is RouteMovePeriod)
                    {
                        var movePeriod = period as RouteMovePeriod;
                        var p = new RouteMovePeriod()
                        {
                            BeginDateTime = movePeriod.BeginDateTime,
                            EndDateTime = periodEndDateTime,
                            Points = movePeriod.PointsByTime(movePeriod.BeginDateTime, periodEndDateTime),
                            Distance = movePeriod.CalcStage(movePeriod.Points.Where(pt => (pt.DateTime >= movePeriod.BeginDateTime) && (pt.DateTime <= periodEndDateTime)).ToList()),
                            AvgSpeed = movePeriod.CalcAvgSpeed()
                        };
                        periods.Add(p);
                        continue;
                    }
                    if (period is RouteBreakPeriod)
                    {
                        var breakPeriod = period as RouteBreakPeriod;
                        RouteBreakPeriod p = new RouteBreakPeriod() { BeginDateTime = breakPeriod.BeginDateTime, EndDateTime = periodEndDateTime, Lat = breakPeriod.Lat, Lon = breakPeriod.Lon, Points = breakPeriod.Points };
                        periods.Add(p);
                        continue;
                    }
                }

                if ((period.BeginDateTime < periodBeginDateTime) && (period.EndDateTime > periodEndDateTime))
                {
                    if (period is RouteStopPeriod)
                    {
                        var stopPeriod = period as RouteStopPeriod;
                        RouteStopPeriod p = new RouteStopPeriod()
                        {
                            BeginDateTime = periodBeginDateTime,
                            EndDateTime = periodEndDateTime,
                            Lat = stopPeriod.Lat,
                            Lon = stopPeriod.Lon,
                            Points = stopPeriod.PointsByTime(periodBeginDateTime, periodEndDateTime)
                        };
                        periods.Add(p);
                        continue;
                    }
                    if (period is RouteMovePeriod)
                    {
                        var movePeriod = period as RouteMovePeriod;
                        var p = new RouteMovePeriod()
                        {
                            BeginDateTime = periodBeginDateTime,
                            EndDateTime = periodEndDateTime,
                            Points = movePeriod.PointsByTime(periodBeginDateTime, periodEndDateTime),
                            Distance = movePeriod.CalcStage(movePeriod.Points.Where(pt => (pt.DateTime >= periodBeginDateTime) && (pt.DateTime <= periodEndDateTime)).ToList()),
                            AvgSpeed = movePeriod.CalcAvgSpeed()
                        };
                        periods.Add(p);
                        continue;
                    }
                }
            }
            return periods;
        }

        /// <summary>
        /// Walks the points in order and keeps zonesFounded as the set of zones currently entered.
        /// A zone containing the point that is not already open gets a new formular, with
        /// InputDateTime set to the point's time and OutputDateTime left at MinValue. Then every
        /// open zone that no longer contains the point has its open formular closed at this point's
        /// time and leaves the set. A zone that is never left keeps MinValue as its output.
        /// </summary>
        public static List<ZoneFormular> FillZonesFormular(List<RoutePoint> points, MapZoneCollection mapZones)
        {
            List<ZoneFormular> formulars = new List<ZoneFormular>();
            MapZoneCollection zonesFounded = new MapZoneCollection();

            foreach (RoutePoint point in points)
            {
                var nodeZones = new MapZoneCollection();
                nodeZones.AddRange(mapZones.GetZonesContaintsPoint(point));

                var freshFoundedZones = new MapZoneCollection();
                // When no zone is open, every zone that contains the point is new. The else branch
                // gives the same result as the loop without the IndexOf lookups.
                if (zonesFounded.Count > 0)
                {
                    foreach (MapZone mapZone in nodeZones)
                    {
                        int index = zonesFounded.IndexOf(mapZone);
                        if (index < 0)
                        {
                            freshFoundedZones.Add(mapZone);
                        }
                    }
                }
                else
                {
                    freshFoundedZones.AddRange(nodeZones);
                }
                zonesFounded.AddRange(freshFoundedZones);

                foreach (MapZone newZone in freshFoundedZones)
                {
                    ZoneFormular formular = new ZoneFormular();
                    formular.Zone = newZone;
                    formular.PlanDateTime = DateTime.MinValue;
                    formular.InputDateTime = point.DateTime;
                    formular.OutputDateTime = DateTime.MinValue;
                    formulars.Add(formular);
                }

                MapZoneCollection zonesForRemove = new MapZoneCollection();
                foreach (MapZone mapZone in zonesFounded)
                {
                    if (mapZone.CheckPointInZone(point)) continue;

                    ZoneFormular formular = GetFormularForOutput(formulars, mapZone);
                    if (formular != null)
                    {
                        formular.OutputDateTime = point.DateTime;
                    }
                    zonesForRemove.Add(mapZone);
                }
                // Removal happens after the loop because zonesFounded cannot be changed while it
                // is being enumerated.
                zonesForRemove.ForEach(zone => zonesFounded.Remove(zone));
            }
            return formulars;
        }

        /// <summary>
        /// Returns the first formular for the same zone instance (by reference) that is still open,
        /// or null if there is none.
        /// </summary>
        private static ZoneFormular GetFormularForOutput(List<ZoneFormular> formulars, MapZone zone)
        {
            ZoneFormular formularFinded = null;
            int countFormulars = formulars.Count;
            for (int i = 0; i < countFormulars; i++)
            {
                var currentFormular = formulars[i];
                if (!ReferenceEquals(currentFormular.Zone, zone) || currentFormular.OutputDateTime != DateTime.MinValue) continue;
                formularFinded = currentFormular;
                break;
            }
            return formularFinded;
        }

        /// <summary>
        /// Builds visits from periods, optionally joins visits to the same zone that are closer
        /// together than timeBetweenVisits, and, when checkMinimalTime is set, drops closed visits
        /// that are not longer than the zone's MinimalTimeInZone. Open visits with an output of
        /// MinValue are always kept. Example with a 5-minute minimum: 10:00–10:04 is dropped and
        /// 10:00–10:06 is kept.
        /// </summary>
        public static List<ZoneFormular> FillZonesFormular(IEnumerable<RoutePeriodBase> periods, IEnumerable<IMapZone> mapZones, bool checkMinimalTime, TimeSpan timeBetweenVisits)
        {
            var zoneFormulars = FillZonesFormular(periods, mapZones);
            if (timeBetweenVisits.TotalSeconds > 0)
            {
                zoneFormulars = zoneFormulars.UpdateVisits(timeBetweenVisits);
            }

            if (!checkMinimalTime) return zoneFormulars;

            return zoneFormulars.Where(f => f.OutputDateTime == DateTime.MinValue || f.OutputDateTime - f.InputDateTime > f.Zone.MinimalTimeInZone)
                .ToList();
        }

        /// <summary>
        /// Each stop is reduced to two synthetic points at its begin and end time, placed at its
        /// mean position, so the whole stop counts as inside a zone when that mean position is
        /// inside. Other periods contribute all their points. Closed visits go to result in the
        /// order they close, and visits still open are appended at the end, so the list is not
        /// sorted by entry time.
        /// </summary>
        public static List<ZoneFormular> FillZonesFormular(IEnumerable<RoutePeriodBase> periods, IEnumerable<IMapZone> mapZones)
        {
            var result = new List<ZoneFormular>();
            var output = new List<ZoneFormular>();
            var zonesFounded = new List<IMapZone>();
            var points = new List<RoutePoint>();
            foreach (var period in periods)
            {
                if (period is RouteStopPeriod)
                {
                    var stopPeriod = (RouteStopPeriod)(period);
                    points.Add(new RoutePoint { DateTime = stopPeriod.BeginDateTime, Lat = stopPeriod.Lat, Lon = stopPeriod.Lon });
                    points.Add(new RoutePoint { DateTime = stopPeriod.EndDateTime, Lat = stopPeriod.Lat, Lon = stopPeriod.Lon });
                }
                else
                {
                    points.AddRange(period.Points);
                }
            }

            foreach (var point in points)
            {
                var founded = mapZones.GetZones(point);
                // Except compares zones by their default equality, so only zones not already open
                // start a new visit.
                var freshFounded = founded.Except(zonesFounded).ToList();
                foreach (var zone in freshFounded)
                {
                    output.Add(new ZoneFormular
                    {
                        InputDateTime = point.DateTime,
                        OutputDateTime = DateTime.MinValue,
                        Zone = zone
                    });
                }
                zonesFounded.AddRange(freshFounded);
                // All open visits are checked, including ones opened for this same point.
                var outZones = output.Where(o => !o.Zone.CheckPointInZone(point)).ToList();
                foreach (var zone in outZones)
                {
                    zone.OutputDateTime = point.DateTime;
                }
                result.AddRange(outZones);
                foreach (var zone in outZones)
                {
                    zonesFounded.Remove(zone.Zone);
                    output.Remove(zone);
                }
            }
            result.AddRange(output);

            // TimeInZone is set only for visits with both times known; open visits keep their
            // default value.
            foreach (var zoneFormular in result)
            {
                if ((zoneFormular.InputDateTime != DateTime.MinValue) && (zoneFormular.OutputDateTime != DateTime.MinValue))
                {
                    zoneFormular.TimeInZone = (zoneFormular.OutputDateTime - zoneFormular.InputDateTime);
                }
            }

            return result;
        }

        /// <summary>
        /// Groups visits by zone and walks each group in its existing order. A visit that starts
        /// less than timeBetweenVisits after the kept visit's output is merged into it: output,
        /// TimeInZone and points are taken over. Example: with a 5-minute threshold, a 3-minute gap
        /// merges the visits. The result is sorted by InputDateTime, with null entries first. The
        /// kept formulars are changed in place.
        /// </summary>
        private static List<ZoneFormular> UpdateVisits(this IEnumerable<ZoneFormular> formulars, TimeSpan timeBetweenVisits)
        {
            var result = new List<ZoneFormular>();
            var groupedFormulars = formulars.GroupBy(f => f.Zone).ToList();
            foreach (var group in groupedFormulars)
            {
                ZoneFormular prev = null;
                int count = group.Count();
                for (int i = 0; i < count; i++)
                {
                    var current = group.ElementAt(i);
                    if (prev == null)
                    {
                        prev = current;
                        result.Add(current);
                        continue;
                    }

                    // If prev is still open, with an output of MinValue, the difference is very
                    // large, so nothing is merged into an open visit.
                    var dif = (current.InputDateTime.Subtract(prev.OutputDateTime));
                    if (dif < timeBetweenVisits)
                    {
                        prev.OutputDateTime = current.OutputDateTime;
                        // Merging in a visit that is still open makes prev open too, and its
                        // previous TimeInZone is left as it was.
                        if (prev.OutputDateTime != DateTime.MinValue)
                        {
                            prev.TimeInZone = prev.OutputDateTime - prev.InputDateTime;
                        }
                        prev.Points.AddRange(current.Points);
                    }
                    else
                    {
                        prev = current;
                        result.Add(current);
                    }
                }
            }

            result.Sort((f1, f2) =>
            {
                if (f1 == null && f2 == null)
                {
                    return 0;
                }
                else if (f1 != null && f2 == null)
                {
                    return 1;
                }
                else if (f1 == null)
                {
                    return -1;
                }
                return f1.InputDateTime.CompareTo(f2.InputDateTime);
            });
            return result;
        }

        /// <summary>
        /// Collects one DateGroup per entry date and adds a ZoneData row for each formular.
        /// Durations lose their milliseconds component, so 00:05:12.750 becomes 00:05:12.
        /// </summary>
        public static List<DateGroup> FillDateGroup(List<ZoneFormular> formulars)
        {
            Func<TimeSpan,TimeSpan> truncateMilliseconds = (t) => t.Milliseconds != 0 ? t.Subtract(TimeSpan.FromMilliseconds(t.Milliseconds)) : t;
            var dateGroupCollection = new List<DateGroup>();
            foreach (var formular in formulars)
            {
                var formularLocal = formular;
                var dateGroup = dateGroupCollection.Find(group => group.Date == formularLocal.InputDateTime.Date);
                if (dateGroup == null)
                {
                    dateGroup = new DateGroup
                    {
                        Date = formular.InputDateTime.Date,
                        ZoneDataList = new List<ZoneData>()
                    };
                }
                var gr = dateGroup;

                var timeInZone = truncateMilliseconds(formular.TimeInZone);
                var timeBeforePreviousZone = truncateMilliseconds(formular.TimeBeforePreviousZone);
                gr.ZoneDataList.Add(new ZoneData
                {
                    DistanceBefore = formular.StageBefore,
                    Duration = timeInZone,
                    InputDateTime = formular.InputDateTime,
                    OutputDateTime = formular.OutputDateTime,
                    TimeBefore = timeBeforePreviousZone,
                    ZoneName = formular.Zone.ZoneName,
                    StageInZone = formular.StageInZone
                });
                // The group is removed and re-added after each row, so the final list is ordered
                // by the date of each group's last formular, not its first.
                dateGroupCollection.RemoveAll(group => group.Date == gr.Date);
                dateGroupCollection.Add(gr);
            }

            return dateGroupCollection;
        }

        /// <summary>
        /// Returns zero for an empty list. A visit separate from the previous span adds its own
        /// TimeInZone, while a merged span adds endTime − startTime. Example: 10:00–10:30 and
        /// 11:00–11:20 give 30 + 20 = 50 minutes. A visit that lies entirely inside the current
        /// span changes nothing.
        /// </summary>
        public static TimeSpan CalcTimeInZones(List<ZoneFormular> zoneFormulars)
        {
            if (zoneFormulars.Count <= 0)
            {
                return TimeSpan.Zero;
            }

            // Running merge of overlapping visits: while a later visit starts before endTime it
            // only extends endTime, and the whole merged interval is counted once when a gap is
            // found. Formulars are assumed sorted by InputDateTime. Example: [10:00–10:30] and
            // [10:20–11:00] merge into one span. The span still open after the final formular is
            // added once the loop ends.
            var startTime = zoneFormulars[0].InputDateTime;//start counter
            var endTime = zoneFormulars[0].OutputDateTime;//end counter
            var intervalTimeInZone = zoneFormulars[0].TimeInZone;
            var totalTimeInZone = TimeSpan.Zero;//Common timeInZone
            // Becomes true once a later visit extends the current span. The span is then measured
            // from its times instead of from the first visit's TimeInZone.
            bool isInJunctions = false;

            foreach (var currentZoneFormular in zoneFormulars.Skip(1))
            {
                // Strict comparison, so a visit starting exactly at endTime joins the current span
                // instead of starting a new one.
                if (endTime < currentZoneFormular.InputDateTime)
                {
                    if (isInJunctions)
                    {
                        totalTimeInZone += (endTime - startTime);
                        isInJunctions = false;
                    }
                    else
                    {
                        totalTimeInZone += intervalTimeInZone;
                    }

                    startTime = currentZoneFormular.InputDateTime;
                    endTime = currentZoneFormular.OutputDateTime;
                    intervalTimeInZone = currentZoneFormular.TimeInZone;
                }
                else if (endTime < currentZoneFormular.OutputDateTime)
                {
                    isInJunctions = true;
                    endTime = currentZoneFormular.OutputDateTime;
                }

            }

            totalTimeInZone += isInJunctions ? (endTime - startTime) : intervalTimeInZone;

            return totalTimeInZone;
        }
    }
}
