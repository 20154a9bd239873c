/*
 * Splits route periods into finer, typed sub-periods by reading engine, mechanism and speed, plus
 * unloading and bunker-filling states for agricultural units, at every point, and then merges or
 * relabels short pieces. ProcessPeriods sends each period in turn to ProcessPeriod. ProcessPeriod
 * cuts the point list wherever the derived state changes, then passes move results to
 * FilterMovePeriod and stop results to FilterStopPeriod, which finishes with FilterDuplicateStop.
 * These filters merge by extending earlier sub-periods in place. FilterStops and the CalcStage
 * overloads are separate entry points that prune short stops and total distances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public static class PeriodsExtensions
    {
        private const int ShortPeriodsFilterTime = 1; //мин
        private const int MinimalMoveTime = 2; // Минимальное время "движение"  //в минутах
        /// <summary>
        /// With no motor sensor there is no state to split on, so each period maps one-to-one to a
        /// SpecialRoutePeriod. Otherwise the overload below runs with no agricultural sensor, which
        /// selects the non-agricultural state rules.
        /// </summary>
        public static List<SpecialRoutePeriod> ProcessPeriods(this IEnumerable<RoutePeriodBase> periods, Terminal terminal, MotorSensor motorSensor, TimeSpan time, IReportManager reportManager = null)
        {
            return motorSensor == null
                ? periods.Select(p => SpecialRoutePeriod.FromPeriod(p)).ToList()
                : ProcessPeriods(periods, terminal, motorSensor, null, time, reportManager);
        }

        /// <summary>
        /// Output keeps input order, and each period adds zero, one or many sub-periods.
        /// </summary>
        public static List<SpecialRoutePeriod> ProcessPeriods(this IEnumerable<RoutePeriodBase> periods, Terminal terminal, MotorSensor motorSensor, AgricultureSensor agriSensor, TimeSpan time, IReportManager reportManager)
        {
            var res = new List<SpecialRoutePeriod>();
            foreach (var period in periods)
                res.AddRange(ProcessPeriod(period, terminal, motorSensor, agriSensor, time, reportManager));
            return res;
        }

        /// <summary>
        /// NoGps and Break periods pass through unchanged. Any other period with fewer than two
        /// points yields an empty list, because sub-periods are only built inside the count check
        /// below.
        /// </summary>
        private static IEnumerable<SpecialRoutePeriod> ProcessPeriod(this RoutePeriodBase period, Terminal terminal, MotorSensor motorSensor, AgricultureSensor agriSensor, TimeSpan time, IReportManager reportManager)
        {
            var res = new List<SpecialRoutePeriod>();
            var profile = terminal.Profile;
            var isTransport = motorSensor.EngineData != null && motorSensor.EngineData.IsTransportObject;
            if (period.PeriodType == RoutePeriodType.NoGps || period.PeriodType == RoutePeriodType.Break)
            {
                res.Add(SpecialRoutePeriod.FromPeriod(period));
                return res;
            }

            // Agricultural states apply only when an agricultural sensor is present and the engine
            // data does not mark the unit as a transport object.
            var hasCustoms = agriSensor != null && !isTransport;
            var points = period.Points;
            var count = points.Count;
            var engines = motorSensor.GetStateArray(points, profile, MotorWorkType.Engine);
            // Transport objects get an all-false mechanism array; agricultural units with a reaper
            // use the reaper state, and all others use the motor's Idle work state.
            var mechs = isTransport
                ? new bool[count]
                : hasCustoms && agriSensor.IsReaperEnabled
                    ? agriSensor.GetReaperStateArray(points, profile)
                    : motorSensor.GetStateArray(points, profile, MotorWorkType.Idle);
            var speeds = new List<bool>();
            // In a move period every point counts as moving, so an engine that is off at any of
            // its points yields Tral. Elsewhere a point is moving only when its speed is above
            // zero.
            if (period.PeriodType == RoutePeriodType.Move)
            {
                speeds.AddRange(points.Select(point => true));
            }
            else
            {
                speeds = GetSpeedArray(points).ToList();
            }
            // Disabled or absent channels become all-false arrays of the same length, so every
            // array can be read with the same point index.
            var unloadings = hasCustoms && agriSensor.IsUnloadingEnabled ? agriSensor.GetUnloadingStateArray(points, profile) : new bool[count];
            var fillings = hasCustoms && agriSensor.IsBunkerFillingEnabled ? agriSensor.GetBunkerFillingStateArray(points, profile) : new bool[count];


            if (count > 1)
            {
                var state = hasCustoms
                    ? GetAgriState(engines[0], mechs[0], speeds[0], unloadings[0], fillings[0], period.PeriodType)
                    : GetCurState(engines[0], mechs[0], speeds[0], period.PeriodType);
                var curState = state;
                var speedPeriod = new SpecialRoutePeriod { SpecialPeriodType = state };
                // Only the first sub-period receives the whole move period's distance and average
                // speed.
                if (period.PeriodType == RoutePeriodType.Move)
                {
                    speedPeriod.Distance = ((RouteMovePeriod) period).Distance;
                    speedPeriod.AvgSpeed = ((RouteMovePeriod) period).AvgSpeed;
                }
                speedPeriod.Points.Add(points[0]);
                speedPeriod.BeginDateTime = points[0].DateTime;
                res.Add(speedPeriod);
                // Each point is appended before the state test, so a point where the state changes
                // both ends the old sub-period and starts the new one. Example with states Move,
                // Move, Tral, Tral, Move over points 0 to 4: the first sub-period holds points 0
                // to 2 as Move, and the second holds points 2 to 4 as Tral. The change at the last
                // point opens nothing, because i equals count minus 1.
                for (var i = 1; i < count; i++)
                {
                    var point = points[i];
                    state = hasCustoms
                        ? GetAgriState(engines[i], mechs[i], speeds[i], unloadings[i], fillings[i], period.PeriodType)
                        : GetCurState(engines[i], mechs[i], speeds[i], period.PeriodType);
                    speedPeriod.Points.Add(point);
                    speedPeriod.EndDateTime = point.DateTime;
                    if (curState != state)
                    {
                        curState = state;
                        if (i != count - 1)
                        {
                            speedPeriod = new SpecialRoutePeriod { SpecialPeriodType = state };
                            speedPeriod.Points.Add(point);
                            speedPeriod.BeginDateTime = point.DateTime;
                            res.Add(speedPeriod);
                        }
                    }
                }
            }
            // Agricultural move sub-periods skip this merge and keep every state change.
            if (period.PeriodType == RoutePeriodType.Move && !hasCustoms)
            {
                res = FilterMovePeriod(res, terminal);
            }
            if(period.PeriodType == RoutePeriodType.Stop)
            {
                var stopPeriod = (RouteStopPeriod) period;
                // The address is looked up once from the stop's coordinates and shared by all of
                // its sub-periods.
                var address = reportManager != null
                    ? reportManager.GetPointAddress(stopPeriod.Lat, stopPeriod.Lon)
                    : string.Empty;
                foreach (var specialRoutePeriod in res)
                {
                    specialRoutePeriod.Lat = stopPeriod.Lat;
                    specialRoutePeriod.Lon = stopPeriod.Lon;
                    specialRoutePeriod.Address = address;
                }
                // time is the length below which an idle stretch inside a stop is folded into
                // nearby active work.
                res = FilterStopPeriod(res, time, isTransport);
            }
            return res;
        }

        /// <summary>
        /// Without includeMoves, only stop periods longer than minStopTimeMins remain. With
        /// includeMoves, every period is kept in order except short stops. A short stop is added
        /// but held as pending, and when the next period arrives it is removed and replaced by that
        /// period, so only a short stop at the very end survives.
        /// </summary>
        public static List<RoutePeriodBase> FilterStops(this IEnumerable<RoutePeriodBase> periods, double minStopTimeMins, bool includeMoves)
        {
            if (!includeMoves)
            {
                // A stop that lasts exactly minStopTimeMins is dropped in this branch.
                return periods.Where(o => o is RouteStopPeriod && o.Duration.TotalMinutes > minStopTimeMins).ToList();
            }
            RoutePeriodBase prevPeriod = null;
            var periodsC = new List<RoutePeriodBase>();
            foreach (var period in periods)
            {
                if (prevPeriod != null)
                {
                    if(prevPeriod is RouteStopPeriod)
                    {
                        if (prevPeriod.Duration.TotalMinutes < minStopTimeMins)
                        {
                            periodsC.RemoveAt(periodsC.Count - 1);
                            prevPeriod = period;
                        }
                    } else
                    {
                        prevPeriod = period;
                    }
                }
                if (prevPeriod == null)
                {
                    prevPeriod = period;
                }
                periodsC.Add(prevPeriod);
                // The pending period is cleared once it is a move, a NoGps gap or at least
                // minStopTimeMins long; otherwise it is checked against the next period.
                if (prevPeriod is RouteMovePeriod || (prevPeriod.Duration.TotalMinutes >= minStopTimeMins || prevPeriod is RouteNoGpsPeriod))
                {
                    prevPeriod = null;
                }
            }
            return periodsC;
        }

        /// <summary>
        /// Folds any period of at most ShortPeriodsFilterTime minutes into the period before it by
        /// stretching that period's end time, and joins consecutive periods of the same type into
        /// the earlier one.
        /// </summary>
        private static List<SpecialRoutePeriod> FilterShortPeriods(IEnumerable<SpecialRoutePeriod> periods)
        {
            var res = new List<SpecialRoutePeriod>();
            SpecialRoutePeriod period = null;
            foreach (var curPeriod in periods)
            {
                if (period != null && curPeriod.Duration <= TimeSpan.FromMinutes(ShortPeriodsFilterTime))
                {
                    period.EndDateTime = curPeriod.EndDateTime;
                    continue;
                }
                if (period != null)
                {
                    var prev = res.Count == 0 ? null : res.Last();
                    if (prev != null && prev.SpecialPeriodType == period.SpecialPeriodType)
                    {
                        prev.EndDateTime = period.EndDateTime;
                    }
                    else
                    {
                        res.Add(period);
                    }
                }
                period = curPeriod;
            }
            if (res.Count == 0) res.Add(period);
            return res;
        }

        private static void SetPeriodAvgSpeedToNull(SpecialRoutePeriod period)
        {
            period.AvgSpeed = 0;
            period.Distance = 0;
        }

        /// <summary>
        /// It only receives non-agricultural move sub-periods, which are Move or Tral. A Tral that
        /// is shorter than the vehicle's MinStopTime, or that follows a Tral, is absorbed into the
        /// previous sub-period whatever that period's type; a Move that follows a Move is absorbed
        /// too. Example with a MinStopTime of 2 minutes: Move 5 min, Tral 1 min, Move 3 min become
        /// a single Move.
        /// </summary>
        private static List<SpecialRoutePeriod> FilterMovePeriod(IEnumerable<SpecialRoutePeriod> periods, Terminal terminal)
        {
            var minLeght = TimeSpan.FromMinutes(MinimalMoveTime);
            var minStopTime = terminal.Vehicle.Params.FilterOptions.MinStopTime;
            var res = new List<SpecialRoutePeriod>();
            SpecialRoutePeriod prevPeriod = null;
            foreach (var curPeriod in periods)
            {
                if(curPeriod.SpecialPeriodType==PeriodType.Tral)
                {
                    if(prevPeriod !=null)
                    {
                        if(curPeriod.Duration<minStopTime || curPeriod.SpecialPeriodType==prevPeriod.SpecialPeriodType)
                        {
                            prevPeriod.EndDateTime=curPeriod.EndDateTime;
                            prevPeriod.Points.AddRange(curPeriod.Points);
                        }
                        else
                        {
                            res.Add(curPeriod);
                        }
                    }
                    else
                    {
                        res.Add(curPeriod);
                    }

                }
                else if(curPeriod.SpecialPeriodType==PeriodType.Move)
                {
                    if(prevPeriod!=null)
                    {
                        if( curPeriod.SpecialPeriodType==prevPeriod.SpecialPeriodType)
                        {
                            prevPeriod.EndDateTime=curPeriod.EndDateTime;
                            prevPeriod.Points.AddRange(curPeriod.Points);
                        }
                        else
                        {
                            res.Add(curPeriod);
                        }
                    }
                    else
                    {
                        res.Add(curPeriod);
                    }

                }

                // After a merge, the previous sub-period ends where the current one does, so it
                // stays the merge target; otherwise the current sub-period takes its place.
                if (prevPeriod != null)
                {
                    if (prevPeriod.EndDateTime != curPeriod.EndDateTime)
                    {
                        prevPeriod = curPeriod;
                    }
                    
                }
                else
                {
                    prevPeriod = curPeriod;
                }

                
            }
            return res;
        }
        /// <summary>
        /// Consecutive ActiveWork pieces, and StopIdle pieces shorter than time that follow them,
        /// are gathered into one open ActiveWork period, which is the first such piece extended in
        /// place. A longer StopIdle, any StopIdle of a transport object, or any other type closes
        /// the open period and is emitted after it. Example with time set to 5 minutes: ActiveWork
        /// 10 min, StopIdle 2 min, ActiveWork 5 min become one ActiveWork period.
        /// </summary>
        private static List<SpecialRoutePeriod> FilterStopPeriod(IEnumerable<SpecialRoutePeriod> periods, TimeSpan time, bool isTransport)
        {
            var res = new List<SpecialRoutePeriod>();
            SpecialRoutePeriod openPeriod = null;
            SpecialRoutePeriod prevPeriod = null;
            foreach (var curPeriod in periods)
            {
                if (curPeriod.SpecialPeriodType == PeriodType.StopIdle)
                {
                    if (curPeriod.Duration < time && !isTransport)
                    {
                        if (openPeriod != null)
                        {
                            openPeriod.Points.AddRange(curPeriod.Points);
                            openPeriod.EndDateTime = curPeriod.EndDateTime;
                        }
                        else
                        {
                            if (prevPeriod != null && prevPeriod.SpecialPeriodType == PeriodType.ActiveWork)
                            {
                                openPeriod = curPeriod;
                                openPeriod.SpecialPeriodType = PeriodType.ActiveWork;
                            }
                            else
                            {
                                res.Add(curPeriod);
                            }
                        }
                    }
                    else
                    {
                        if (openPeriod != null)
                        {
                            res.Add(openPeriod); 
                            openPeriod = null;
                        }
                        res.Add(curPeriod);
                    }
                }
                else if(curPeriod.SpecialPeriodType == PeriodType.ActiveWork)
                {
                    if (openPeriod != null)
                    {
                        openPeriod.SpecialPeriodType = PeriodType.ActiveWork;
                        openPeriod.Points.AddRange(curPeriod.Points);
                        openPeriod.EndDateTime = curPeriod.EndDateTime;
                    }
                    else
                    {
                        openPeriod = curPeriod;
                    }
                }
                else
                {
                    if(openPeriod != null)
                    {
                        res.Add(openPeriod);
                        openPeriod = null;
                    }
                    res.Add(curPeriod);
                }
                prevPeriod = curPeriod;
            }
            // Flushes the open period at the end so that trailing active work is kept.
            if(openPeriod != null)
            {
                res.Add(openPeriod); 
            }
            // The pass above can emit StopIdle pieces back to back, for example a short one with
            // no open period followed by a long one, so they are joined here.
            res = FilterDuplicateStop(res);
            return res;
        }

        /// <summary>
        /// Each run of consecutive StopIdle periods collapses into its first member, which takes
        /// over the later points and the last end time; any other type ends the run and is copied
        /// through.
        /// </summary>
        private static List<SpecialRoutePeriod> FilterDuplicateStop(IEnumerable<SpecialRoutePeriod> periods)
        {
            var res = new List<SpecialRoutePeriod>();
            SpecialRoutePeriod prevStopPeriod = null;
            foreach (var curPeriod in periods)
            {
                if (curPeriod.SpecialPeriodType == PeriodType.StopIdle)
                {
                    if(prevStopPeriod == null)
                    {
                        prevStopPeriod = curPeriod;
                        res.Add(curPeriod);
                    }
                    else
                    {
                        prevStopPeriod.Points.AddRange(curPeriod.Points);
                        prevStopPeriod.EndDateTime = curPeriod.EndDateTime;
                    }
                }
                else
                {
                    res.Add(curPeriod);
                    prevStopPeriod = null;
                }
            }
            return res;
        }


        /// <summary>
        /// Checks run in priority order, and the first match wins; waitUnloading receives the
        /// bunker-filling state. Example in a move period with the engine on, the mechanism on and
        /// unloading on: Tral fails because the engine runs, so WorkUnloading is returned before
        /// MoveUnloading is tested. Any period type other than Move or Stop yields Stop.
        /// </summary>
        private static PeriodType GetAgriState(bool engine, bool mech, bool speed, bool unloading, bool waitUnloading, RoutePeriodType periodType)
        {
            if (periodType == RoutePeriodType.Move)
            {
                if(engine == false && speed == true)
                {
                    return PeriodType.Tral;
                }
                if(unloading
                 && mech)
                {
                    return PeriodType.WorkUnloading;
                }
                if (unloading)
                {
                    return PeriodType.MoveUnloading;
                }
                if (waitUnloading && !mech)
                {
                    return PeriodType.MoveToUnloading;
                }
                if (!mech)
                {
                    return PeriodType.Move;
                }
                return PeriodType.ActiveWork;
            }
            if (periodType == RoutePeriodType.Stop)
            {
                if (unloading)
                {
                    return PeriodType.Unloading;
                }
                if (waitUnloading)
                {
                    return PeriodType.WaitForUnloading;
                }
                if (engine && !mech)
                {
                    return PeriodType.StopIdle;
                }
                if (engine)
                {
                    return PeriodType.ActiveWork;
                }
                // With the engine off the result is Stop either way, because the fall-through
                // below also returns Stop.
                if (!mech)
                {
                    return PeriodType.Stop;
                }
            }
            return PeriodType.Stop;
        }

        /// <summary>
        /// Same rules as GetAgriState without the unloading and filling checks. A move point is
        /// Tral when the engine is off while moving and Move otherwise; a stop point is StopIdle,
        /// ActiveWork or Stop depending on engine and mechanism.
        /// </summary>
        private static PeriodType GetCurState(bool engine, bool mech, bool speed, RoutePeriodType periodType)
        {
            if (periodType == RoutePeriodType.Move)
            {
                if(engine == false && speed == true)
                {
                    return PeriodType.Tral;
                }
                return PeriodType.Move;
            }
            if (periodType == RoutePeriodType.Stop)
            {
                if (engine && !mech)
                {
                    return PeriodType.StopIdle;
                }
                if (engine)
                {
                    return PeriodType.ActiveWork;
                }
                if (!mech)
                {
                    return PeriodType.Stop;
                }
            }
            return PeriodType.Stop;
        }

        /// <summary>
        /// Zero or negative speed counts as standing.
        /// </summary>
        private static IEnumerable<bool> GetSpeedArray(IList<RoutePoint> points)
        {
            var res = new bool[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                res[i] = points[i].Speed > 0;
            }
            return res;
        }

        /// <summary>
        /// Totals distance over moving sub-periods only, writing Stage, AvgSpeed and possibly
        /// Distance and StageSummary on each one as it goes.
        /// </summary>
        public static double CalcStage(this IEnumerable<SpecialRoutePeriod> periods)
        {
            return periods.Where(period => period.SpecialPeriodType == PeriodType.Move 
                || period.SpecialPeriodType == PeriodType.Tral 
                || period.SpecialPeriodType == PeriodType.MoveToUnloading 
                || period.SpecialPeriodType == PeriodType.MoveUnloading).Sum(period => CalcStage(period));
        }

        /// <summary>
        /// Recomputes distance from the sub-period's own points through a temporary
        /// RouteMovePeriod. StageSummary grows only when the new stage differs from the stored
        /// Distance, which is then set equal to it, so a second call over unchanged points adds
        /// nothing more.
        /// </summary>
        private static double CalcStage(SpecialRoutePeriod period)
        {
            var movePeriod = new RouteMovePeriod {Points = period.Points};
            period.Stage = movePeriod.CalcDistance(true);
            period.AvgSpeed = movePeriod.CalcAvgSpeed();
            if(period.Distance != period.Stage)
            {
                period.Distance = period.Stage;
                period.StageSummary += period.Stage;
            }
            return period.Stage;
        }

        /// <summary>
        /// Adds up each base period's own CalcStage result.
        /// </summary>
        public static double CalcStage(this IEnumerable<RoutePeriodBase> periods)
        {
            return periods.Sum(p => p.CalcStage());
        }
    }
}
