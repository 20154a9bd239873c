/*
 * Builds a special-equipment report for one vehicle: it loads the terminal's track for the
 * requested interval, turns it into a Route processed by days, classifies each day's periods
 * against the motor sensor, and totals technical hours, motor hours, percentages, fuel and
 * distance in a SpecialEquipmentReportObject. MakeReport(object) loads the data and sets up the
 * route, then hands over to the private MakeReport(Route, options), which fills the per-day groups
 * and the totals. That loop gathers unfiltered periods in _allPeriods, which CalcMotoHours(report)
 * and CalculateTralStage read afterwards. ReportClick handles clicks in a shown report: it parses
 * a semicolon-separated message, rebuilds a route for the clicked day or row and shows it on the
 * map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reporting.Properties;

namespace ZalbeNex.Reporting.Builders
{
    public class SpecialEquipmentReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Unfiltered periods of every processed day. The private MakeReport resets the list at its
        /// start, and the motor-hour totals and the Tral distance read it only after the day loop
        /// has filled it.
        /// </summary>
        private List<SpecialRoutePeriod> _allPeriods;

        /// <summary>
        /// Name and description come from resources. ReportName is the fixed key
        /// "SpecialEquipment".
        /// </summary>
        public SpecialEquipmentReportBuilder()
        {
            Name = Resources.SpecialEquipmentReportBuilder_Name;
            Description = Resources.SpecialEquipmentReportBuilder_Description;
            ReportName = "SpecialEquipment";
        }

        /// <summary>
        /// Flattens the day groups into one RoutePeriodCollection, group by group and in period
        /// order, converting each period with FromSpecialPeriod.
        /// </summary>
        private static RoutePeriodCollection GetRoutePeriods(SpecialEquipmentReportObject reportObject)
        {
            var totalPeriods = new RoutePeriodCollection();
            foreach (var periodGroup in reportObject.DayGroupedPeriods.GroupList)
            {
                foreach (var routePeriod in periodGroup.Periods)
                {
                    totalPeriods.Add(FromSpecialPeriod(routePeriod));
                }
            }
            return totalPeriods;
        }

        private static RoutePeriodBase FromSpecialPeriod(SpecialRoutePeriod p)
        {
            RoutePeriodBase period;
            // Move and Tral become move periods. Stop, StopIdle and ActiveWork become stop
            // periods. NoGps and Break become NoGps move periods. Any other type throws
            // ArgumentOutOfRangeException.
            switch (p.SpecialPeriodType)
            {
                case PeriodType.Move:
                case PeriodType.Tral:
                    period = new RouteMovePeriod
                    {
                        PeriodType = RoutePeriodType.Move
                    };
                    break;
                case PeriodType.Stop:
                case PeriodType.StopIdle:
                case PeriodType.ActiveWork:
                    // A stop period is placed at its first point, so these types need a non-empty
                    // Points list here.
                    period = new RouteStopPeriod
                    {
                        PeriodType = RoutePeriodType.Stop,
                        Lat = p.Points[0].Lat,
                        Lon = p.Points[0].Lon
                    };
                    break;
                case PeriodType.NoGps:
                case PeriodType.Break:
                    period = new RouteMovePeriod
                    {
                        PeriodType = RoutePeriodType.NoGps
                    };
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            // Times and points are set after the switch, so every mapped type gets them the same
            // way.
            period.BeginDateTime = p.BeginDateTime;
            period.EndDateTime = p.EndDateTime;
            period.Points = p.Points;
            return period;
        }

        /// <summary>
        /// Returns null when there is no usable motor sensor, when the track is empty, or when a
        /// cancel is pending after loading. reportParams must be a SpecialEquipmentReportParams, or
        /// the cast throws.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var config = ReportManager.Config;
            UpdateProgress(0, Resources.Reports_LoadingData);
            var options = (SpecialEquipmentReportParams) reportParams;

            var motorSensor = options.Vehicle.Terminal.Profile.Sensors.GetSensor<MotorSensor>();
            // A missing motor sensor, or one in NoDetermine mode, ends the build before any data
            // is loaded.
            if (motorSensor == null || motorSensor.WorkMode == MotorSensorWorkMode.NoDetermine)
            {
                return null;
            }

            UpdateProgress(0, Resources.Reports_LoadingData);
            var terminal = options.Vehicle.Terminal;
            var points = LoadDataTrack(terminal, options.BeginDateTime, options.EndDateTime);
            // The cancel check comes after the possibly slow track load, so a cancel during
            // loading is still honoured.
            if (points.Count == 0 || CancellationPending) return null;

            UpdateProgress(10, Resources.SpecialEquipmentReportBuilder_Build_ProcessStandsMoving);

            var route = new Route(terminal, options.BeginDateTime, options.EndDateTime, points);
            var filterOptions = options.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterOptions);

            // The route bounds are narrowed from the requested interval to the first and last
            // processed period. First and Last throw if ProcessDataByDays produced no periods. The
            // move and stop times computed next are later used for the route percentages.
            route.BeginDateTime = route.Periods.First().BeginDateTime;
            route.EndDateTime = route.Periods.Last().EndDateTime;
            route.CalcMoveTime();
            route.CalcStopTime();
            route.CalcAvgSpeed();
            route.ObjectName = options.Vehicle.GosNumber;

            return MakeReport(route, options);
        }

        /// <summary>
        /// Always switches off temperature display, saves the config and clears the report routes,
        /// even when Message is null. The message fields are: report index, row index within the
        /// day, a date of which only the calendar day is used, and the terminal serial number, e.g.
        /// "2;5;&lt;date&gt;;&lt;serial&gt;".
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();
            ReportManager.ReportRoutes.Clear();
            var options = (SpecialEquipmentReportParams)e.ReportResult.ReportOptions;
            if (e.Message != null)
            {
                var split = e.Message.Split(';');
                var reportIndex = int.Parse(split[0]);

                var report = GetView(reportIndex);
                var vehicleId = split[3];

                // The vehicle is found by terminal serial number. If no vehicle matches, the click
                // does nothing more.
                var vehicle = ReportManager.Vehicles.Where(v => v.Terminal.SerialNo.Equals(vehicleId)).FirstOrDefault();

                if (vehicle == null)
                {
                    return;
                }

                var route = report.ReportRoute;
                route.Periods.Clear();

                // The window covers the clicked calendar day from midnight to 23:59:59.
                var beginTime = DateTime.Parse(split[2]).Date;
                var endTime = new DateTime(beginTime.Year, beginTime.Month, beginTime.Day, 23, 59, 59);

                // A click on a day's date cell shows the whole day's route. All three branches end
                // with the same rescale, scale, notify, show and refresh sequence.
                if (e.AttributeName.Equals("DataReportObject_DayGroupedPeriods_GroupList_Date"))
                {
                    route.Periods.AddRange(CreateRoute(vehicle, beginTime, endTime, false).Periods);
                    var route1 = report.ReportRoute;
                    route1.Terminal = options.Vehicle.Terminal;

                    route1.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                    ReportManager.Host.ScaleMap(route1);
                    ReportManager.RouteBuilded(route1);
                    ReportManager.Host.ShowMap();
                    ReportManager.GisManager.CurrentMapControl.Refresh();
                    return;
                }

                // A click on the period cell also loads the whole day, and it assigns the rebuilt
                // period list to the route as well.
                if (e.AttributeName.Equals("ReportPeriod"))
                {
                    route.Periods.AddRange(CreateRoute(vehicle, beginTime, endTime, false).Periods);
                    var route1 = report.ReportRoute;
                    route1.Terminal = options.Vehicle.Terminal;
                    route1.Periods = route.Periods;

                    route1.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                    ReportManager.Host.ScaleMap(route1);
                    ReportManager.RouteBuilded(route1);
                    ReportManager.Host.ShowMap();
                    ReportManager.GisManager.CurrentMapControl.Refresh();
                    return;
                }

                var reportObject = (SpecialEquipmentReportObject)report.ReportResult.ReportObject;
                // Days are matched by full calendar date. n[0] is the list of rows shown for that
                // day.
                var n = reportObject.DayGroupedPeriods.GroupList.Where(x => x.Date.Date == beginTime).Select(x => x.Periods).ToList();
                if (n[0] == null)
                {
                    return;
                }

                // The row index points into the day's displayed Periods, which are the filtered
                // list built with options.FilterTime, not the unfiltered one. For example, "3"
                // selects the fourth displayed row, and the route is rebuilt for that row's own
                // begin and end.
                var selectedIndex = int.Parse(split[1]);
                var period = n[0][selectedIndex];

                route.Periods.Clear();
                route.Periods.AddRange(CreateRoute(vehicle, period.BeginDateTime, period.EndDateTime, false).Periods);

                route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                ReportManager.Host.ScaleMap(route);
                ReportManager.RouteBuilded(route);
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Looks in a group report for the given terminal's day whose day of month equals date.Day.
        /// Months are not compared, so day 5 of any month matches. If that day's period list is
        /// missing or empty, it recurses one day forward or back and keeps stepping day by day
        /// until it finds a non-empty list.
        /// </summary>
        private static List<SpeciaVehiclePeriod> GetNextDay(DateTime date, SpecialEquipmentGroupReportObject reportObject, string vehicleId, bool isNextDay)
        {
            var p = reportObject.Reports.Where(r => r.TerminalSerialNo == vehicleId)
                .SelectMany(r => r.Days, (r, d) => new { r, d })
                .Where(a => a.d.Date.Day == date.Day)
                .Select(a => a.d.Period)
                .FirstOrDefault();
            var day = isNextDay ? date.AddDays(1) : date.Subtract(TimeSpan.FromDays(1));
            if (p != null && p.Count != 0)
            {
                return p;
            }
            return GetNextDay(day, reportObject, vehicleId, isNextDay);
        }

        /// <summary>
        /// With no motor sensor, the report is returned holding only its header fields. A cancel
        /// during or after the day loop returns null.
        /// </summary>
        private SpecialEquipmentReportObject MakeReport(Route route, SpecialEquipmentReportParams options)
        {
            _allPeriods = new List<SpecialRoutePeriod>();
            var report = new SpecialEquipmentReportObject
            {
                Name = Name,
                BeginDateTime = options.BeginDateTime,
                EndDateTime = options.EndDateTime,
                ObjectName = route.ObjectName,
                TerminalSerialNo = route.Terminal.SerialNo,
                ShowDailyDiag = options.ShowDailyChart,
                ShowTotalDiag = options.ShowTotalChart,
                ShowOnlyTotals = options.ShowOnlyTotals,
                TabText = string.Format("{0} ({1})", Name, options.Vehicle.GosNumber)
            };

            var profile = route.Terminal.Profile;
            var sensors = profile.Sensors;
            var motorSensor = sensors.GetSensor<MotorSensor>();
            if (motorSensor == null)
            {
                return report;
            }
            var fuelSensor = sensors.GetSensor<FuelCalculationSesnor>();

            // Periods are grouped by the calendar date they begin on, so a period crossing
            // midnight counts entirely toward its start day.
            var dayGroupedPeriods = route.Periods.GroupBy(o => o.BeginDateTime.Date);

            // FilterPercents is a static setting, so the value set here applies to every DayStats.
            DayStats.FilterPercents = 0.1;
            // This whole-route pass with the user's filter time is used only for the fuel total in
            // CalculateDrt.
            var summaryPeriods = route.Periods.ProcessPeriods(
                route.Terminal,
                motorSensor,
                options.FilterTime,
                ReportManager);

            foreach (var routePeriodGroup in dayGroupedPeriods)
            {
                if (CancellationPending) return null;
                var periodGroup = new SpecialEquipmentPeriodGroup
                {
                    Date = routePeriodGroup.Key,
                    BeginMovesDateTime = DateTime.MinValue,
                    EndMovesDateTime = DateTime.MinValue,
                    SumDistance = 0,
                    MoveTime = TimeSpan.Zero,
                    StopTime = TimeSpan.Zero
                };

                var tempPeriods = new List<SpecialRoutePeriod>();
                var realPeriods = new List<SpecialRoutePeriod>();
                // Each day is processed twice. The pass with options.FilterTime gives the
                // displayed rows and the technical hours.
                var tmpRoutePeriods = routePeriodGroup.ProcessPeriods(route.Terminal, motorSensor, options.FilterTime, ReportManager);
                tempPeriods.AddRange(tmpRoutePeriods);

                // The pass with a zero filter gives the motor hours, idle time, stop time and the
                // contents of _allPeriods.
                var tmpRealPeriods = routePeriodGroup.ProcessPeriods(route.Terminal, motorSensor, TimeSpan.FromMinutes(0), ReportManager);
                realPeriods.AddRange(tmpRealPeriods);

                tempPeriods.CalcStage();
                realPeriods.CalcStage();
                // CalcStage runs once per day list here, and again on _allPeriods after every day
                // has been added.
                _allPeriods.AddRange(realPeriods);

                periodGroup.Periods = tempPeriods;
                
                // Every period that is not a plain Stop counts here, including StopIdle, NoGps,
                // Break and Tral. If there is none, both bounds stay MinValue, so Duration is zero
                // and Worked is false.
                var moveStopPeriods = periodGroup.Periods.Where(o => o.SpecialPeriodType != PeriodType.Stop).ToList();
                if (moveStopPeriods.Count > 0)
                {
                    // The active-work bounds are set only when the day has ActiveWork or Move
                    // periods.
                    var activeWork = moveStopPeriods.Where(o => o.SpecialPeriodType == PeriodType.ActiveWork || o.SpecialPeriodType == PeriodType.Move).ToList();
                    if (activeWork.Count > 0)
                    {
                        periodGroup.BeginActiveWork = activeWork.First().BeginDateTime;
                        periodGroup.EndActiveWork = activeWork.Last().EndDateTime;
                    }
                    periodGroup.BeginMovesDateTime = moveStopPeriods.First().BeginDateTime;
                    periodGroup.EndMovesDateTime = moveStopPeriods.Last().EndDateTime;
                }
                periodGroup.Duration = periodGroup.EndMovesDateTime - periodGroup.BeginMovesDateTime;
                periodGroup.ActiveDuration = periodGroup.EndActiveWork - periodGroup.BeginActiveWork;

                // Technical hours come from the filtered periods, and moving counts as active
                // work.
                var stats = SpecialEquipmentStatsBuilder.CalculateStats(tempPeriods);

                periodGroup.ActiveTechHours = stats.WorkHours + stats.MoveHours;
                periodGroup.StopTechHours = stats.StopHours;
                periodGroup.IdleTechHours = stats.IdleHours;
                // Two DayStats are added per day: DayStatsTech from the filtered periods and
                // DayStats from the unfiltered ones. Both count WorkHours as work plus move.
                var dayStats = new DayStats
                {
                    IdleHours = stats.IdleHours,
                    WorkHours = stats.WorkHours + stats.MoveHours,
                    StopHours = stats.StopHours,
                    Date = periodGroup.Date
                };
                dayStats.CalculatePers();

                report.DayGroupedPeriods.TechActiveHours += dayStats.WorkHours;
                report.DayGroupedPeriods.TechIdleHours += dayStats.IdleHours;
                report.DayGroupedPeriods.TechStopHours += dayStats.StopHours;
                report.DayGroupedPeriods.DayStatsTech.Add(dayStats);

                stats = SpecialEquipmentStatsBuilder.CalculateStats(realPeriods);
                periodGroup.MotoHours = stats.MotoHours;
                periodGroup.WorkMotoHours = stats.WorkHours;
                // This overwrites the day's initial zero StopTime with the stop hours from the
                // unfiltered pass.
                periodGroup.StopTime = stats.StopHours;
                periodGroup.IdleMotoHours = stats.IdleHours;
                // A day counts as worked when its non-stop periods span a non-zero time.
                periodGroup.Worked = periodGroup.BeginMovesDateTime != periodGroup.EndMovesDateTime;

                report.DayGroupedPeriods.GroupList.Add(periodGroup);

                dayStats = new DayStats
                {
                    IdleHours = stats.IdleHours,
                    WorkHours = stats.WorkHours + stats.MoveHours,
                    StopHours = stats.StopHours,
                    Date = periodGroup.Date
                };
                dayStats.CalculatePers();

                report.DayGroupedPeriods.DayStats.Add(dayStats);
            }

            _allPeriods.CalcStage();
            if (CancellationPending) return null;

            route.OverallTime = route.EndDateTime - route.BeginDateTime;

            // Both shares are taken of route.Duration. Because this is double division, a zero
            // duration gives NaN or infinity instead of an exception.
            route.StopTimePers = ((route.StopTime.TotalSeconds * 100) / route.Duration.TotalSeconds);
            route.MoveTimePers = ((route.MoveTime.TotalSeconds * 100) / route.Duration.TotalSeconds);
            route.MaxSpeed = route.GetMaxSpeed();

            var stats1 = SensorExtensions.FilterRoute(motorSensor, route.Terminal, route.AllPoints);
            route.MotorIdleTime = stats1.IdlingTime;
            route.MotorWorkTime = stats1.WorkedTime;
            // Idle time is expressed as a share of worked time. For example, 30 minutes idle and 2
            // hours worked give 25.
            route.MotorIdleTimePers = (double)stats1.IdlingTime.Ticks / (double)stats1.WorkedTime.Ticks * 100;

            if (fuelSensor != null)
            {
                // FuelSpent is set only when the profile has a fuel calculation sensor.
                report.DayGroupedPeriods.FuelSpent = CalculateDrt(fuelSensor, summaryPeriods, route.Terminal.Vehicle);
            }
            report.DayGroupedPeriods.StageSummary = CalculateTralStage(_allPeriods);

            report.DayGroupedPeriods.Distance = route.Distance;
            report.DayGroupedPeriods.MotorWorkTime = route.MotorWorkTime;
            report.DayGroupedPeriods.MotorIdleTime = route.MotorIdleTime;
            // The motor-hour totals are computed once from all unfiltered periods, not summed from
            // the per-day values.
            CalcMotoHours(report);

            report.DayGroupedPeriods.OverallTime = route.EndDateTime - route.BeginDateTime;
            // The overall time is rebuilt from days, hours, minutes and seconds, which drops
            // fractions of a second. For example, 1.02:03:04.7 becomes 1.02:03:04.
            // route.OverallTime keeps the untruncated value.
            report.DayGroupedPeriods.OverallTime = new TimeSpan(
                report.DayGroupedPeriods.OverallTime.Days,
                report.DayGroupedPeriods.OverallTime.Hours,
                report.DayGroupedPeriods.OverallTime.Minutes,
                report.DayGroupedPeriods.OverallTime.Seconds);
            route.CalcEstimatedFuelSpent(ReportManager);
            // The label joins the estimated fuel amount, a fixed unit suffix and the route's own
            // fuel label.
            report.DayGroupedPeriods.FuelSpentLabel = route.FuelSpent + " л. " + route.FuelSpentLabel;

            // The denominator is idle, stop, work and move time. The work share includes moving,
            // so the three shares add up to about 100. For example, idle 1 h, stop 2 h, work 4 h
            // and move 1 h give 12.5, 25 and 62.5. A zero total gives NaN.
            var full = report.DayGroupedPeriods.IdleMotoHours.TotalSeconds 
                + report.DayGroupedPeriods.StopTime.TotalSeconds 
                + report.DayGroupedPeriods.WorkMotoHours.TotalSeconds 
                + report.DayGroupedPeriods.MoveTime.TotalSeconds;
            report.DayGroupedPeriods.IdleMotoPercentage = Math.Round(report.DayGroupedPeriods.IdleMotoHours.TotalSeconds * 100 / full, 1);
            report.DayGroupedPeriods.StopPercentage = Math.Round(report.DayGroupedPeriods.StopTime.TotalSeconds * 100 / full, 1);
            report.DayGroupedPeriods.WorkMotoPercentage = Math.Round((report.DayGroupedPeriods.WorkMotoHours.TotalSeconds + report.DayGroupedPeriods.MoveTime.TotalSeconds) * 100 / full, 1);

            // The technical shares use the per-day filtered hours summed in the loop.
            full = report.DayGroupedPeriods.TechStopHours.TotalSeconds
                + report.DayGroupedPeriods.TechActiveHours.TotalSeconds 
                + report.DayGroupedPeriods.TechIdleHours.TotalSeconds;
            report.DayGroupedPeriods.TechIdlePercentage = Math.Round(report.DayGroupedPeriods.TechIdleHours.TotalSeconds * 100 / full, 1);
            report.DayGroupedPeriods.TechStopPercentage = Math.Round(report.DayGroupedPeriods.TechStopHours.TotalSeconds * 100 / full, 1);
            report.DayGroupedPeriods.TechWorkPercentage = Math.Round(report.DayGroupedPeriods.TechActiveHours.TotalSeconds * 100 / full, 1);

            var timeFormatType = MotoHoursFormat;
            report.DayGroupedPeriods.IdleMotoHoursInfo = TimeFormatter.ToString(report.DayGroupedPeriods.IdleMotoHours, timeFormatType);
            report.DayGroupedPeriods.WorkMotoHoursInfo = TimeFormatter.ToString(report.DayGroupedPeriods.WorkMotoHours, timeFormatType);
            report.DayGroupedPeriods.MotoHoursInfo = TimeFormatter.ToString(report.DayGroupedPeriods.MotoHours, timeFormatType);

            // Track points are dropped from every displayed period only after all totals are
            // computed, so nothing above can be moved below this. ReportClick rebuilds routes
            // through CreateRoute and does not read these points.
            foreach (var group in report.DayGroupedPeriods.GroupList)
            {
                foreach (var period in group.Periods)
                {
                    period.Points = null;
                }
            }

            return report;

        }

        /// <summary>
        /// Sums the fuel of Move, StopIdle and ActiveWork periods. A Stop period's fuel is counted
        /// only when the period just before it is one of those three types. A first Stop, or one
        /// after a Stop, Tral, NoGps or Break period, is not counted, and Tral, NoGps and Break
        /// themselves add nothing. For example, Move 3.2, Stop 0.4 and ActiveWork 5.0 give 8.6,
        /// rounded to one decimal.
        /// </summary>
        private double CalculateDrt(FuelCalculationSesnor fuelSensor, List<SpecialRoutePeriod> periods, Vehicle vehicle)
        {
            double a = 0, b = 0, d = 0;

            SpecialRoutePeriod p = null;
            foreach (var period in periods)
            {
                if (period.SpecialPeriodType == PeriodType.StopIdle)
                {
                    var fuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, period.Points, vehicle.Terminal.Profile);
                    b += fuelSpent;
                }
                else if (period.SpecialPeriodType == PeriodType.Move)
                {
                    var fuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, period.Points, vehicle.Terminal.Profile);
                    a += fuelSpent;
                }
                else if (period.SpecialPeriodType == PeriodType.ActiveWork)
                {
                    var fuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, period.Points, vehicle.Terminal.Profile);
                    d += fuelSpent;
                }
                else if (period.SpecialPeriodType == PeriodType.Stop)
                {
                    var fuelSpent = RouteExtensions.CalculateFuelSpent(fuelSensor, period.Points, vehicle.Terminal.Profile);
                    if (p != null)
                    {
                        if (p.SpecialPeriodType == PeriodType.Move)
                        {
                            a += fuelSpent;
                        }
                        else if (p.SpecialPeriodType == PeriodType.StopIdle)
                        {
                            b += fuelSpent;
                        }
                        else if (p.SpecialPeriodType == PeriodType.ActiveWork)
                        {
                            d += fuelSpent;
                        }
                    }
                }
                // The predecessor is updated on every period, including Stop ones. So in two Stops
                // in a row, the second has a Stop as its predecessor.
                p = period;
            }
            return Math.Round(a + b + d, 1);
        }

        /// <summary>
        /// Adds each day's values onto whatever totals the object already holds, without resetting
        /// them first.
        /// </summary>
        private void CalcMotoHours(SpecialEquipmentGroupedPeriods periods)
        {
            foreach (var routePeriodGroup in periods.GroupList)
            {
                periods.MotoHours += routePeriodGroup.MotoHours;
                periods.IdleMotoHours += routePeriodGroup.IdleMotoHours;
                periods.WorkMotoHours += routePeriodGroup.WorkMotoHours;
                periods.StopTime += routePeriodGroup.StopTime;
            }
        }

        /// <summary>
        /// Overwrites the report totals with stats over _allPeriods, so it must run after the day
        /// loop has filled that list.
        /// </summary>
        private void CalcMotoHours(SpecialEquipmentReportObject report)
        {
            var stats = SpecialEquipmentStatsBuilder.CalculateStats(_allPeriods);
            report.DayGroupedPeriods.MotoHours = stats.MotoHours;
            report.DayGroupedPeriods.IdleMotoHours = stats.IdleHours;
            report.DayGroupedPeriods.WorkMotoHours = stats.WorkHours;
            report.DayGroupedPeriods.StopTime = stats.StopHours;
            report.DayGroupedPeriods.MoveTime = stats.MoveHours;
        }

        /// <summary>
        /// Sums the distance of Tral periods across all unfiltered days and rounds to one decimal.
        /// For example, 1.24 plus 0.93 gives 2.2.
        /// </summary>
        private double CalculateTralStage(List<SpecialRoutePeriod> periods)
        {
            var @where = periods.Where(p => p.SpecialPeriodType == PeriodType.Tral);
            double a1 = 0;
            foreach (var specialRoutePeriod in @where)
            {
                a1 += specialRoutePeriod.Distance;
            }
            return Math.Round(a1, 1);
        }
    }
}
