/*
 * Builds a fuel report for one vehicle over a period. It loads track points, builds a route, and
 * runs a FuelControl over the main fuel sensor to get fillings, drains, spent totals and graph
 * panes. If the vehicle also has an additional fuel sensor, a second FuelControl pass runs and its
 * results go into AdditionalResults. MakeReport(object) drives the whole sequence, checks
 * CancellationPending between stages, and returns null when cancelled or when there is no data or
 * no fuel sensor. Panes from the main pass are kept in _panes for the graph-analysis toolbar
 * button, and the static FillingsIsVisible flag is flipped by the fillings button. ReportClick and
 * ShowAllFillings place filling and drain markers on the current GIS map control.
 */
namespace ZalbeNex.Reporting.Builders
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;

    using Scout.Common.Libraries.Helpers;
    using Scout.Common.Libraries.MicrosoftUnity;

    using NLog;

    using ZalbeNex.Data;
    using ZalbeNex.Data.DeviceProfiles.Sensors;
    using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
    using ZalbeNex.Data.Helpers;
    using ZalbeNex.Data.Interfaces;
    using ZalbeNex.Data.Reports;
    using ZalbeNex.Data.Routes;
    using ZalbeNex.Data.Routes.Validation;
    using ZalbeNex.Reporting.Base;
    using ZalbeNex.Reporting.Objects;
    using ZalbeNex.Reporting.ReportHelpers;
    using ZalbeNex.Reports.Fuel;
    using ZalbeNex.GIS;

    /// <summary>
    /// Report builder plugged into ReportBaseBuilder: the base class calls MakeReport to produce
    /// the report object, ModifyReportView to add toolbar buttons, and ReportClick when a link in
    /// the rendered report is clicked.
    /// </summary>
    public class FuelReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Used by ShowGraphForms to re-invoke itself on the thread that owns the graph view.
        /// </summary>
        public delegate void ShowGraphFormsDelegate(IReportGraphView gf);

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Graph view created by the latest ShowGraphs call; each click of the graph-analysis
        /// button replaces it with a new view.
        /// </summary>
        private IReportGraphView _graphView;
        /// <summary>
        /// Panes of the most recent main-sensor FuelControl run, set only in InitFuelControl when
        /// isAdditional is false. This field is per builder, so the graph-analysis button shows the
        /// panes of the last report this builder made.
        /// </summary>
        private List<Pane> _panes = new List<Pane>();

        public FuelReportBuilder()
        {
            Name = Properties.Resources.FuelReportBuilder_Name;
            Description = Properties.Resources.FuelReportBuilder_Description;
            ReportName = "Fuel";
        }

        /// <summary>
        /// Static, so one toggle state is shared by every builder instance. MakeReport resets it to
        /// false after a report with an additional sensor is built.
        /// </summary>
        private static bool FillingsIsVisible { get; set; }

        protected override ReportBaseObject MakeReport(object reportParams)
        {
            // A reportParams of another type makes the cast throw; a null passes through and is
            // caught by the check below.
            var options = (Options.Params.FuelReportParams)reportParams;

            if (options == null)
            {
                return null;
            }

            var startDate = options.BeginDateTime;
            var endDate = options.EndDateTime;

            UpdateProgress(0D, Properties.Resources.Reports_LoadingData);

            var vehicle = options.Vehicle;
            var terminal = vehicle.Terminal;
            // Materialised once because the same list is used for the main route, the main report
            // and the additional report.
            var points = LoadDataTrack(terminal, startDate, endDate).ToList();

            if (points.Count == 0)
            {
                return null;
            }

            // This route is processed by days with the vehicle's filter options, and its Distance
            // becomes the stage (mileage) passed to the totals code further down.
            var mainRoute = new Route(vehicle.Terminal, startDate, endDate, points);
            mainRoute.ProcessDataByDays(vehicle.Params.FilterOptions);

            var stage = mainRoute.Distance;

            // Without a motor sensor, or with one whose mode is NoDetermine, detailed spent
            // detection is switched off. This changes the caller's options object, not a copy.
            var motorSensor = options.Vehicle.Terminal.Profile.Sensors.GetSensor<MotorSensor>();
            if (motorSensor == null || motorSensor.WorkMode == MotorSensorWorkMode.NoDetermine)
            {
                options.ExtraSettings.DetectDetailedFuelSpent = false;
            }

            if (this.CancellationPending)
            {
                return null;
            }

            // Without a main fuel sensor there is nothing to report, so null is returned.
            var fuelSensor = FuelSensor.GetFuelSensor(vehicle);
            if (fuelSensor == null)
            {
                return null;
            }

            // The main pass also refreshes _panes as a side effect.
            FuelControl fuelInfo = this.InitFuelControl(startDate, endDate, fuelSensor, vehicle, options, mainRoute);
            UpdateProgress(50D, Properties.Resources.Reports_DataProcess);

            if (this.CancellationPending)
            {
                return null;
            }

            UpdateProgress(75D, Properties.Resources.Reports_DataProcess);

            var reportObject = this.GetReportObject(vehicle, startDate, endDate, options);

            // Fills Results from the main pass. This returns null on cancellation, or returns
            // early with MainFuelSensorIsEmpty set.
            reportObject = MakeReport(reportObject, fuelInfo, vehicle, options, points, stage);

            // The additional sensor is optional; without it the main report is returned as is.
            var additionalFuelSensor = FuelSensor.GetAdditionalFuelSensor(vehicle);

            if (additionalFuelSensor == null)
            {
                return reportObject;
            }

            // Second FuelControl run for the additional sensor. isAdditional is true, so _panes
            // keeps the main-pass panes.
            fuelInfo = this.InitFuelControl(startDate, endDate, additionalFuelSensor, vehicle, options, mainRoute, true);

            // Returns null only on cancellation. When this FuelControl has no Avozk data, it
            // returns the report unchanged.
            reportObject = MakeAdditionalReport(additionalFuelSensor, reportObject, fuelInfo, options, vehicle, points);

            if (reportObject == null)
            {
                return null;
            }

            // The additional section is shown only when MakeAdditionalReport actually set
            // AdditionalResults.
            reportObject.ShowAdditionalReport = reportObject.AdditionalResults != null;

            FillingsIsVisible = false;

            // Forces a collection once both FuelControl passes and their point lists are no longer
            // needed.
            CleanHeap();

            return reportObject;
        }

        private static void CleanHeap()
        {
            GC.Collect();
        }

        /// <summary>
        /// Creates and runs a FuelControl for one sensor. The main pass draws time, speed and stage
        /// graphs against the route. The additional pass uses the vehicle's additional-fuel
        /// parameters, the time-graph flag and a fixed false flag. The main-pass pane list is
        /// copied into _panes, so a later RemoveAll on _panes leaves fc.Panes intact, although the
        /// Pane objects themselves are shared.
        /// </summary>
        private FuelControl InitFuelControl(
            DateTime beginDateTime,
            DateTime endDateTime,
            FuelSensor fuelSensor,
            Data.Vehicles.Vehicle vehicle,
            Options.Params.FuelReportParams options,
            Route route,
            bool isAdditional = false)
        {
            var fuelControl = new FuelControl(beginDateTime, endDateTime, fuelSensor.Options, vehicle);
            if (!isAdditional)
            {
                fuelControl.Process(options.Graphs.DrawTime, options.Graphs.DrawSpeed, options.Graphs.DrawStage, route);
                _panes = fuelControl.Panes.ToList();
            }
            else
            {
                fuelControl.Process(options.Vehicle.Params.ReportAdditionalFuelParams, options.Graphs.DrawTime, false);
            }

            return fuelControl;
        }

        /// <summary>
        /// Creates the report header. TabText combines the builder name with the plate in
        /// parentheses; for example, name Fuel and plate A1 give "Fuel (A1)".
        /// </summary>
        private FuelReportObject GetReportObject(Data.Vehicles.Vehicle vehicle, DateTime beginPeriod, DateTime endPeriod, Options.Params.FuelReportParams options)
        {
            var result = new FuelReportObject
            {
                Name = Name,
                ObjectName = vehicle.GosNumber,
                BeginDateTime = beginPeriod,
                EndDateTime = endPeriod,
                Params = options,
                TabText = Name + " (" + vehicle.GosNumber + ")"
            };

            return result;
        }

        /// <summary>
        /// Adds two toolbar buttons to the report view. The fillings button carries the builder
        /// result and toggles its checked state on each click; the graph-analysis button does
        /// neither.
        /// </summary>
        protected override void ModifyReportView(ReportBuilderResult result, IReportView view)
        {
            var gf = this.ReportManager.GetGraphics();

            var showAllFillingsTool = new ToolbarButton
            {
                Text = "Показать все заправки и сливы...",
                AutoCheckOnClick = true,
                BeginGroup = true,
                ButtonStyle = ToolbarButtonStyle.ImageAndText,
                Image = gf.FuelFilling,
                Result = result
            };

            var showGraphAnalysisTool = new ToolbarButton
            {
                Text = "Анализ графиков...",
                AutoCheckOnClick = false,
                BeginGroup = true,
                ButtonStyle = ToolbarButtonStyle.ImageAndText,
                Image = gf.GraphAnalysis
            };

            showAllFillingsTool.Click += ShowAllFillingsButtonClick;
            showGraphAnalysisTool.Click += ShowGraphsButtonClick;

            view.AddCustomButton(showAllFillingsTool);
            view.AddCustomButton(showGraphAnalysisTool);

            var reportObject = (FuelReportObject)result.ReportObject;
            var reportOptions = (Options.Params.FuelReportParams)result.ReportOptions;
            // Copies BuildExtraGraphs from the options stored on the result into the options held
            // by the report object, so both agree when the view renders.
            reportObject.Params.ExtraSettings.BuildExtraGraphs = reportOptions.ExtraSettings.BuildExtraGraphs;
        }

        /// <summary>
        /// Opens the panes of the last main report this builder made, not necessarily the panes of
        /// the view whose button was clicked.
        /// </summary>
        private void ShowGraphsButtonClick(object sender, EventArgs e)
        {
            ShowGraphs(_panes);
        }

        private void ShowAllFillingsButtonClick(object sender, EventArgs e)
        {
            // The Tag is read through reflection because the sender's concrete button type is not
            // known here. A sender without a Tag property, or with a Tag that is not an
            // IReportView, is ignored.
            PropertyInfo propTag = sender.GetType().GetProperty("Tag");
            if (propTag == null)
            {
                return;
            }

            var view = propTag.GetValue(sender, null) as IReportView;

            if (view == null)
            {
                return;
            }

            // Each click flips the shared flag, so clicks alternate between showing and hiding all
            // markers.
            FillingsIsVisible = !FillingsIsVisible;

            ShowAllFillings(FillingsIsVisible, view);
        }

        /// <summary>
        /// Handles a click on a filling or drain link. The message must be a report view id and a
        /// date-time text separated by ';'. A malformed id or date makes int.Parse or
        /// DateTime.Parse throw.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            if (e.Message != null)
            {
                string[] arr = e.Message.Split(';');
                int parentReportViewId = int.Parse(arr[0]);
                IReportView view = GetView(parentReportViewId);

                var d = DateTime.Parse(arr[1]);

                var reportObject = (FuelReportObject)view.ReportResult.ReportObject;

                // Attribute names starting with fuelFillings select the main sensor's list; any
                // other name selects the additional sensor's list.
                List<FuelFillingFormular> fillings = e.AttributeName.StartsWith("fuelFillings")
                                                         ? reportObject.Results.FuelFillings
                                                         : reportObject.AdditionalResults.FuelFillings;

                // Milliseconds are trimmed so that each stored time can equal the parsed date,
                // which has none. The trim is written back into the stored fillings.
                foreach (var o in fillings)
                {
                    o.Dt = TimeFormatter.TrimMilliseconds(o.Dt);
                }

                var fuelFillings = fillings.Where(o => o.Dt == d).ToList();

                if (fuelFillings.Count > 0)
                {
                    // When several fillings share the same second, only the first one is marked.
                    var ff = fuelFillings.First();

                    var point = ff.TrackPoint;

                    var t = string.Format("{0}: {1} л\r\n{2}", ff.FillingType, ff.Volume.ToString("0.0"), ff.Dt.ToString("dd.MM.yy HH:mm"));

                    // When the filling has no track point or lies outside the current map, the
                    // method returns without moving the map.
                    if (point != null && GisHelper.CheckPointInMap(this.ReportManager.GisManager.CurrentMapControl, point.Lat, point.Lon))
                    {
                        // Avoids a duplicate marker when the same link is clicked again.
                        if (!view.EventPoints.Containts(ff.TrackPoint))
                        {
                            view.EventPoints.Add(new ReportEventPoint(ff.TrackPoint, t, ReportEventPointType.FuelEvent, ff.FillingType));
                        }
                    }
                    else
                    {
                        return;
                    }

                    // Zooms to the single point, centres the map on it, redraws, and then brings
                    // the map to the front.
                    this.ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint> { new GeoPoint(point.Lat, point.Lon) });
                    this.ReportManager.GisManager.CurrentMapControl.SetGeoCenter(point.Lat, point.Lon);
                    this.ReportManager.GisManager.CurrentMapControl.Refresh();

                    this.ReportManager.Host.ShowMap();
                }
            }
        }

        /// <summary>
        /// Opens the pane list in a new graph window. An empty or null list opens nothing.
        /// </summary>
        private void ShowGraphs(List<Pane> panes)
        {
            if (panes == null || panes.Count == 0)
            {
                return;
            }

            // Removes, in place, panes carrying the title that AddFillingDrainGraphs passes to
            // AddSubPlot for its overlay sub-plots.
            panes.RemoveAll(p => p.Title == "запрвки в нахлестах");

            this._graphView = this.ReportManager.CreateGraphView("Графики отчета по топливу");
            this._graphView.AddPanes(panes);
            ShowGraphForms(this._graphView);
        }

        /// <summary>
        /// If called off the UI thread, this re-invokes itself on the owning thread and returns.
        /// Otherwise it refreshes the view, parents it to the host's MDI owner resolved from the
        /// IoC container, and shows it.
        /// </summary>
        private void ShowGraphForms(IReportGraphView gf)
        {
            if (gf.InvokeRequired)
            {
                gf.Invoke(new ShowGraphFormsDelegate(this.ShowGraphForms), new object[] { gf });
                return;
            }

            gf.UpdateView();
            gf.MdiParent = IoC.Container.Resolve<IPluginHost>().MdiOwner;
            gf.Show();
        }
        
        /// <summary>
        /// Fills reportObject.Results for the main sensor: spent and average, rate-based spent, the
        /// optional breakdown by move, idle, work and no-GPS, filling and drain counts, and the
        /// composed graph image. It returns null on cancellation.
        /// </summary>
        private FuelReportObject MakeReport(
            FuelReportObject reportObject,
            FuelControl fc,
            Data.Vehicles.Vehicle vehicle,
            Options.Params.FuelReportParams options,
            List<RoutePoint> points,
            double stage)
        {
            if (this.CancellationPending)
            {
                return null;
            }

            // fuelSpent is taken before the negative clamp applied further down, so the clamp
            // changes only the local value used for the average.
            FuelReportResults results = fc.FuelResults(this.ReportManager);
            reportObject.Results = results;
            var fuelSpent = results.FuelSpent;

            // A second route is built from the FuelControl's own points. It is separate from the
            // main route in the caller and is used for move and stop time, average speed and
            // periods.
            var route = GetRoute(vehicle, reportObject.BeginDateTime, reportObject.EndDateTime, fc.Points);
            var filterOptions = vehicle.Params.FilterOptions;

            if (this.CancellationPending)
            {
                return null;
            }

            route.ProcessDataByDays(filterOptions);

            if (this.CancellationPending)
            {
                return null;
            }

            route.CalcMoveTime();
            route.CalcStopTime();
            route.CalcAvgSpeed();
            route.ObjectName = vehicle.GosNumber;

            if (this.CancellationPending)
            {
                return null;
            }

            // Periods without GPS are inserted into the route periods from the raw track points.
            RouteDataProcessor.AddNoGpsPeriods(route.Periods, points, filterOptions);

            var motorSensor = route.Terminal.Profile.Sensors.GetSensor<MotorSensor>();
            bool isMotorSensorUsed = motorSensor != null; 

            // The main sensor is looked up again as the first non-additional one. If none exists,
            // or none of its analog inputs is enabled, MainFuelSensorIsEmpty is set and the method
            // returns with only Results filled, skipping totals and graphs.
            var fuelSensor = options.Vehicle.Terminal.Profile.Sensors.GetSensors<FuelSensor>()
                .Where(s => s.IsAdditional == false).FirstOrDefault();

            if (fuelSensor == null)
            {
                reportObject.MainFuelSensorIsEmpty = true;
                return reportObject;    
            }

            bool analogSensorsIsNotUsed = fuelSensor.Options.AinCollection.Where(ain => ain.Ain).ToList().Count == 0;
            if (analogSensorsIsNotUsed)
            {
                reportObject.MainFuelSensorIsEmpty = true;
                return reportObject;
            }

            var norm = new FuelSpentNorms(vehicle, ReportManager.Config);

            // A negative spent, as a net gain over the period would give, is reported as zero
            // consumption.
            if (fuelSpent < 0)
            {
                fuelSpent = 0;
            }

            var avgSpent = 0D;

            // Average per 100 units of Stage; for example, 30 spent over a Stage of 250 gives
            // 30*100/250 = 12. It stays 0 when either Distance or Stage is 0.
            if (route.Distance != 0)
            {
                avgSpent = route.Stage != 0 ? fuelSpent * 100 / route.Stage : 0;
            }

            results.FuelAverageSpent = avgSpent;

            route.CalcEstimatedFuelSpent(ReportManager);

            // The format keeps one decimal and a litre suffix, so 12.345 becomes "12.3 л",
            // followed by the route's label.
            results.FuelSpentAtRates = route.FuelSpent.ToString("#0.0' л'") + route.FuelSpentLabel;
            results.Stage = stage;
            results.AverageSpeed = route.AvgSpeed;
            // Text formulas are included only when the extra OZK option is on; OzkFormulars is
            // always set.
            results.TextFormulars = options.ExtraSettings.IncludeExtraOzkFormulars
                ? fc.ReportOzk
                : new List<string>();
            results.OzkFormulars = fc.OzkFormulars;

            var info = new FuelSpentDetectionInfo();

            // Fillings outside the interval are dropped here, before the breakdown and the counts,
            // so the later IsInInterval filter sees only entries that are already in range.
            ExcludeRedundantFillings(reportObject);

            // The breakdown needs the sensor's own detection flag, the option that allows it, and
            // a motor sensor. When the first two hold but there is no motor sensor, neither branch
            // assigns the four Totals entries.
            if (fuelSensor.Options.DetectDetailedFuelSpent && options.IsAllowDetectDetailedFuelSpent)
            {
                if (isMotorSensorUsed)
                {
                    // Stops shorter than MinStopTime minutes are filtered out, and the remaining
                    // periods are classified with the motor sensor.
                    var filteredPeriods = route.Periods.FilterStops(options.ExtraSettings.MinStopTime, true);

                    var periods = filteredPeriods.ProcessPeriods(
                        options.Vehicle.Terminal,
                        motorSensor,
                        TimeSpan.FromMinutes(options.ExtraSettings.MinStopTime),
                        this.ReportManager);

                    // Reference total: move hours and the fact spent from FuelResults.
                    // GetTotalFactSpent later scales the per-mode values so that they sum to this
                    // FactSpent.
                    var totalSpent = new FuelSpentBase
                                         {
                                             Duration = route.MoveTime.TotalHours,
                                             FactSpent = results.FuelSpent
                                         };

                    var minValue = FuelReportTotalsBuilder.GetMinCalibrationValue(vehicle.Terminal.Profile.AnalogSensors, options.AinCollection);

                    var totalsBuilder = new FuelReportTotalsBuilder
                                            {
                                                FuelValues = fc.AvgFuelZag1,
                                                Info = info,
                                                OzkPeriods = fc.OzkPeriods,
                                                FuelSensorPrecision = options.ExtraSettings.Precision,
                                                AllowSpentAtStops = true
                                            };

                    var stats = totalsBuilder.CalculateTotals(
                                    periods,
                                    options.ExtraSettings.Type,
                                    norm,
                                    totalSpent,
                                    results,
                                    stage, minValue);

                    double totalTime = 0;
                    double totalFactSpent = 0;

                    // Duration and fact spent are summed over every stat except NoGps. Move, Idle,
                    // Work and NoGps stats are stored by reference into Totals; Stop and Total
                    // stats are not stored.
                    foreach (var s in stats)
                    {
                        if (s.DataType != DataType.NoGps)
                        {
                            totalTime += s.Data.Duration;
                            totalFactSpent += s.Data.FactSpent;
                        }

                        switch (s.DataType)
                        {
                            case DataType.Move:
                                reportObject.Results.Totals.MoveSpent = s.Data;
                                break;
                            case DataType.Idle:
                                reportObject.Results.Totals.IdleSpent = s.Data;
                                break;
                            case DataType.Work:
                                reportObject.Results.Totals.WorkSpent = s.Data;
                                break;
                            case DataType.NoGps:
                                reportObject.Results.Totals.NoGpsSpent = s.Data;
                                break;
                            case DataType.Stop:
                                break;
                            case DataType.Total:
                                break;
                        }
                    }

                    // Gives the move stat the route mileage so that its per-distance figures can
                    // be computed.
                    this.SetStageToMoveFuelSpentData(stats, stage);

                    totalFactSpent = GetTotalFactSpent(reportObject, totalSpent, stats, totalFactSpent, stage);

                    // Per-mode statistics are computed against the summed non-NoGps duration.
                    this.ClacSatsForEachPerions(stats);

                    // Norms are summed over all stats, NoGps included, and rounded to one decimal.
                    var totalNorms = stats.Sum(dataInfo => dataInfo.Data.NormSpent);
                    totalNorms = Math.Round(totalNorms, 1);

                    // The NoGps row is shown only when its duration exceeds 0.5.
                    reportObject.Results.Totals.ShowNoGps = reportObject.Results.Totals.NoGpsSpent.Duration > 0.5;
                    reportObject.Results.Totals.TotalTime = totalTime;
                    reportObject.Results.Totals.TotalSpent = totalFactSpent;
                    reportObject.Results.Totals.TotalNorms = totalNorms;
                    // Specific spent per 100 units of stage; for example, 40 over a stage of 500
                    // gives 8. A stage of 0 gives 0.
                    reportObject.Results.Totals.SpecificFuelSpent = results.Stage == 0 ? 0D : totalFactSpent / results.Stage * 100;
                    reportObject.Results.IsAuto = options.Vehicle.Params.EngineData.IsTransportObject;
                    reportObject.Results.SpentInfo = info;
                }
            }
            else
            {
                reportObject.Results.Totals.MoveSpent = new FuelSpentData();
                reportObject.Results.Totals.WorkSpent = new FuelSpentData();
                reportObject.Results.Totals.IdleSpent = new FuelSpentData();
                reportObject.Results.Totals.NoGpsSpent = new FuelSpentData();
            }

            // An infinite NoGps fact spent is replaced by 0 so the report shows a number.
            if (double.IsInfinity(reportObject.Results.Totals.NoGpsSpent.FactSpent))
            {
                reportObject.Results.Totals.NoGpsSpent.FactSpent = 0;
            }

            // -1 marks the move average and the overall average as not calculated.
            if (!options.ExtraSettings.CalculateMoveAverageSpent)
            {
                reportObject.Results.Totals.MoveSpent.AvgFactSpent = -1;
                reportObject.Results.FuelAverageSpent = -1;
            }

            // A filling counts only when the level after is above the level before; every other
            // entry, including equal levels, is counted as a drain.
            reportObject.Results.Totals.TotalFillings = results.FuelFillings
                .Where(f => f.IsInInterval)
                .Where(o => o.Before < o.After)
                .Count();

            reportObject.Results.Totals.TotalDrainigs = results.FuelFillings.Count - reportObject.Results.Totals.TotalFillings;

            var timeGraphTitle = FuelControl.FuelGraphTimeName;
            var stageGraphTitle = FuelControl.FuelGraphStageName;
            var speedGraphTitle = FuelControl.FuelGraphSpeedName;

            // Panes are found by the FuelControl title constants; any of them may be null when
            // that graph was not produced.
            var timePane = PaneUtil.GetByTitle(fc.Panes, timeGraphTitle);
            var stagePane = PaneUtil.GetByTitle(fc.Panes, stageGraphTitle);
            var speedPane = PaneUtil.GetByTitle(fc.Panes, speedGraphTitle);


            if (timePane != null)
            {
                AddFillingDrainGraphs(results, fc, timePane);
            }

            if (fuelSensor.Options.DetectDetailedFuelSpent && timePane != null)
            {
                AddFuelOnSpetialPeriodsGraph(fc, info, timePane);
            }

            // Rounding to three decimals comes after the overlays are added, so the overlay values
            // are rounded too.
            if (timePane != null)
            {
                RoundValues(timePane);
            }

            if (stagePane != null)
            {
                RoundValues(stagePane);
            }

            if (this.CancellationPending)
            {
                return null;
            }

            // Composes the selected panes into one image.
            ProcessGraphs(fc, reportObject, speedPane, timePane, stagePane);

            var buildDetailedWorkModesReport = options.ExtraSettings.BuildDetailedWorkModesReport;
            var detectDetailedFuelSpent = fuelSensor.Options.DetectDetailedFuelSpent;
            reportObject.Params.DetectDetailedFuelSpent = fuelSensor.Options.DetectDetailedFuelSpent;
            // The detection section is shown only when both the detailed-modes report and the
            // sensor's detection flag are on.
            reportObject.Results.Totals.ShowDetectionInfo = buildDetailedWorkModesReport && detectDetailedFuelSpent;

            return reportObject;
        }
        /// <summary>
        /// The list itself is passed into the lambda. The first stat whose Data is
        /// MoveFuelSpentData gets its Stage set to the given mileage.
        /// </summary>
        private void SetStageToMoveFuelSpentData(List<FuelSpentDataInfo> stats, double stage)
        {
            stats.Do(s => s.FirstOrDefault(i => i.Data is MoveFuelSpentData).Do(i => ((MoveFuelSpentData)i.Data).Stage = stage));
        }

        /// <summary>
        /// Draws a red line through the detected periods. It uses each period's begin level plus
        /// the end level of the last period, so 3 periods give 4 points. When there are no periods
        /// nothing is added. Only the first plot of the sub-plot pane is taken into the time pane.
        /// </summary>
        private static void AddFuelOnSpetialPeriodsGraph(FuelControl fc, FuelSpentDetectionInfo info, Pane oilGraph)
        {
            var dates = info.Periods.Select(p => p.BeginDateTime).ToList();
            var levels = info.Periods.Select(p => p.BeginFuelLevel).ToList();

            if (dates.Count == 0 || levels.Count == 0)
            {
                return;
            }

            dates.Add(info.Periods.Last().EndDateTime);
            levels.Add(info.Periods.Last().EndFuelLevel);
            oilGraph.Plots.Add(fc.AddSubPlot(dates.ToArray(), levels.ToArray(), Color.Red, "время", "топливо", XAxisType.DateTime, "Новый график топлива").Plots[0]);
        }

        /// <summary>
        /// Adds one vertical segment per filling at its time, from Before to Before + Volume; for
        /// example, Before 40 and Volume 25 draw from 40 to 65. The date pair goes in as the x
        /// values. Green marks a filling and pink marks any other type.
        /// </summary>
        private static void AddFillingDrainGraphs(FuelReportResults res, FuelControl fc, Pane oilGraph)
        {
            double[] x;
            DateTime[] y;
            Color color;
            foreach (var o in res.FuelFillings)
            {
                var yy = new[] { o.Before, o.Before + o.Volume };
                x = yy;
                var enumerable = new[] { o.Dt, o.Dt };
                y = enumerable;

                color = o.EnumFillingType == AvozkType.Filling ? Color.LightGreen : Color.LightPink;

                oilGraph.Plots.Add(
                    fc.AddSubPlot(
                        y,
                        x,
                        color,
                        "время",
                        "топливо",
                        XAxisType.DateTime,
                        "запрвки в нахлестах").Plots[0]);
            }
        }

        /// <summary>
        /// Rounds every Y value of every plot to three decimals in place. Each plot's Y must be a
        /// double array, or the cast throws.
        /// </summary>
        private static void RoundValues(Pane graph)
        {
            graph.Plots.ForEach(p =>
                {
                    for (int i = 0; i < ((double[])p.Y).Count(); ++i)
                    {
                        ((double[])p.Y)[i] = Math.Round(((double[])p.Y)[i], 3);
                    }
                });
        }

        /// <summary>
        /// Composes the report image from the chosen panes in a fixed order: time, speed, stage.
        /// The first chosen pane goes in through SetPane and the rest through AddPane; for example,
        /// speed and stage alone give SetPane(speed), AddPane(stage) and a count of 2. None is
        /// chosen when fc.Panes is empty. The same image is stored as both TimeGraph and
        /// StageGraph.
        /// </summary>
        private void ProcessGraphs(
            FuelControl fc,
            FuelReportObject reportObject,
            Pane speedGraph,
            Pane oilGraph,
            Pane oilGraphStage)
        {
            GraphsBuilder builder = new GraphsBuilder(reportObject.BeginDateTime, reportObject.EndDateTime);

            var graphs = 0;

            for (int i = 0; i < fc.Panes.Count; i++)
            {
                // Logs each pane's index and title at Info level.
                var panes = fc.Panes[i];
                this._logger.Info("Pane No " + i + ": " + panes.Title);
            }

            if (reportObject.Params.Graphs.DrawTime && fc.Panes.Count > 0)
            {
                graphs++;
                builder.SetPane(oilGraph);
            }

            if (reportObject.Params.Graphs.DrawSpeed && fc.Panes.Count > 0)
            {
                if (graphs != 0)
                {
                    builder.AddPane(speedGraph);
                }
                else
                {
                    builder.SetPane(speedGraph);
                }

                graphs++;
            }

            if (reportObject.Params.Graphs.DrawStage && fc.Panes.Count > 0)
            {
                if (graphs != 0)
                {
                    builder.AddPane(oilGraphStage);
                }
                else
                {
                    builder.SetPane(oilGraphStage);
                }

                graphs++;
            }

            builder.SetGraphsCount(graphs);

            if (graphs > 0)
            {
                var image = builder.GetImage();
                reportObject.Results.TimeGraph = image;
                reportObject.Results.StageGraph = reportObject.Results.TimeGraph;
            }
        }

        /// <summary>
        /// Matches are collected first and removed afterwards, so the list is never changed while
        /// it is being enumerated.
        /// </summary>
        private void ExcludeRedundantFillings(FuelReportObject reportObject)
        {
            var filling = reportObject.Results.FuelFillings.Where(f => f.IsInInterval == false).ToList();

            foreach (var f in filling)
            {
                reportObject.Results.FuelFillings.Remove(f);
            }
        }

        /// <summary>
        /// When the per-mode sum differs from the reference total, each mode gets a share of the
        /// difference proportional to its own fact spent. For example, with a reference of 100, a
        /// sum of 110, Move at 66 and Idle at 44, Move loses 6 and Idle loses 4, giving 60 and 40.
        /// This edits the Totals entries, which are the same objects as the stats, and returns the
        /// reference total.
        /// </summary>
        private double GetTotalFactSpent(FuelReportObject reportObject, FuelSpentBase totalSpent, IEnumerable<FuelSpentDataInfo> stats, double totalFactSpent, double stage)
        {
            if (totalFactSpent != totalSpent.FactSpent)
            {
                double deltaFactSpent = totalFactSpent - totalSpent.FactSpent;
                var isTotalFactSpentMore = totalSpent.FactSpent < totalFactSpent;
                foreach (var s in stats)
                {
                    double statPercent = s.Data.FactSpent == 0 ? 0 : s.Data.FactSpent * 100 / totalFactSpent;
                    double factSpentAdd = statPercent == 0 ? 0 : Math.Abs(deltaFactSpent) * statPercent / 100;

                    switch (s.DataType)
                    {
                        case DataType.Move:
                            if (isTotalFactSpentMore)
                            {
                                reportObject.Results.Totals.MoveSpent.FactSpent -= factSpentAdd;
                            }
                            else
                            {
                                reportObject.Results.Totals.MoveSpent.FactSpent += factSpentAdd;
                            }

                            break;
                        case DataType.Idle:
                            if (isTotalFactSpentMore)
                            {
                                reportObject.Results.Totals.IdleSpent.FactSpent -= factSpentAdd;
                            }
                            else
                            {
                                reportObject.Results.Totals.IdleSpent.FactSpent += factSpentAdd;
                            }

                            break;
                        case DataType.Work:
                            if (isTotalFactSpentMore)
                            {
                                reportObject.Results.Totals.WorkSpent.FactSpent -= factSpentAdd;
                            }
                            else
                            {
                                reportObject.Results.Totals.WorkSpent.FactSpent += factSpentAdd;
                            }

                            break;
                        case DataType.NoGps:
                            if (isTotalFactSpentMore)
                            {
                                reportObject.Results.Totals.NoGpsSpent.FactSpent -= factSpentAdd;
                            }
                            else
                            {
                                reportObject.Results.Totals.NoGpsSpent.FactSpent += factSpentAdd;
                            }

                            break;
                        case DataType.Stop:
                            break;
                        case DataType.Total:
                            break;
                    }
                }

                totalFactSpent = totalSpent.FactSpent;
            }

            return totalFactSpent;
        }

        /// <summary>
        /// Sums the duration of every stat except NoGps, then lets each stat, NoGps included,
        /// compute its statistics against that total. A null collection leaves the stats untouched.
        /// </summary>
        private void ClacSatsForEachPerions(IEnumerable<FuelSpentDataInfo> stats)
        {
            double totalDuration = 0;

            if (stats == null)
            {
                return;
            }

            stats.Where(s => s.DataType != DataType.NoGps).ForEach(s =>
                {
                    totalDuration += s.Data.Duration;
                });

            stats.ForEach(s =>
                {
                    // A stat whose data is MoveFuelSpentData is called through that type, so a
                    // CalcStats declared on it is the one used.
                    var stat = s.Data as MoveFuelSpentData;
                    if (stat != null)
                    {
                        stat.CalcStats(totalDuration);
                    }
                    else
                    {
                        s.Data.CalcStats(totalDuration);
                    }
                });
        }

        /// <summary>
        /// Creates an unprocessed route over the given points; the caller runs the processing
        /// steps.
        /// </summary>
        private static Route GetRoute(Data.Vehicles.Vehicle vehicle, DateTime beginPeriod, DateTime endPeriod, List<RoutePoint> points)
        {
            return new Route(vehicle.Terminal, beginPeriod, endPeriod, points);
        }

        /// <summary>
        /// Always clears the existing markers first, so visible false simply hides them. When
        /// visible is true, it marks every filling whose track point lies inside the current map,
        /// fits the map to those points when there is at least one, redraws, and shows the map.
        /// </summary>
        private void ShowAllFillings(bool visible, IReportView viewForm)
        {
            var points = new List<GeoPoint>();

            viewForm.EventPoints.Clear();

            var reportObject = (FuelReportObject)viewForm.ReportResult.ReportObject;

            var filling = reportObject.Results.FuelFillings;

            if (visible)
            {
                foreach (var f in filling)
                {
                    var point = f.TrackPoint;

                    var t = string.Format("{0}: {1} л\r\n{2}", f.FillingType, f.Volume.ToString("0.0"), f.Dt.ToString("dd.MM.yy HH:mm"));

                    if (point != null && GisHelper.CheckPointInMap(this.ReportManager.GisManager.CurrentMapControl, point.Lat, point.Lon))
                    {
                        viewForm.EventPoints.Add(new ReportEventPoint(
                            f.TrackPoint,
                            t,
                            ReportEventPointType.FuelEvent,
                            f.FillingType));
                        points.Add(new GeoPoint(point.Lat, point.Lon));
                    }
                }

                if (points.Count > 0)
                {
                    this.ReportManager.GisManager.CurrentMapControl.ScaleMap(points);
                }

                this.ReportManager.GisManager.CurrentMapControl.Refresh();
                this.ReportManager.Host.ShowMap();
            }
        }

        /// <summary>
        /// Builds AdditionalResults for the additional sensor. Consumption is measured against the
        /// worked hours of the additional consumer, read from a digital input, rather than against
        /// mileage. It returns null on cancellation and returns the report unchanged when the
        /// FuelControl has no Avozk data.
        /// </summary>
        private FuelReportObject MakeAdditionalReport(
            FuelSensor additionalFuelSensor,
            FuelReportObject reportObject,
            FuelControl fc,
            Options.Params.FuelReportParams options,
            Data.Vehicles.Vehicle vehicle,
            List<RoutePoint> points)
        {
            if (this.CancellationPending)
            {
                return null;
            }

            if (this.CancellationPending)
            {
                return null;
            }

            if (fc.Avozk == null || this.CancellationPending)
            {
                return reportObject;
            }

            // A temporary MotorSensor is built on the consumer's digital input to get the
            // consumer's worked time from the FuelControl points. The local fuelSpent therefore
            // holds hours, not litres.
            var consumerSensor = new MotorSensor { DIN0 = additionalFuelSensor.AdditionalConsumerSensor };
            var data = consumerSensor.FilterRoute(options.Vehicle.Terminal, fc.Points);

            var fuelSpent = data.WorkedTime.TotalHours;

            var results = fc.FuelResults(this.ReportManager);

            var norm = new FuelSpentNorms(vehicle, ReportManager.Config);

            // The norm is worked hours times AddUsage; for example, 3 h at 2.5 gives 7.5.
            FuelSpentData totalSpent = new FuelSpentData
            {
                FactSpent = results.FuelSpent,
                Duration = fuelSpent,
                AvgNormSpent = norm.AddUsage,
                NormSpent = fuelSpent * norm.AddUsage 
            };
            totalSpent.CalcStats(fuelSpent);

            // Totals of the additional results hold only the work entry.
            results.Totals = new FuelReportTotals
            {
                WorkSpent = totalSpent
            };

            if (this.CancellationPending)
            {
                return null;
            }

            var timeGraphTitle = FuelControl.FuelGraphTimeName;

            // The last pane with the time title is used.
            var oilGraph = fc.Panes.Where(p => p.Title == timeGraphTitle).LastOrDefault();
            
            if (oilGraph != null)
            {
                // This rounds to three decimals before the filling overlays are added, so the
                // overlay values here are not rounded.
                oilGraph.Plots.ForEach(p =>
                {
                    for (int i = 0; i < ((double[])p.Y).Count(); ++i)
                    {
                        ((double[])p.Y)[i] = Math.Round(((double[])p.Y)[i], 3);
                    }
                });
            }

            if (oilGraph != null)
            {
                AddFillingDrainGraphs(results, fc, oilGraph);
            }

            if (fc.Panes.Count > 0)
            {
                var graphs = 0;

                GraphsBuilder builder = new GraphsBuilder(options.BeginDateTime, options.EndDateTime);

                // With the time graph on, the image holds the fuel time pane plus an on/off chart
                // of the consumer, hence a count of 2. The consumer's digital sensor is looked up
                // by its input.
                if (reportObject.Params.Graphs.DrawTime)
                {
                    builder.SetPane(oilGraph);
                    var digitalSensor = options.Vehicle.Terminal.Profile.DigitalSensors[additionalFuelSensor.AdditionalConsumerSensor];
                    var pane = this.BuildAdditionalConsumerChart(additionalFuelSensor, fc.Points, digitalSensor);
                    builder.AddPane(pane);
                    graphs += 2;
                }

                builder.SetGraphsCount(graphs);

                if (graphs > 0)
                {
                    results.TimeGraph = builder.GetImage();
                }
            }

            // This starts from the sensor's detection flag and is cleared further down when no
            // periods were detected.
            reportObject.IsNeedShowSpentInfoAdditional = additionalFuelSensor.Options.DetectDetailedFuelSpent;

            if (additionalFuelSensor.Options.DetectDetailedFuelSpent)
            {
                int validSatCount = vehicle.Params.FilterOptions.ValidSatelliteCount;
                bool isFilterPoints = vehicle.Params.FilterOptions.IsFilterFixPoint;
                
                // Track points are filtered by valid satellite count and the fix-point option
                // before the detection route is built.
                var detectionPoints = ValidatorFactory.CreateGpsValidator(validSatCount, isFilterPoints).ValidateTrack(points); 

                var route = new Route(vehicle.Terminal, options.BeginDateTime, options.EndDateTime, detectionPoints);
                var filterOptions = vehicle.Params.FilterOptions;

                if (this.CancellationPending)
                {
                    return null;
                }

                // This route is processed step by step: point processing, split by days, stop
                // numbering, then distance and the time and speed figures.
                route.ProcessData(filterOptions);

                if (this.CancellationPending)
                {
                    return null;
                }

                RouteDataProcessor.RoutePeriodsByDays(route);

                if (this.CancellationPending)
                {
                    return null;
                }

                route.EnumerateStopPoints();
                route.CalcDistance();
                route.CalcMoveTime();
                route.CalcStopTime();
                route.CalcAvgSpeed();

                if (this.CancellationPending)
                {
                    return null;
                }

                RouteDataProcessor.AddNoGpsPeriods(route.Periods, points, filterOptions);

                var motorSensors = route.Terminal.Profile.Sensors.GetMotorSensors();
                bool isMotorSensorUsed = motorSensors.Count > 0;

                var info = new FuelSpentDetectionInfo();

                // The first motor sensor found is used to classify periods.
                var motorSensor = isMotorSensorUsed ? motorSensors.First() : null;

                if (isMotorSensorUsed)
                {
                    var filteredPeriods = route.Periods.FilterStops(additionalFuelSensor.Options.MinStopTime, true);

                    var periods = filteredPeriods.ProcessPeriods(
                        options.Vehicle.Terminal,
                        motorSensor,
                        TimeSpan.FromMinutes(additionalFuelSensor.Options.MinStopTime),
                        this.ReportManager);

                    var moveSpent = new FuelSpentBase
                    {
                        Duration = route.MoveTime.TotalHours,
                        FactSpent = results.FuelSpent
                    };

                    var totalsBuilder = new FuelReportTotalsBuilder
                    {
                        FuelValues = fc.AvgFuelZag1,
                        Info = info,
                        OzkPeriods = fc.OzkPeriods,
                        FuelSensorPrecision = additionalFuelSensor.Options.Precision,
                    };

                    // Called with the route distance and a minimum calibration value of 0. Its
                    // return value is not used; only the periods gathered in info are kept.
                    totalsBuilder.CalculateTotals(periods, additionalFuelSensor.Options.Type, norm, moveSpent,
                                                  results, route.Distance, 0.0);
                    reportObject.Results.SpentInfoAdditional = info;
                }
            }

            // Stage here holds worked hours, and the average comes from the CalcStats run above.
            results.Stage = totalSpent.Duration;
            results.FuelAverageSpent = totalSpent.AvgFactSpent;
            results.FuelSpent = results.FuelSpent;
            // Unlike the main pass, fillings are counted without the IsInInterval filter.
            results.Totals.TotalFillings = results.FuelFillings
                .Where(o => o.Before < o.After)
                .Count();

            results.Totals.TotalDrainigs = results.FuelFillings.Count - results.Totals.TotalFillings;

            reportObject.AdditionalResults = results;

            // The additional detection section stays hidden when no detection info was gathered or
            // it has no periods.
            if (reportObject.Results.SpentInfoAdditional == null || reportObject.Results.SpentInfoAdditional.Periods.Count == 0)
            {
                reportObject.IsNeedShowSpentInfoAdditional = false;
            }

            return reportObject;
        }

        /// <summary>
        /// Builds a yellow stick chart of the consumer's state, with 1 where the digital input
        /// decodes as on and 0 otherwise, one value per track point.
        /// </summary>
        private Pane BuildAdditionalConsumerChart(
               FuelSensor fuelSensor,
               IEnumerable<RoutePoint> points,
               DigitalSensor digitalSensor)
        {
            var pane = new Pane
            {
                Title = string.Format("График работы {0}", fuelSensor.AdditionalConsumerName),
                XAxisType = XAxisType.DateTime,
                XTitle = string.Empty,
                YTitle = string.Empty
            };

            var plot = new Plot
            {
                Color = Color.Yellow,
                PlotType = PlotType.Stick,
                Title = string.Empty,
                X = points.Select(o => o.DateTime).ToArray(),
                Y = points.Select(o => digitalSensor.DecodeInputState(o.DIG_IO) ? 1D : 0D).ToArray()
            };
            pane.Plots.Add(plot);
            return pane;
        }
    }
}
