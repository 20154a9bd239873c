/*
 * Builds a fuel report that holds one row per vehicle. For each options entry it loads the track,
 * runs FuelControl, takes the distance from a Route and turns a per-vehicle FuelReportObject into
 * a FuelGroupVehicleReport. MakeFuelReport fills the results. When detailed detection is on and a
 * motor sensor exists, it splits the spent fuel into move, idle, work and no-fix parts, and
 * GetTotalFactSpent rescales those parts to the measured total. MakeAdditionalReport attaches the
 * results of an additional fuel sensor, which MakeResultReport merges through
 * FuelReportResultsAggregator. Clicking a row builds a single-vehicle fuel report for the group's
 * period.
 */
namespace ZalbeNex.Reporting.Builders
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ZalbeNex.Data.DeviceProfiles.Sensors;
    using ZalbeNex.Data.Reports;
    using ZalbeNex.Data.Routes;
    using ZalbeNex.Data.Routes.Validation;
    using ZalbeNex.Data.Vehicles;
    using ZalbeNex.Reporting.Base;
    using ZalbeNex.Reporting.Objects;
    using ZalbeNex.Reporting.Options.Params;
    using ZalbeNex.Reporting.ReportHelpers;
    using ZalbeNex.Reports.Fuel;

    /// <summary>
    /// Uses UpdateProgress, LoadDataTrack and ReportManager, which this class does not declare.
    /// MakeReport builds the report and ReportClick handles a click on one row.
    /// </summary>
    public class FuelGroupReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Holds the FuelControl of the vehicle being processed. MakeFuelReport sets it first and
        /// then reads AvgFuelZag1 and OzkPeriods from it for the totals builder.
        /// </summary>
        private FuelControl _fuelControl;

        public FuelGroupReportBuilder()
        {
            Name = Properties.Resources.FuelGroupReportBuilder_Name;
            Description = Properties.Resources.FuelGroupReportBuilder_Description;
            // ReportName is a fixed key, while Name and Description come from resources.
            ReportName = "FuelGroup";
        }

        /// <summary>
        /// The cast throws InvalidCastException unless reportParams is a FuelGroupReportParams.
        /// Returns null, not an empty object, when no vehicle produced a row.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var parameters = (FuelGroupReportParams)reportParams;
            var item = new FuelGroupReportObject
                {
                    Name = Name,
                    BeginDateTime = parameters.BeginDateTime,
                    EndDateTime = parameters.EndDateTime,
                    TabText = Name,
                    ReportColumns = parameters.Columns
                };

            // Each entry has its own vehicle and period, while the group object takes its period
            // from the top-level parameters, so the two can differ.
            foreach (var options in parameters.Options)
            {
                var beginDate = options.BeginDateTime;
                var endDate = options.EndDateTime;

                UpdateProgress(0.0d, Properties.Resources.Reports_LoadingData);
                var vehicle = options.Vehicle;
                // The track is materialized once because it is passed to the Route further down.
                var setPoints = LoadDataTrack(vehicle.Terminal, beginDate, endDate).ToList();

                var motorSensor = options.Vehicle.Terminal.Profile.Sensors.GetSensor<MotorSensor>();
                // ExtraSettings is a class, since a struct property could not be assigned this
                // way. Clearing the flag therefore changes the caller's options object, which is
                // also the one handed to FuelControl below.
                if (motorSensor == null || motorSensor.WorkMode == MotorSensorWorkMode.NoDetermine)
                {
                    options.ExtraSettings.DetectDetailedFuelSpent = false;
                }

                UpdateProgress(50.0d, Properties.Resources.Reports_DataProcess);

                var fc = new FuelControl(beginDate, endDate, options.ExtraSettings, vehicle, false);
                fc.Process();

                // A vehicle whose processed FuelControl has no points gets no row and no Route
                // work.
                if (fc.Points.Count == 0)
                {
                    continue;
                }

                UpdateProgress(75.0d, Properties.Resources.Reports_DataProcess);

                // This Route is built from the raw loaded track, not the GPS-validated one, and is
                // used only for its Distance. That distance reaches MakeFuelReport as stage.
                var engineData = new Route(vehicle.Terminal, beginDate, endDate, setPoints);
                engineData.ProcessDataByDays(vehicle.Params.FilterOptions);
                var distance = engineData.Distance;

                var fuelReport = MakeFuelReport(beginDate, endDate, fc, vehicle, options, distance);
                // MakeFuelReport returns null when FuelControl has no points; that vehicle is then
                // skipped.
                if (fuelReport != null)
                {
                    FuelGroupVehicleReport report = MakeResultReport(fuelReport, vehicle);

                    item.Objects.Add(report);
                }
            }

            if (item.Objects.Count == 0)
            {
                return null;
            }

            return item;
        }

        /// <summary>
        /// Merges the additional sensor's results into the main ones and maps the totals onto one
        /// row. Driver, tab number and route list fields are left empty.
        /// </summary>
        private FuelGroupVehicleReport MakeResultReport(FuelReportObject report, Vehicle vehicle)
        {
            var fuelSpentNorms = new FuelSpentNorms(
                vehicle, ReportManager.Config);
            // Aggregate changes report.Results in place and returns that same object, so
            // fuelResults and report.Results are the same object. It adds spent fuel, volumes and
            // counts, and merges the additional work spent into NoGpsSpent.
            var fuelResults = FuelReportResultsAggregator.Aggregate(
                report.Results, report.AdditionalResults);
            var totals = fuelResults.Totals;
            // After aggregation this count includes the additional sensor's drainings.
            var totalDrainigs = totals.TotalDrainigs;

            // Any part may be null. These flags keep that part's spent, average and norm fields at
            // 0 instead of dereferencing null.
            bool hasMove = totals.MoveSpent != null;
            bool hasIdle = totals.IdleSpent != null;
            bool hasWork = totals.WorkSpent != null;
            bool hasNoGps = totals.NoGpsSpent != null;

            var moveSpent = hasMove ? totals.MoveSpent.FactSpent : 0;
            var idleSpent = hasIdle ? totals.IdleSpent.FactSpent : 0;
            var workSpent = hasWork ? totals.WorkSpent.FactSpent : 0;
            var noGpsSpent = hasNoGps ? totals.NoGpsSpent.FactSpent : 0;
            // Example: move 40.0, idle 5.0, work 0, no fix 2.0 gives a total of 47.0. This sum is
            // taken after aggregation, so the no-fix share includes the additional tank's work
            // spent.
            var fuelSpentTotal = moveSpent + idleSpent + workSpent + noGpsSpent;

            // The norm fields come from FuelSpentNorms and are filled only for parts that exist.
            // TotalFuelDown repeats the draining count. Stage is read from the main results, which
            // aggregation does not change.
            var reportResult = new FuelGroupVehicleReport
                                   {
                                       ObjectName = report.ObjectName,
                                       DriverName = string.Empty,
                                       TabNumber = string.Empty,
                                       RouteListNumber = string.Empty,

                                       FuelUpCount = totals.TotalFillings,
                                       FuelUpTotal = fuelResults.FillingsUpVolume,
                                       FuelDownCount = totalDrainigs,
                                       FuelDownTotal = fuelResults.FillingsDownVolume,

                                       Stage = report.Results.Stage,

                                       TotalFuelDown = totalDrainigs,
                                       FuelSpentTotalsMove = moveSpent,
                                       FuelSpentTotalsIdle = idleSpent,
                                       FuelSpentTotalsWork = workSpent,
                                       FuelSpentTotalsNoGps = noGpsSpent,
                                       FuelSpentTotal = fuelSpentTotal,

                                       FuelSpentMoveFact = hasMove ? totals.MoveSpent.AvgFactSpent : 0,
                                       FuelSpentMoveNorm = hasMove ? fuelSpentNorms.MoveNorm : 0,
                                       FuelSpentIdleFact = hasIdle ? totals.IdleSpent.AvgFactSpent : 0,
                                       FuelSpentIdleNorm = hasIdle ? fuelSpentNorms.IdleNorm : 0,
                                       FuelSpentWorkFact = hasWork ? totals.WorkSpent.AvgFactSpent : 0,
                                       FuelSpentWorkNorm = hasWork ? fuelSpentNorms.WorkNorm : 0,
                                       FuelSpentNoGps = hasNoGps ? totals.NoGpsSpent.AvgFactSpent : 0
                                   };
            return reportResult;
        }

        /// <summary>
        /// Opens a single-vehicle fuel report for the clicked row. Nothing happens when the event
        /// has no message or no vehicle matches the clicked text.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            if (e.Message == null)
            {
                return;
            }

            // The period comes from the group object, not from the vehicle's own options entry.
            var reportObject = (FuelGroupReportObject)e.ReportResult.ReportObject;
            string objectName = e.Text;
            // The clicked text is matched against GosNumber, and List.Find returns the first
            // vehicle that matches.
            var vehicle = ReportManager.Vehicles.Find(o => o.GosNumber == objectName);
            if(vehicle == null)
            {
                return;
            }

            var sensor = vehicle.Terminal.Profile.Sensors.GetSensor<FuelSensor>();
            var sensorOptions = sensor.Options;

            // Both graph flags are set, so the drill-down report draws stage and time.
            var graphs = new FuelReportGraphParams
                             {
                                 DrawStage = true,
                                 DrawTime = true
                             };

            // Every setting comes from the vehicle's fuel sensor options, not from the options the
            // group report used. Detailed detection is allowed here whether or not the vehicle has
            // a motor sensor.
            var fuelParams = new FuelReportParams
                                 {
                                     Vehicle = vehicle,
                                     BeginDateTime = reportObject.BeginDateTime,
                                     EndDateTime = reportObject.EndDateTime,
                                     ExtraSettings = sensorOptions,
                                     AinCollection = sensorOptions.AinCollection,
                                     Shift = sensorOptions.FuelDigitalSensorIndex,
                                     Inverse = sensorOptions.FuelDigitalSensorInverse,
                                     UseSensor = sensorOptions.UseFuelDigitalSensor,
                                     UseDigitalSensors = sensorOptions.UseDigitalSensors,
                                     UsePowerState = sensorOptions.UsePowerStateSignal,
                                     Graphs = graphs,
                                     IsAllowDetectDetailedFuelSpent = true
                                 };

            var fuelReportBuilder = new FuelReportBuilder
                                     {
                                         ReportManager = ReportManager,
                                         Description = string.Empty,
                                         Name = Properties.Resources.FuelReportBuilder_Name
                                     };

            IReportManager manager = ReportManager;
            // The report is built without running validation on fuelParams.
            manager.BuildReportWithoutValidation(fuelReportBuilder, fuelParams);
        }

        /// <summary>
        /// Yields each point once for every enabled (Ain) channel whose analog value is not zero.
        /// For example, with channels A and B enabled, values A=0, B=12 keep the point once, A=3,
        /// B=12 keep it twice, and A=0, B=0 drop it.
        /// </summary>
        private List<RoutePoint> FilterEmptyFuelValues(
            IEnumerable<RoutePoint> setPoints, ReportFuelOptions fuelParams)
        {
            var result = setPoints.SelectMany(
                t => fuelParams.AinCollection.Where(channel => channel.Ain).Where(channel => t.AnalogValues[channel.AinChannel] != 0), 
                    (t, channel) => t)
                .ToList();

            return result;
        }

        /// <summary>
        /// Returns null when FuelControl has no points. stage is the distance of the raw-track
        /// Route built in MakeReport, and it is passed on to the totals builder and to the move
        /// data.
        /// </summary>
        private FuelReportObject MakeFuelReport(
            DateTime beginPeriod, 
            DateTime endPeriod, 
            FuelControl fc, 
            Vehicle vehicle,
            FuelReportParams options,
            double stage)
        {
            // Must be set before the detailed branch, which reads the fuel values and Ozk periods
            // from this field.
            this._fuelControl = fc;

            var reportObject = new FuelReportObject
                                   {
                                       Name = Name,
                                       ObjectName = vehicle.GosNumber,
                                       BeginDateTime = beginPeriod,
                                       EndDateTime = endPeriod,
                                       Params = options,
                                       TabText = Name + " (" + vehicle.GosNumber + ")"
                                   };

            // The results are computed before the empty check, so FuelResults runs even for a
            // report that is then discarded.
            var results = fc.FuelResults(ReportManager);
            reportObject.Results = results;
            var totalSpent = results.FuelSpent;

            if (fc.Points.Count == 0)
            {
                return null;
            }

            var minSattelites = vehicle.Params.FilterOptions.ValidSatelliteCount;
            var isFixedPoint = vehicle.Params.FilterOptions.IsFilterFixPoint;
            // Only points that pass the satellite-count and fixed-point filters form the Route
            // used for times, speed and rated spending.
            var validatedTrack = ValidatorFactory.CreateGpsValidator(
                minSattelites, isFixedPoint).ValidateTrack(fc.Points);
            var route = new Route(vehicle.Terminal, beginPeriod, endPeriod, validatedTrack);
            var filterParams = vehicle.Params.FilterOptions;
            // The Route steps run in this order: day processing, day periods, move time, stop
            // time, then average speed.
            route.ProcessDataByDays(filterParams);
            route.RoutePeriodsByDays();
            route.CalcMoveTime();
            route.CalcStopTime();
            route.CalcAvgSpeed();
            route.ObjectName = vehicle.GosNumber;
            var motorSensor = route.Terminal.Profile.Sensors.GetSensor<MotorSensor>();

            var hasMotorSensor = motorSensor != null;

            var fuelSensor = route.Terminal.Profile.Sensors.GetSensor<FuelSensor>();
            // Whether the detailed split runs is decided by this fuel sensor's
            // DetectDetailedFuelSpent, not by options.ExtraSettings.
            var sensorOptions = fuelSensor.Options;

            var fuelSpentNorms = new FuelSpentNorms(vehicle, ReportManager.Config);

            results.FuelSpent = totalSpent;
            double averageSpent = 0;

            // Spending per 100 units of Stage. For example, 30 spent over a Stage of 200 gives 30
            // * 100 / 200 = 15. It stays 0 when the route has no distance.
            if (route.Distance != 0)
            {
                averageSpent = totalSpent * 100 / route.Stage;
            }

            results.FuelAverageSpent = averageSpent;
            // Must run before route.FuelSpent and FuelSpentLabel are read on the next line.
            route.CalcEstimatedFuelSpent(ReportManager);

            // The format gives one decimal digit followed by a quoted literal suffix; for example,
            // 12.34 becomes "12.3" plus that suffix, and then the label is appended.
            results.FuelSpentAtRates = route.FuelSpent.ToString("#0.0' л'") + route.FuelSpentLabel;
            results.Stage = route.Distance;
            results.AverageSpeed = route.AvgSpeed;
            // An empty list is used when the Ozk text lines are not wanted, so TextFormulars is
            // never null here.
            results.TextFormulars = options.ExtraSettings.IncludeExtraOzkFormulars ? fc.ReportOzk : new List<string>();
            results.OzkFormulars = fc.OzkFormulars;

            if (sensorOptions.DetectDetailedFuelSpent)
            {
                // When detection is on but there is no motor sensor, the totals parts keep
                // whatever FuelResults gave them.
                if (hasMotorSensor)
                {
                    // MinStopTime is in minutes, as its use with TimeSpan.FromMinutes shows.
                    var filteredMoveData = route.Periods.FilterStops(options.ExtraSettings.MinStopTime, true);
                    var spentPeriodList = filteredMoveData
                        .ProcessPeriods(
                            options.Vehicle.Terminal, 
                            motorSensor,
                            TimeSpan.FromMinutes(options.ExtraSettings.MinStopTime),
                            ReportManager);

                    // This is the reference total: move hours as the duration and the measured
                    // spent fuel. GetTotalFactSpent rescales the parts to its FactSpent.
                    var totalFillingsDrainings = new FuelSpentBase
                    {
                        Duration = route.MoveTime.TotalHours,
                        FactSpent = results.FuelSpent
                    };

                    var minCalibrationValue = FuelReportTotalsBuilder.GetMinCalibrationValue(vehicle.Terminal.Profile.AnalogSensors, options.AinCollection);
                    var totalsBuilder = new FuelReportTotalsBuilder
                                    {
                                        FuelValues = _fuelControl.AvgFuelZag1,
                                        Info = new FuelSpentDetectionInfo(),
                                        OzkPeriods = _fuelControl.OzkPeriods,
                                        FuelSensorPrecision = options.ExtraSettings.Precision,
                                        AllowSpentAtStops = true
                                    };

                    var stats = totalsBuilder.CalculateTotals(
                        spentPeriodList, 
                        options.ExtraSettings.Type, 
                        fuelSpentNorms, 
                        totalFillingsDrainings, 
                        results, 
                        stage,
                        minCalibrationValue);
                    
                    // Sums leave out the no-fix entry, so the total time and spent fuel cover only
                    // the move, idle and work kinds of entries.
                    var statsToltalTime = 0d;
                    var statsTotalSpent = 0d;

                    // Each stat's Data object is stored directly in the matching slot, so later
                    // changes to the slots also reach the stats. A second entry of the same type
                    // overwrites the first, and Total and Stop entries are ignored.
                    foreach (FuelSpentDataInfo dataInfo in stats)
                    {
                        if (dataInfo.DataType != DataType.NoGps)
                        {
                            statsToltalTime += dataInfo.Data.Duration;
                            statsTotalSpent += dataInfo.Data.FactSpent;
                        }

                        switch (dataInfo.DataType)
                        {
                            case DataType.Move:
                                reportObject.Results.Totals.MoveSpent = dataInfo.Data;
                                break;
                            case DataType.Idle:
                                reportObject.Results.Totals.IdleSpent = dataInfo.Data;
                                break;
                            case DataType.Work:
                                reportObject.Results.Totals.WorkSpent = dataInfo.Data;
                                break;
                            case DataType.NoGps:
                                reportObject.Results.Totals.NoGpsSpent = dataInfo.Data;
                                break;
                            case DataType.Total:
                                break;
                            case DataType.Stop:
                                break;
                            default:
                                break;
                        }
                    }
                    
                    // If the parts' sum differs from the measured total, the parts are rescaled
                    // and the measured total is returned; otherwise the sum is returned unchanged.
                    statsTotalSpent = GetTotalFactSpent(reportObject, totalFillingsDrainings, stats, statsTotalSpent, stage);

                    // The norm sum covers every stat, including no-fix, Total and Stop entries,
                    // and is rounded to one decimal.
                    var temporaryTotalSpent = stats.Sum(dataInfo => dataInfo.Data.NormSpent);
                    temporaryTotalSpent = Math.Round(temporaryTotalSpent, 1);

                    // Durations here are in hours (see MoveTime.TotalHours above), so the no-fix
                    // line shows only after more than half an hour.
                    reportObject.Results.Totals.ShowNoGps = reportObject.Results.Totals.NoGpsSpent.Duration > 0.5;
                    reportObject.Results.Totals.TotalTime = statsToltalTime;
                    reportObject.Results.Totals.TotalSpent = statsTotalSpent;
                    reportObject.Results.Totals.TotalNorms = temporaryTotalSpent;

                    reportObject.Results.IsAuto = options.Vehicle.Params.EngineData.IsTransportObject;
                    reportObject.Results.SpentInfo = totalsBuilder.Info;
                }
            }
            else
            {
                // Without detailed detection, all measured spending and the overall average go to
                // move. The other parts become empty objects instead of null.
                var totals = reportObject.Results.Totals;
                totals.MoveSpent = new FuelSpentData {FactSpent = results.FuelSpent, AvgFactSpent = results.FuelAverageSpent};
                totals.WorkSpent = new FuelSpentData();
                totals.IdleSpent = new FuelSpentData();
                totals.NoGpsSpent = new FuelSpentData();
            }

            // Switching off averages zeroes the move, idle and work averages and the overall one.
            // The no-fix average is kept.
            if (!options.ExtraSettings.CalculateMoveAverageSpent)
            {
                if (reportObject.Results.Totals.MoveSpent != null)
                {
                    reportObject.Results.Totals.MoveSpent.AvgFactSpent = 0;
                }

                if (reportObject.Results.Totals.IdleSpent != null)
                {
                    reportObject.Results.Totals.IdleSpent.AvgFactSpent = 0;
                }

                if (reportObject.Results.Totals.WorkSpent != null)
                {
                    reportObject.Results.Totals.WorkSpent.AvgFactSpent = 0;
                }
                reportObject.Results.FuelAverageSpent = 0;
            }

            // A record counts as a filling only when the level rose. Every other record, including
            // one with equal levels, counts as a draining; for example, 5 records with 3 rises
            // give 3 fillings and 2 drainings.
            reportObject.Results.Totals.TotalFillings =
                results.FuelFillings.Where(o => o.Before < o.After).Count();
            reportObject.Results.Totals.TotalDrainigs =
                results.FuelFillings.Count - reportObject.Results.Totals.TotalFillings;

            {
                var buildDetailedWorkModesReport = options.ExtraSettings.BuildDetailedWorkModesReport;
                var detectDetailedFuelSpent = sensorOptions.DetectDetailedFuelSpent; 

                // Params is the caller's options object, so this write changes it as well.
                reportObject.Params.DetectDetailedFuelSpent = sensorOptions.DetectDetailedFuelSpent;
                reportObject.Results.Totals.ShowDetectionInfo = buildDetailedWorkModesReport
                    && detectDetailedFuelSpent;

                // Runs last, after all main results are final, and attaches the additional
                // sensor's results to the same object.
                reportObject = MakeAdditionalReport(beginPeriod, endPeriod, reportObject, options);
                
                return reportObject;
            }
        }

        /// <summary>
        /// Spreads the gap between the parts' sum and the measured total across the parts in
        /// proportion to their share of the sum. For example, move 60 and idle 30 (sum 90) against
        /// a measured 80 give a gap of 10: move loses 6.67 to 53.33 and idle loses 3.33 to 26.67,
        /// which adds up to 80. The doubles are compared exactly, so any difference at all triggers
        /// the rescale.
        /// </summary>
        private double GetTotalFactSpent(
            FuelReportObject reportObject, FuelSpentBase totalSpent, IEnumerable<FuelSpentDataInfo> stats, double totalFactSpent, double stage)
        {
            if (totalFactSpent != totalSpent.FactSpent )
            {
                double offsetFactSpent = totalFactSpent - totalSpent.FactSpent;
                // When the parts exceed the measured total, each share is subtracted; otherwise it
                // is added.
                bool more = totalSpent.FactSpent < totalFactSpent;
                var statsToltalTime = 0d;

                foreach (FuelSpentDataInfo dataInfo in stats)
                {
                    if (dataInfo.DataType != DataType.NoGps)
                    {
                        statsToltalTime += dataInfo.Data.Duration;
                    }
                }

                foreach (var dataInfo in stats)
                {
                    // Parts with no spent fuel get no share, which also keeps them out of the
                    // division.
                    var percent = dataInfo.Data.FactSpent == 0 ? 0 : dataInfo.Data.FactSpent * 100 / totalFactSpent;
                    var offset = percent == 0 ? 0 : Math.Abs(offsetFactSpent) * percent / 100;

                    switch (dataInfo.DataType)
                    {
                        // The Move entry's data must be a MoveFuelSpentData, or this cast throws.
                        // It receives the distance before its spending is adjusted.
                        case DataType.Move:
                            ((MoveFuelSpentData)dataInfo.Data).Stage = stage;
                            if (more)
                            {
                                reportObject.Results.Totals.MoveSpent.FactSpent -= offset;
                            }
                            else
                            {
                                reportObject.Results.Totals.MoveSpent.FactSpent += offset;
                            }

                            break;
                        case DataType.Idle:
                            if (more)
                            {
                                reportObject.Results.Totals.IdleSpent.FactSpent -= offset;
                            }
                            else
                            {
                                reportObject.Results.Totals.IdleSpent.FactSpent += offset;
                            }

                            break;
                        case DataType.Work:
                            if (more)
                            {
                                reportObject.Results.Totals.WorkSpent.FactSpent -= offset;
                            }
                            else
                            {
                                reportObject.Results.Totals.WorkSpent.FactSpent += offset;
                            }

                            break;
                        case DataType.NoGps:
                            if (more)
                            {
                                reportObject.Results.Totals.NoGpsSpent.FactSpent -= offset;
                            }
                            else
                            {
                                reportObject.Results.Totals.NoGpsSpent.FactSpent += offset;
                            }

                            break;
                        case DataType.Total:
                            break;
                        case DataType.Stop:
                            break;
                        default:
                            break;
                    }

                    // Stats are recalculated after the adjustment, against the total time of all
                    // parts except no-fix.
                    dataInfo.Data.CalcStats(statsToltalTime);
                }

                totalFactSpent = totalSpent.FactSpent;
            }

            return totalFactSpent;
        }

        /// <summary>
        /// Uses the first fuel sensor marked as additional and returns the report unchanged when
        /// there is none or its processing yields no Avozk. The engine flags are set on the points
        /// before Process, so processing sees them.
        /// </summary>
        private FuelReportObject MakeAdditionalReport(
            DateTime beginDateTime,
            DateTime endDateTime,
            FuelReportObject reportObject,
            FuelReportParams options)
        {
            var sensor = options.Vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>()
                .Where(s => s.IsAdditional).FirstOrDefault();
            
            if (sensor == null)
            {
                return reportObject;
            }

            var fc = new FuelControl(beginDateTime, endDateTime, sensor.Options, options.Vehicle, false);
            if (options.UseDigitalSensors && options.UseSensor)
            {
                // Engine state comes from the digital input at Shift, optionally inverted, and is
                // then limited by the power-state signal when that is enabled.
                RoutePointHelper.CalcEngineFlag(fc.Points, options.Shift, options.Inverse);
                if (options.UsePowerState)
                {
                    RoutePointHelper.TruncateEngineFlagByPowerState(fc.Points);
                }
            }
            else if (options.UsePowerState)
            {
                RoutePointHelper.CalcEngineFlagByPowerState(fc.Points);
            }
            else
            {
                // With neither a digital nor a power-state source, every point counts as engine
                // on.
                foreach (var p in fc.Points)
                {
                    p.EngineFlag = true;
                }
            }

            fc.Process(options.Vehicle.Params.ReportAdditionalFuelParams);
            if (fc.Avozk == null)
            {
                return reportObject;
            }

            // A temporary MotorSensor on the consumer input is built only to measure worked time
            // on these points.
            var systemVariables = new MotorSensor {DIN0 = sensor.AdditionalConsumerSensor};
            var engineWorkData = systemVariables.FilterRoute(options.Vehicle.Terminal, fc.Points);
            
            var timeInEngineState = engineWorkData.WorkedTime.TotalHours;
            var results = fc.FuelResults(ReportManager);
            
            var totalSpent = results.FuelSpent;
            var fuelSpentData = new FuelSpentData
                                    {
                                        FactSpent = totalSpent,
                                        Duration = timeInEngineState
                                    };
            fuelSpentData.CalcStats(timeInEngineState);

            // The additional totals hold only WorkSpent, and Stage holds hours, not distance.
            // Aggregate later adds this WorkSpent into the main NoGpsSpent.
            var totals = new FuelReportTotals();
            totals.WorkSpent = fuelSpentData;
            results.Totals = totals;
            results.Stage = fuelSpentData.Duration;   
            results.FuelAverageSpent = fuelSpentData.AvgFactSpent;
            results.FuelSpent = totalSpent;
            
            // Fillings and drainings are split the same way as in the main report.
            results.Totals.TotalFillings =
                results.FuelFillings.Where(o => o.Before < o.After).Count();
            results.Totals.TotalDrainigs =
                results.FuelFillings.Count - results.Totals.TotalFillings;
                
            reportObject.AdditionalResults = results;
            return reportObject;
        }
    }
}
