/*
 * Builds a per-vehicle report of moves, stops, GPS gaps and fuel fillings or drainings over a date
 * range, and reacts to clicks on it by drawing the matching route part or fuel events on the map.
 * MakeReport loops over the vehicles and gives each one an equal slice of the progress bar.
 * ProcessVehicleData loads the track and splits it into route periods. It attaches fuel data
 * through CalculateFuelData, or converts the plain route periods through ConvertBasePeriods when
 * there is no fuel sensor or the fuel calculation throws, then groups the periods by day with
 * CreateDayReport and computes the vehicle totals. ReportClick later parses the clicked message,
 * finds that day in the stored report object and builds a fresh route for only the clicked span.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reports;
using ZalbeNex.Reports.Fuel;

namespace ZalbeNex.Reporting.Builders
{
    public class MovesWithFuelReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Placeholder shown for a day's begin, end or duration when that day has no Move period.
        /// </summary>
        private const string EmptyString = "----";
        private const TimeFormatType TimeFormat = TimeFormatType.DefaultTimeView;
        private const TimeFormatType Hm = TimeFormatType.HoursAndMinutes;

        /// <summary>
        /// Day fuel text: litres spent, then litres added by fillings.
        /// </summary>
        private const string FuelSpentFormat = "{0:0.0} л; +{1:0.0} л";

        /// <summary>
        /// Day stage text: distance in km, average moving speed in km/h and consumption in litres
        /// per 100 km.
        /// </summary>
        private const string StageFormat = "{0:0.0} км; {1:0.0} км/ч; {2:0.0} л/100 км";

        public MovesWithFuelReportBuilder()
        {
            Name = Resources.MovesWithFuelReport_Name;
            Description = Resources.MovesWithFuelReport_Description;
            // Internal report identifier, kept apart from the localized display Name.
            ReportName = "MovesWithFuel";
        }

        /// <summary>
        /// Returns null when cancelled or when no vehicle produced any data, so callers must handle
        /// a missing report object.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            // The cast throws if the caller passes any other parameter type.
            var options = (MovesWithFuelReportParams)reportParams;
            
            var vehicles = options.Vehicles;
            var vehiclesCount = vehicles.Count;

            var results = new List<VehicleMovesReport>();

            // Each vehicle owns an equal share of the 0–100 progress range, e.g. 4 vehicles give
            // 25 each, so vehicle 2 reports inside 25–50. With no vehicles the loop never runs and
            // the method returns null below.
            double part = 100d/vehiclesCount;
            double current = 0;
            for (int i = 0; i < vehiclesCount; i++)
            {
                if (CancellationPending) return null;
                double next = current + part;
                var vehicle = vehicles[i];
                // The band bounds are passed to ProcessVehicleData, which splits its own band into
                // five steps.
                var report = ProcessVehicleData(options, vehicle, next, current);

                if (report != null)
                {
                    // Empty days are flagged before merging. Merging never turns a non-empty list
                    // into an empty one, so the flag stays valid.
                    report.Days.ForEach(d => d.IsEmptyPeriods = d.Periods.Count == 0);
                    MergeDublicatePeriods(report);

                    results.Add(report);

                    if (CancellationPending) return null;
                    // The band only advances when the vehicle produced a report, so a vehicle
                    // without data leaves its slice to the next one.
                    current = next;
                }
            }

            if (results.Count == 0) return null;

            var reportObject  = new MovesWithFuelReportObject
                                    {
                                        BeginDateTime = options.BeginDateTime,
                                        EndDateTime = options.EndDateTime,
                                        Name = Name,
                                        TabText = Name,
                                        Reports = results,
                                        IsSpeedDataIncluded = options.IsSpeedDataIncluded
                                    };

            return reportObject;
        }

        /// <summary>
        /// теперь будем склеивать дубликаты пропусков
        /// </summary>
        private static void MergeDublicatePeriods(VehicleMovesReport vehicleReportObject)
        {
            // The merged period is one of the original objects with its times overwritten, so the
            // source period instances are changed in place.
            foreach (VehicleDayPeriods period in vehicleReportObject.Days)
            {
                var result = new List<FuelReportPeriod>();
                FuelReportPeriod mergeItem = null;
                // Holds the begin time of the current NoGps run. default(DateTime) means no run is
                // open.
                DateTime start = new DateTime();
                for (int i = 0; i <= period.Periods.Count - 1; i++)
                {
                    var pp = period.Periods[i];
                    if (pp.PeriodType == PeriodType.NoGps)
                    {
                        // A trailing NoGps is added on its own only when no merge is pending. If a
                        // run ended on the previous step, that run was already added at the
                        // lookahead branch below.
                        if (i + 1 == period.Periods.Count) // последний элемент
                        {
                            if (result.Count == 0 || mergeItem == null)
                            {
                                result.Add(pp);
                            }
                            break;
                        }
                        var npp = period.Periods[i + 1];
                        // Example: gaps A, B, C followed by a Move. At A, mergeItem becomes A with
                        // A.End = B.End. At B, mergeItem becomes B with Begin = A.Begin and End =
                        // C.End. At C the next item is not a gap, so B is emitted spanning A.Begin
                        // to C.End.
                        if (npp.PeriodType == PeriodType.NoGps)
                        {
                            mergeItem = pp;
                            // The first gap of a run fixes the run's start. Later gaps reuse that
                            // saved start, so the merged period always begins where the run began.
                            if (start == default(DateTime))
                            {
                                mergeItem.BeginDateTime = period.Periods[i].BeginDateTime;
                                start = period.Periods[i].BeginDateTime;
                            }
                            else
                            {
                                mergeItem.BeginDateTime = start;
                            }
                            mergeItem.EndDateTime = period.Periods[i + 1].EndDateTime;
                            // Duration is recomputed from the stretched bounds rather than summed,
                            // so any time between the gaps is included.
                            mergeItem.Duration = mergeItem.EndDateTime.Subtract(mergeItem.BeginDateTime);
                            // When the next gap is the day's last period, the run is emitted now,
                            // because that last iteration will break without adding anything.
                            if (i + 1 == period.Periods.Count - 1)
                            {
                                result.Add(mergeItem);
                                start = default(DateTime);
                            }
                            continue;
                        }
                        // Reached on the last gap of a run that has a non-gap after it: the
                        // pending merged period stands in for all the run's gaps.
                        if (mergeItem != null && pp.PeriodType == PeriodType.NoGps)
                        {
                            result.Add(mergeItem);
                            start = default(DateTime);
                            mergeItem = null;
                            continue;
                        }
                        result.Add(period.Periods[i]);
                    }
                    else
                    {
                        if (mergeItem != null && pp.PeriodType == PeriodType.NoGps)
                        {
                            result.Add(mergeItem);
                            mergeItem = null;
                            continue;
                        }
                        result.Add(period.Periods[i]);
                    }
                }
                // The rebuilt list replaces the day's periods.
                period.Periods = result;
            }
        }

        /// <summary>
        /// Returns null when the vehicle has no track points in the range or when cancellation is
        /// requested between stages.
        /// </summary>
        private VehicleMovesReport ProcessVehicleData(MovesWithFuelReportParams options, Vehicle vehicle, double next, double current)
        {
            DateTime beginDate = options.BeginDateTime;
            DateTime endDate = options.EndDateTime;

            Terminal terminal = vehicle.Terminal;

            // Four stage updates advance by a fifth of the band each, e.g. band 25–50 reports 25,
            // 30, 35 and 40. The final report at 45 does not advance.
            double percentByStep = (next - current) / 5;

            current = UpdateProgress(current, percentByStep, Resources.Reports_LoadingData);
            var points = LoadDataTrack(terminal, beginDate, endDate);
            if (points == null || points.Count == 0)
                return null;

            var fuelSensor = terminal.Profile.Sensors.GetSensor<FuelSensor>();
            var motoSensor = terminal.Profile.Sensors.GetSensor<MotorSensor>();

            if (CancellationPending) return null;
            current = UpdateProgress(current, percentByStep, Resources.Reports_HandleStopsAndMovies);
            var route = new Route(terminal, beginDate, endDate, points);
            // Stop and move splitting uses the vehicle's own filter settings, not the report
            // options.
            FilterParams filterOptions = route.Terminal.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterOptions);
            route.CalcMoveTime();
            route.CalcStopTime();
            route.CalcAvgSpeed();

            if (CancellationPending) return null;
            current = UpdateProgress(current, percentByStep, Resources.Reports_DataProcess);
            // Without a fuel sensor the periods carry no fuel volumes and the totals come from an
            // empty FuelReportResults.
            var fuelData = fuelSensor != null
                ? CalculateFuelData(route, beginDate, endDate, fuelSensor)
                : ConvertBasePeriods(route.Periods);
            
            if (CancellationPending) return null;
            current = UpdateProgress(current, percentByStep, Resources.Reports_DataProcess);
            List<FuelReportPeriod> periods = fuelData.Periods;
            FuelReportResults fuelResults = fuelData.FuelResults;
            double totalFuelSpent = fuelResults.FuelSpent;
            // A negative total spent is clamped to zero so that it never lowers averages or fuel
            // levels.
            if (totalFuelSpent < 0) totalFuelSpent = 0;

            // These engine-derived periods (idle, work and so on, using the motor sensor when
            // present) feed both the per-stop idle time and the equipment stats.
            List<SpecialRoutePeriod> additionalPeriods = route.Periods.ProcessPeriods(terminal, motoSensor, TimeSpan.Zero, ReportManager);

            // выберим все стоянки и посчитаем простои на каждой из них
            foreach (var stop in periods.Where(p => p.PeriodType == PeriodType.Stop || p.PeriodType == PeriodType.StopIdle))
            {
                // Only idle periods lying wholly inside the stop are counted. For example, a stop
                // from 10:00 to 11:00 with idles 10:10–10:25 and 10:40–10:50 gets 0.25 + 0.1667 ≈
                // 0.4 h, which is appended to the stop's address text.
                double idleHours = additionalPeriods.Where(p => p.SpecialPeriodType == PeriodType.StopIdle && p.BeginDateTime >= stop.BeginDateTime && p.EndDateTime <= stop.EndDateTime).Select(p => p.Duration.TotalHours).Sum();
                stop.IdleHours = idleHours;
                stop.Address += string.Format("; {0:0.0} ч на ХХ", idleHours);
            }

            // Periods are grouped by the date they begin, so a period crossing midnight stays with
            // the earlier day.
            var days = periods.GroupBy(p =>p.BeginDateTime.Date);

            var vehicleDayPeriodsDayPeriodses = new List<VehicleDayPeriods>();

            // With several days each day sums its own period fuel. With a single day the sensor's
            // overall spent total is used for that day instead.
            if (days.Count() > 1) vehicleDayPeriodsDayPeriodses.AddRange(days.Select(s => CreateDayReport(s)));
            else
            {
                vehicleDayPeriodsDayPeriodses.AddRange(days.Select(s => CreateDayReport(s, totalFuelSpent)));
            }
            
            if (CancellationPending) return null;
            var stats = SpecialEquipmentStatsBuilder.CalculateStats(additionalPeriods);
            var motoFormat = MotoHoursFormat;

            if (CancellationPending) return null;
            UpdateProgress(current, Resources.Reports_DataProcess);

            TimeSpan stopHours = stats.StopHours;
            // Time away from moving counts stops, idle and work together. For example, moving 3 h
            // and 1 h of the rest gives 75% and 25%.
            var workHours = stopHours.Add(stats.IdleHours).Add(stats.WorkHours);
            var moveHours = stats.MoveHours;
            var total = moveHours.TotalSeconds + workHours.TotalSeconds;
            var movePercent = total > 0 ? moveHours.TotalSeconds * 100 / total : 0;
            var workPercent = total > 0 ? workHours.TotalSeconds * 100 / total : 0;

            double distance = route.Distance;
            // Called only when speed data is requested, before route.MaxSpeed is copied into the
            // result.
            if (options.IsSpeedDataIncluded) route.GetMaxSpeed();

            var motoOverallHours = stats.MotoHours;
            var idleTime = stats.IdleHours;

            // Idle share is measured against engine hours, not clock time. For example, 0.5 h idle
            // out of 4 h engine time gives 12.5%. Zero engine hours gives 0%.
            var idlePercent = motoOverallHours.TotalSeconds != 0 ? idleTime.TotalSeconds * 100 / motoOverallHours.TotalSeconds : 0;

            string strIdleHours = string.Format("{0} ({1:0.0}%)", TimeFormatter.ToString(idleTime, motoFormat), idlePercent);

            // Events that are not fillings are counted as drainings further down, as the total
            // count minus fillings.
            var totalFillings = fuelResults.FuelFillings.Count(f => f.IsFilling);
            // The estimated spend comes from the route and its labels, independently of the
            // sensor-based totals.
            route.CalcEstimatedFuelSpent(ReportManager);
            string estimatedFuelSpent = route.FuelSpent + " " + route.FuelSpentLabel;

            var minimalMoveTime = TimeSpan.FromMinutes(options.MinimalMoveMinutes);
            var minimalStopTime = TimeSpan.FromMinutes(options.MinimalStopMinutes);

            // Stop numbering runs on across days for the whole vehicle and is applied after
            // filtering, so it replaces the numbers set while building the periods.
            int stopNumber = 1;
            foreach (VehicleDayPeriods t in vehicleDayPeriodsDayPeriodses)
            {
                // Moves and stops must be switched on and strictly longer than their minimum.
                // Fillings, drainings and GPS gaps are always kept.
                t.Periods = t.Periods.Where(p => (p.IsMovePeriod && options.IsMovesIncluded && p.Duration > minimalMoveTime) 
                    || (p.IsStopPeriod && options.IsStopsIncluded && p.Duration > minimalStopTime) ||
                    p.IsFillingOrDraining ||
                    p.PeriodType == PeriodType.NoGps).ToList();
                for (int i = 0; i < t.Periods.Count; i++)
                {
                    // Only plain Stop periods get a number. StopIdle periods keep their existing
                    // names.
                    if (t.Periods[i].PeriodType == PeriodType.Stop)
                    {
                        var allStop = t.Periods[i];
                        allStop.PeriodName = "Стоянка №" + stopNumber;
                        stopNumber++;
                    }
                }
            }

            var result = new VehicleMovesReport
                             {
                                 GosNumber = vehicle.GosNumber,
                                 TerminalId = vehicle.Id,
                                 Days = vehicleDayPeriodsDayPeriodses,
                                 MoveTime = string.Format("{0} ({1:0.0}%)", TimeFormatter.ToString(moveHours, TimeFormatType.DefaultTimeView), movePercent),
                                 StopTime = string.Format("{0} ({1:0.0}%)", TimeFormatter.ToString(workHours, TimeFormatType.DefaultTimeView), workPercent),
                                 TotalStage = distance,
                                 AverageSpeed = route.AvgSpeed,
                                 MaxSpeed = route.MaxSpeed,
                                 MotoHours = TimeFormatter.ToString(motoOverallHours, motoFormat),
                                 IsMotorTimeCalculated = motoSensor != null,
                                 IdleHours = strIdleHours,
                                 EstimatedFuelSpent = estimatedFuelSpent,
                                 FuelBegin = fuelResults.BeginVolume,
                                 FuelAverageSpent = distance == 0 ? 0 : 100 * totalFuelSpent / distance,
                                 FuelEnd = totalFuelSpent == 0? fuelResults.BeginVolume : fuelResults.EndVolume,
                                 FuelSpent = totalFuelSpent,
                                 TotalDrainings = fuelResults.FuelFillings.Count - totalFillings,
                                 TotalFillings = totalFillings,
                                 TotalFuelFilled = fuelResults.FillingsUpVolume,
                                 TotalFuelDrained = fuelResults.FillingsDownVolume
                             };
            return result;
        }

        /// <summary>
        /// A non-zero globalFuelSpent overrides the day's own summed fuel. The group always has at
        /// least one period, because GroupBy never makes empty groups.
        /// </summary>
        private VehicleDayPeriods CreateDayReport(IGrouping<DateTime, FuelReportPeriod> group, double globalFuelSpent =0)
        {
            // A cancelled run yields null for this day.
            if (CancellationPending) return null;

            var firstMove = group.FirstOrDefault(p => p.PeriodType == PeriodType.Move);
            var lastMove = group.LastOrDefault(p => p.PeriodType == PeriodType.Move);

            string dayBegin = firstMove != null ? firstMove.BeginDateTime.ToShortTimeString() : EmptyString;
            string dayEnd = lastMove != null ? lastMove.EndDateTime.ToShortTimeString() : EmptyString;

            var periods = group.ToList();
            double fuelSpent = 0;
            double filling = 0;

            double stage = 0;
            double moveSpent =0;
            double hm = 0;
            double idle = 0;
            double stopSpent = 0;

            // Day fuel levels are taken from the first and last periods as they are stored, not
            // from a minimum or maximum.
            double fuelBegin = periods[0].BeginFuelLevel;
            double fuelEnd = periods[periods.Count - 1].EndFuelLevel;

            foreach (FuelReportPeriod period in periods)
            {
                // Fillings and drainings are kept out of the spent total. Only fillings add to the
                // filled amount, so drainings appear in neither.
                if (!period.IsFillingOrDraining)
                {
                    fuelSpent += period.FuelSpent;
                }
                else if (period.PeriodType == PeriodType.Filling)
                {
                    filling += period.FuelSpent;
                }
                if (period.PeriodType == PeriodType.Move)
                {
                    stage += period.Stage;
                    hm += period.Duration.TotalHours;
                    moveSpent += period.FuelSpent;
                }
                else if (period.PeriodType == PeriodType.Stop || period.PeriodType == PeriodType.StopIdle)
                {
                    idle += period.IdleHours;
                    stopSpent += period.FuelSpent;
                }
            }
            // Average moving speed uses move time only. For example, 120 km over 2 h gives 60
            // km/h.
            double average = hm > 0 ? stage/hm : 0;
            // With a global total the result is 100 × spent / stage, e.g. 20 l over 160 km gives
            // 12.5. Otherwise it uses the negated sum of move and stop period fuel.
            double middleSpent = stage > 0 ? -100 * (globalFuelSpent != 0 ? - globalFuelSpent : moveSpent + stopSpent)/ stage : 0;
            string strStage = string.Format(StageFormat, stage, average, middleSpent);

            // The day duration spans the first move's begin to the last move's end, so stops in
            // between count. A day without moves shows the placeholder.
            string strDuration = firstMove != null
                ? string.Format("{0}; {1:0.0} ч на ХХ", TimeFormatter.ToString(lastMove.EndDateTime.Subtract(firstMove.BeginDateTime), TimeFormatType.HoursAndMinutes), idle)
                : EmptyString;

            if (globalFuelSpent != 0)
                fuelSpent = globalFuelSpent;
                    
            var result = new VehicleDayPeriods()
                             {
                                 Date = group.Key,
                                 DayBegin = dayBegin,
                                 DayEnd = dayEnd,
                                 Duration = strDuration,
                                 FuelBegin = fuelBegin,
                                 FuelEnd = fuelEnd,
                                 FuelSpent = string.Format(FuelSpentFormat, fuelSpent, filling),
                                 Periods = periods,
                                 Stage = strStage
                             };

            return result;
        }

        /// <summary>
        /// Runs the sensor-based fuel analysis over the route and returns fuel-aware periods with
        /// the overall fuel results. Returns null if cancellation is requested after the analysis.
        /// </summary>
        private FuelData CalculateFuelData(Route route, DateTime beginDateTime, DateTime endDateTime, FuelSensor fuelSensor)
        {
            var terminal = route.Terminal;
            var vehicle = terminal.Vehicle;
            ReportFuelSensorOptions options = fuelSensor.Options;
            var fuelControl = new FuelControl(beginDateTime, endDateTime, options, vehicle, false, 0, 540);

            try
            {
                // Any failure of the fuel analysis falls back to plain route periods, so the
                // report still renders without volumes.
                fuelControl.Process();
            }
            catch (Exception)
            {
                // расчет по объёму в этом случае не возможен, возвращаем маршрутные периоды как есть
                return ConvertBasePeriods(route.Periods);
            }

            if (CancellationPending) return null;
            var norms = new FuelSpentNorms(vehicle, ReportManager.Config);
            FuelReportResults results = fuelControl.FuelResults(ReportManager);

            var builder = new FuelReportTotalsBuilder
                              {
                                  FuelValues = fuelControl.AvgFuelZag1,
                                  Info = new FuelSpentDetectionInfo(),
                                  OzkPeriods = fuelControl.OzkPeriods,
                                  FuelSensorPrecision = fuelSensor.Options.Precision,
                                  AllowSpentAtStops = true
                              };
                            
            var spentArgs = new FuelSpentBase
                                {
                                    Duration = route.MoveTime.TotalHours,
                                    FactSpent = results.FuelSpent
                                };

            // Stop addresses are resolved before the totals are built, so the fuel periods created
            // from these stops can carry them.
            var stopPeriods = (from p in route.Periods where p is IRouteStopPeriod select p).Cast<IRouteStopPeriod>();
            foreach (var stop in stopPeriods)
            {
                stop.Address = ReportManager.GisManager.GetPointAddress(stop.Lat, stop.Lon, true);
            }

            if (CancellationPending) return null;
            // The lowest calibration value of the configured inputs is passed on to the totals
            // calculation.
            double minCalibration = FuelReportTotalsBuilder.GetMinCalibrationValue(vehicle.Terminal.Profile.AnalogSensors, options.AinCollection);
            builder.CalculateTotals(route.Periods, options.Type, norms, spentArgs, results, route.Distance, minCalibration);

            List<FuelReportPeriod> stops = builder.Info.Periods.Where(p => p.PeriodType == PeriodType.Stop).ToList();
            // Stops are numbered 1, 2, 3… in the builder's order. ProcessVehicleData renumbers
            // them later after filtering.
            for (int index = 1; index < stops.Count + 1; index++)
            {
                FuelReportPeriod stop = stops[index - 1];
                stop.PeriodName = "Стоянка №" + (index);
            }

            var result = new FuelData
                             {
                                 Periods = builder.Info.Periods,
                                 FuelResults = results
                             };
            return result;
        }

        /// <summary>
        /// Turns bare route periods into fuel report periods without fuel data. The original period
        /// is kept next to its converted form so that Stop entries can take their stop number from
        /// it.
        /// </summary>
        private FuelData ConvertBasePeriods(IEnumerable<RoutePeriodBase> periods)
        {
            var result = new FuelData
                             {
                                 Periods = periods.Select(p=> new { p, period = SpecialRoutePeriod.FromPeriod(p) }).Select(a =>
                                     new FuelReportPeriod
                                         {
                                             BeginDateTime = a.period.BeginDateTime,
                                             EndDateTime = a.period.EndDateTime,
                                             Duration =  TimeFormatter.TimeRoundToSecond(a.period.Duration),
                                             PeriodName = a.period.SpecialPeriodType == PeriodType.Stop? "Стоянка №" + ((RouteStopPeriod)a.p).StopNumber : a.period.PeriodName,
                                             PeriodType = a.period.SpecialPeriodType,
                                             Stage = a.period.Distance,
                                             Address = ReportManager.GisManager.GetPointAddress(a.period.Lat, a.period.Lon, true)
                                         }).ToList(),
                                 FuelResults = new FuelReportResults()
                             };
            return result;
        }

        /// <summary>
        /// Pairs the periods with the fuel results so that both fallback and sensor paths return
        /// the same shape.
        /// </summary>
        private class FuelData
        {
            public List<FuelReportPeriod> Periods { get; set; }
            public FuelReportResults FuelResults { get; set; }
        }

        /// <summary>
        /// Reports the current percent and returns the next one. For example, (10, 5) shows 10 and
        /// returns 15.
        /// </summary>
        private double UpdateProgress(double percent, double step, string message)
        {
            UpdateProgress(percent, message);
            return percent + step;
        }

        #region Overrides of ReportClick

        /// <summary>
        /// Обработчик на клик по репорту
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // Earlier route drawings are cleared on every click, even when the message is empty.
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.ReportRoutes.Clear();

            if (e.Message != null)
            {
                // Message parts are: view index, terminal id, date, and optionally the index of a
                // period in that day. int.Parse and DateTime.Parse throw on malformed parts.
                string[] strings = e.Message.Split(';');
                var viewIndex = int.Parse(strings[0]);
                int terminalId = int.Parse(strings[1]);
                IReportView view = GetView(viewIndex);

                var reportObject = (MovesWithFuelReportObject)view.ReportResult.ReportObject;
                Vehicle vehicle = ReportManager.Vehicles.Where(v => v.Id.Equals(terminalId)).FirstOrDefault();

                if (vehicle == null)
                    return;

                DateTime date = DateTime.Parse(strings[2]).Date;
                // Finds the clicked day's periods for this vehicle in the report shown in that
                // view. Returns early if the day is not present.
                List<FuelReportPeriod> selectedPeriods = reportObject.Reports
                    .Where(r => r.TerminalId == terminalId)
                    .SelectMany(r => r.Days, (r, d) => new { r, d })
                    .Where(a => a.d.Date == date.Date)
                    .Select(a => a.d.Periods)
                    .FirstOrDefault();
                if (selectedPeriods == null)
                    return;

                view.ReportRoute.Periods.Clear();
                Route routeToDraw = view.ReportRoute;

                view.EventPoints.Clear();
                var scalePoints = new List<GeoPoint>();

                // Without a period index, the whole day's route is drawn and every filling or
                // draining becomes a map marker at the route point nearest to its begin time.
                if (strings.Length == 3) // поиск заправок и сливов
                {
                    routeToDraw.Periods.AddRange(CreateRoute(vehicle, date, date.AddDays(1), false).Periods);
                    List<FuelReportPeriod> fillings = selectedPeriods.Where(p => p.IsFillingOrDraining).ToList();
                    foreach (FuelReportPeriod filling in fillings)
                    {
                        var routePoint = ZalbeNex.Data.Routes.RoutePointHelper.FindNearestPoint(routeToDraw.Periods, filling.BeginDateTime);
                        view.EventPoints.Add(AddFillingEvent(filling, routePoint));
                        scalePoints.Add(new GeoPoint(routePoint.Lat, routePoint.Lon));
                    }
                }
                else
                {
                    // The index points into the day's periods after filtering and gap merging,
                    // i.e. the list the report shows.
                    int fillingIndex = int.Parse(strings[3]);
                    var filling = selectedPeriods[fillingIndex];
                    if (filling.IsFillingOrDraining)
                    {

                        // A filling is placed at the first point of a one-hour route starting at
                        // the filling. That route is expected to have at least one period with a
                        // point.
                        RoutePeriodCollection periods = CreateRoute(vehicle, filling.BeginDateTime, filling.BeginDateTime.AddHours(1)).Periods;
                        RoutePoint point = periods[0].Points[0];
                        view.EventPoints.Add(AddFillingEvent(filling, point));
                        scalePoints.Add(new GeoPoint(point.Lat, point.Lon));
                    }
                    else if (filling.PeriodType == PeriodType.NoGps)
                    {
                        // The variable named day is reused as the end of the route to draw. A gap
                        // whose end plus one second falls on a new date ends at the day's last
                        // second, so the route is extended into the next day that has periods.
                        DateTime extremeTime, day = filling.EndDateTime.AddSeconds(1).Date;
                        DateTime previousDay = filling.BeginDateTime.Subtract(TimeSpan.FromSeconds(1)).Date;
                        // For example, a gap from 21:00 to 23:59:59 has an end plus one second on
                        // the next date, so the route runs from the gap's begin to 10 minutes past
                        // the end of that next day's first period.
                        if (day != filling.EndDateTime.Date)
                        {
                            FuelReportPeriod entry = GetNextDay(day, reportObject, terminalId, true).FirstOrDefault();
                            extremeTime = filling.BeginDateTime;
                            day = entry != null ? entry.EndDateTime.AddMinutes(10) : filling.EndDateTime.AddMinutes(10);
                        }
                        else if (previousDay != filling.BeginDateTime.Date)
                        {
                            FuelReportPeriod entry = GetNextDay(previousDay, reportObject, terminalId, false).LastOrDefault();
                            extremeTime = entry != null ? entry.BeginDateTime : filling.BeginDateTime;
                            day = filling.EndDateTime.AddMinutes(10);
                        }
                        else
                        {
                            extremeTime = filling.BeginDateTime;
                            day = filling.EndDateTime.AddMinutes(10);
                        }
                        // Only stop periods are drawn around a gap, showing where the vehicle
                        // stood before and after the missing data.
                        routeToDraw.Periods.AddRange(CreateRoute(vehicle, extremeTime, day).Periods.Where(p => p.PeriodType == RoutePeriodType.Stop));
                    }
                    else
                    {
                        routeToDraw.Periods.AddRange(CreateRoute(vehicle, filling.BeginDateTime, filling.EndDateTime).Periods);
                    }
                }

                int locations = scalePoints.Count;

                routeToDraw.Terminal = vehicle.Terminal;
                // A drawn route takes priority for scaling. Otherwise the map is fitted to the
                // markers and centred on their average position, e.g. latitudes 50 and 52 centre
                // at 51.
                if (view.ReportRoute.Periods.Count > 0)
                {
                    routeToDraw.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);

                    ReportManager.Host.ScaleMap(routeToDraw);
                    ReportManager.RouteBuilded(routeToDraw);
                }
                else if (locations > 0)
                {
                    ReportManager.GisManager.CurrentMapControl.ScaleMap(scalePoints);

                    var midPoint = new GeoPoint();
                    foreach (var point in scalePoints)
                    {
                        midPoint.Lat += point.Lat;
                        midPoint.Lon += point.Lon;
                    }

                    ReportManager.GisManager.CurrentMapControl.SetGeoCenter(midPoint.Lat/locations, midPoint.Lon/locations);
                }
                // The map is shown and refreshed even when nothing was drawn.
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        #endregion

        #region Additional

        /// <summary>
        /// Searches outward one day at a time for the nearest day of this vehicle with periods.
        /// Returns an empty list if no such day exists within the report range in that direction.
        /// </summary>
        private static List<FuelReportPeriod> GetNextDay(DateTime date, MovesWithFuelReportObject reportObject, int terminalId, bool isNextDay)
        {
            // The range check stops the recursion. Each call moves one day, so the depth is at
            // most the number of days in the report.
            if (date < reportObject.BeginDateTime.Date || date > reportObject.EndDateTime.Date)
                return new List<FuelReportPeriod>();
            List<FuelReportPeriod> periods = reportObject.Reports.Where(r => r.TerminalId == terminalId)
                    .SelectMany(r => r.Days, (r, d) => new { r, d })
                    .Where(a => a.d.Date == date)
                    .Select(a => a.d.Periods)
                    .FirstOrDefault();
            DateTime day = isNextDay ? date.AddDays(1) : date.Subtract(TimeSpan.FromDays(1));
            if (periods != null && periods.Count > 0)
            {
                return periods;
            }
            return GetNextDay(day, reportObject, terminalId, isNextDay);
        }

        private static ReportEventPoint AddFillingEvent(FuelReportPeriod filling, RoutePoint point)
        {
            // Marker text holds the period name, its fuel volume and its begin time. The name is
            // also passed as the marker's label.
            string text = string.Format("{0}: {1:0.0} л\r\n{2}", filling.PeriodName, filling.FuelSpent, filling.BeginDateTime.ToString("dd.MM.yy HH:mm"));
            return new ReportEventPoint(point, text, ReportEventPointType.FuelEvent, filling.PeriodName);
        }

        #endregion
    }
}
