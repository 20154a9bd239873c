/*
 * Builds the fuel tank report: for each selected vehicle that has tank fuel sensors it loads the
 * track for the period, turns it into a route, and then, per sensor, resamples fuel readings,
 * detects fillings and drainings with FuelTanksControl, totals them and renders graphs into one
 * result per vehicle. Vehicles without such sensors are only listed by plate number. The _id
 * counter is shared across all tanks processed by this instance and becomes each tank's TankId.
 * ReportClick later uses that id, the terminal serial number and an event time from the clicked
 * link to find an event and show it on the map.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Terminals;
using ZalbeNex.FuelTanksControl;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reports.Fuel;
using Scout.Interfaces;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Построитель отчетов по топливу
    /// </summary>
    internal class FuelTanksReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Counter that becomes TankId for each processed tank. It is incremented after every tank
        /// and is not reset in this class, so ids stay distinct across vehicles and across reports
        /// built by the same instance.
        /// </summary>
        int _id;

        public FuelTanksReportBuilder()
        {
            Name = "Топливные емкости";
            Description = "Топливные емкости";
            ReportName = "FuelTanks";
        }

        /// <summary>
        /// Создать отчет
        /// </summary>
        /// <param name="reportParams">Параметры отчета</param>
        /// <returns>Готовый отчет</returns>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            // The cast throws InvalidCastException if the parameters are of any other type.
            FuelTanksReportParams options = (FuelTanksReportParams)reportParams;
            FuelTanksReportObject reportObject = new FuelTanksReportObject
                {
                    BeginDateTime = options.BeginDateTime,
                    EndDateTime = options.EndDateTime,
                    IsShowFuelGraphSpeed = options.Graphs.DrawSpeed,
                    IsShowFuelGraphStage = options.Graphs.DrawStage,
                    IsShowFuelGraphTime = options.Graphs.DrawTime,
                    IncludeExtraOzkFormulars = options.IncludeExtraOzkFormulars,
                    Name = Name,
                    TabText = "Топливные емкости"
                };
            foreach (var vehicle in options.Vehicles)
            {
                Terminal terminal = vehicle.Terminal;
                List<TankFuelSensor> sensors = terminal.Profile.Sensors.GetSensors<TankFuelSensor>();
                // A vehicle with no tank fuel sensors is recorded only by plate number and skips
                // track loading entirely.
                if (sensors == null || sensors.Count == 0)
                {
                    reportObject.VehiclesNoSensor.Add(new VehicleObject { GosNomer = vehicle.GosNumber });
                    continue;
                }
                //Выборка данных из базы по указанному оборудованию и интервалу
                List<Data.Routes.RoutePoint> dataTrack = LoadDataTrack(terminal, options.BeginDateTime, options.EndDateTime);
                // Cancellation is checked after each track load, the slowest step, and abandons
                // the whole report rather than returning partial results.
                if (CancellationPending)
                    return null;
                // A vehicle whose track is empty adds nothing: it gets no result and is not listed
                // among vehicles without sensors.
                if (dataTrack != null && dataTrack.Count > 0)
                {
                    Data.Routes.Route route = new Data.Routes.Route(vehicle.Terminal, options.BeginDateTime, options.EndDateTime, dataTrack);
                    // Filtering by days runs before the average speed is computed, so CalcAvgSpeed
                    // sees the filtered data.
                    route.ProcessDataByDays(vehicle.Params.FilterOptions);
                    route.CalcAvgSpeed();
                    VehicleReportResult result = new VehicleReportResult { };
                    ProcessVehicleData(route, sensors, ref result,options);
                    // добавление результатов по ТС
                    reportObject.Objects.Add(result);
                }
            }
            // Returns null when no vehicle produced a result, even if some vehicles were listed as
            // having no sensor.
            return reportObject.Objects.Count > 0 ? reportObject : null;
        }

        /// <summary>
        /// Fills one vehicle result with a total entry and a tank report for each sensor, in sensor
        /// order; both lists get one entry per sensor.
        /// </summary>
        private void ProcessVehicleData(Data.Routes.Route route, List<TankFuelSensor> tankFuelSensors,
                                               ref VehicleReportResult vehicleReportResult, FuelTanksReportParams options)
        {
            // The plate number is stored wrapped in double quote characters.
            vehicleReportResult.GosNumber = "\"" + route.Terminal.Vehicle.GosNumber + "\"";
            vehicleReportResult.TerminalSerialNo = route.Terminal.SerialNo;
            
            for (var i = 0; i < tankFuelSensors.Count(); i++)
            {
                List<AvgFuelZag1> changingList1 = new FuelControl()
                 .GetResampledpoints(route.BeginDateTime, route.EndDateTime, route.Terminal.Vehicle, tankFuelSensors[i].Options, false, 0, 90);
                double maxAnalogValue = new FuelControl().GetAnalogMax(route.Terminal.Vehicle, tankFuelSensors[i].Options);
                // The detector gets the resampled readings, the sensor's analog maximum, the route
                // interval and the sensor's own thresholds for event spacing, minimum event
                // duration and error percentage.
                FuelTanksControl.FuelTanksControl fuelTanksControl = new FuelTanksControl.FuelTanksControl(
                        changingList1.Cast<IFuelInfo>().ToArray(), maxAnalogValue,
                        route.BeginDateTime, route.EndDateTime,
                        tankFuelSensors[i].Options.MinDurationBetween,
                        tankFuelSensors[i].Options.MinFuelEventTime,
                        tankFuelSensors[i].Options.PercentageError,
                        90);

                // Materialized into a list because events are modified in place below and
                // enumerated several times.
                List<FuelTankEvent> fuelEvents = fuelTanksControl.Process().ToList();
                //последний слив может выходить за пределы заправок. в этом случае вывести до последней точки заправки
                if (fuelEvents.Count > 0)
                {
                    // Only the last event inside the interval is checked; if it ends after the
                    // route end, its end time and end level are moved to the last averaged value.
                    // For example, a route ending at 18:00 and an event ending at 18:40 is clamped
                    // to the date and level of the final averaged point.
                    FuelTankEvent lastDraining = fuelEvents.LastOrDefault(f => f.IsInInterval);
                    if (lastDraining != null && lastDraining.EndDateTime > route.EndDateTime)
                    {
                        lastDraining.EndDateTime = fuelTanksControl.AverageFuelValues[
                                fuelTanksControl.AverageFuelValues.Count() - 1].Date;
                        lastDraining.EndFuelLevel = fuelTanksControl.AverageFuelValues[
                                fuelTanksControl.AverageFuelValues.Count() - 1].Value;
                    }
                }

                FuelTanksPanes panes = new FuelTanksPanes();
                // Graphs are drawn from the averaged values before event amounts are altered by
                // ChangeFuelSpentSign.
                panes.DrawGraphics(fuelTanksControl.AverageFuelValues, options.Graphs.DrawTime,
                                   options.Graphs.DrawSpeed, options.Graphs.DrawStage, route);
                // Runs after the clamping above and before any totals, so all sums and formulars
                // below use the adjusted FuelSpent.
                fuelEvents.ForEach(fuelTankEvent => fuelTankEvent.ChangeFuelSpentSign());
                    
                //формирование результата
                TankReportResult tankReportResult = new TankReportResult
                {
                    Title = tankFuelSensors[i].TankName,
                    TankId = _id,
                };
                //суммирование по баку
                VehicleTotalResult vehicleTotalResult = new VehicleTotalResult
                {
                    Stage = route.Stage,
                    Speed = route.AvgSpeed,
                    TankId = _id,
                };
                // With in-interval events, begin and end volumes come from the first and last such
                // events, max and min from the averaged values inside those events, and volumes
                // and counts are summed per event type.
                if (fuelEvents.Count(fuelTankEvent => fuelTankEvent.IsInInterval) != 0)
                {
                    vehicleTotalResult.BeginVolume = SetBeginVolume(fuelEvents, fuelTanksControl.AverageFuelValues);
                    vehicleTotalResult.EndVolume = SetEndVolume(fuelEvents, fuelTanksControl.AverageFuelValues);
                    vehicleTotalResult.MaxVolume =
                        fuelEvents.Where(fuelTankEvent => fuelTankEvent.IsInInterval).Max(
                            fuelTankEvent => fuelTankEvent.AverageFuelValues.Max(p => p.Value));
                    vehicleTotalResult.MinVolume =
                        fuelEvents.Where(fuelTankEvent => fuelTankEvent.IsInInterval).Min(
                            fuelTankEvent => fuelTankEvent.AverageFuelValues.Min(p => p.Value));
                    vehicleTotalResult.FillingsDownVolume =
                        fuelEvents.Where(
                            fuelTankEvent =>
                            fuelTankEvent.IsInInterval && fuelTankEvent.FuelEventType == AvozkType.Draining).Sum(
                                fuelTankEvent => fuelTankEvent.FuelSpent);
                    vehicleTotalResult.FillingsUpVolume =
                        fuelEvents.Where(
                            fuelTankEvent =>
                            fuelTankEvent.IsInInterval && fuelTankEvent.FuelEventType == AvozkType.Filling).Sum(
                                fuelTankEvent => fuelTankEvent.FuelSpent);
                    vehicleTotalResult.TotalDrainigs =
                        fuelEvents.Count(fuelTankEvent => fuelTankEvent.IsInInterval && fuelTankEvent.FuelEventType == AvozkType.Draining);
                    vehicleTotalResult.TotalFillings =
                        fuelEvents.Count(fuelTankEvent => fuelTankEvent.IsInInterval && fuelTankEvent.FuelEventType == AvozkType.Filling);
                }
                else
                {
                    // Without in-interval events the totals fall back to the ends of the averaged
                    // series, or 0 when it is empty; max and min compare only those two ends, e.g.
                    // begin 40 and end 55 give Max 55 and Min 40.
                    var count = fuelTanksControl.AverageFuelValues.Length;
                    vehicleTotalResult.BeginVolume = count > 0 ? fuelTanksControl.AverageFuelValues[0].Value : 0;
                    vehicleTotalResult.EndVolume = count > 0 ? fuelTanksControl.AverageFuelValues[count - 1].Value : 0;
                    vehicleTotalResult.MaxVolume = vehicleTotalResult.BeginVolume > vehicleTotalResult.EndVolume
                                                       ? vehicleTotalResult.BeginVolume
                                                       : vehicleTotalResult.EndVolume;
                    vehicleTotalResult.MinVolume = vehicleTotalResult.BeginVolume > vehicleTotalResult.EndVolume ? vehicleTotalResult.EndVolume : vehicleTotalResult.BeginVolume;
                }
                //Расчет сливов/заправок по точкам за интервал
                foreach (FuelTankEvent fuelEvent in fuelEvents.Where(e => e.IsInInterval))
                {
                    // The event's end time selects the track point whose coordinates give the
                    // address and are kept for map display.
                    Data.Routes.RoutePoint point = FindNearlyPoint(route.AllPoints, fuelEvent.EndDateTime);
                    var element = new FillingDrainingFormular
                    {
                        After = fuelEvent.EndFuelLevel,
                        Before = fuelEvent.BeginFuelLevel,
                        BeginDateTime = fuelEvent.EndDateTime,
                        FillingType =
                            fuelEvent.FuelEventType == AvozkType.Filling ? "Заправка" : "Слив",
                        Place = ReportManager.GetPointAddress(point.Lat, point.Lon),
                        Volume = fuelEvent.FuelSpent,
                        IsInInterval = fuelEvent.IsInInterval,
                        TrackPoint = point
                    };
                    tankReportResult.FuelFillingsDrainings.Add(element);
                }
                //построение графиков
                DrawGraph(panes, route, ref tankReportResult,options);
                vehicleReportResult.VehicleResult.Add(vehicleTotalResult);
                vehicleReportResult.TankReport.Add(tankReportResult);
                // Incremented after the results are added so this tank's entries carry the
                // pre-increment id.
                _id++;
            }
        }

        /// <summary>
        /// Halving search over points ordered by time: it starts at the middle with a step of half
        /// the count, halves the step each pass and moves left when the target is earlier than the
        /// current point, otherwise right, stopping once the step reaches zero. With 8 points and a
        /// time between points[5] and points[6]: index 4, then 6, then 5, step 0, so points[5] is
        /// returned. An empty list yields a new default point.
        /// </summary>
        private Data.Routes.RoutePoint FindNearlyPoint(List<Data.Routes.RoutePoint> points, DateTime pointTime)
        {
            if(points.Count == 0)
                return new Data.Routes.RoutePoint();
            if(points.Count == 1)
                return points[0];
            
            int middleIndex = points.Count/2;
            int shift = middleIndex;
            bool right = (pointTime < points[middleIndex].DateTime);
             do
            {
                if(right)
                {
                    shift /= 2;
                    middleIndex = middleIndex - shift;
                }
                else
                {
                    shift /= 2;
                    middleIndex = middleIndex + shift;
                }
                right = (pointTime < points[middleIndex].DateTime);
            }while(shift != 0);
            return points[middleIndex];
            
        }

        /// <summary>
        /// Returns the end level of the last in-interval event in list order, else the last
        /// averaged value, else 0 when there are no averaged values.
        /// </summary>
        private double SetEndVolume(IList<FuelTankEvent> fuelEvents, IFuelInfo[] fuelInfo)
        {
            double endVolume = 0;
            if (!fuelInfo.Any())
                return endVolume;
            var tupleList = new List<Tuple<DateTime, double>>();
            for (int i = 0; i < fuelEvents.Count; i++)
                if (fuelEvents[i].IsInInterval)
                    tupleList.Add(new Tuple<DateTime, double>(fuelEvents[i].EndDateTime, fuelEvents[i].EndFuelLevel));
            if (tupleList.Count != 0)
                endVolume = tupleList[tupleList.Count - 1].Item2;
            else
                endVolume = fuelInfo[fuelInfo.Length - 1].Value;
            return endVolume;
        }

        /// <summary>
        /// Mirror of SetEndVolume: the begin level of the first in-interval event, else the first
        /// averaged value, else 0.
        /// </summary>
        private double SetBeginVolume(IList<FuelTankEvent> fuelEvents, IFuelInfo[] fuelInfo)
        {
            double beginVolume = 0;
            if (!fuelInfo.Any())
                return beginVolume;
            var tupleList = new List<Tuple<DateTime, double>>();
            for (int i = 0; i < fuelEvents.Count; i++)
                if (fuelEvents[i].IsInInterval)
                    tupleList.Add(new Tuple<DateTime, double>(fuelEvents[i].BeginDateTime, fuelEvents[i].BeginFuelLevel));
            if (tupleList.Count != 0)
                beginVolume = tupleList[0].Item2;
            else
                beginVolume = fuelInfo[0].Value;
            return beginVolume;
        }


        /// <summary>
        /// Finds the time and stage panes by their titles; either may be absent, and each step
        /// below is skipped for a missing pane.
        /// </summary>
        private void DrawGraph(FuelTanksPanes fuelTanksPanes,Data.Routes.Route route, ref TankReportResult tankReportResult,FuelTanksReportParams option)
        {
            var filterParams = route.Terminal.Vehicle.Params.FilterOptions;
            List<Data.Routes.RoutePoint> allPoints = route.AllPoints;
            string strName = FuelControl.FuelGraphTimeName;
            string strName2 = FuelControl.FuelGraphStageName;
            var graph = PaneUtil.GetByTitle(fuelTanksPanes.Panes, strName);
            var oilGraphStage = PaneUtil.GetByTitle(fuelTanksPanes.Panes, strName2);
            // Caps every route point's speed at the filter maximum, changing the route's points
            // themselves; with MaxSpeed 90, a point at 120 becomes 90.
            foreach (var point in allPoints.Where(point => point.Speed >= filterParams.MaxSpeed))
                point.Speed = filterParams.MaxSpeed;
            // Markers are added before rounding so their values are rounded too.
            if (graph != null)
                AddFillingDrainGraphs(fuelTanksPanes, tankReportResult, graph);
            if (graph != null)
                RoundValues(graph);
            if (oilGraphStage != null)
                RoundValues(oilGraphStage);
            ProcessGraphs(fuelTanksPanes, graph, oilGraphStage, tankReportResult,option);
        }

        /// <summary>
        /// Adds each in-interval event as a vertical two-point segment at the event time, from the
        /// level before to the level after, light green for fillings and light pink for drainings.
        /// </summary>
        private static void AddFillingDrainGraphs(FuelTanksPanes fuelTanksPanes, TankReportResult tankReportResult, Pane oilGraph)
        {
            foreach (var filling in tankReportResult.FuelFillingsDrainings)
            {
                if (filling.IsInInterval)
                {
                    var x1 = new[] { filling.Before, filling.After };
                    var t1 = new[] { filling.BeginDateTime, filling.BeginDateTime };
                    var cl = (filling.FillingType == "Заправка") ? Color.LightGreen : Color.LightPink;
                    oilGraph.Plots.Add(fuelTanksPanes.AddSubPlot(t1, x1, cl, "время", "топливо", XAxisType.DateTime,
                                                                 "запрвки в нахлестах").Plots[0]);
                }
            }
        }

        /// <summary>
        /// Rounds every plot's Y values in place to 3 decimals, e.g. 12.34567 becomes 12.346; a
        /// plot whose Y is not a double array makes the cast throw.
        /// </summary>
        private static void RoundValues(Pane graph)
        {
            graph.Plots.ForEach(p =>
                {
                    for (int i = 0; i < ((double[])p.Y).Count(); i++)
                        ((double[])p.Y)[i] = Math.Round(((double[])p.Y)[i], 3);
                });
        }

        /// <summary>
        /// The first enabled pane is set and the second is added, so the image holds zero, one or
        /// two graphs; no image is assigned when neither is enabled or there are no panes.
        /// </summary>
        private void ProcessGraphs(FuelTanksPanes fuelTanksPanes,Pane oilGraph, Pane oilGraphStage, TankReportResult tankReportResult,
                                   FuelTanksReportParams option)
        {
            var graphProc = new GraphsBuilder(option.BeginDateTime, option.EndDateTime);
            int graphTotalCount = 0;
            if (option.Graphs.DrawTime && (fuelTanksPanes.Panes.Count > 0))
            {
                graphTotalCount++;
                graphProc.SetPane(oilGraph);
            }
            if (option.Graphs.DrawStage && (fuelTanksPanes.Panes.Count > 0))
            {
                if (graphTotalCount != 0)
                    graphProc.AddPane(oilGraphStage);
                else
                    graphProc.SetPane(oilGraphStage);

                graphTotalCount++;
            }
            graphProc.SetGraphsCount(graphTotalCount);
            if (graphTotalCount > 0)
                tankReportResult.TimeGraph = graphProc.GetImage();
        }

        /// <summary>
        /// Handles a report link whose message has four semicolon-separated parts: view type code,
        /// event time, terminal serial number and tank id. The event is located through the report
        /// stored in that view.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            if (e.Message != null)
            {
                var args = e.Message.Split(';');
                var typeCode = int.Parse(args[0]);
                var view = GetView(typeCode);

                // Parsed with the current culture; malformed parts make int.Parse or
                // DateTime.Parse throw.
                DateTime date = DateTime.Parse(args[1]);
                string terminalSerialNo = args[2];
                int tankId = int.Parse(args[3]);

                var report = (FuelTanksReportObject)view.ReportResult.ReportObject;
                var vehicleReportResult = report.Objects.Where(p => p.TerminalSerialNo == terminalSerialNo).FirstOrDefault();
                var tankReport = vehicleReportResult.TankReport.Where(t => t.TankId == tankId).FirstOrDefault();
                // Exact equality with the formular time, which holds the event end time set when
                // the report was built.
                var fillEvents = tankReport.FuelFillingsDrainings.Where(o => o.BeginDateTime == date).ToList();
                if (fillEvents.Count > 0)
                {
                    var fillEvent = fillEvents.First();
                    var point = fillEvent.TrackPoint;

                    // Label text: event type, volume to one decimal in litres, and the event time
                    // as day, month, two-digit year, hours and minutes.
                    string text = string.Format("{0}: {1} л\r\n{2}",
                            fillEvent.FillingType, fillEvent.Volume.ToString("0.0"),
                            fillEvent.BeginDateTime.ToString("dd.MM.yy HH:mm")
                            );
                    // A point outside the current map ends handling without adding the marker or
                    // moving the map.
                    if (ZalbeNex.Data.Helpers.GisHelper.CheckPointInMap(ReportManager.GisManager.CurrentMapControl, point.Lat, point.Lon))
                    {
                        // Skips adding a marker already present for this track point, so repeated
                        // clicks do not duplicate it.
                        if (!view.EventPoints.Containts(fillEvent.TrackPoint))
                            view.EventPoints.Add(new ZalbeNex.Data.ReportEventPoint(fillEvent.TrackPoint, text, ZalbeNex.Data.ReportEventPointType.FuelEvent, fillEvent.FillingType));
                    }
                    else
                    {
                        return;
                    }
                    // Scales the map to the single point, centres on it and redraws before
                    // switching the host to the map view.
                    ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint> { new GeoPoint(point.Lat, point.Lon) });
                    ReportManager.GisManager.CurrentMapControl.SetGeoCenter(point.Lat, point.Lon);
                    ReportManager.GisManager.CurrentMapControl.Refresh();

                    ReportManager.Host.ShowMap();
                }
            }
        }

    }
}
