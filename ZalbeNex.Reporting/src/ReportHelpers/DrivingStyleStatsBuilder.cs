/*
 * Builds driving-style statistics from a recorded route. ProcessRoute keeps only the move periods
 * and runs ProcessMoves once per configured profile, restricted by that profile's Contains test,
 * then once more over all points for the total row. ProcessMoves sums time and distance between
 * consecutive kept points, finds speed and sensor runs through AddRuns, and then derives per-100
 * rates and time shares. AddRuns builds each event with CreateEvent and EventName, completes speed
 * events through the Add extension, and asks the GIS manager for an address when one was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using Wintellect.PowerCollections;
using Res = ZalbeNex.Reporting.Properties.Resources;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class DrivingStyleStatsBuilder
    {
        private readonly List<DrivingStyleReportProfile> _profiles;
        private readonly IGisManager _gisManager;

        public DrivingStyleStatsBuilder(List<DrivingStyleReportProfile> profiles, IGisManager gisManager)
        {
            _profiles = profiles;
            _gisManager = gisManager;
        }

        /// <summary>
        /// The results of the route's moves for each profile, where the profile holds, then the total results of
        /// the whole route with the given allowed and critical speeds. A speed overdraft is a run of points above
        /// the speed; accelerations and brakings are the runs of points that the vehicle's driving-style sensor
        /// marks so. The counts per 100 km are rounded; the overdrafts' durations are shares of the move time.
        /// </summary>
        public IEnumerable<VehicleDrivingStyleResults> ProcessRoute(Route route, double allowedSpeed, double criticalSpeed)
        {
            // Without a terminal or a terminal profile, sensor is null, no acceleration or braking
            // events are found, and both of those counts stay 0.
            var sensor = route.Terminal != null && route.Terminal.Profile != null
                             ? route.Terminal.Profile.Sensors.GetSensor<DrivingStyleSensor>()
                             : null;
            // Only RouteMovePeriod periods count. The same list is reused for every profile and
            // for the total, so all rows share one set of moves.
            var moves = route.Periods.Cast<RoutePeriodBase>().Where(IsMovePeriod).ToList();
            // Each profile row is built over the points for which the profile's Contains holds,
            // using that profile's own speed limits. The rows follow the order of _profiles, and
            // the total is appended last.
            var results = _profiles.Select(p => ProcessMoves(route.ObjectName, p.Name, moves, p.AllowedSpeed, p.CriticalSpeed, p.Contains, sensor)).ToList();
            // The total row accepts every point and uses the speeds passed in, not any profile's
            // limits.
            var total = ProcessMoves(route.ObjectName, Res.DrivingStyle_TotalProfile, moves, allowedSpeed, criticalSpeed, pt => true, sensor);
            total.IsTotalResults = true;
            results.Add(total);
            return results;
        }

        private VehicleDrivingStyleResults ProcessMoves(string gosNumber, string profileName, List<RoutePeriodBase> moves,
            double allowedSpeed, double criticalSpeed, Func<RoutePoint, bool> holds, DrivingStyleSensor sensor)
        {
            var result = new VehicleDrivingStyleResults(gosNumber, profileName);
            foreach (var move in moves)
            {
                // Points are filtered before the pairwise sums, so a gap of excluded points is
                // bridged. With kept points at 10:00 and 10:05 and an excluded point between them,
                // the 5 minutes and the stage between those two kept points still count for the
                // profile.
                var points = move.Points.Where(holds).ToList();
                // Starting at 1 pairs each point with the one before it, so a move with one kept
                // point or none adds no time and no distance.
                for (int i = 1; i < points.Count; i++)
                {
                    result.AddTime(points[i].DateTime - points[i - 1].DateTime);
                    result.Distance += GisHelper.CalcStage(points[i - 1], points[i]);
                }
                // Guards Max, which throws on an empty sequence. MaxSpeed keeps the largest speed
                // seen across all moves.
                if (points.Count > 0)
                {
                    result.MaxSpeed = Math.Max(result.MaxSpeed, points.Max(pt => pt.Speed));
                }
                // Runs are searched within each move, so a run that continues into the next move
                // is counted as two events. Speed must be strictly above the limit, so a point
                // exactly at the limit ends a run.
                result.TotalAllowedSpeedOverdraftsDuration += AddRuns(result, points, DrivingStyleEventType.AllowedSpeedOverdraft, pt => pt.Speed > allowedSpeed);
                result.TotalCriticalSpeedOverdraftsDuration += AddRuns(result, points, DrivingStyleEventType.CriticalSpeedOverdraft, pt => pt.Speed > criticalSpeed);
                if (sensor != null)
                {
                    // Acceleration and braking runs only add events; their durations are not
                    // summed, and only their counts are used below.
                    AddRuns(result, points, DrivingStyleEventType.Acceleration, pt => sensor.DecodeState(pt) == DrivingStyleSensor.State.Acceleration);
                    AddRuns(result, points, DrivingStyleEventType.Brake, pt => sensor.DecodeState(pt) == DrivingStyleSensor.State.Brake);
                }
            }
            // Counted from the event list after all moves are processed, so they include every run
            // from every move.
            result.TotalAccelerations = result.Events.Count(e => e.Type == DrivingStyleEventType.Acceleration);
            result.TotalBrakings = result.Events.Count(e => e.Type == DrivingStyleEventType.Brake);
            if (result.Distance > 0)
            {
                // The integer count times 100 is divided by the double distance and rounded with
                // Math.Round's default to-even rule. For example, 7 accelerations over 250 give
                // 2.8, stored as 3, and 5 over 200 give 2.5, stored as 2. With zero distance the
                // rates are not set here.
                result.AccelerationsPer100Km = (int)Math.Round(result.TotalAccelerations * 100 / result.Distance);
                result.BrakingsPer100Km = (int)Math.Round(result.TotalBrakings * 100 / result.Distance);
            }
            // Shares are percentages of the summed move time: 90 s of allowed-speed overdraft in
            // 1800 s of moving gives 5.
            if (result.TotalTime > TimeSpan.Zero)
            {
                result.TotalAllowedSpeedOverdraftsDurationPercent = 100 * result.TotalAllowedSpeedOverdraftsDuration.TotalSeconds / result.TotalTime.TotalSeconds;
                result.TotalCriticalSpeedOverdraftsDurationPercent = 100 * result.TotalCriticalSpeedOverdraftsDuration.TotalSeconds / result.TotalTime.TotalSeconds;
            }
            return result;
        }

        /// <summary>
        /// One event for each run of points that meet the condition; the runs' total duration.
        /// </summary>
        private TimeSpan AddRuns(VehicleDrivingStyleResults result, List<RoutePoint> points, DrivingStyleEventType type, Func<RoutePoint, bool> condition)
        {
            var duration = TimeSpan.Zero;
            int i = 0;
            // Each pass either skips one point or consumes a whole run, so i always advances and
            // the loop ends.
            while (i < points.Count)
            {
                if (!condition(points[i]))
                {
                    i++;
                    continue;
                }
                // The run starts at i, whose point meets the condition, so it holds at least one
                // point and run[0] exists.
                var run = points.Skip(i).TakeWhile(condition).ToList();
                i += run.Count;
                // The event begins at the run's first point. CreateEvent's generic name is then
                // replaced by the localized name from EventName.
                var e = CreateEvent(type, run[0]);
                e.Name = EventName(type);
                var speedEvent = e as DrivingStyleSpeedEvent;
                if (speedEvent != null)
                {
                    // Add sets the run's end time, top speed and middle-point location before
                    // Duration is read on the next line, so this order must be kept.
                    result.Events.Add(speedEvent, run);
                    duration += speedEvent.Duration;
                }
                else
                {
                    result.Events.Add(e);
                }
                // The address lookup uses the event's coordinates, so it must come after Add.
                // Speed events get their location from the run's middle point in Add; acceleration
                // and braking events get it from the first point in CreateEvent.
                if (_gisManager != null)
                {
                    e.Address = _gisManager.GetPointAddress(e.Latitude, e.Longitude, true);
                }
            }
            return duration;
        }

        private static string EventName(DrivingStyleEventType type)
        {
            switch (type)
            {
                case DrivingStyleEventType.Acceleration:
                    return Res.DrivingStyleEvent_Acceleration;
                case DrivingStyleEventType.Brake:
                    return Res.DrivingStyleEvent_Braking;
                case DrivingStyleEventType.AllowedSpeedOverdraft:
                    return Res.DrivingStyleEvent_AllowedSpeed;
                // Any type other than the three listed above, including CriticalSpeedOverdraft,
                // gets the critical-speed name.
                default:
                    return Res.DrivingStyleEvent_CriticalSpeed;
            }
        }

        /// <summary>
        /// Speed events carry only their begin time here; Add fills in the rest. Acceleration and
        /// braking events are complete at creation, with their point's position and time. Other
        /// types yield null.
        /// </summary>
        private static DrivingStyleEventBase CreateEvent(DrivingStyleEventType type, RoutePoint pt)
        {
            DrivingStyleEventBase e;
            switch (type)
            {
                case DrivingStyleEventType.AllowedSpeedOverdraft:
                case DrivingStyleEventType.CriticalSpeedOverdraft:
                    e = new DrivingStyleSpeedEvent {BeginDateTime = pt.DateTime, Name = "Speed"};
                    break;
                case DrivingStyleEventType.Acceleration:
                case DrivingStyleEventType.Brake:
                    e = new DrivingStyleAccelerationEvent {Latitude = pt.Lat, Longitude = pt.Lon, Name = "Acceleration", DateTime = pt.DateTime};
                    break;
                default:
                    return null;
            }
            e.Type = type;
            return e;
        }

        private static DrivingStyleReportProfile GetAllowedSpeedOverdraftProfile(DrivingStyleReportProfile p)
        {
            return p;
        }

        private static DrivingStyleReportProfile GetKeySelector(KeyValuePair<DrivingStyleReportProfile, VehicleDrivingStyleResults> r)
        {
            return r.Key;
        }

        private static List<DrivingStyleEventBase> GetValue(KeyValuePair<DrivingStyleReportProfile, VehicleDrivingStyleResults> r)
        {
            return r.Value.Events;
        }

        private static DrivingStyleReportProfile Identity(DrivingStyleReportProfile profile)
        {
            return profile;
        }

        private static Pair<double, double> GetAccelerationProfile(DrivingStyleReportProfile profile)
        {
            return new Pair<double, double>(profile.AllowedSpeed * 0.85, profile.CriticalSpeed * 0.85);
        }

        private static double GetAcceleration(DrivingStyleReportProfile p)
        {
            return p.CriticalSpeed;
        }

        private static bool IsMovePeriod(RoutePeriodBase p)
        {
            return p is RouteMovePeriod;
        }

        private static double GetDurationSeconds(RoutePeriodBase p)
        {
            return p.Duration.TotalSeconds;
        }
    }
}
