/*
 * Builds a group report for special equipment over a date range. For each vehicle in each selected
 * group it loads the track and splits it into periods twice: once with the user's filter time and
 * once with the vehicle's own minimum stop time. It then makes report rows and, for each calendar
 * day, engine and vehicle time shares plus fuel figures from a level sensor, a flow sensor and
 * norms. Per-vehicle totals add the days together and can render pie and stacked-column images
 * with ZedGraph. Progress moves by a fixed step that InitData, ProcessVehicleData and
 * CalculateStatisticsForAllPeriods share through ref parameters. A click handler reads a semicolon
 * message and redraws the matching day, period, fuelling or GPS gap on the map.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;


using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Routes.Validation;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reporting.Objects;
using ZedGraph;
using ZalbeNex.Reports.Fuel;

#endregion

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Overrides MakeReport to produce the report object and ReportClick to handle a click message.
    /// All other members are private helpers that these two call, directly or through each other.
    /// </summary>
    internal class SpecialEquipmentGroupReportBuilder : ReportBaseBuilder
    {
        #region Constructors

        /// <summary>
        /// Name and Description come from resources, while ReportName is a fixed string. MakeReport
        /// later reuses Name as both the report name and the tab text.
        /// </summary>
        public SpecialEquipmentGroupReportBuilder()
        {
            Name = Resources.SpecialEquipmentGroupReportBuilder_Name;
            Description = Resources.SpecialEquipmentGroupReportBuilder_Description;

            ReportName = "SpecialEquipmentGroup";
        }

        #endregion

        #region Init report data

        /// <summary>
        /// Loads one vehicle's track for the report range and bundles it with the sensors the later
        /// steps read. Returns null when there are no points or a cancellation is seen, and the
        /// caller then skips the vehicle. On success current moves forward by two steps. An early
        /// return after loading moves it by one.
        /// </summary>
        private InfoVehicle InitData(SpecialEquipmentGroupReportParams options, Vehicle vehicle, ref double current, ref double step)
        {
            current = UpdateProgress(current, step, Resources.Reports_LoadingData);

            // The terminal, not the vehicle, is the source of the points. The same begin and end
            // times bound both the load and the Route built from it.
            List<RoutePoint> points = LoadDataTrack(vehicle.Terminal, options.BeginDateTime, options.EndDateTime);
            // A vehicle with no points for the range is skipped without any placeholder row,
            // unlike a vehicle without a motor sensor.
            if (points == null || points.Count == 0) return null;

            // This may be null. Every flow-sensor calculation later checks FuelCalculationSesnor
            // against null before using it.
            FuelCalculationSesnor fuelCalculationSensor = vehicle.Terminal.Profile.Sensors.GetSensor<FuelCalculationSesnor>();
            // SingleOrDefault throws if the profile has more than one main fuel sensor.
            FuelSensor fuelSensor = vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(p => !p.IsAdditional).SingleOrDefault();
            // Only the first additional level sensor is kept. Any further additional level sensors
            // in the profile are ignored.
            FuelSensor addFuelSensor = vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(s => s.IsAdditional).FirstOrDefault();

            if (CancellationPending) return null;

            // The route covers the whole report range and is processed day by day with the
            // vehicle's filter options. Its Periods, AllPoints, Distance and MoveTime are read by
            // every later step for this vehicle.
            Route route = new Route(vehicle.Terminal, options.BeginDateTime, options.EndDateTime, points);
            FilterParams vehicleTerminalFilter = route.Terminal.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(vehicleTerminalFilter);

            if (CancellationPending) return null;

            // This is the second progress step of InitData. The first was taken before the track
            // was loaded.
            current = UpdateProgress(current, step, Resources.Reports_DataProcess);

            return new InfoVehicle
                    {
                        Route = route,
                        Vehicle = vehicle,
                        FuelSensor = fuelSensor,
                        FuelCalculationSesnor = fuelCalculationSensor,
                        AdditionalFuelSensor = addFuelSensor
                    };
        }

        #endregion

        #region Build report

        /// <summary>
        /// Walks every vehicle of every group in order. Vehicles with a motor sensor and track data
        /// get a full report and a totals entry. Vehicles without a motor sensor get only a name
        /// row. The report and its totals are added in the same step, so entries at the same
        /// position in Reports and TotalStatistics belong to the same vehicle.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            // The cast throws InvalidCastException when the parameters are of any other type.
            var options = (SpecialEquipmentGroupReportParams)reportParams;

            var specialVehicleReports = new List<SpecialVehicleReport>();
            var additionalVehicleReports = new List<SpecialVehicleReport>();

            // total counts every vehicle, including those without a motor sensor and those skipped
            // for lack of points. Those vehicles take no progress steps, so the final progress
            // value can stay below 100.
            int total = options.VehiclesGroups.Sum(i => i.Vehicles.Count);
            // Each vehicle is given seven progress steps, so the bar reaches 100% after all
            // vehicles. With 2 vehicles the step is 100 / 14 ≈ 7.14. If the groups contain no
            // vehicles, total is 0, and 100D / 0 gives positive infinity instead of throwing.
            double step = 100D / (total * 7);
            double current = 0D;
            // One entry is added for each vehicle that gets a full report. ReportClick later looks
            // vehicles up by terminal serial number, not by position.
            var totalStatisticses = new List<TotalStatistics>();

            foreach (var group in options.VehiclesGroups)
            {
                foreach (var vehicle in group.Vehicles)
                {
                    // The motor sensor decides which path a vehicle takes. Without one, no track
                    // is loaded for it at all.
                    var motorSensor = vehicle.Terminal.Profile.Sensors.GetSensor<MotorSensor>();
                    if (motorSensor != null)
                    {
                        // InitData uses two progress steps, ProcessVehicleData three and
                        // CalculateStatisticsForAllPeriods two, which gives the seven steps per
                        // vehicle used to size step.
                        var vehicleData = InitData(options, vehicle, ref  current, ref  step);
                        if (vehicleData != null)
                        {
                            // This is set here rather than in InitData. CalcFuel, CalcFuelDrt,
                            // CalcFuelEstimated and the norm work rate all read
                            // InfoVehicle.MotorSensor, so it must be set before ProcessVehicleData
                            // runs.
                            vehicleData.MotorSensor = motorSensor;
                            // A null result means a cancellation was seen inside. The vehicle is
                            // then left out of both lists.
                            var specialVehicleReport = ProcessVehicleData(options, motorSensor, vehicleData, ref current, ref step);
                            if (specialVehicleReport != null)
                            {
                                // The two fuel flags are passed as the raw options, without the
                                // sensor checks. CalculateStatisticsForAllPeriods repeats the
                                // FuelSensor and FuelCalculationSesnor null checks itself.
                                totalStatisticses.Add(CalculateStatisticsForAllPeriods(specialVehicleReport,
                                                                                       vehicleData,
                                                                                       options.IsCalculateDut,
                                                                                       options.IsCalculateDrt,
                                                                                       options.ShowDailyChart,
                                                                                       options.ShowTotalChart,
                                                                                       options.BeginDateTime,
                                                                                       options.EndDateTime,
                                                                                       ref current,
                                                                                       ref step));
                                // The report is added right after its totals, so both lists grow
                                // together, one entry per processed vehicle.
                                specialVehicleReports.Add(specialVehicleReport);
                            }
                        }
                    }
                    else
                    {
                        // A vehicle without a motor sensor is listed only by its state number, in
                        // the additional list.
                        additionalVehicleReports.Add(new SpecialVehicleReport { GosNumber = vehicle.GosNumber });
                    }
                }
            }

            // The report is built whenever at least one vehicle appears in either list.
            if (specialVehicleReports.Count == 0 && additionalVehicleReports.Count == 0) return null;

            // Vehicles without a motor sensor appear only in AdditionalReport. Fully processed
            // vehicles appear in Reports, each with a matching entry in TotalStatistics.
            var specialEquipmentGroupReportObject = new SpecialEquipmentGroupReportObject
            {
                BeginDateTime = options.BeginDateTime,
                EndDateTime = options.EndDateTime,
                TypeReportCode = options.ReportTypeCode,
                Reports = specialVehicleReports,
                AdditionalReport = additionalVehicleReports,
                Name = Name,
                TabText = Name,
                TotalStatistics = totalStatisticses,
                IsShowDailyDiagram = options.ShowDailyChart,
                IsShowTotalDiagram = options.ShowTotalChart
            };
            return specialEquipmentGroupReportObject;
        }

        /// <summary>
        /// Turns one vehicle's route into report rows and per-day statistics. It builds two period
        /// lists and optionally runs a level-sensor analysis over the whole range to make the rows.
        /// It then groups the rows by calendar day and, for each day, computes time shares and fuel
        /// figures. Any cancellation check that fires returns null, and the partial report is
        /// dropped.
        /// </summary>
        private SpecialVehicleReport ProcessVehicleData(SpecialEquipmentGroupReportParams options, MotorSensor motorSensor, InfoVehicle infoVehicle, ref double current, ref double step)
        {
            if (CancellationPending) return null;

            current = UpdateProgress(current, step, Resources.Reports_DataProcess);

            // This is the vehicle's own minimum stop time, used for the second period list. The
            // first list uses options.FilterTime instead.
            TimeSpan minimalStopTrue = infoVehicle.Vehicle.Terminal.Vehicle.Params.FilterOptions.MinStopTime;

            List<SpecialRoutePeriod> routePeriodsTrue = infoVehicle.Route.Periods
                .ProcessPeriods(infoVehicle.Vehicle.Terminal, motorSensor, options.FilterTime, ReportManager);
            // Two period lists come from the same route. The "true" list uses the user's filter
            // time. The "false" list uses the vehicle's own minimum stop time and is used for
            // engine statistics and trailer distance.
            List<SpecialRoutePeriod> routePeriodsFalse = infoVehicle.Route.Periods
                .ProcessPeriods(infoVehicle.Vehicle.Terminal, motorSensor, minimalStopTrue, ReportManager);
            // Both lists are prepared here, before any of their periods are read below.
            routePeriodsTrue.CalcStage();
            routePeriodsFalse.CalcStage();

            // Trailer distance is taken from the list built with the vehicle's own minimum stop
            // time. It is later subtracted from the route distance to give the vehicle's own
            // distance.
            infoVehicle.TralStage = CalculateTralStage(routePeriodsFalse);

            // A fuel column is shown only when its option is on and the matching sensor exists.
            // The same pair of conditions decides whether CalcFuelDut and CalcFuelDrt run for each
            // day.
            bool isShowDrtFuleSpent =
                options.IsCalculateDrt && infoVehicle.FuelCalculationSesnor != null;
            bool isShowDutFuleSpent =
                options.IsCalculateDut && infoVehicle.FuelSensor != null;

            SpecialVehicleReport specialVehicleReport = new SpecialVehicleReport
            {
                GosNumber = infoVehicle.Vehicle.GosNumber,
                IsShowDutFuelSpent = isShowDutFuleSpent,
                IsShowDrtFuelSpent = isShowDrtFuleSpent,
            };

            //расчитываем топливо
            List<SpeciaVehiclePeriod> speciaVehiclePeriods = new List<SpeciaVehiclePeriod>();
            // The whole-range level-sensor analysis sets the begin and end volumes and the filling
            // and draining amounts and counts that the totals show. Its detection periods become
            // the report rows.
            if (infoVehicle.FuelSensor != null)
            {
                // The fixed arguments false, 0 and 540 are passed to FuelControl in the same way
                // in CalcFuel.
                FuelControl fuelControl = new FuelControl(options.BeginDateTime, options.EndDateTime,
                                                            infoVehicle.FuelSensor.Options, infoVehicle.Vehicle, false, 0, 540);
                fuelControl.Process(false, false, false, null);
                if (CancellationPending) return null;

                FuelReportResults fuelResults = fuelControl.FuelResults(ReportManager);

                infoVehicle.BeginFuelVolume = fuelResults.BeginVolume;
                infoVehicle.EndFuelVolume = fuelResults.EndVolume;
                infoVehicle.FillingVolume = fuelResults.FillingsUpVolume;
                infoVehicle.DragingVolume = fuelResults.FillingsDownVolume;
                // Fillings and drainings are counted by type. An event of any other type adds to
                // neither count.
                infoVehicle.CountFilling =
                    fuelResults.FuelFillings.Where(t => t.EnumFillingType == AvozkType.Filling).Count();
                infoVehicle.CountDraging =
                    fuelResults.FuelFillings.Where(t => t.EnumFillingType == AvozkType.Draining).Count();

                // This builder is set up with the same fields as in CalcFuel, so the rows here and
                // the daily level-sensor figures are split by the same settings.
                var fuelReport = new FuelReportTotalsBuilder
                {
                    FuelValues = fuelControl.AvgFuelZag1,
                    Info = new FuelSpentDetectionInfo(),
                    OzkPeriods = fuelControl.OzkPeriods,
                    FuelSensorPrecision = infoVehicle.FuelSensor.Options.Precision,
                    AllowSpentAtStops = true
                };
                // Duration is the whole route's move time in hours. FactSpent is the level
                // sensor's total spent over the report range.
                FuelSpentBase fuelSpentData = new FuelSpentBase()
                {
                    Duration = infoVehicle.Route.MoveTime.TotalHours,
                    FactSpent = fuelResults.FuelSpent
                };

                if(CancellationPending) return null;

                FuelSpentNorms fuelSpentNorms = new FuelSpentNorms(infoVehicle.Vehicle, ReportManager.Config);

                // The loop below reads fuelReport.Info.Periods after this call. The last argument
                // is 0 here, while CalcFuel passes the sensor's minimum calibration value.
                fuelReport.CalculateTotals(
                    routePeriodsTrue,
                    infoVehicle.FuelSensor.Options.Type,
                    fuelSpentNorms,
                    fuelSpentData,
                    fuelResults,
                    infoVehicle.Route.Distance, 0);

                // When a level sensor exists, the rows come from the fuel report periods, which
                // include fuellings and drains. Otherwise the rows come directly from the route
                // periods and have no fuel columns.
                foreach (FuelReportPeriod fuelReportPeriod in fuelReport.Info.Periods)
                {
                    // Each fuel report period becomes one row. That includes the filling and
                    // draining periods, which ReportClick later shows as markers.
                    SpeciaVehiclePeriod specialVehiclePeriod = new SpeciaVehiclePeriod();

                    specialVehiclePeriod.PeriodType = fuelReportPeriod.PeriodType;
                    specialVehiclePeriod.PeriodTypeCode = fuelReportPeriod.PeriodTypeCode;
                    specialVehiclePeriod.PeriodName = fuelReportPeriod.PeriodName;
                    specialVehiclePeriod.BeginDateTime = fuelReportPeriod.BeginDateTime;
                    specialVehiclePeriod.EndDateTime = fuelReportPeriod.EndDateTime;
                    // The display times keep hours and minutes only. The full BeginDateTime and
                    // EndDateTime are kept as well, because the daily grouping and the map clicks
                    // need them.
                    specialVehiclePeriod.BeginTime = fuelReportPeriod.BeginDateTime.ToString("HH:mm");
                    specialVehiclePeriod.EndTime = fuelReportPeriod.EndDateTime.ToString("HH:mm");
                    specialVehiclePeriod.Duration = TimeFormatter.ToString(fuelReportPeriod.Duration, TimeFormatType.HoursMinutesSeconds);
                    specialVehiclePeriod.AverageSpeed = Math.Round(fuelReportPeriod.AverageSpeed, 1);
                    specialVehiclePeriod.Stage = Math.Round(fuelReportPeriod.Stage, 1);
                    specialVehiclePeriod.Address = fuelReportPeriod.Address;
                    // Fuel values are rounded to whole units, while speed and distance keep one
                    // decimal place.
                    specialVehiclePeriod.Spent = Math.Round(fuelReportPeriod.FuelSpent);
                    specialVehiclePeriod.FuelBefore = Math.Round(fuelReportPeriod.BeginFuelLevel);
                    specialVehiclePeriod.FuelAfter = Math.Round(fuelReportPeriod.EndFuelLevel);

                    speciaVehiclePeriods.Add(specialVehiclePeriod);
                }
            }
            else
            {
                // Without a level sensor, each user-filter route period becomes one row.
                // PeriodTypeCode is then the integer value of the period type enum.
                foreach (var period in routePeriodsTrue)
                {
                    var specialVehiclePeriod = new SpeciaVehiclePeriod();
                    specialVehiclePeriod.PeriodType = period.SpecialPeriodType;
                    specialVehiclePeriod.PeriodTypeCode = (int)period.SpecialPeriodType;
                    specialVehiclePeriod.PeriodName = period.PeriodName;
                    specialVehiclePeriod.BeginDateTime = period.BeginDateTime;
                    specialVehiclePeriod.EndDateTime = period.EndDateTime;
                    specialVehiclePeriod.BeginTime = period.BeginDateTime.ToString("HH:mm");
                    specialVehiclePeriod.EndTime = period.EndDateTime.ToString("HH:mm");
                    specialVehiclePeriod.Duration = TimeFormatter.ToString(period.Duration, TimeFormatType.HoursMinutesSeconds);
                    specialVehiclePeriod.AverageSpeed = Math.Round(period.AvgSpeed, 1);
                    specialVehiclePeriod.Stage = Math.Round(period.Stage, 1);
                    specialVehiclePeriod.Address = period.Address;
                    speciaVehiclePeriods.Add(specialVehiclePeriod);
                }
            }

            // This is the second of the three progress steps in this method. It is taken after the
            // rows are built and before the daily loop.
            if (CancellationPending) return null;

            current = UpdateProgress(current, step, Resources.Reports_DataProcess);

            //расчёты за сутки
            var dayPeriods = speciaVehiclePeriods.GroupBy(p => p.BeginDateTime.Date);

            // Rows are grouped by the calendar date of their start, so a row that crosses midnight
            // belongs wholly to its start day. GroupBy keeps the order of first appearance, so
            // days come out in row order.
            foreach (var specialPeriod in dayPeriods)
            {
                // The two comparisons together mean "same calendar date as the key". These points
                // are passed only to the flow-sensor calculation.
                List<RoutePoint> pointsForDay = infoVehicle.Route.AllPoints
                    .Where(p => p.DateTime.Date >= specialPeriod.Key && p.DateTime.Date <= specialPeriod.Key)
                    .ToList();
                // A route period belongs to the day only if it lies fully between the day's first
                // row start and last row end. This relies on the rows being in time order.
                IEnumerable<SpecialRoutePeriod> routePeriodsTrueDay = routePeriodsTrue.Where(d => d.BeginDateTime >= specialPeriod.First().BeginDateTime && d.EndDateTime <= specialPeriod.Last().EndDateTime);
                IEnumerable<SpecialRoutePeriod> routePeriodsFalseDay = routePeriodsFalse.Where(d => d.BeginDateTime >= specialPeriod.First().BeginDateTime && d.EndDateTime <= specialPeriod.Last().EndDateTime);

                // Vehicle figures come from the user-filter list and engine figures from the
                // vehicle-minimum-stop list, each restricted to the day's window.
                var statsTrue = SpecialEquipmentStatsBuilder.CalculateStats(routePeriodsTrueDay);
                var statsFalse = SpecialEquipmentStatsBuilder.CalculateStats(routePeriodsFalseDay);

                // MoveActiveTime is move plus work. The engine figures take work alone as
                // MotoWork, and the move time is added to it only in the report totals.
                var vehicleDayPeriod = new SpecialVehicleDayPeriods
                    {
                        Date = specialPeriod.Key,
                        Period = specialPeriod.ToList(),

                        EngineTimeStatistics = new EngineTimeStatistics
                            {
                                TimeOfEngineOff = statsFalse.StopHours,
                                MotoHours = statsFalse.MotoHours,
                                MotoWork = statsFalse.WorkHours,
                                StopIdleTime = statsFalse.IdleHours
                            },
                        VehicleTimeStatistics = new VehicleTimeStatistics
                            {
                                MoveActiveTime = statsTrue.MoveHours + statsTrue.WorkHours,
                                StopIdleTime = statsTrue.IdleHours,
                                StopTime = statsTrue.StopHours,
                                MoveTime = statsTrue.MoveHours,
                                ActiveTime = statsTrue.WorkHours
                            }
                    };

                //включение двигателя
                double sum = statsFalse.StopHours.TotalSeconds + statsFalse.WorkHours.TotalSeconds +
                                statsFalse.MoveHours.TotalSeconds + statsFalse.IdleHours.TotalSeconds;

                // Each share is rounded to one decimal on its own, so the three shown together can
                // total 99.9 or 100.1. On a day whose four times are all zero, every share is NaN.
                vehicleDayPeriod.EngineTimeStatistics.StopEnginePercent =
                    Math.Round(statsFalse.StopHours.TotalSeconds * 100 / sum, 1);
                vehicleDayPeriod.EngineTimeStatistics.StopIdleEnginePercent =
                    Math.Round(statsFalse.IdleHours.TotalSeconds * 100 / sum, 1);
                // Work under load includes movement, so the three percentages shown together cover
                // the whole sum. For example, stop 2 h, idle 1 h, work 3 h and move 4 h give 20%,
                // 10% and 70%.
                vehicleDayPeriod.EngineTimeStatistics.MotoWorkEnginePercent =
                    Math.Round((statsFalse.WorkHours.TotalSeconds + statsFalse.MoveHours.TotalSeconds) * 100 / sum, 1);

                //ТС
                sum = statsTrue.MoveHours.TotalSeconds + statsTrue.WorkHours.TotalSeconds +
                        statsTrue.IdleHours.TotalSeconds + statsTrue.StopHours.TotalSeconds;
                // For example, move 3 h, work 1 h, idle 1 h and stop 5 h give a stop share of 50%,
                // an idle share of 10% and a move-plus-work share of 40%.
                vehicleDayPeriod.VehicleTimeStatistics.StopTimeVehiclePercent =
                    Math.Round(statsTrue.StopHours.TotalSeconds * 100 / sum, 1);
                vehicleDayPeriod.VehicleTimeStatistics.StopIdleTimeVehiclePercent =
                    Math.Round(statsTrue.IdleHours.TotalSeconds * 100 / sum, 1);
                vehicleDayPeriod.VehicleTimeStatistics.MoveActiveTimeVehiclePercent =
                    Math.Round((statsTrue.MoveHours.TotalSeconds + statsTrue.WorkHours.TotalSeconds) * 100 / sum, 1);

                // The fuel steps must follow the block above. CalcFuelDut and CalcFuelDrt divide
                // by the VehicleTimeStatistics times, and CalcFuelEstimated multiplies the
                // EngineTimeStatistics times by the norms.
                if (options.IsCalculateDut && infoVehicle.FuelSensor != null)
                {
                    CalcFuelDut(vehicleDayPeriod, infoVehicle);
                }

                if (options.IsCalculateDrt && infoVehicle.FuelCalculationSesnor != null)
                {
                    // Only the vehicle-minimum-stop periods that lie inside the day's window are
                    // passed, together with all raw points of that calendar date.
                    CalcFuelDrt(vehicleDayPeriod, infoVehicle, routePeriodsFalseDay.ToList(), pointsForDay);
                }

                // The norm-based estimate runs for every day, whether or not the vehicle has level
                // or flow sensors.
                CalcFuelEstimated(vehicleDayPeriod, infoVehicle);

                // This runs last because it fills in only the begin and end times and the
                // durations, using the finished rows.
                CalculateStatisticsForDay(vehicleDayPeriod);
                // Days are added in the order of the grouping, which is the order of the rows.
                specialVehicleReport.Days.Add(vehicleDayPeriod);
            }

            // A cancellation here drops the whole vehicle, even though all its days are already
            // built.
            if (CancellationPending) return null;

            current = UpdateProgress(current, step, Resources.Reports_DataProcess);

            // TerminalSerialNo is the key that ReportClick and GetNextDay use to find this
            // vehicle's days.
            specialVehicleReport.TerminalSerialNo = infoVehicle.Vehicle.Terminal.SerialNo;

            return specialVehicleReport;
        }

        /// <summary>
        /// Combines one vehicle's days into report totals. Distances and whole-range volumes come
        /// from InfoVehicle, and the times and the norm and flow figures are daily sums. The
        /// level-sensor figures are recomputed over the whole report range by CalcFuel. Rates are
        /// worked out only where their divisor is positive. Charts are drawn only when their flags
        /// are set, and the method returns null on cancellation.
        /// </summary>
        private TotalStatistics CalculateStatisticsForAllPeriods(SpecialVehicleReport specialVehicleReport, InfoVehicle infoVehicle, bool isShowDutFuelSpent, bool isShowDrtFuelSpent, bool isShowDailyChart, bool isShowTotalChart, DateTime beginDateTime, DateTime endDateTime, ref double current, ref double step)
        {
            // The route distance is rounded to 0.1 before the rounded trailer distance is
            // subtracted. For example, 152.36 km with 12.04 km of trailer gives 152.4 − 12.0 =
            // 140.4.
            TotalStatistics totalStatistics = new TotalStatistics
                {
                    Stage = Math.Round(infoVehicle.Route.Distance, 1) - infoVehicle.TralStage,
                    TralStage = infoVehicle.TralStage,
                    BeginFuelVolume = Math.Round(infoVehicle.BeginFuelVolume, 1),
                    EndFuelVolume = Math.Round(infoVehicle.EndFuelVolume, 1),
                    FillingVolume = Math.Round(infoVehicle.FillingVolume, 1),
                    DragingVolume = Math.Round(infoVehicle.DragingVolume, 1),
                    CountFilling = infoVehicle.CountFilling,
                    CountDraging = infoVehicle.CountDraging,
                };

            EngineTimeStatistics engineTimeStatisticsTotal = new EngineTimeStatistics();
            VehicleTimeStatistics vehicleTimeStatisticsTotal = new VehicleTimeStatistics();

            // There is one figure set per source: norms, flow sensor and level sensor. Each starts
            // at its defaults and is filled only when its source applies.
            FuelInfo estimatedSpent = new FuelInfo();
            FuelInfo drtSpent = new FuelInfo();
            FuelInfo dutSpent = new FuelInfo();

            // There is one point list per stacked segment. X holds the true daily percentage and Y
            // the bar height after the 3% floor. The text list holds the day labels.
            PointPairList engineTimeStatisticsStopPercentDia = new PointPairList();
            PointPairList engineTimeStatisticsStopIdlePercentDia = new PointPairList();
            PointPairList engineTimeStatisticsActiveWorkPercentDia = new PointPairList();
            List<string> engineTimeStatisticsUhDiaText = new List<string>();

            PointPairList vehicleTimeStatisticsStopPercentDia = new PointPairList();
            PointPairList vehicleTimeStatisticsStopIdlePercentDia = new PointPairList();
            PointPairList vehicleTimeStatisticsMoveActivePercentDia = new PointPairList();
            List<string> vehicleTimeStatisticsUhDiaText = new List<string>();

            // CalcFuel adds to spent and to the three part sums rather than setting them, so these
            // must start at zero. The begin and end volumes are overwritten.
            double fuelSpentStopIdle = 0;
            double fuelSpentActive = 0;
            double fuelSpentMove = 0;
            double tempSpent = 0;
            double reportBeginVolume = 0;
            double reportEndVolume = 0;
            double fillingDragingSpentDuration = 0;

            System.TimeSpan sumActiveWork = new System.TimeSpan(0);

            FuelSpentNorms fuelSpentNorms = new FuelSpentNorms(infoVehicle.Vehicle, ReportManager.Config);
            if (isShowDutFuelSpent && infoVehicle.FuelSensor != null)
            {
                // This uses the whole report range, not the day windows. The total can therefore
                // differ from the sum of the daily level-sensor values, each of which covers only
                // its day's first row to last row.
                CalcFuel(beginDateTime, endDateTime, infoVehicle.FuelSensor, infoVehicle, ref tempSpent, ref reportBeginVolume, ref reportEndVolume, ref fuelSpentStopIdle, ref fuelSpentMove, ref fuelSpentActive, ref fillingDragingSpentDuration);
                dutSpent.StopIdleSpent = fuelSpentStopIdle;
                dutSpent.MoveSpent = fuelSpentMove;
                dutSpent.ActiveSpent = fuelSpentActive;
                // Only the total is rounded here. Each part is rounded below, and only when its
                // divisor is positive.
                dutSpent.TotalSpent = Math.Round(tempSpent, 1);
            }

            if (CancellationPending) return null;

            current = UpdateProgress(current, step, Resources.Reports_DataProcess);

            //Расход топлива по нормах
            estimatedSpent.MoveSpent = totalStatistics.Stage * fuelSpentNorms.MoveNorm / 100;

            // The norm move estimate was set just above from the distance without trailer. The
            // loop adds the daily norm idle, work and total figures, but no daily move figure.
            foreach (SpecialVehicleDayPeriods dayPeriod in specialVehicleReport.Days)
            {
                engineTimeStatisticsTotal.TimeOfEngineOff += dayPeriod.EngineTimeStatistics.TimeOfEngineOff;
                engineTimeStatisticsTotal.StopIdleTime += dayPeriod.EngineTimeStatistics.StopIdleTime;
                // The total for work under load includes the vehicle's move time, to match the
                // daily percentage. sumActiveWork keeps work alone, for litres per hour.
                engineTimeStatisticsTotal.MotoWork += dayPeriod.EngineTimeStatistics.MotoWork + dayPeriod.VehicleTimeStatistics.MoveTime;
                sumActiveWork += dayPeriod.EngineTimeStatistics.MotoWork;
                engineTimeStatisticsTotal.MotoHours += dayPeriod.EngineTimeStatistics.MotoHours;

                vehicleTimeStatisticsTotal.StopTime += dayPeriod.VehicleTimeStatistics.StopTime;
                vehicleTimeStatisticsTotal.StopIdleTime += dayPeriod.VehicleTimeStatistics.StopIdleTime;
                vehicleTimeStatisticsTotal.MoveActiveTime += dayPeriod.VehicleTimeStatistics.MoveActiveTime;
                vehicleTimeStatisticsTotal.MoveTime += dayPeriod.VehicleTimeStatistics.MoveTime;

                //расчётное
                estimatedSpent.StopIdleSpent += dayPeriod.EstimatedSpent.StopIdleSpent;
                // Each day's norm total also includes the additional device usage. That amount
                // appears in none of the parts.
                estimatedSpent.ActiveSpent += dayPeriod.EstimatedSpent.ActiveSpent;
                estimatedSpent.TotalSpent += dayPeriod.EstimatedSpent.TotalSpent;

                //РТ
                if (isShowDrtFuelSpent && infoVehicle.FuelCalculationSesnor != null)
                {
                    // Daily flow-sensor parts and totals are summed only when the option is on and
                    // the vehicle has a flow sensor. Otherwise drtSpent keeps its defaults.
                    drtSpent.StopIdleSpent += dayPeriod.DRTSpent.StopIdleSpent;
                    drtSpent.MoveSpent += dayPeriod.DRTSpent.MoveSpent;
                    drtSpent.ActiveSpent += dayPeriod.DRTSpent.ActiveSpent;
                    drtSpent.TotalSpent += dayPeriod.DRTSpent.TotalSpent;
                }

                //стековая диаграмма ЭУ


                double stopEnginePercent = dayPeriod.EngineTimeStatistics.StopEnginePercent < 3 ? 3 : dayPeriod.EngineTimeStatistics.StopEnginePercent;
                // Bar heights below 3% are raised to 3 so that thin segments stay visible, while X
                // keeps the true value for the labels. For example, 1.2% is stored as X 1.2 and Y
                // 3.
                double stopIdleEnginePercent = dayPeriod.EngineTimeStatistics.StopIdleEnginePercent < 3 ? 3 : dayPeriod.EngineTimeStatistics.StopIdleEnginePercent;
                double activeWorkEnginePercent = dayPeriod.EngineTimeStatistics.MotoWorkEnginePercent < 3 ? 3 : dayPeriod.EngineTimeStatistics.MotoWorkEnginePercent;

                engineTimeStatisticsStopPercentDia.Add(dayPeriod.EngineTimeStatistics.StopEnginePercent, stopEnginePercent);
                engineTimeStatisticsStopIdlePercentDia.Add(dayPeriod.EngineTimeStatistics.StopIdleEnginePercent, stopIdleEnginePercent);
                engineTimeStatisticsActiveWorkPercentDia.Add(dayPeriod.EngineTimeStatistics.MotoWorkEnginePercent, activeWorkEnginePercent);
                // The label is the day and the month, each with two digits, such as 05.03.
                engineTimeStatisticsUhDiaText.Add(dayPeriod.Date.Day.ToString("00") + "." + dayPeriod.Date.Month.ToString("00"));

                //стековая диаграмма ТС

                double stopTimePercent = dayPeriod.VehicleTimeStatistics.StopTimeVehiclePercent < 3 ? 3 : dayPeriod.VehicleTimeStatistics.StopTimeVehiclePercent;
                double stopIdleTimePercent = dayPeriod.VehicleTimeStatistics.StopIdleTimeVehiclePercent < 3 ? 3 : dayPeriod.VehicleTimeStatistics.StopIdleTimeVehiclePercent;
                double activeTimePercent = dayPeriod.VehicleTimeStatistics.MoveActiveTimeVehiclePercent < 3 ? 3 : dayPeriod.VehicleTimeStatistics.MoveActiveTimeVehiclePercent;

                // The vehicle chart uses the same floor and label scheme as the engine chart
                // above.
                vehicleTimeStatisticsStopPercentDia.Add(dayPeriod.VehicleTimeStatistics.StopTimeVehiclePercent, stopTimePercent);
                vehicleTimeStatisticsStopIdlePercentDia.Add(dayPeriod.VehicleTimeStatistics.StopIdleTimeVehiclePercent, stopIdleTimePercent);
                vehicleTimeStatisticsMoveActivePercentDia.Add(dayPeriod.VehicleTimeStatistics.MoveActiveTimeVehiclePercent, activeTimePercent);
                vehicleTimeStatisticsUhDiaText.Add(dayPeriod.Date.Day.ToString("00") + "." + dayPeriod.Date.Month.ToString("00"));
            }

            if (CancellationPending) return null;

            current = UpdateProgress(current, step, Resources.Reports_DataProcess);

            //расчёт процентов времени за весь отчётный период
            double sumVehicle;
            // Each litres-per-hour and litres-per-100-km figure is set only when its divisor is
            // positive. Otherwise it keeps its default value.
            if (engineTimeStatisticsTotal.StopIdleTime.TotalHours > 0)
                drtSpent.StopIdleSpentLh = Math.Round(drtSpent.StopIdleSpent / engineTimeStatisticsTotal.StopIdleTime.TotalHours, 1);

            // The flow-sensor work rate divides by work time alone. MotoWork in the engine total
            // also contains move time.
            if (sumActiveWork.TotalHours > 0)
                drtSpent.ActiveSpentLh = Math.Round(drtSpent.ActiveSpent / sumActiveWork.TotalHours, 1);

            if (infoVehicle.Route.Distance > 0)
                drtSpent.MoveSpentLKm = Math.Round(drtSpent.MoveSpent * 100 / infoVehicle.Route.Distance, 1);

            //ДУТ
            if (engineTimeStatisticsTotal.StopIdleTime.TotalHours > 0)
            {
                // The amounts are rounded only inside these branches. When a divisor is zero, the
                // amount stays unrounded.
                dutSpent.StopIdleSpentLh = Math.Round(dutSpent.StopIdleSpent / engineTimeStatisticsTotal.StopIdleTime.TotalHours, 1);
                dutSpent.StopIdleSpent = Math.Round(dutSpent.StopIdleSpent, 1);
            }

            if (sumActiveWork.TotalHours > 0)
            {
                dutSpent.ActiveSpentLh = Math.Round(dutSpent.ActiveSpent / sumActiveWork.TotalHours, 1);
                dutSpent.ActiveSpent = Math.Round(dutSpent.ActiveSpent, 1);
            }

            if (infoVehicle.Route.Distance > 0)
            {
                // The flow and level sensor move figures are per 100 km of the full route
                // distance, including trailer distance. The norm move figure uses the distance
                // without the trailer.
                dutSpent.MoveSpentLKm = Math.Round((dutSpent.MoveSpent) * 100 / infoVehicle.Route.Distance, 1);
                dutSpent.MoveSpent = Math.Round(dutSpent.MoveSpent, 1);
            }

            //расчётное
            estimatedSpent.StopIdleSpent = Math.Round(estimatedSpent.StopIdleSpent, 1);
            estimatedSpent.MoveSpent = Math.Round(estimatedSpent.MoveSpent, 1);
            estimatedSpent.ActiveSpent = Math.Round(estimatedSpent.ActiveSpent, 1);
            estimatedSpent.TotalSpent = Math.Round(estimatedSpent.TotalSpent, 1);
            // A work norm per hour is shown only for motors not in the usual work mode.
            if (infoVehicle.MotorSensor != null && infoVehicle.MotorSensor.WorkModeType != MotorSensorWorkMode.NoDetermine)
            {
                // These rates are the norms themselves, not amount divided by time.
                estimatedSpent.ActiveSpentLh = Math.Round(fuelSpentNorms.WorkNorm, 1);
            }
            estimatedSpent.StopIdleSpentLh = Math.Round(fuelSpentNorms.IdleNorm, 1);
            estimatedSpent.MoveSpentLKm = Math.Round(fuelSpentNorms.MoveNorm, 1);

            // The engine percentages are based on engine-on plus engine-off time. With no data at
            // all the result is NaN.
            sumVehicle = engineTimeStatisticsTotal.MotoHours.TotalSeconds + engineTimeStatisticsTotal.TimeOfEngineOff.TotalSeconds;
            // For example, engine on 6 h, engine off 4 h, idle 1 h and MotoWork 5 h give 40%, 10%
            // and 50%. MotoWork here already includes move time.
            engineTimeStatisticsTotal.StopEnginePercent = Math.Round(engineTimeStatisticsTotal.TimeOfEngineOff.TotalSeconds * 100 / sumVehicle, 1);
            engineTimeStatisticsTotal.StopIdleEnginePercent = Math.Round(engineTimeStatisticsTotal.StopIdleTime.TotalSeconds * 100 / sumVehicle, 1);
            engineTimeStatisticsTotal.MotoWorkEnginePercent = Math.Round(engineTimeStatisticsTotal.MotoWork.TotalSeconds * 100 / sumVehicle, 1);

            // The vehicle percentages are based on stop, idle and move-plus-work time, the same
            // three parts that the pie shows.
            sumVehicle = vehicleTimeStatisticsTotal.StopTime.TotalSeconds + vehicleTimeStatisticsTotal.StopIdleTime.TotalSeconds + vehicleTimeStatisticsTotal.MoveActiveTime.TotalSeconds;
            // For example, stop 5 h, idle 1 h and move-plus-work 4 h give 50%, 10% and 40%.
            vehicleTimeStatisticsTotal.StopTimeVehiclePercent = Math.Round(vehicleTimeStatisticsTotal.StopTime.TotalSeconds * 100 / sumVehicle, 1);
            vehicleTimeStatisticsTotal.StopIdleTimeVehiclePercent = Math.Round(vehicleTimeStatisticsTotal.StopIdleTime.TotalSeconds * 100 / sumVehicle, 1);
            vehicleTimeStatisticsTotal.MoveActiveTimeVehiclePercent = Math.Round(vehicleTimeStatisticsTotal.MoveActiveTime.TotalSeconds * 100 / sumVehicle, 1);

            // The pie images are made only with the total chart option. Otherwise those fields
            // keep their defaults.
            if (isShowTotalChart)
            {
                totalStatistics.CircularDiagramWorkEngine = DrawCircularDiagram(engineTimeStatisticsTotal.StopEnginePercent,
                                                                   engineTimeStatisticsTotal.StopIdleEnginePercent,
                                                                   engineTimeStatisticsTotal.MotoWorkEnginePercent);
                totalStatistics.CircularDiagramWorkVehicle = DrawCircularDiagram(vehicleTimeStatisticsTotal.StopTimeVehiclePercent,
                                                                   vehicleTimeStatisticsTotal.StopIdleTimeVehiclePercent,
                                                                   vehicleTimeStatisticsTotal.MoveActiveTimeVehiclePercent);
            }

            if (isShowDailyChart)
            {
                // Each chart has one column per day, in day order. The strings passed here are the
                // legend captions. DrawFullStackedColumnDiagram changes the point lists it is
                // given.
                totalStatistics.FullStackedColumnDiagramWorkEngine =
                    DrawFullStackedColumnDiagram(engineTimeStatisticsStopPercentDia,
                                                 engineTimeStatisticsStopIdlePercentDia,
                                                 engineTimeStatisticsActiveWorkPercentDia,
                                                 engineTimeStatisticsUhDiaText,
                                                 "Простой с выкл. двигателем",
                                                 "Простой на холостом ходу",
                                                 "Работа под нагрузкой");
                totalStatistics.FullStackedColumnDiagramWorkVehicle =
                    DrawFullStackedColumnDiagram(vehicleTimeStatisticsStopPercentDia,
                                                 vehicleTimeStatisticsStopIdlePercentDia,
                                                 vehicleTimeStatisticsMoveActivePercentDia,
                                                 vehicleTimeStatisticsUhDiaText,
                                                 "Простой с выкл. двигателем",
                                                 "Простой на холостом ходу",
                                                 "Активная работа (включая движение)");
            }

            totalStatistics.EngineTimeStatisticsTotal = engineTimeStatisticsTotal;
            totalStatistics.VehicleTimeStatisticsTotal = vehicleTimeStatisticsTotal;

            // The serial number ties this totals entry to its vehicle's report.
            totalStatistics.TerminalSerialNo = infoVehicle.Vehicle.Terminal.SerialNo;

            totalStatistics.EstimatedSpent = estimatedSpent;
            totalStatistics.DRTSpent = drtSpent;
            totalStatistics.DUTSpent = dutSpent;

            return totalStatistics;
        }

        /// <summary>
        /// Draws a pie of up to three shares in fixed grey, amber and green, as an image 290 by 230
        /// in size. The shares are passed as slice values, and the pie's percent labels are worked
        /// out from their proportions.
        /// </summary>
        private Image DrawCircularDiagram(double timePercent1, double timePercent2, double timePercent3)
        {
            GraphPane graphPane = new GraphPane();
            graphPane.Border.IsVisible = false;
            graphPane.XAxis.IsVisible = false;
            graphPane.YAxis.IsVisible = false;
            graphPane.Chart.Border.IsVisible = false;

            // Shares under 0.1% are left out of the pie, so the pie can total slightly less than
            // 100%.
            if (timePercent1 >= 0.1)
            {
                AddSegment(graphPane, Color.FromArgb(128, 128, 128), timePercent1);
            }

            if (timePercent2 >= 0.1)
            {
                AddSegment(graphPane, Color.FromArgb(219, 167, 36), timePercent2);
            }

            if (timePercent3 >= 0.1)
            {
                AddSegment(graphPane, Color.FromArgb(55, 206, 55), timePercent3);
            }

            return graphPane.GetImage(290, 230, 20f);
        }

        /// <summary>
        /// Draws one stacked column per day from three segment lists. It first trims the raised
        /// heights so that each column's heights still add up to its true total. It then removes
        /// segments under 0.1%, labels the remaining segments with their true percentages and
        /// renders a chart that is scaled into a smaller bitmap. The lists are changed in place.
        /// </summary>
        private Image DrawFullStackedColumnDiagram(PointPairList data1, PointPairList data2, PointPairList data3, List<string> date, 
                                                    string label1, string label2, string label3)
        {
            // The pane is taken from a control so that zg.AxisChange can recompute the scales
            // before the image is rendered.
            var zg = new ZedGraphControl();
            GraphPane graphPane = zg.GraphPane; 

            graphPane.BarSettings.Type = BarType.Stack;

            graphPane.Title.IsVisible = false;
            graphPane.Border.IsVisible = false;

            graphPane.Legend.FontSpec.Size = 15f;

            graphPane.YAxis.IsVisible = false;
            graphPane.Chart.Border.IsVisible = false;

            // For each day, X holds the true percentage and Y holds the bar height, which may have
            // been raised to 3%.
            double sum = 0;
            double minBarValue = 0;
            // All three lists were filled in the same loop, so they hold the same number of points
            // and can share an index.
            int count1 = data1.Count;
            for (int index = 0; index < count1; index++)
            {
                // The amounts added by the 3% floor are collected here. A segment whose true share
                // is between 0 and 0.1% is not counted, because it is removed below anyway.
                sum = Math.Abs(data1[index].X - data1[index].Y);
                minBarValue = 0;
                if (sum != 0)
                {
                    if (!(data1[index].X >= 0 && data1[index].X < 0.1))
                        minBarValue += sum;
                }

                sum = Math.Abs(data2[index].X - data2[index].Y);
                if (sum != 0)
                {
                    if (!(data2[index].X >= 0 && data2[index].X < 0.1))
                        minBarValue += sum;
                }

                sum = Math.Abs(data3[index].X - data3[index].Y);
                if (sum != 0)
                {
                    if (!(data3[index].X >= 0 && data3[index].X < 0.1))
                        minBarValue += sum;
                }

                //Проверка на минимального столбца
                double max = data1[index].X > data2[index].X ?
                                data1[index].X > data3[index].X ? data1[index].X : data3[index].X :
                                data2[index].X > data3[index].X ? data2[index].X : data3[index].X;

                // The largest segment is found by its true X and then matched on its Y. Y equals X
                // unless the floor raised it. The matched segment gives back the added height. For
                // example, X values 1.0, 20.0 and 79.0 have Y values 3, 20 and 79. The 2 added to
                // the first is taken from the third, so the heights are 3, 20 and 77, which total
                // 100.
                if (data1[index].Y == max)
                {
                    data1[index].Y -= minBarValue;
                }
                else if (data2[index].Y == max)
                {
                    data2[index].Y -= minBarValue;
                }
                else if (data3[index].Y == max)
                {
                    data3[index].Y -= minBarValue;
                }
                
                // Расчёт значения на столбцах.
                if (data3[index].X < 0.1)
                {
                    // The shares arrive rounded to one decimal, so a share below 0.1 is 0 here.
                    // Folding it into the first segment then leaves that value unchanged. The
                    // checks run for the third segment, then the second, then the first, and the
                    // first is only ever dropped, never folded.
                    data1[index].X += data3[index].X;

                    data3[index].X = 0;
                    data3[index].Y = 0;

                    data2[index].X = Math.Round(data2[index].X, 1);
                    data1[index].X = Math.Round(data1[index].X, 1);
                }

                if (data2[index].X < 0.1)
                {
                    data1[index].X += data2[index].X;

                    data2[index].X = 0;
                    data2[index].Y = 0;

                    data3[index].X = Math.Round(data3[index].X, 1);
                    data1[index].X = Math.Round(data1[index].X, 1);
                }

                // When the first segment is dropped, its share is not moved to any other segment.
                if (data1[index].X < 0.1)
                {
                    data1[index].X = 0;
                    data1[index].Y = 0;

                    data3[index].X = Math.Round(data3[index].X, 1);
                    data2[index].X = Math.Round(data2[index].X, 1);
                }
            }
            
            // The lists are added in the order that the label positions below assume: the first at
            // the base, then the second, then the third. Each fill is a gradient through white,
            // and white borders separate the segments.
            BarItem bar = graphPane.AddBar(label1, data1, Color.FromArgb(169, 169, 169));
            bar.Bar.Fill = new Fill(Color.FromArgb(169, 169, 169), Color.White, Color.FromArgb(169, 169, 169));
            bar.Bar.Border.Color = Color.White;
            bar = graphPane.AddBar(label2, data2, Color.FromArgb(219, 167, 36));
            bar.Bar.Fill = new Fill(Color.FromArgb(219, 167, 36), Color.White, Color.FromArgb(219, 167, 36));
            bar.Bar.Border.Color = Color.White;
            bar = graphPane.AddBar(label3, data3, Color.FromArgb(55, 206, 55));
            bar.Bar.Fill = new Fill(Color.FromArgb(55, 206, 55), Color.White, Color.FromArgb(55, 206, 55));
            bar.Bar.Border.Color = Color.White;

            int count = data1.Count;
            for (int index = 0; index < count; index++)
            {
                if (data1[index].X >= 0.1)
                {
                    // Each label sits at the middle of its segment, using true percentages rather
                    // than raised heights. For example, with 20% and 30% the second label goes at
                    // 20 + 30 − 15 = 35.
                    TextObj textObj = new TextObj(data1[index].X + "%", index + 1.015,
                                                    data1[index].X - data1[index].X / 2);
                    // The X position is index + 1.015, so day index 0 sits at about 1, the first
                    // position on the text axis.
                    AddTextOnDiagram(textObj, graphPane);
                }

                if (data2[index].X >= 0.1)
                {
                    TextObj textObj = new TextObj(data2[index].X + "%", index + 1.015,
                                                    data2[index].X + data1[index].X - data2[index].X / 2);
                    AddTextOnDiagram(textObj, graphPane);
                }

                if (data3[index].X >= 0.1)
                {
                    TextObj textObj = new TextObj(data3[index].X + "%", index + 1.015,
                                                    data2[index].X + data1[index].X + data3[index].X - data3[index].X / 2);
                    AddTextOnDiagram(textObj, graphPane);
                }
            }

            // There is one text label per column, taken from the day labels in the same order as
            // the points.
            graphPane.XAxis.Scale.TextLabels = date.ToArray();
            graphPane.XAxis.Type = AxisType.Text;
            graphPane.XAxis.Scale.FontSpec.Size = 13f;
            graphPane.BarSettings.MinClusterGap = 0.2F;
            // AxisChange must run after all bars and labels are added and before GetImage, so that
            // the scales fit the data.
            zg.AxisChange();
            Bitmap graphic = graphPane.GetImage(910, 330, 1f);
            int width = graphic.Width;
            // Rows 30 to 36 of the rendered chart are painted white across the full width before
            // the image is scaled down.
            for (int height = 30; height <= 36; height++)
            {
                for (int i = 0; i < width; i++)
                {
                    graphic.SetPixel(i, height, Color.White);
                }
            }
            // The final image is the 670 by 218 bitmap, not the 910 by 330 render.
            Image resultImage = new Bitmap(670, 218);
            Graphics resultGraphics = Graphics.FromImage(resultImage);
            // The 910×330 render is drawn at 670×235 onto a 670×218 canvas, so the bottom 17
            // pixels are cropped.
            resultGraphics.DrawImage(graphic, 0, 0, 670, 235);
            return resultImage;
        }

        /// <summary>
        /// Computes one day's level-sensor figures. It runs CalcFuel over the window from the day's
        /// first row to its last row and stores the rounded amounts and rates in DUTSpent. Period
        /// always has at least one row, because it comes from a non-empty group, so First and Last
        /// always find a row.
        /// </summary>
        private void CalcFuelDut(SpecialVehicleDayPeriods vehicleDayPeriod, InfoVehicle infoVehicle)
        {
            double fuelSpentStopIdle = 0;
            double fuelSpentMove = 0;
            double fuelSpentActive = 0;
            double sum = 0;
            double fillingDragingSpentDuration = 0;
            double beginFuelSpent = 0;
            double endFuelSpent = 0;

            // The day's window runs from its first row to its last, so the fuel used between the
            // day's periods falls within it.
            DateTime periodStart = vehicleDayPeriod.Period.First().BeginDateTime;
            DateTime periodEnd = vehicleDayPeriod.Period.Last().EndDateTime;

            if (infoVehicle.FuelSensor != null)
            {
                CalcFuel(periodStart, periodEnd, infoVehicle.FuelSensor, infoVehicle, ref sum,
                                  ref beginFuelSpent, ref endFuelSpent,
                                  ref fuelSpentStopIdle, ref fuelSpentMove, ref fuelSpentActive,
                                  ref fillingDragingSpentDuration);
            }

            // Duration holds the summed fuel amount of fillings and drainings as CalcFuel returns
            // it, not a length of time.
            vehicleDayPeriod.DUTSpent = new FuelInfo
                {
                    TotalSpent = Math.Round(sum, 1),
                    StopIdleSpent = Math.Round(fuelSpentStopIdle, 1),
                    MoveSpent = Math.Round(fuelSpentMove, 1),
                    ActiveSpent = Math.Round(fuelSpentActive, 1),
                    Duration = Math.Round(fillingDragingSpentDuration, 1),
                    BeginFuelSpent = Math.Round(beginFuelSpent, 1),
                    EndFuelSpent = Math.Round(endFuelSpent, 1)
                };

            // Here litres per hour use the vehicle's idle time and its combined move-and-work
            // time. The report totals instead use engine time.
            if (vehicleDayPeriod.VehicleTimeStatistics.StopIdleTime.TotalHours > 0)
            {
                vehicleDayPeriod.DUTSpent.StopIdleSpentLh = Math.Round(vehicleDayPeriod.DUTSpent.StopIdleSpent /
                                                vehicleDayPeriod.VehicleTimeStatistics.StopIdleTime.TotalHours, 1);
            }

            if (vehicleDayPeriod.VehicleTimeStatistics.MoveActiveTime.TotalHours > 0)
            {
                // Move and work fuel share one rate. For example, 12 plus 6 over 3 h of
                // move-and-work time gives 6.0 per hour.
                double movActiveSpent = vehicleDayPeriod.DUTSpent.MoveSpent + vehicleDayPeriod.DUTSpent.ActiveSpent;

                vehicleDayPeriod.DUTSpent.MoveActiveSpentLh =
                    Math.Round(movActiveSpent / vehicleDayPeriod.VehicleTimeStatistics.MoveActiveTime.TotalHours, 1);
            }
        }

        /// <summary>
        /// Computes level-sensor fuel for one time window. It builds a fresh route over the
        /// window's points, splits it into periods with the fuel sensor's minimum stop time, and
        /// runs the fuel analysis over the window. It then splits the sensor's total into move,
        /// idle and work parts. spent and the three parts are added to, the begin and end volumes
        /// are overwritten, and fillingDragingDuration is reset and then set.
        /// </summary>
        private void CalcFuel(DateTime beginTime, DateTime endTime, FuelSensor fuelSensor, InfoVehicle infoVehicle, ref double spent, ref double beginVolume, ref double endVolume,
            ref double fuelSpentStopIdle, ref double fuelSpentMove, ref double fuelSpentActive, ref double fillingDragingDuration)
        {
            double fulingSpentDur = 0;
            double dragingSpentDur = 0;
            // This is reset, so fillingDragingDuration covers only this window, unlike the other
            // ref sums that keep what the caller passed in.
            fillingDragingDuration = 0;

            // A new route and new periods are built just for this window, using the fuel sensor's
            // own minimum stop time in minutes. This keeps the totals split on the same periods as
            // the fuel detection.
            List<RoutePoint> terminalpoints = infoVehicle.Route.AllPoints
                .Where(p => p.DateTime >= beginTime && p.DateTime <= endTime).ToList();
            Route newRoute = new Route(infoVehicle.Vehicle.Terminal, beginTime, endTime, terminalpoints);
            FilterParams vehicleTerminalFilter = newRoute.Terminal.Vehicle.Params.FilterOptions;
            newRoute.ProcessDataByDays(vehicleTerminalFilter);
            // MoveTime feeds the FuelSpentBase duration below. Distance is passed to
            // CalculateTotals.
            newRoute.CalcMoveTime();
            newRoute.CalcStopTime();
            newRoute.CalcAvgSpeed();

            // The stop time comes from infoVehicle.FuelSensor, not the fuelSensor parameter. Both
            // callers pass that same sensor.
            List<SpecialRoutePeriod> rPeriods = newRoute.Periods.ProcessPeriods(infoVehicle.Vehicle.Terminal, infoVehicle.MotorSensor, TimeSpan.FromMinutes(infoVehicle.FuelSensor.Options.MinStopTime), ReportManager);

            FuelControl fuelControl = new FuelControl(beginTime, endTime, fuelSensor.Options, infoVehicle.Vehicle, false, 0, 540);
            fuelControl.Process(false, false, false, null);

            FuelSpentNorms fuelSpentNorms = new FuelSpentNorms(infoVehicle.Vehicle, ReportManager.Config); 

            FuelReportResults fuelResults = fuelControl.FuelResults(ReportManager);
            beginVolume = fuelResults.BeginVolume;
            endVolume = fuelResults.EndVolume;
            FuelSpentBase fuelSpentData = new FuelSpentBase()
            {
                Duration = newRoute.MoveTime.TotalHours,
                FactSpent = fuelResults.FuelSpent
            };

            // This is the minimum calibration value over the profile's analog sensors for this
            // fuel sensor's inputs. It is passed as the last argument of CalculateTotals.
            double permissibleUploadLevel = FuelReportTotalsBuilder.GetMinCalibrationValue(
                infoVehicle.Vehicle.Terminal.Profile.AnalogSensors,
                fuelSensor.Options.AinCollection);

            var fuelReport = new FuelReportTotalsBuilder
            {
                FuelValues = fuelControl.AvgFuelZag1,
                Info = new FuelSpentDetectionInfo(),
                OzkPeriods = fuelControl.OzkPeriods,
                FuelSensorPrecision = infoVehicle.FuelSensor.Options.Precision,
                AllowSpentAtStops = true
            };
            List<FuelSpentDataInfo> totals = fuelReport.CalculateTotals(rPeriods,
                                                                        fuelSensor.Options.Type,
                                                                        fuelSpentNorms,
                                                                        fuelSpentData,
                                                                        fuelResults,
                                                                        newRoute.Distance,
                                                                        permissibleUploadLevel);
            // Every entry's FactSpent is added to summary, including entries of types other than
            // move, idle and work. Those entries land in no part.
            double summary = 0;
            foreach (var data in totals)
            {
                summary += data.Data.FactSpent;

                switch (data.DataType)
                {
                    case DataType.Move:
                        fuelSpentMove = fuelSpentMove + data.Data.FactSpent;
                        break;
                    case DataType.Idle:
                        fuelSpentStopIdle = fuelSpentStopIdle + data.Data.FactSpent;
                        break;
                    case DataType.Work:
                        fuelSpentActive = fuelSpentActive + data.Data.FactSpent;
                        break;
                }
            }

            // When the per-segment sums differ from the reported total, the difference is spread
            // across the segments in proportion to each segment's share. Afterwards the segments
            // add up to FactSpent.
            if (summary != fuelSpentData.FactSpent)
            {
                //сумма посчитанного топлива не равна отчётному значению, нужно исправить
                double diff = summary - fuelSpentData.FactSpent;
                bool isLessThan = false;
                // If FactSpent is smaller than the summary, each segment is reduced. Otherwise
                // each segment is increased by its share of the absolute difference.
                if (fuelSpentData.FactSpent < summary)
                {
                    isLessThan = true;
                }

                // Each entry gets a share of the difference in proportion to its own amount. For
                // example, with move 6, idle 2 and work 2 (summary 10) and a FactSpent of 12, the
                // shares of 2 are 1.2, 0.4 and 0.4, which give 7.2, 2.4 and 2.4. When every entry
                // is zero, nothing is spread, but spent still receives the full FactSpent.
                foreach (FuelSpentDataInfo fuelMove in totals)
                {
                    //с удельным весом
                    double spaprocent = fuelMove.Data.FactSpent == 0 ? 0 : (fuelMove.Data.FactSpent * 100) / summary;
                    double sp = spaprocent == 0 ? 0 : System.Math.Abs(diff) * spaprocent / 100;

                    switch (fuelMove.DataType)
                    {
                        case DataType.Move:
                            if (isLessThan)
                            {
                                fuelSpentMove = fuelSpentMove - sp;
                            }
                            else
                            {
                                fuelSpentMove = fuelSpentMove + sp;
                            }
                            break;
                        case DataType.Idle:
                            if (isLessThan)
                            {
                                fuelSpentStopIdle = fuelSpentStopIdle - sp;
                            }
                            else
                            {
                                fuelSpentStopIdle = fuelSpentStopIdle + sp;
                            }
                            break;
                        case DataType.Work:
                            if (isLessThan)
                            {
                                fuelSpentActive = fuelSpentActive - sp;
                            }
                            else
                            {
                                fuelSpentActive = fuelSpentActive + sp;
                            }
                            break;
                    }
                }

                // After the correction, the reported total overrides the summed value, so spent
                // always adds the sensor total.
                summary = fuelSpentData.FactSpent;
            }

            // spent is accumulated rather than assigned, so callers must pass in zero to get the
            // total for this window alone.
            spent = spent + summary;

            // Fillings and drainings are read from the detection periods that CalculateTotals
            // filled, and their FuelSpent amounts are summed.
            foreach (FuelReportPeriod period in fuelReport.Info.Periods)
            {
                if (period.PeriodType == PeriodType.Filling)
                {
                    fulingSpentDur = fulingSpentDur + period.FuelSpent;
                }
                else if (period.PeriodType == PeriodType.Draining)
                {
                    dragingSpentDur = dragingSpentDur + period.FuelSpent;
                }
            }
            fillingDragingDuration = fillingDragingDuration + (fulingSpentDur + dragingSpentDur);
        }

        /// <summary>
        /// Computes one day's flow-sensor figures. The day total comes from all of that date's
        /// points. The parts come from the same sensor applied to each period's points and are
        /// sorted by period type. A stop is charged to the category of the period before it.
        /// </summary>
        private void CalcFuelDrt(SpecialVehicleDayPeriods vehicleDayPeriod, InfoVehicle infoVehicle, List<SpecialRoutePeriod> periods, List<RoutePoint> pointsForDay)
        {
            double fuelSpentForEndDayStop = 0;
            double fuelSpentStopIdle = 0;
            double fuelSpentMove = 0;
            double fuelSpentActive = 0;
            TimeSpan durStopIdle = TimeSpan.Zero;
            TimeSpan durActive = TimeSpan.Zero;
            double sum = 0;
            SpecialRoutePeriod prevPeriod = null;

            // The total uses every point of the calendar date. The parts use only points inside
            // the day's periods, so the two need not match.
            double dayFuelSpent = infoVehicle.FuelCalculationSesnor.CalculateFuelSpent(pointsForDay, infoVehicle.Route.Terminal.Profile);

            //если датчика моточасов нет, то расходуем исходя из движения
            if (infoVehicle.MotorSensor == null)
            {
                // Without an engine-hour sensor, only move periods are charged. The day total is
                // still counted from all points, so the parts may sum to less than the total.
                foreach (SpecialRoutePeriod rdp in periods.Where(p => p.SpecialPeriodType == PeriodType.Move))
                {
                    // Each move period's points are measured separately, and the results are
                    // summed.
                    sum = infoVehicle.FuelCalculationSesnor.CalculateFuelSpent(rdp.Points, infoVehicle.Route.Terminal.Profile);
                    fuelSpentMove += sum;
                }

                vehicleDayPeriod.DRTSpent = new FuelInfo
                {
                    TotalSpent = dayFuelSpent,
                    MoveSpent = fuelSpentMove
                };

                if (vehicleDayPeriod.VehicleTimeStatistics.MoveActiveTime.TotalHours > 0)
                {
                    vehicleDayPeriod.DRTSpent.MoveActiveSpentLh =
                        Math.Round(fuelSpentMove / vehicleDayPeriod.VehicleTimeStatistics.MoveActiveTime.TotalHours, 1);
                }
            }
            else
            {
                //расчёт расхода по сутки
                var lastPeriod = periods[periods.Count - 1];

                // lastPeriod needs at least one period in the day's list, because the index throws
                // on an empty list.
                foreach (SpecialRoutePeriod period in periods)
                {
                    //Если это последний период, то считаем до конца периода включительно
                    IEnumerable<RoutePoint> perPoints = period.EndDateTime == lastPeriod.EndDateTime
                                                         ? pointsForDay.Where(p => p.DateTime >= period.BeginDateTime && p.DateTime <= period.EndDateTime).ToList()
                                                         : pointsForDay.Where(p => p.DateTime >= period.BeginDateTime && p.DateTime < period.EndDateTime).ToList();

                    // Points on a shared boundary belong to the later period, and only the day's
                    // last period includes its end point. For example, with periods 10:00–11:00
                    // and 11:00–12:00, a point at 11:00 counts in the second.
                    if (period.SpecialPeriodType == PeriodType.ActiveWork)
                    {
                        // Fuel in active periods is counted as movement. Active work periods are
                        // counted separately.
                        sum = infoVehicle.FuelCalculationSesnor.CalculateFuelSpent(perPoints, infoVehicle.Route.Terminal.Profile);
                        fuelSpentMove += sum;
                    }
                    else if (period.SpecialPeriodType == PeriodType.StopIdle)
                    {
                        // The idle duration summed here is the divisor for the idle rate below.
                        sum = infoVehicle.FuelCalculationSesnor.CalculateFuelSpent(perPoints, infoVehicle.Route.Terminal.Profile);
                        fuelSpentStopIdle += sum;
                        durStopIdle += period.Duration;
                    }
                    else if (period.SpecialPeriodType == PeriodType.ActiveWork)
                    {
                        sum = infoVehicle.FuelCalculationSesnor.CalculateFuelSpent(perPoints, infoVehicle.Route.Terminal.Profile);
                        fuelSpentActive += sum;
                        durActive += period.Duration;
                    }
                    else if (period.SpecialPeriodType == PeriodType.Stop)
                    {
                        sum = infoVehicle.FuelCalculationSesnor.CalculateFuelSpent(perPoints, infoVehicle.Route.Terminal.Profile);
                        // A stop's fuel is charged to the category of the period before it. A stop
                        // that opens the day has no period before it and is held aside until the
                        // end.
                        if (prevPeriod != null)
                        {
                            // A stop that follows a period of any other type, such as another
                            // stop, adds its fuel to no part.
                            if (prevPeriod.SpecialPeriodType == PeriodType.ActiveWork)
                            {
                                fuelSpentMove += sum;
                            }
                            else if (prevPeriod.SpecialPeriodType == PeriodType.StopIdle)
                            {
                                fuelSpentStopIdle += sum;
                            }
                            else if (prevPeriod.SpecialPeriodType == PeriodType.ActiveWork)
                            {
                                fuelSpentActive += sum;
                            }
                        }
                        else
                        {
                            fuelSpentForEndDayStop += sum;
                        }
                    }

                    // prevPeriod is updated for every period type, so a stop looks only at the
                    // period directly before it.
                    prevPeriod = period;
                }

                if (fuelSpentForEndDayStop != 0)
                {
                    // Fuel from a stop that has no preceding period in the day goes to whichever
                    // of stop-idle and active work lasted longer. When both durations are equal,
                    // including both zero, it goes to active work.
                    if (durStopIdle.TotalHours > durActive.TotalHours)
                    {
                        fuelSpentStopIdle += fuelSpentForEndDayStop;
                    }
                    else
                    {
                        fuelSpentActive += fuelSpentForEndDayStop;
                    }
                }

                // These amounts are stored unrounded, unlike the level-sensor daily figures.
                vehicleDayPeriod.DRTSpent = new FuelInfo
                {
                    TotalSpent = dayFuelSpent,
                    StopIdleSpent = fuelSpentStopIdle,
                    MoveSpent = fuelSpentMove,
                    ActiveSpent = fuelSpentActive
                };

                if (vehicleDayPeriod.VehicleTimeStatistics.StopIdleTime.TotalHours > 0)
                {
                    // The condition checks the vehicle idle time, but the division uses the idle
                    // periods summed here. If no idle period falls in the day, the result can be
                    // infinite or NaN.
                    vehicleDayPeriod.DRTSpent.StopIdleSpentLh =
                        Math.Round(fuelSpentStopIdle / durStopIdle.TotalHours, 1);
                }

                if (vehicleDayPeriod.VehicleTimeStatistics.MoveActiveTime.TotalHours > 0)
                {
                    vehicleDayPeriod.DRTSpent.MoveActiveSpentLh =
                        Math.Round((vehicleDayPeriod.DRTSpent.MoveSpent + vehicleDayPeriod.DRTSpent.ActiveSpent) / vehicleDayPeriod.VehicleTimeStatistics.MoveActiveTime.TotalHours, 1);
                }
            }
        }

        /// <summary>
        /// Computes one day's fuel from norms. It rebuilds a route over the day's row window to get
        /// its distance, then charges norms for distance, engine idle time, engine work time and
        /// the time the additional device was in use.
        /// </summary>
        private void CalcFuelEstimated(SpecialVehicleDayPeriods vehicleDayPeriods, InfoVehicle infoVehicle)
        {
            FuelSpentNorms fuelSpentNorms = new FuelSpentNorms(infoVehicle.Vehicle, ReportManager.Config); 
            // This is the profile's sensor of type AdditionalFuelSensor. It is not
            // InfoVehicle.AdditionalFuelSensor, which holds an additional level sensor.
            var addSensor = infoVehicle.Vehicle.Terminal.Profile.Sensors.GetSensor<AdditionalFuelSensor>();

            // The day's points are first filtered by the vehicle's satellite-count and fix-point
            // settings, and the device time is measured on the points that pass.
            IRouteValidator gpsValidator = ValidatorFactory.CreateGpsValidator(infoVehicle.Vehicle.Params.FilterOptions.ValidSatelliteCount, infoVehicle.Vehicle.Params.FilterOptions.IsFilterFixPoint);
            List<RoutePoint> validRoutePoints = gpsValidator.ValidateTrack(infoVehicle.Route.AllPoints
                .Where(p => p.DateTime.Date == vehicleDayPeriods.Date.Date).ToList());
            // The additional device time is measured over this day's points only.
            TimeSpan additionalFuelUsage = addSensor != null
                                            ? addSensor.FilterRoute(infoVehicle.Vehicle.Terminal.Profile.DigitalSensors, validRoutePoints) : TimeSpan.Zero;

            // The window runs from the day's first row start to its last row end. The daily
            // grouping guarantees at least one row.
            DateTime beginTime = vehicleDayPeriods.Period.First().BeginDateTime;
            DateTime endTime = vehicleDayPeriods.Period.Last().EndDateTime;

            // Only Stage is read from this route, and the norm total is then stored back on it as
            // FuelSpent.
            Route route = CreateRoute(infoVehicle.Vehicle, beginTime, endTime, false);
            // The norm total is distance × move norm / 100, plus idle hours × idle norm, plus work
            // hours × work norm, plus additional-device hours × its norm. For example, 200 km at
            // 30, 2 h at 2 and 3 h at 10 give 60 + 4 + 30 = 94.
            route.FuelSpent = route.Stage * fuelSpentNorms.MoveNorm / 100 +
                                vehicleDayPeriods.EngineTimeStatistics.StopIdleTime.TotalHours * fuelSpentNorms.IdleNorm +
                                vehicleDayPeriods.EngineTimeStatistics.MotoWork.TotalHours * fuelSpentNorms.WorkNorm +
                                additionalFuelUsage.TotalHours * fuelSpentNorms.AddUsage;

            // The additional device fuel appears only in TotalSpent, so the three parts can add up
            // to less than the total.
            vehicleDayPeriods.EstimatedSpent = new FuelInfo
            {
                TotalSpent = Math.Round(route.FuelSpent, 1),
                StopIdleSpent = Math.Round(vehicleDayPeriods.EngineTimeStatistics.StopIdleTime.TotalHours * fuelSpentNorms.IdleNorm, 1),
                MoveSpent = Math.Round(route.Stage * fuelSpentNorms.MoveNorm / 100, 1),
                ActiveSpent = Math.Round(vehicleDayPeriods.EngineTimeStatistics.MotoWork.TotalHours * fuelSpentNorms.WorkNorm, 1)
            };

            // These rates are the norms themselves and are stored unrounded, unlike the report
            // totals, which round them.
            vehicleDayPeriods.EstimatedSpent.StopIdleSpentLh = fuelSpentNorms.IdleNorm;
            // For motors not in the usual work mode, the combined rate adds the move and work
            // norms, even though one is per 100 km and the other is per hour.
            if (infoVehicle.MotorSensor != null && infoVehicle.MotorSensor.WorkModeType != MotorSensorWorkMode.NoDetermine)
            {
                vehicleDayPeriods.EstimatedSpent.MoveActiveSpentLh = fuelSpentNorms.MoveNorm + fuelSpentNorms.WorkNorm;
            }
            else
            {
                vehicleDayPeriods.EstimatedSpent.MoveActiveSpentLh = fuelSpentNorms.MoveNorm;
            }
        }

        /// <summary>
        /// Sets the begin, end and duration of engine activity and vehicle activity for the day
        /// from its rows. The rows must be in time order, because First and Last are taken as the
        /// earliest and latest.
        /// </summary>
        private void CalculateStatisticsForDay(SpecialVehicleDayPeriods vehicleDayPeriods)
        {
            // Engine-on time runs from the first to the last row that is not a stop. Vehicle time
            // runs from the first to the last move or active-work row.
            List<SpeciaVehiclePeriod> speciaVehiclePeriod = vehicleDayPeriods.Period.Where(p => p.PeriodType != PeriodType.Stop).ToList();

            if (speciaVehiclePeriod.Count > 0)
            {
                List<SpeciaVehiclePeriod> srp = vehicleDayPeriods.Period.Where(p => p.PeriodType == PeriodType.ActiveWork || p.PeriodType == PeriodType.Move).ToList();
                if (srp.Count > 0)
                {
                    vehicleDayPeriods.VehicleTimeStatistics.BeginTimeOfVehicle = srp.First().BeginDateTime;
                    vehicleDayPeriods.VehicleTimeStatistics.EndTimeOfVehicle = srp.Last().EndDateTime;
                }
                else
                {
                    // Parsing "00:00" gives midnight of today's date, so the begin and end are
                    // equal and the duration is zero.
                    vehicleDayPeriods.VehicleTimeStatistics.BeginTimeOfVehicle = DateTime.Parse("00:00");
                    vehicleDayPeriods.VehicleTimeStatistics.EndTimeOfVehicle = DateTime.Parse("00:00");
                }

                // For example, rows of stop 06:00–07:00, idle 07:00–07:30, move 07:30–09:00 and
                // stop 09:00–10:00 give engine 07:00–09:00 and vehicle 07:30–09:00.
                vehicleDayPeriods.EngineTimeStatistics.BeginTimeOfEngine = speciaVehiclePeriod.First().BeginDateTime;
                vehicleDayPeriods.EngineTimeStatistics.EndTimeOfEngine = speciaVehiclePeriod.Last().EndDateTime;
            }
            else
            {
                // Both engine and vehicle get the same midnight value, so both durations come out
                // as zero.
                vehicleDayPeriods.VehicleTimeStatistics.BeginTimeOfVehicle = DateTime.Parse("00:00");
                vehicleDayPeriods.VehicleTimeStatistics.EndTimeOfVehicle = DateTime.Parse("00:00");

                vehicleDayPeriods.EngineTimeStatistics.BeginTimeOfEngine = DateTime.Parse("00:00");
                vehicleDayPeriods.EngineTimeStatistics.EndTimeOfEngine = DateTime.Parse("00:00");
            }

            // The duration runs from the first start to the last end, including any stops in
            // between. It is not the sum of engine-on time.
            vehicleDayPeriods.EngineTimeStatistics.DurationTimeOfEngine = vehicleDayPeriods.EngineTimeStatistics.EndTimeOfEngine -
                                                                            vehicleDayPeriods.EngineTimeStatistics.BeginTimeOfEngine;

            vehicleDayPeriods.VehicleTimeStatistics.DurationTimeOfVehicle = vehicleDayPeriods.VehicleTimeStatistics.EndTimeOfVehicle -
                                                                            vehicleDayPeriods.VehicleTimeStatistics.BeginTimeOfVehicle;
        }

        #endregion

        #region Report View Events

        /// <summary>
        /// Clears the shown routes and, when the message names a known vehicle, rebuilds the view's
        /// route for the chosen day or row and fits the map to it. The map is shown and refreshed
        /// at the end unless one of the early returns is taken.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // Temperature display is switched off and shown routes are cleared before any check,
            // so both happen even when the click is then ignored.
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.ReportRoutes.Clear();

            if (e.Message != null)
            {
                // The message is a semicolon list: view id; terminal serial number; date; optional
                // period index; state number. An empty index selects the whole day together with
                // its fuelling points.
                string[] reportOptions = e.Message.Split(';');
                // The message needs at least five fields, because index 4 is read even when the
                // row index is empty. int.Parse throws on a non-numeric view id.
                int viewId = int.Parse(reportOptions[0]);
                string vehicleId = reportOptions[1];
                string gosNumber = reportOptions[4];
                IReportView view = GetView(viewId);
                // The vehicle is matched by terminal serial number, the same value stored in each
                // report's TerminalSerialNo.
                var vehicle = ReportManager.Vehicles.Where(v => v.Terminal.SerialNo.Equals(vehicleId)).FirstOrDefault();
                if (vehicle == null) return;
                // DateTime.Parse uses the current culture, so the date field must be written in
                // that culture's format.
                DateTime currentDate = DateTime.Parse(reportOptions[2]).Date;
                // The day window ends at 23:59:59, so any points within the last second of the day
                // are not included.
                DateTime endCurrentDate = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, 23, 59, 59);

                SpecialEquipmentGroupReportObject reportObject = (SpecialEquipmentGroupReportObject)view.ReportResult.ReportObject;

                // The view's own route object is reused. Its periods and event points are cleared
                // and refilled, which replaces anything shown earlier.
                Route route = view.ReportRoute;
                route.Periods.Clear();
                view.EventPoints.Clear();

                List<GeoPoint> points = new List<GeoPoint>();

                // If the same vehicle had more than one report, each would add its days here. Only
                // the first matching day's rows are used, through [0].
                var periodsForDay = reportObject.Reports
                    .Where(x => x.TerminalSerialNo == vehicleId)
                    .SelectMany(x => x.Days, (x, day) => new { x, day })
                    .Where(a => a.day.Date.Date == currentDate.Date)
                    .Select(a => a.day.Period).ToList();

                // Indexing [0] throws when no day matched, because the list is then empty. The
                // null check guards only against a matched day that has no period list.
                if (periodsForDay[0] == null) return;

                // An empty or whitespace row index selects the whole day.
                if (string.IsNullOrWhiteSpace(reportOptions[3]))
                {
                    // The whole-day track is rebuilt from raw data. The report's rows are used
                    // only to place the fuelling markers.
                    route.Periods.AddRange(CreateRoute(vehicle, currentDate, endCurrentDate, false).Periods);

                    List<SpeciaVehiclePeriod> fillings = periodsForDay[0].Where(p => p.IsFillingOrDraining).ToList();
                    foreach (var filling in fillings)
                    {
                        // Each fuelling marker sits at the track point nearest its start time.
                        var nearestPoint = route.Periods.FindNearestPoint(filling.BeginDateTime);
                        view.EventPoints.Add(AddFillingEvent(gosNumber, filling, nearestPoint));
                        points.Add(new GeoPoint(nearestPoint.Lat, nearestPoint.Lon));
                    }
                }
                else
                {
                    // The index points into that day's period list as the report stored it. An
                    // out-of-range index throws.
                    int index = int.Parse(reportOptions[3]);
                    // After this the route's periods are cleared. Only the branch taken below
                    // refills them.
                    var period = periodsForDay[0][index];
                    points.Clear();
                    route.Periods.Clear();

                    if (period.IsFillingOrDraining)
                    {
                        //заправка или слив
                        var p = CreateRoute(vehicle, period.BeginDateTime, period.BeginDateTime.AddHours(1), false).Periods;
                        // A one-hour route from the event start is built only to take its first
                        // point as the marker position, and an hour without data makes this index
                        // throw. route.Periods stays empty, so the map is centred on this marker
                        // below.
                        var point = p[0].Points[0];

                        view.EventPoints.Add(AddFillingEvent(gosNumber, period, point));
                        points.Add(new GeoPoint(point.Lat, point.Lon));
                    }
                    else if (period.PeriodType == PeriodType.NoGps)
                    {
                        // Each branch below sets a begin and an end, and only the stop periods in
                        // that window are drawn.
                        DateTime begin, end;
                        // Adding one second crosses midnight only when the period ends at
                        // 23:59:59. In that case the gap continues into the next day that has
                        // data, and the window is extended to that day's first period.
                        if (period.EndDateTime.AddSeconds(1).Date != period.EndDateTime.Date)
                        {
                            //нужно добавить следующий день
                            var nextPeriod = GetNextDay(period.EndDateTime.AddSeconds(1).Date, reportObject, vehicleId, true).FirstOrDefault();
                            begin = period.BeginDateTime;
                            // The extra 10 minutes make the track show where the vehicle
                            // reappeared after the gap.
                            end = (nextPeriod != null ? nextPeriod.EndDateTime : period.EndDateTime).AddMinutes(10);
                        }
                        else if (period.BeginDateTime.Subtract(TimeSpan.FromSeconds(1)).Date != period.BeginDateTime.Date)
                        {
                            //нужно добавить предыдущий день
                            var nextPeriod = GetNextDay(period.BeginDateTime.Subtract(TimeSpan.FromSeconds(1)).Date, reportObject, vehicleId, false).LastOrDefault();
                            // A gap that starts at midnight began on an earlier day. The window
                            // then starts at the last row of the nearest earlier day that has
                            // rows.
                            begin = nextPeriod != null ? nextPeriod.BeginDateTime : period.BeginDateTime;
                            end = period.EndDateTime.AddMinutes(10);
                        }
                        else
                        {
                            begin = period.BeginDateTime;
                            end = period.EndDateTime.AddMinutes(10);
                        }

                        // Only parking periods are kept, so a gap is drawn as places where the
                        // vehicle stood, not as moves.
                        route.Periods.AddRange(CreateRoute(vehicle, begin, end, false).Periods.Where(p => p.PeriodType == RoutePeriodType.Stop));
                    }
                    else
                    {
                        // Any other row shows the track for exactly its own time range.
                        route.Periods.AddRange(CreateRoute(vehicle, period.BeginDateTime, period.EndDateTime, false).Periods);
                    }
                }

                int pointsCount = points.Count;
                route.Terminal = vehicle.Terminal;
                // A route takes priority for scaling. Marker points are used only when no periods
                // were built, and the map is then centred on their plain average latitude and
                // longitude.
                if (route.Periods.Count > 0)
                {
                    // The route is rescaled at the current map scale before the host fits the map
                    // to it and the route is passed on as built.
                    route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                    ReportManager.Host.ScaleMap(route);
                    ReportManager.RouteBuilded(route);
                }
                else if (pointsCount > 0)
                {
                    // For example, two markers at (55.0, 37.0) and (55.2, 37.4) centre the map at
                    // (55.1, 37.2).
                    ReportManager.GisManager.CurrentMapControl.ScaleMap(points);
                    GeoPoint p = new GeoPoint();
                    foreach (var point in points)
                    {
                        p.Lat = p.Lat + point.Lat;
                        p.Lon = p.Lon + point.Lon;
                    }
                    ReportManager.GisManager.CurrentMapControl.SetGeoCenter(p.Lat / pointsCount, p.Lon / pointsCount);
                }
            }

            ReportManager.Host.ShowMap();
            ReportManager.GisManager.CurrentMapControl.Refresh();
        }

        /// <summary>
        /// Looks for the nearest day, in the given direction, that has rows for the vehicle,
        /// starting at date itself. The recursion goes no deeper than the number of days in the
        /// report range.
        /// </summary>
        private static List<SpeciaVehiclePeriod> GetNextDay(DateTime date, SpecialEquipmentGroupReportObject reportObject, string vehicleId, bool isNextDay)
        {
            // Both range bounds are inclusive, and an out-of-range date gives an empty list.
            if (date < reportObject.BeginDateTime.Date || date > reportObject.EndDateTime.Date)
                return new List<SpeciaVehiclePeriod>();
            var periodsForDay = reportObject.Reports
                                        .Where(r => r.TerminalSerialNo == vehicleId)
                                        .SelectMany(r => r.Days, (r, d) => new { r, d })
                                        .Where(a => a.d.Date.Date == date)
                                        .Select(a => a.d.Period).FirstOrDefault();

            // This steps one day at a time in the given direction until it finds a day with
            // periods, and gives an empty list once it leaves the report's range.
            DateTime newDate = isNextDay ? date.AddDays(1) : date.Subtract(TimeSpan.FromDays(1));

            // A day that is present but has an empty row list is passed over, the same as a
            // missing day.
            if (periodsForDay != null && periodsForDay.Count != 0)
                return periodsForDay;

            return GetNextDay(newDate, reportObject, vehicleId, isNextDay);
        }

        private static ReportEventPoint AddFillingEvent(string gosNumber, SpeciaVehiclePeriod filling, RoutePoint point)
        {
            // The message holds the state number, the row name and its rounded amount, then the
            // start date and time on a second line. The row name is also passed separately as the
            // last argument.
            string message = string.Format("{0}; {1}: {2} л\r\n{3}",
                                            gosNumber,
                                            filling.PeriodName,
                                            filling.Spent,
                                            filling.BeginDateTime.ToString("dd.MM.yy HH:mm"));

            return new ReportEventPoint(point, message, ReportEventPointType.FuelEvent, filling.PeriodName);
        }

        #endregion

        #region Private functions

        /// <summary>
        /// The value reported is percent before the step is added. For example, the first call
        /// reports 0 and returns step.
        /// </summary>
        private double UpdateProgress(double percent, double step, string message)
        {
            UpdateProgress(percent, message);
            // This returns the next progress value and leaves the caller to keep track of it.
            return percent + step;
        }
        
        private double CalculateTralStage(List<SpecialRoutePeriod> periods)
        {
            double tralStage = 0;

            var tralPeriods = periods.Where(p => p.SpecialPeriodType == PeriodType.Tral);

            foreach (var tralPeriod in tralPeriods)
            {
                // Trailer distance is the sum over trailer periods, rounded to one decimal place.
                tralStage += tralPeriod.Distance;
            }

            // For example, trailer periods of 3.44 and 2.38 give 5.82, which is returned as 5.8.
            return Math.Round(tralStage, 1);
        }

        private void AddTextOnDiagram(TextObj textObj, GraphPane graphPane)
        {
            // The label text is always a number followed by "%". It is parsed back here under the
            // current culture, the same one that formatted it.
            double tempValue = double.Parse(textObj.Text.TrimEnd('%'));

            // The hidden border and empty fill leave only the text drawn over the bar.
            textObj.FontSpec.Border.IsVisible = false;
            textObj.FontSpec.Fill = new Fill();

            // Labels under 3% get the smaller font, which matches the 3% floor on bar heights.
            if (tempValue < 3)
                textObj.FontSpec.Size = 13f;
            else
                textObj.FontSpec.Size = 14f;

            graphPane.GraphObjList.Add(textObj);
        }

        private void AddSegment(GraphPane graphPane, Color color, double timePersent)
        {
            PieItem pieItem;

            // Each slice is drawn with a gradient to white and a 30-point offset. The pie computes
            // the percent labels itself, shown to one decimal place.
            pieItem = graphPane.AddPieSlice(timePersent, color, Color.White, 30f, 0f, "");
            // White borders separate the slices, in the same way as the stacked bars.
            pieItem.Border.Color = Color.White;
            pieItem.PercentDecimalDigits = 1;
            pieItem.LabelType = PieLabelType.Percent;
            pieItem.LabelDetail.FontSpec.Size = 22f;
        }


        #endregion
    }
}
