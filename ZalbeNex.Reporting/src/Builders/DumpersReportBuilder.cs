/*
 * Builds a haulage report for a set of vehicles over a time range. It counts completed trips
 * between loading and unloading zones in each shift and attaches cargo, distance, time and fuel
 * figures to them. MakeReport drives the whole path: CalculateRoute splits each vehicle's track
 * into shift routes, ProcessDay keeps the zone visits that count, and GetVoyages turns those
 * visits into voyages, carrying an unfinished voyage into the vehicle's next shift.
 * CalculateTotals, CalculateGeneralTotals and CalcFuelSpent then summarise the voyages. Route,
 * zone, voyage and stats objects are changed in place along this path, so the steps depend on the
 * order in which MakeReport calls them. MakeReport returns null if it sees CancellationPending at
 * any of its checkpoints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Scout.Common;
using Scout.Interfaces;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Routes.Validation;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.Builders
{
    public class DumpersReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Placeholder text for a fuel column when the vehicle lacks the sensor the figure needs,
        /// or when no fuel total exists for its terminal.
        /// </summary>
        private const string EmptyString = "---";

        /// <summary>
        /// Name and description come from localized resources, while ReportName is set to a fixed
        /// literal.
        /// </summary>
        public DumpersReportBuilder()
        {
            Name = Properties.Resources.DumpersReportBuilder_Name;
            Description = Properties.Resources.DumpersReportBuilder_Description;
            ReportName = "Dumpers";
        }
        /// <summary>
        /// Truncates a duration to whole minutes by removing its millisecond part and then its
        /// seconds part. For example, 1:23:45.678 first loses 0.678 s and then 45 s, giving
        /// 1:23:00. It is applied to shift stop and work times before they are summed and shown as
        /// hours and minutes.
        /// </summary>
        private Func<TimeSpan, TimeSpan> SubtractSecondsAndMilliseconds = t =>
            {
                var subMilliSec = t.Milliseconds != 0 ? t.Subtract(TimeSpan.FromMilliseconds(t.Milliseconds)) : t;
                subMilliSec = subMilliSec.Seconds != 0 ? subMilliSec.Subtract(TimeSpan.FromSeconds(subMilliSec.Seconds)) : subMilliSec;
                return subMilliSec;
            };

        /// <summary>
        /// Expects a DumpersReportParams, and any other parameter type makes the cast throw
        /// InvalidCastException. Returns null whenever cancellation is seen at a checkpoint.
        /// Otherwise it returns a report carrying per-shift totals, general totals and column
        /// visibility.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var parms = (DumpersReportParams) reportParams;

            DateTime begin = parms.BeginDateTime;
            DateTime end = parms.EndDateTime;

            DumpersReportObject report = new DumpersReportObject
                                            {
                                                BeginDateTime = begin,
                                                EndDateTime = end,
                                                Name = Name,
                                                TabText = Name
                                            };

            #region route calculation

            List<Zone> zones = parms.Zones;
            // Zones backed by a DynamicMapZone get their route built for the report period before
            // any vehicle's zone visits are computed below.
            List<DynamicMapZone> dynZones = zones.Where(z => z.UnderlayingZone is DynamicMapZone).Select(z => z.UnderlayingZone as DynamicMapZone).ToList();

            foreach (var dynZone in dynZones)
            {
                if (CancellationPending) return null;
                dynZone.CreateRoute(begin, end);
            }

            // A vehicle with no track points in the period gets no entry here, so it produces no
            // rows anywhere in the report.
            var vehiclesRoutes = new List<VehicleRoutes>();
            foreach (var vehicle in parms.Vehicles)
            {
                if (CancellationPending) return null;
                var vehicleRoutes = CalculateRoute(vehicle, parms);
                if (vehicleRoutes != null)
                {
                    vehiclesRoutes.Add(vehicleRoutes);
                }
            }

            IMapZone garage = parms.Garage;
            // The garage is added to the searched zones so that garage visits show up in the visit
            // list, where ProcessDay uses them to separate garage time from working time.
            var validZones = new List<IMapZone>(parms.Zones) { garage };

            foreach (var routePart in vehiclesRoutes)
            {
                // Zone visits are computed once over the vehicle's whole merged route and then
                // sliced per shift below.
                var zonesFormular = RouteDataProcessor.FillZonesFormular(routePart.FullRoute.Periods, validZones);

                foreach (var route in routePart.DayRoutes)
                {
                    if (CancellationPending) return null;

                    // A visit belongs to the shift in which it was entered, and its exit may lie
                    // past the shift end. The interval is half-open, so a visit entered exactly at
                    // a shift's end time goes only to the next shift.
                    route.VisitedZones = zonesFormular.Where(v => v.InputDateTime >= route.BeginDateTime 
                                                && v.InputDateTime < route.EndDateTime)
                                        .ToList();

                    // Besides filtering the visits, ProcessDay rewrites the route's MoveTime and
                    // StopTime, which CalculateTotals reads later.
                    route.VisitedZones = ProcessDay(route, parms);
                }
            }

            #endregion

            #region Voyages
            
            var allVehicleResults = new List<DumpersDayResults>();
            foreach (var routePart in vehiclesRoutes)
            {
                if (CancellationPending) return null;

                var vehicle = routePart.Vehicle;
                var dayResults = new List<DumpersDayResults>();

                // Holds a voyage left open at the end of one shift so it can be finished in the
                // next shift of the same vehicle. It is reset for each vehicle, so nothing passes
                // between vehicles.
                DumpersVoyage lastVoyageInPreviousDay = null;
                // Tells GetVoyages that the carried voyage had no unloading zone. When a shift
                // yields no voyages, the flag keeps its previous value.
                bool isIncompletedVoyageExist = false;
                foreach (var route in routePart.DayRoutes)
                {
                    var voyages = GetVoyages(route, lastVoyageInPreviousDay, isIncompletedVoyageExist);
                    dayResults.Add(
                        new DumpersDayResults
                            {
                                Vehicle = vehicle,
                                Route = route,
                                Voyages = voyages
                            });
                    if (voyages != null && voyages.Count > 0)
                        isIncompletedVoyageExist = voyages[voyages.Count - 1].UnloadingZone == null ? true : false;
                    // Only an unfinished last voyage is carried on. A completed one is cleared
                    // here, so the next shift starts outside a voyage.
                    lastVoyageInPreviousDay = voyages.LastOrDefault();
                    if ((lastVoyageInPreviousDay != null) && (lastVoyageInPreviousDay.UnloadingZone != null))
                        lastVoyageInPreviousDay = null;
                }

                // Incomplete voyages are removed only after all of the vehicle's shifts are
                // processed. A voyage carried into the next shift is the same object that still
                // sits in the earlier shift's list, and by this point it may have gained its
                // unloading zone.
                foreach (var day in dayResults)
                    day.Voyages.RemoveAll(v => v.UnloadingZone == null);

                // Rows are appended vehicle by vehicle and shift by shift. The next loop relies on
                // this order when it treats index day + 1 as the following shift of the same
                // vehicle.
                allVehicleResults.AddRange(dayResults);
            }

            bool isVoyageOverdayDeleted = false;
            // A voyage ending after its shift's route end is flagged as a double voyage and copied
            // into the vehicle's next shift. The copy is skipped if that shift already holds a
            // voyage with the same end time, so a voyage spanning two shifts appears in both, but
            // only once in each.
            for (int day = 0; day < allVehicleResults.Count(); day++)
            {
                foreach (var dumpersVoyage in allVehicleResults[day].Voyages)
                {
                    if (dumpersVoyage.EndDateTime > allVehicleResults[day].Route.EndDateTime)
                    {
                        dumpersVoyage.IsDoubleVoyage = true;
                        // With no next row, or a next row belonging to another vehicle, the voyage
                        // stays flagged but is not copied.
                        if (day + 1 >= allVehicleResults.Count || allVehicleResults[day + 1].Vehicle != allVehicleResults[day].Vehicle)
                            continue;
                        for (int daysbyday = 0; daysbyday < allVehicleResults[day + 1].Voyages.Count; daysbyday++)
                        { if (allVehicleResults[day + 1].Voyages[daysbyday].EndDateTime == dumpersVoyage.EndDateTime) isVoyageOverdayDeleted = true; }
                        if (!isVoyageOverdayDeleted)
                        allVehicleResults[day + 1].Voyages.Add(dumpersVoyage);
                        // Cleared so the duplicate check starts fresh for the next voyage.
                        isVoyageOverdayDeleted = false;
                    }
                }

            }

            //display visibility
            report.ReportColumns = GetColumnsVisibility(allVehicleResults);

            // Rows from all vehicles that share the same shift begin and end form one group, and
            // each group becomes one shift section of the report.
            var groupedByShift = from res in allVehicleResults
                                 group res by new { res.Route.BeginDateTime, res.Route.EndDateTime }
                                     into grp
                                     select new
                                                {
                                                    grp.Key.BeginDateTime,
                                                    grp.Key.EndDateTime,
                                                    Routes = grp.ToList()
                                                };

            List<DumpersDayTotals> totals = new List<DumpersDayTotals>();
            foreach (var group in groupedByShift)
            {
                if (CancellationPending) return null;
                var begin_w = group.BeginDateTime;
                string beginShif_ = begin_w.ToString("dd.MM.yyyy HH:mm");
                var end_w = group.EndDateTime;
                string endShif_ = end_w.ToString("dd.MM.yyyy HH:mm");

                DumpersDayTotals dayTotals = null;
                // A configured shift matches when only the hour of its begin and end equals the
                // hour of the group's begin and end; if several shifts match, the last one wins.
                // Example: a shift from 8:00 to 20:00 matches a group from 08:00 to 20:00 and
                // yields a header of its name followed by both dates formatted as dd.MM.yyyy
                // HH:mm.
                foreach (var shift in parms.Shifts)
                {
                    if (shift.Begin.Hours == group.BeginDateTime.Hour)
                        if (shift.End.Hours == group.EndDateTime.Hour)
                            dayTotals = new DumpersDayTotals(string.Format(shift.Name + " ({0} - {1})", beginShif_, endShif_));
                }

                foreach (var result in group.Routes)
                {
                    // The header is stored in every stats row, and CalculateGeneralTotals uses it
                    // to find the rows of the same terminal in the same shift.
                    dayTotals.Stats.AddRange(CalculateTotals(result, parms, dayTotals.DayHeader));
                }
                totals.Add(dayTotals);
            }

            report.Totals = totals;

            //calc general totals
            var generalTotals = CalculateGeneralTotals(totals);
            // Runs after the general totals are built, so FuelSpentLevel is set on the final
            // combined rows.
            CalcFuelSpent(ref generalTotals, parms);

            report.GeneralTotals = generalTotals;

            #endregion Voyages

            return report;
        }

        /// <summary>
        /// Merges the per-shift rows into one row per terminal, loading zone and cargo, then
        /// spreads per-terminal sums of fuel, stage and times as text onto every row of that
        /// terminal. The incoming rows are changed in place: shift-level values are first kept on
        /// one row per terminal and shift, then summed.
        /// </summary>
        private List<VoyagesStats> CalculateGeneralTotals(IEnumerable<DumpersDayTotals> totals)
        {
            // Keys are plain string concatenations. For example, serial "T1", loading zone "A" and
            // cargo "B - Ore" give the key "T1AB - Ore".
            var groupedVoyages = new Dictionary<string, List<VoyagesStats>>();
            // Groups rows of the same terminal within one shift, keyed by serial number plus shift
            // header.
            var voyagesForEachShift = new Dictionary<string, List<VoyagesStats>>();

            foreach (DumpersDayTotals total in totals)
            {
                foreach (var voyage in total.Stats)
                {
                    if (groupedVoyages.ContainsKey(voyage.TerminalSerialNumber + voyage.LoadingZone + voyage.Cargo))
                    {
                        groupedVoyages[voyage.TerminalSerialNumber + voyage.LoadingZone + voyage.Cargo].Add(voyage);
                    }
                    else
                    {
                        groupedVoyages.Add(voyage.TerminalSerialNumber + voyage.LoadingZone + voyage.Cargo, new List<VoyagesStats> { voyage });
                    }

                    if (voyagesForEachShift.ContainsKey(voyage.TerminalSerialNumber + voyage.dayHeader))
                    {
                        voyagesForEachShift[voyage.TerminalSerialNumber + voyage.dayHeader].Add(voyage);
                    }
                    else
                    {
                        voyagesForEachShift.Add(voyage.TerminalSerialNumber + voyage.dayHeader, new List<VoyagesStats> { voyage });
                    }
                }
            }
            // CalculateTotals repeats the shift-level stop time, work time and stage on every row
            // of a shift. Here each terminal-and-shift group keeps those values, together with the
            // fuel values, only on its first row and zeroes the rest, so the sums below count them
            // once per terminal and shift.
            foreach (var voyageInTheSameShift in voyagesForEachShift.Values)
            {
                if (voyageInTheSameShift.Count == 1)
                {
                    // A single row keeps its values, and only its stop time is trimmed to whole
                    // minutes.
                    voyageInTheSameShift.First().stopTime = SubtractSecondsAndMilliseconds(voyageInTheSameShift.First().stopTime);
                }
                else
                {
                    // The first row's values are saved before the loop below zeroes every row, the
                    // first one included. They are then written back, with times trimmed to whole
                    // minutes.
                    var first = voyageInTheSameShift.First();
                    var shiftStopTime = first.stopTime;
                    var shiftWorkTime = first.workTime;
                    double shiftFuelSpentCalc = first.fuelSpentCalc;
                    double shiftFuelSpentSensorsDifference = first.fuelSpentSensorsDifference;
                    double shiftStage = first.stage;
                    double shiftFuelSpentDifference = first.fuelSpentDifference;

                    voyageInTheSameShift.ForEach(i =>
                                                    {
                                                        i.stopTime = new TimeSpan(0);
                                                        i.workTime = new TimeSpan(0);
                                                        i.fuelSpentCalc = 0;
                                                        i.fuelSpentSensorsDifference = 0;
                                                        i.stage = 0;
                                                        i.fuelSpentDifference = 0;
                                                    });

                    first.stopTime = SubtractSecondsAndMilliseconds(shiftStopTime);
                    first.workTime = SubtractSecondsAndMilliseconds(shiftWorkTime);
                    // Each figure has a numeric field that is summed later and a text field
                    // formatted to one decimal place for display, so both are restored together.
                    first.FuelSpentCalc = shiftFuelSpentCalc.ToString("0.0");
                    first.fuelSpentCalc = shiftFuelSpentCalc;
                    first.FuelSpentSensorsDifference = shiftFuelSpentSensorsDifference.ToString("0.0");
                    first.fuelSpentSensorsDifference = shiftFuelSpentSensorsDifference;
                    first.Stage = shiftStage.ToString("0.0");
                    first.stage = shiftStage;
                    first.FuelSpentDifference = shiftFuelSpentDifference.ToString("0.0");
                    first.fuelSpentDifference = shiftFuelSpentDifference;
                }
            }
            {
                // The braces only limit the scope of the locals that follow.
                var groupedVoyagesLists = groupedVoyages.Values.ToList();

                // Builds one row per key: descriptive fields come from the key's first row, while
                // counts, volumes, distances, stages, times and fuel figures are summed, with
                // times summed as ticks.
                var groupedVoyagesFinal = groupedVoyagesLists.Select(
                                                            item =>
                                                            new VoyagesStats
                                                                {
                                                                    Cargo = item.First().Cargo,
                                                                    LoadingZone = item.First().LoadingZone,
                                                                    GosNumber = item.First().GosNumber,
                                                                    TerminalSerialNumber = item.First().TerminalSerialNumber,
                                                                    VoyagesCount = item.Sum(i => i.VoyagesCount),
                                                                    TransportedVolume = item.Sum(i => i.TransportedVolume),
                                                                    TransportedDistance = item.Sum(i => i.TransportedDistance),
                                                                    StageLoaded = item.Sum(i => i.StageLoaded),
                                                                    StageNorm = item.Sum(i => i.StageNorm),
                                                                    StageDifference = item.Sum(i => i.StageDifference),
                                                                    stopTime = new TimeSpan(item.Sum(i => i.stopTime.Ticks)),
                                                                    workTime = new TimeSpan(item.Sum(i => i.workTime.Ticks)),
                                                                    fuelSpentCalc = item.Sum(i => i.fuelSpentCalc),
                                                                    fuelSpentSensorsDifference = item.Sum(i => i.fuelSpentSensorsDifference),
                                                                    fuelSpentDifference = item.Sum(i => i.fuelSpentDifference),
                                                                    stage = item.Sum(i => i.stage),
                                                                    FuelSpentNorm = item.Sum(i => i.FuelSpentNorm)
                                                                }).ToList();

                // Every row of a terminal receives the same terminal-wide totals in its text
                // columns. Most numeric fields keep their per-key sums.
                foreach (var group in from i in groupedVoyagesFinal
                                      group i by i.TerminalSerialNumber)
                {
                    var fuelCalc = group.Sum(obj => obj.fuelSpentCalc);
                    group.ToList().ForEach(obj => obj.FuelSpentCalc = fuelCalc.ToString("0.0"));

                    var fuelSensorsDifference = group.Sum(obj => obj.fuelSpentSensorsDifference);
                    group.ToList().ForEach(obj => obj.FuelSpentSensorsDifference = fuelSensorsDifference.ToString("0.0"));

                    var stage = group.Sum(obj => obj.stage);
                    group.ToList().ForEach(obj => obj.Stage = stage.ToString("0.0"));

                    var stageDif = group.Sum(obj => obj.StageNorm);
                    // StageDifference is the terminal's total stage minus its total StageNorm. For
                    // example, stages summing to 120 and norms summing to 90 give 30 on every row
                    // of that terminal.
                    group.ToList().ForEach(obj => obj.StageDifference = stage - stageDif);

                    var fuelSpentDifference = group.Sum(obj => obj.fuelSpentDifference);
                    group.ToList().ForEach(obj => obj.FuelSpentDifference = fuelSpentDifference.ToString("0.0"));

                    var stopTime = group.Sum(obj => obj.stopTime.Ticks);
                    // Summed ticks are shown as hours and minutes.
                    group.ToList().ForEach(obj => obj.StopTime = TimeFormatter.ToString(new TimeSpan(stopTime), TimeFormatType.HoursAndMinutes));

                    var workTime = group.Sum(obj => obj.workTime.Ticks);
                    group.ToList().ForEach(obj => obj.WorkTime = TimeFormatter.ToString(new TimeSpan(workTime), TimeFormatType.HoursAndMinutes));

                    var fuelSpentNorm = group.Sum(obj => obj.FuelSpentNorm);
                    // Unlike the other numeric fields, FuelSpentNorm is itself replaced by the
                    // terminal total on every row.
                    group.ToList().ForEach(obj => obj.FuelSpentNorm = fuelSpentNorm   );
                }

                // Rows are ordered by terminal serial number, then by loading zone name.
                return groupedVoyagesFinal
                                    .OrderBy(i => i.TerminalSerialNumber)
                                    .ThenBy(i => i.LoadingZone)
                                    .ToList();
            }
        }

        /// <summary>
        /// Measures each vehicle's fuel use with its main (non-additional) fuel sensor over the
        /// whole report period. The result is written, formatted to one decimal place, into
        /// FuelSpentLevel of every row for that terminal. Rows of terminals without such a sensor
        /// get the placeholder.
        /// </summary>
        private void CalcFuelSpent(ref List<VoyagesStats> voyagesStatsCollection, DumpersReportParams options)
        {
            var fuelCalculationInTheSameTerminal = new Dictionary<string, double>();

            foreach (var vehicle in options.Vehicles)
            {
                // The first fuel sensor not marked additional is the main one, and vehicles
                // without one are skipped.
                FuelSensor fuelSensor = vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(s => !s.IsAdditional).FirstOrDefault();
                if (fuelSensor != null)
                {
                    var fuelControl = new FuelControl(options.BeginDateTime, options.EndDateTime, fuelSensor.Options, vehicle);
                    fuelControl.Process(false, false, false);
                    FuelReportResults fuelRep = fuelControl.FuelResults(ReportManager);
                    // Dictionary.Add throws ArgumentException if two vehicles carry the same
                    // terminal serial number.
                    fuelCalculationInTheSameTerminal.Add(vehicle.Terminal.SerialNo, fuelRep.FuelSpent);
                }
            }

            var groupedBySerialNumberResult =
                                    from i in voyagesStatsCollection
                                    group i by i.TerminalSerialNumber;

            foreach (var group in groupedBySerialNumberResult)
            {
                foreach (var obj in group)
                {
                    var fuelSpentLevel = fuelCalculationInTheSameTerminal
                                                .ContainsKey(obj.TerminalSerialNumber)
                                            ? fuelCalculationInTheSameTerminal[obj.TerminalSerialNumber].ToString("0.0")
                                            : EmptyString;
                    obj.FuelSpentLevel = fuelSpentLevel;
                }
            }
        }

        /// <summary>
        /// Loads the vehicle's track for the report period and splits it into one DayRoute per
        /// shift interval, computing move time, average speed and calculated fuel for each. Returns
        /// null when the period has no points. The shift routes are also merged into one full
        /// route, which MakeReport uses to find zone visits.
        /// </summary>
        private VehicleRoutes CalculateRoute(Vehicle vehicle, DumpersReportParams options)
        {
            var complete_route = new List<DayRoute>();

            var points = LoadDataTrack(vehicle.Terminal, options.BeginDateTime, options.EndDateTime);

            if (points.Count == 0)
                return null;

            var shifts = options.Shifts;
            // Each key is a shift interval and each value holds the points falling in it, and the
            // key's begin and end become the DayRoute bounds.
            var pointsMap = RouteExtensions.SplitRouteByShifts(points, shifts);
            var terminal = vehicle.Terminal;
            SensorCollection sensors = terminal.Profile.Sensors;
            FilterParams filterOptions = vehicle.Params.FilterOptions;

            foreach (var kvp in pointsMap)
            {
                TimeInterval shift = kvp.Key;
                var dayroute = new DayRoute(terminal, shift.Begin, shift.End, kvp.Value);

                dayroute.ProcessDataByDays(filterOptions);
                dayroute.CalcMoveTime();
                dayroute.CalcAvgSpeed();

                var sensor = sensors.GetSensor<FuelCalculationSesnor>();
                // A shift's calculated fuel is 0 when the profile has no FuelCalculationSesnor.
                dayroute.FuelCalcSpent = sensor != null ? RouteExtensions.CalcFuelSpent(dayroute, sensor) : 0;

                complete_route.Add(dayroute);
            }

            // Passed to the totals builder, and its Periods are checked afterwards to decide
            // whether per-shift sensor fuel is computed. It becomes null if the fuel processing
            // throws.
            FuelSpentDetectionInfo info = new FuelSpentDetectionInfo();
            {
                FuelSensor fuelSensor = sensors.GetSensors<FuelSensor>().Where(s => !s.IsAdditional).FirstOrDefault();
                // The merged route is built even without a fuel sensor, because it is returned
                // either way as FullRoute.
                Route route = Route.MergeRoutes(complete_route);
                if (fuelSensor != null)
                {
                    route.CalcMoveTime();

                    var validator = ValidatorFactory.CreateSensorsValidator();
                    var points_ = validator.ValidateTrack(points);
                    points_ = RouteDataProcessor.FilterDuplicate(points_, terminal.Vehicle.Params.FilterOptions.MinStopSpeed);

                    var fuelOptions = fuelSensor.Options;

                    points_.CalculateAnalogValues(terminal.Profile.AnalogSensors);

                    // Engine-on flags come from the digital fuel input when digital sensors are in
                    // use and that input is enabled, optionally narrowed by power state. Otherwise
                    // they come from power state alone. Nothing is computed when neither option is
                    // set.
                    if (fuelOptions.UsePowerStateSignal || fuelOptions.UseFuelDigitalSensor)
                    {
                        if (fuelOptions.UseDigitalSensors && fuelOptions.UseFuelDigitalSensor)
                        {
                            points_.CalcEngineFlag(fuelOptions.FuelDigitalSensorIndex, fuelOptions.FuelDigitalSensorInverse);
                            if (fuelOptions.UsePowerStateSignal)
                                points_.TruncateEngineFlagByPowerState();
                        }
                        else
                        {
                            points_.CalcEngineFlagByPowerState();
                        }
                    }

                    var fuelControl = new FuelControl(options.BeginDateTime, options.EndDateTime, fuelSensor.Options, vehicle);
                    // Any exception in the fuel calculation is caught and only clears info, so the
                    // vehicle's routes are still returned.
                    try
                    {
                        fuelControl.Process(false, false, false);
                        FuelReportResults fuelRes = fuelControl.FuelResults(ReportManager);

                        FuelSpentBase routeInfo = new FuelSpentBase()
                        {
                            Duration = route.MoveTime.TotalHours,
                            FactSpent = fuelRes.FuelSpent
                        };

                        var norms = new FuelSpentNorms(vehicle, ReportManager.Config);
                        route.ObjectName = vehicle.GosNumber;
                        var builder = new FuelReportTotalsBuilder()
                                        {
                                            FuelValues = fuelControl.AvgFuelZag1,
                                            Info = info,
                                            OzkPeriods = fuelControl.OzkPeriods,
                                            FuelSensorPrecision = fuelSensor.Options.Precision
                                        };

                        IEnumerable<RoutePeriodBase> periods = route.Periods;
                        var mainMotor = sensors.GetSensor<MotorSensor>();
                        // With a main motor sensor present, periods are reprocessed using the
                        // vehicle's minimal stop time before totals are built.
                        if (mainMotor != null)
                        {
                            periods = periods.ProcessPeriods(terminal,
                                                                mainMotor,
                                                                filterOptions.MinStopTime,
                                                                ReportManager);
                        }

                        var calibration = FuelReportTotalsBuilder.GetMinCalibrationValue(vehicle.Terminal.Profile.AnalogSensors, fuelOptions.AinCollection);
                        builder.CalculateTotals(periods,
                                                fuelSensor.Options.Type,
                                                norms,
                                                routeInfo,
                                                fuelRes,
                                                route.Distance,
                                                calibration);

                    }
                    catch (Exception) { info = null; }
                }

                // Per-shift FuelSpent from the fuel sensor is set only when the totals run
                // succeeded and produced at least one period; otherwise it is not set here.
                if ((info != null) && info.Periods.Count > 0)
                {
                    foreach (var dayRoute in complete_route)
                        dayRoute.FuelSpent = RouteExtensions.CalcFuelSpent(dayRoute, fuelSensor);
                }

                return new VehicleRoutes
                            {
                                DayRoutes = complete_route,
                                FullRoute = route,
                                Vehicle = vehicle
                            };
            }
        }

        /// <summary>
        /// Keeps only the shift's zone visits that count for voyages and recalculates the shift's
        /// move and stop time so that time in the garage is left out. Both the zone objects and the
        /// route are modified.
        /// </summary>
        private List<ZoneFormular> ProcessDay(DayRoute route, DumpersReportParams options)
        {
            // The allowed stop is 80% of the configured stop time, so 10 minutes gives 8 minutes,
            // and any zone requiring a longer stay is lowered to that. The change is made on the
            // zone objects themselves, so it carries into later shifts and vehicles; since it only
            // ever lowers the value, repeating it changes nothing.
            var allowedStopTime = TimeSpan.FromSeconds(options.StopTime.TotalSeconds * 0.8);
            IMapZone garage = options.Garage;

            //set minimal time in zone
            foreach (var zone in options.Zones)
            {
                if (zone.MinimalTimeInZone > allowedStopTime) zone.MinimalTimeInZone = allowedStopTime;
            }

            var zoneFormulars = route.VisitedZones;
            var result = new List<ZoneFormular>();

            List<ZoneFormular> garageZones = zoneFormulars.Where(f => f.Zone == garage).ToList();

            // Time outside the garage is the stretch before the first garage visit, the gaps
            // between visits and the stretch after the last one. With no garage visit, the whole
            // shift counts. Example: a 12 h shift with garage visits at 0–1 h and 11–12 h gives 10
            // h.
            double totalGarageTimeSec = 0;
            DateTime garageLastEndDateTime = route.BeginDateTime;
            double totalStopTimeSec = (0 == garageZones.Count)
                                        ? route.Duration.TotalSeconds
                                        : 0;

            foreach (var garageZone in garageZones)
            {
                totalStopTimeSec += garageZone.InputDateTime.Subtract(garageLastEndDateTime).TotalSeconds;

                garageLastEndDateTime = garageZone.OutputDateTime;

                // Break periods that overlap this garage visit are clipped to it, and their
                // durations are summed into garage time.
                var input = garageZone.InputDateTime;
                var output = garageLastEndDateTime;


                //получить периоды ошибок в данном периоде
                totalGarageTimeSec += route.Periods.Where(p => p.BeginDateTime < output && p.EndDateTime > input && p.PeriodType == RoutePeriodType.Break)
                    .Select(p => new { p, truncPeriod = p.Truncate(input, output) })
                    .Where(a => a.truncPeriod != null)
                    .Sum(a => a.truncPeriod.Duration.TotalSeconds);
            }

            if (garageZones.Count != 0)
            {
                totalStopTimeSec += route.EndDateTime.Subtract(garageLastEndDateTime).TotalSeconds;
            }

            // Garage break time is taken off move time, and stop time is the outside-garage time
            // minus that move time. Continuing the example with 7 h of move and 0.5 h of garage
            // breaks: move becomes 6.5 h and stop becomes 10 − 6.5 = 3.5 h.
            double totalMoveTimeSec = route.MoveTime.TotalSeconds - totalGarageTimeSec;
            route.MoveTime = TimeSpan.FromSeconds(totalMoveTimeSec);
            route.StopTime = TimeSpan.FromSeconds(totalStopTimeSec - totalMoveTimeSec);

            //it must be normalize before checking
            foreach (var zone in zoneFormulars)
            {
                // A visit is kept when its zone is an Objects.Zone of defined type, it lasts at
                // least the zone's minimal time and it contains at least one Move period.
                // GetVoyages relies on this when it casts each visit's zone to Objects.Zone.
                var dZone = zone.Zone as Objects.Zone;
                if (dZone != null && dZone.Type != ZoneType.Undefined && zone.TimeInZone >= dZone.MinimalTimeInZone)
                {
                    var pp = route.GetPeriods(zone.InputDateTime, zone.OutputDateTime).Where(p => p.PeriodType == RoutePeriodType.Move).ToList();
                    if (pp.Count() != 0)
                        result.Add(zone);
                }
            }

            return result;
        }

        /// <summary>
        /// Turns a shift's filtered zone visits into voyages, in visit order. A voyage opens on
        /// entry to a non-unloading zone. It closes on exit from any non-loading zone other than
        /// its loading zone, and that zone becomes the unloading zone. currentVoyage is a voyage
        /// left open by the previous shift, or null.
        /// </summary>
        private static List<DumpersVoyage> GetVoyages(DayRoute route, DumpersVoyage currentVoyage, bool isIncompletedVoyageExist)
        {
            List<ZoneFormular> zoneFormulars = route.VisitedZones;
            var voyages = new List<DumpersVoyage>();

            // Starting inside a carried voyage lets the first suitable zone of this shift close
            // it.
            bool insideVoyage = currentVoyage != null;

            foreach (var zoneFormular in zoneFormulars)
            {
                var zone = (Objects.Zone)zoneFormular.Zone;

                // Outside a voyage, any zone that is not an unloading zone opens one, taking the
                // visit's entry time as its begin.
                if (zone.Type != ZoneType.Unloading && !insideVoyage)
                {
                    // Не внутри рейса | Не зона разгрузки | Зона загрузки или зона РО
                    currentVoyage = new DumpersVoyage { BeginDateTime = zoneFormular.InputDateTime, LoadingZone = zone };
                    insideVoyage = true;
                }
                else
                {
                    if (zone.Type != ZoneType.Unloading)
                    {
                        // НЕ зона разгрузки
                        if (insideVoyage && currentVoyage.LoadingZone.IdZone == zone.IdZone)
                        {
                            // Re-entering the current loading zone (same IdZone) restarts the
                            // voyage at the new entry. It becomes a fresh voyage when the carried
                            // one was flagged incomplete; otherwise the begin time moves forward.
                            // A different loading zone met inside a voyage is ignored.
                            if (isIncompletedVoyageExist)
                            {
                                currentVoyage = new DumpersVoyage { BeginDateTime = zoneFormular.InputDateTime, LoadingZone = zone };
                            }
                            else
                            {
                                currentVoyage.BeginDateTime = zoneFormular.InputDateTime;
                                currentVoyage.LoadingZone = zone;
                            }
                            isIncompletedVoyageExist = false;
                        }
                    }

                    // Every zone type except Loading can close a voyage, so a zone of a third type
                    // can both open and close voyages. Closing needs a zone object other than the
                    // loading zone, and the voyage ends at the exit time of the closing visit.
                    if (zone.Type != ZoneType.Loading)
                    {
                        //НЕ ЗОНА ЗАГРУЗКИ
                        if (insideVoyage && zone != currentVoyage.LoadingZone)
                        {
                            DateTime beginDateTime = currentVoyage.BeginDateTime;
                            DateTime endDateTime = zoneFormular.OutputDateTime;
                            currentVoyage.EndDateTime = endDateTime;
                            currentVoyage.UnloadingZone = zone;

                            List<RoutePeriodBase> ps = route.GetPeriods(beginDateTime, endDateTime);
                            // A voyage carried from the previous shift already has periods and
                            // already sits in that shift's list. Its periods are extended and its
                            // stage recomputed, but it is not added again here.
                            if (currentVoyage.Periods != null && currentVoyage.Periods.Count > 0)
                            {
                                currentVoyage.Periods.AddRange(ps);
                                currentVoyage.Stage = PeriodsExtensions.CalcStage(currentVoyage.Periods);
                            }
                            else
                            {
                                currentVoyage.Periods = ps;
                                currentVoyage.Stage = PeriodsExtensions.CalcStage(ps);
                                voyages.Add(currentVoyage);
                            }
                            insideVoyage = false;
                            isIncompletedVoyageExist = false;
                        }
                    }
                }
            }

            // A voyage still open at the end of the shift is added with periods up to the shift
            // end, so MakeReport can carry it on. MakeReport later removes any that never got an
            // unloading zone.
            if (insideVoyage)
            {
                currentVoyage.Periods = route.GetPeriods(currentVoyage.BeginDateTime, route.EndDateTime);
                voyages.Add(currentVoyage);
            }

            return voyages;
        }

        /// <summary>
        /// Builds one stats row per pair of loading and unloading zones for one vehicle in one
        /// shift. Counts, loaded distance and fuel are computed per pair. Stop time, work time and
        /// stage are shift-level figures repeated on every row.
        /// </summary>
        private IEnumerable<VoyagesStats> CalculateTotals(DumpersDayResults r, DumpersReportParams options, string dayHeader)
        {
            var finalVoyages = new List<VoyagesStats>();

            Vehicle vehicle = r.Vehicle;
            string gosNumber = vehicle.GosNumber;
            DumperParams dumperOptions = vehicle.Params.DumperOptions;
            List<DumpersVoyage> voyages = r.Voyages;
            var converter = new EnumToFriendlyNameConverter();

            var day = r.Route;

            // Each voyage moves the configured stop time from stop time to work time. Example: a 5
            // min stop time and 4 voyages give 1200 s, so a shift stop of 3600 s becomes 2400 s
            // and work time becomes move time plus 1200 s. Stop time never drops below zero, and
            // the count includes voyages copied in from the previous shift.
            double stopTimeReduction = options.StopTime.TotalSeconds * r.Voyages.Count;
            TimeSpan stopTime = TimeSpan.FromSeconds(Math.Max(0, day.StopTime.TotalSeconds - stopTimeReduction));
            TimeSpan workTime = day.MoveTime.Add(TimeSpan.FromSeconds(stopTimeReduction));
            double fuelCalc = day.FuelSpent;
            double fuelSpentCalc = day.FuelCalcSpent;
            double fuelSpentLevel = 0;
            // These flags decide whether this vehicle's rows get fuel numbers or the placeholder.
            bool isSensorsExist = vehicle.Terminal.Profile.Sensors.GetSensor<FuelSensor>() != null;
            bool isMethodSensorsExis = vehicle.Terminal.Profile.Sensors.GetSensor<FuelCalculationSesnor>() != null;

            // Completed voyages are grouped by the pair of zone objects they ran between.
            var groupedVoyages =
                from v in voyages
                where v.UnloadingZone != null
                group v by new { v.LoadingZone, v.UnloadingZone }
                    into grp
                    select new
                               {
                                   grp.Key.LoadingZone,
                                   grp.Key.UnloadingZone,
                                   Voyages = grp.ToList()
                               };

            double stage_dif = 0;

            foreach (var vtotal in groupedVoyages)
            {
                double stageLoaded = 0;
                var loadingZone = vtotal.LoadingZone;
                var unloadingZone = vtotal.UnloadingZone;

                var voyagesCount = vtotal.Voyages.Count;

                // The cargo label is the unloading zone name followed by the cargo type's friendly
                // name in the current culture.
                var cargo = string.Format("{0} - {1}", unloadingZone.ZoneName, converter.Convert(unloadingZone.CargoType, typeof(string), null, System.Threading.Thread.CurrentThread.CurrentCulture));

                var cargoWeight = 0.0;
                // Weight per voyage comes from the vehicle's dumper settings for the cargo type.
                // Any other cargo type weighs 0, which makes the volume and the weighted distance
                // 0.
                switch (unloadingZone.CargoType)
                {
                    case Cargo.Ballast:
                        cargoWeight = (double)dumperOptions.Ballast;
                        break;
                    case Cargo.Ore:
                        cargoWeight = (double)dumperOptions.Ore;
                        break;
                    case Cargo.Capping:
                        cargoWeight = (double)dumperOptions.Capping;
                        break;
                    default:
                        cargoWeight = 0.0;
                        break;
                }

                // Fuel sums restart for each pair, and the shift-level values read above are
                // overwritten here.
                fuelSpentCalc = 0;
                fuelCalc = 0;
                fuelSpentLevel = 0;
                var isDoubleVoyage = false;

                foreach (var zoneFormular in vtotal.Voyages)
                {
                    // Gives the loaded distance of one voyage and the interval it spans. A voyage
                    // with fewer than two periods yields MinValue bounds, for which CalcFuel
                    // returns 0.
                    stageLoaded += CalulateDistance(zoneFormular.Periods, out DateTime beginVoyage, out DateTime endVoyage);
                    var vtRoute = CreateRoute(vehicle, beginVoyage, endVoyage);
                    vtRoute.CalcEstimatedFuelSpent(ReportManager);
                    // Norm fuel comes from the estimated route, level fuel from CalcFuel and
                    // calculated fuel from CalcFuelDrt. The IsDoubleVoyage of the pair's last
                    // voyage is the one kept.
                    fuelCalc += vtRoute.FuelSpent;

                    fuelSpentLevel += CalcFuel(r.Vehicle, beginVoyage, endVoyage);
                    fuelSpentCalc += CalcFuelDrt(r.Vehicle, beginVoyage, endVoyage);
                    isDoubleVoyage = zoneFormular.IsDoubleVoyage;
                }

                // Example: weight 30 with 4 voyages and 10 km loaded gives volume 120, weighted
                // distance 300 and 2.5 km per voyage. voyagesCount is at least 1 because every
                // group holds a voyage.
                var transportedVolume = cargoWeight * voyagesCount;
                var transportedDistance = cargoWeight * stageLoaded;
                var transportationDistance = stageLoaded / voyagesCount;

                var routeDistance = day.Distance;
                // StageNorm is twice the loaded distance, and stage_dif adds it up over all pairs
                // of the shift.
                var stage = stageLoaded * 2;
                stage_dif += stage;

                // A missing sensor gives the placeholder text and 0 in the paired numeric field.
                // Stage holds the whole shift route distance, not the pair's own distance.
                var vs = new VoyagesStats
                {
                    dayHeader = dayHeader,

                    GosNumber = gosNumber,
                    LoadingZone = loadingZone.ZoneName,
                    TransportationDistance = transportationDistance,
                    Cargo = cargo,
                    VoyagesCount = voyagesCount,
                    TransportedVolume = transportedVolume,
                    TransportedDistance = transportedDistance,
                    StopTime = TimeFormatter.ToString(stopTime, TimeFormatType.HoursAndMinutes),
                    stopTime = stopTime,
                    WorkTime = TimeFormatter.ToString(workTime, TimeFormatType.HoursAndMinutes),
                    workTime = workTime,

                    FuelSpentNorm = fuelCalc,

                    FuelSpentLevel = isSensorsExist ? fuelSpentLevel.ToString("0.0") : EmptyString,
                    FuelSpentCalc = isMethodSensorsExis ? fuelSpentCalc.ToString("0.0") : EmptyString,
                    fuelSpentCalc = isMethodSensorsExis ? fuelSpentCalc : 0,

                    FuelSpentSensorsDifference = isMethodSensorsExis && isSensorsExist != false ? Math.Abs((fuelSpentCalc - fuelSpentLevel)).ToString("0.0") : EmptyString,
                    fuelSpentSensorsDifference = isMethodSensorsExis && isSensorsExist != false ? Math.Abs((fuelSpentCalc - fuelSpentLevel)) : 0,

                    FuelSpentDifference = isSensorsExist ? Math.Abs((fuelSpentLevel - fuelCalc)).ToString("0.0") : EmptyString,
                    fuelSpentDifference = isSensorsExist ? Math.Abs((fuelSpentLevel - fuelCalc)) : 0,

                    Stage = routeDistance.ToString("0.0"),
                    stage = routeDistance,
                    StageLoaded = stageLoaded,

                    StageNorm = stage,

                    AverageSpeed = day.AvgSpeed,

                    TerminalSerialNumber = vehicle.Terminal.SerialNo,

                    IsDoubleVoyage = isDoubleVoyage
                };
                finalVoyages.Add(vs);

            }

            // Each row's StageDifference is the shift route distance minus the norms of all pairs
            // together. For example, a 50 km route with norms of 20 and 10 gives 20 on both rows.
            foreach (var f in finalVoyages)
            {
                f.StageDifference = f.stage - stage_dif;
            }

            return finalVoyages;

        }

        /// <summary>
        /// Sensor-measured fuel for one voyage interval, from the main fuel sensor. Returns 0 for
        /// the MinValue bounds that CalulateDistance produces, or when no main fuel sensor exists.
        /// </summary>
        private double CalcFuel(Vehicle vehicle, DateTime beginTime, DateTime endTime)
        {
            if (beginTime == DateTime.MinValue
                || endTime == DateTime.MinValue)
                return 0;

            var points = LoadDataTrack(vehicle.Terminal, beginTime, endTime);

            var validator = ValidatorFactory.CreateSensorsValidator();
            var points_ = validator.ValidateTrack(points);

            points_ = RouteDataProcessor.FilterDuplicate(points_, vehicle.Params.FilterOptions.MinStopSpeed);
            var fuelSensor = vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(s => !s.IsAdditional).FirstOrDefault();

            if (fuelSensor != null)
            {
                var fuelOptions = fuelSensor.Options;

                points_.CalculateAnalogValues(vehicle.Terminal.Profile.AnalogSensors);
                if (fuelOptions.UsePowerStateSignal || fuelOptions.UseFuelDigitalSensor)
                {
                    if (fuelOptions.UseDigitalSensors && fuelOptions.UseFuelDigitalSensor)
                    {
                        points_.CalcEngineFlag(fuelOptions.FuelDigitalSensorIndex, fuelOptions.FuelDigitalSensorInverse);

                        if (fuelOptions.UsePowerStateSignal)
                            points_.TruncateEngineFlagByPowerState();
                    }
                    else
                        points_.CalcEngineFlagByPowerState();
                }

                var fuelControl = new FuelControl(beginTime, endTime, fuelSensor.Options, vehicle);
                fuelControl.Process(false, false, false);
                FuelReportResults fuelRes = fuelControl.FuelResults(ReportManager);

                // Rounded to one decimal place and made positive, so −12.34 becomes 12.3.
                return Math.Abs(Math.Round(fuelRes.FuelSpent, 1));
            }

            return 0;
        }

        /// <summary>
        /// Calculated fuel for one interval, using the FuelCalculationSesnor, and 0 when that
        /// sensor is absent. Unlike CalcFuel, there is no MinValue check.
        /// </summary>
        private double CalcFuelDrt(Vehicle vehicle, DateTime beginTime, DateTime endTime)
        {
            var points = LoadDataTrack(vehicle.Terminal, beginTime, endTime);

            var validator = ValidatorFactory.CreateSensorsValidator();
            var points_ = validator.ValidateTrack(points);

            points_ = RouteDataProcessor.FilterDuplicate(points_, vehicle.Params.FilterOptions.MinStopSpeed);
            var fuelSensor = vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>().Where(s => !s.IsAdditional).FirstOrDefault();

            if (fuelSensor != null)
            {
                var fuelOptions = fuelSensor.Options;
                points_.CalculateAnalogValues(vehicle.Terminal.Profile.AnalogSensors);
                if (fuelOptions.UsePowerStateSignal || fuelOptions.UseFuelDigitalSensor)
                {
                    if (fuelOptions.UseDigitalSensors && fuelOptions.UseFuelDigitalSensor)
                    {
                        points_.CalcEngineFlag(fuelOptions.FuelDigitalSensorIndex, fuelOptions.FuelDigitalSensorInverse);

                        if (fuelOptions.UsePowerStateSignal)
                            points_.TruncateEngineFlagByPowerState();
                    }
                    else
                        points_.CalcEngineFlagByPowerState();
                }
            }

            // The route is built from the points as loaded for the interval and is filtered with
            // the vehicle's filter options before fuel is calculated.
            var route = new Route(vehicle.Terminal, beginTime, endTime, points);
            route.ProcessDataByDays(vehicle.Params.FilterOptions);

            var fuelCalculationSesnor = vehicle.Terminal.Profile.Sensors.GetSensor<FuelCalculationSesnor>();
            double fuelCoefSpent = fuelCalculationSesnor != null
                                        ? route.CalcFuelSpent(fuelCalculationSesnor)
                                        : 0;

            return fuelCoefSpent;
        }


        /// <summary>
        /// Loaded distance of a voyage: a Break period at the start or end is left out, and the
        /// stage of the remaining periods is returned. The out values are the begin of the first
        /// remaining period and the end of the last. Fewer than two periods give 0 and MinValue
        /// bounds.
        /// </summary>
        private double CalulateDistance(List<RoutePeriodBase> periods, out DateTime beginVoyage, out DateTime endVoyage)
        {
            if (periods.Count == 0 || periods.Count == 1)
            {
                beginVoyage = DateTime.MinValue;
                endVoyage = DateTime.MinValue;
                return 0;
            }

            double stage = 0;

            var startIndex = periods[0].PeriodType == RoutePeriodType.Break ? 1 : 0;
            // Example: [Break, Move, Stop, Move, Break] gives indexes 1 and 3, a range of three
            // periods. For [Break, Break] the range is empty, and the begin comes from the second
            // period while the end comes from the first.
            var endIndex = periods[periods.Count() - 1].PeriodType == RoutePeriodType.Break ? periods.Count() - 2 : periods.Count() - 1;

            var pp = periods.GetRange(startIndex, Math.Max(0, endIndex - startIndex + 1));
            stage = PeriodsExtensions.CalcStage(pp);

            beginVoyage = periods[startIndex].BeginDateTime;
            endVoyage = periods[endIndex].EndDateTime;

            return stage;
        }

        /// <summary>
        /// Decides which fuel columns appear, looking only at vehicles with at least one completed
        /// voyage. Level and difference need a fuel sensor on any such vehicle, and calculated fuel
        /// needs a FuelCalculationSesnor. The sensor difference column needs both kinds somewhere
        /// in the set, not necessarily on the same vehicle. FuelSpent needs either kind.
        /// </summary>
        private static DumpersReportColumns GetColumnsVisibility(IEnumerable<DumpersDayResults> allVehicleResults)
        {
            var perTerminal = from r in allVehicleResults
                              where r.Voyages.Any(v => v.UnloadingZone != null)
                              group r by r.Vehicle into grp
                              select new
                                         {
                                             grp.Key.Terminal.Profile.Sensors,
                                             Results = grp.ToList()
                                         };

            bool isSensorExist = false;
            bool isCalcExist = false;

            foreach (var vehicleResults in perTerminal)
            {
                isSensorExist = isSensorExist || (vehicleResults.Sensors.GetSensor<FuelSensor>() != null);
                isCalcExist = isCalcExist || (vehicleResults.Sensors.GetSensor<FuelCalculationSesnor>() != null);
                // Scanning stops once both flags are true, since they never turn back to false.
                if (isCalcExist)
                {
                    if (isSensorExist)
                        break;
                }
            }

            // Each fuel column is shown and enabled under the same condition.
            var reportColumns = new DumpersReportColumns
                                    {
                                        FuelSpentLevel = { IsVisible = isSensorExist, IsEnabled = isSensorExist },
                                        FuelSpentCalc = { IsVisible = isCalcExist, IsEnabled = isCalcExist },

                                        FuelSpentDifference = { IsVisible = isSensorExist, IsEnabled = isSensorExist },
                                        FuelSpentSensorsDifference =
                                            {
                                                IsVisible = isSensorExist && isCalcExist,
                                                IsEnabled = isSensorExist && isCalcExist
                                            },

                                        FuelSpent = { IsVisible = isCalcExist || isSensorExist, IsEnabled = isCalcExist || isSensorExist }
                                    };

            return reportColumns;
        }
    }
}
