/*
 * Builds a concrete-mixer unloading report and lets the user show its unloadings as points on the
 * map. For each selected vehicle that has a terminal, MakeReport(object) loads track points,
 * splits them into stop and move periods, and keeps only routes whose sensor profile has a
 * RevolutionSensor. The private MakeReport then walks each route's periods in time order, sharing
 * per-route state between them. Move periods record zone exits and distances, and stop periods
 * turn spinning intervals outside zones into table rows. Rows are then merged by place and summary
 * figures are added. ReportClick and the toolbar button read the finished UnloadingTable to place
 * labelled event points on the current map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using ZalbeNex.Data;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.GIS;
using Stimulsoft.Report;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.Terminals;
using System.Reflection;
using ZalbeNex.Data.DeviceProfiles.Sensors;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Построитель отчета для работы с бетоном
    /// </summary>
    public class UnloadingConcreteReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Sets the display name and description from resources; ReportName "UnloadingConcrete" is
        /// the fixed identifier of this report.
        /// </summary>
        public UnloadingConcreteReportBuilder()
        {
            Name = Resources.UnloadingConcreteReportBuilder_Name;
            Description = Resources.UnloadingConcreteReportBuilder_Description;
            ReportName = "UnloadingConcrete";
        }

        #region Переопределенные методы

        /// <summary>
        /// Adds a toggle button to the report view, marked as the start of a new toolbar group; its
        /// Click handler reads the view back from the button's Tag and its state from Checked.
        /// </summary>
        protected override void ModifyReportView(ReportBuilderResult result, IReportView view)
        {
            // кнопка показа всех разгрузок
            ToolbarButton showUnloadButton = new ToolbarButton
                                    {
                                        Text = "Показать все разгрузки",
                                        BeginGroup = true,
                                        AutoCheckOnClick = true,
                                        ButtonStyle = ToolbarButtonStyle.ImageAndText,
                                        Image = ReportManager.GetGraphics().Concrete
                                    };
            showUnloadButton.Click += BtnShowAllUnloadsOnClick;
            showUnloadButton.Result = result;
            view.AddCustomButton(showUnloadButton);
        }

        /// <summary>
        /// Handles a click on a report cell; the data arrives as one semicolon-separated string in
        /// e.Message rather than as the sender object.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // отключаем отображение температуры на маршруте
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            // Route temperature display is switched off and saved to the config on every click,
            // even when e.Message is null.
            ReportManager.Config.Save();

            // All map work below runs only when a message string was passed.
            if (e.Message != null)
            {
                // так как на браузер нельзя в данный момент передать sender, то мы его передаем напрямую, как строку, в которой будет "id формы;признак;lat;lon;адрес;дата"
                string senderMessage = e.Message;
                // Expected fields: [0] view id, [1] mode flag, [2] latitude, [3] longitude, [4]
                // address, [5] date, and for mode "2" also [6] ready-made row text. int.Parse and
                // double.Parse throw on missing or malformed fields, and the doubles are parsed
                // with the current culture.
                string[] senderParams = senderMessage.Split(new[] { ';' });
                // The id picks the open report view whose route, result table and event points are
                // used below.
                int id = int.Parse(senderParams[0]);
                IReportView viewForm = GetView(id);
                Route route = viewForm.ReportRoute;
                var report = (UnloadingTruckReportObject)viewForm.ReportResult.ReportObject;
                string greenDigCount = senderParams[1];
                GeoPoint point = new GeoPoint(double.Parse(senderParams[2]), double.Parse(senderParams[3]));
                string pointAdress = senderParams[4];
                string unloadingDate = senderParams[5];
                var p = new RoutePoint { Lat = (float)point.Lat, Lon = (float)point.Lon };

                // The label always starts with the clicked date as dd.MM.yyyy followed by a line
                // break.
                string resultString = DateTime.Parse(unloadingDate).ToString("dd.MM.yyyy") + "\r\n";

                // Mode "1" rebuilds the label from the table; mode "2" appends the text passed in
                // field 6; any other flag leaves only the date line.
                if (greenDigCount == "1")
                {
                    // The match is an exact string comparison of UnloadingBegin.Date.ToString()
                    // with field 5, so the sender must format the date the same way, in the same
                    // culture. Address equality relies on GroupRows having given nearby rows one
                    // shared address.
                    var unloadingRows = from o in report.UnloadingTable
                                     where o.UnloadingBegin.Date.ToString() == unloadingDate && o.PointAdress == pointAdress
                                     select o;

                    // One line per plate with its row count, e.g. two rows for plate X1 give "X1
                    // (2)".
                    var groups = unloadingRows.GroupBy(o => o.GosNumber);

                    foreach (var group in groups)
                    {
                        resultString += String.Format("{0} ({1})", group.Key, group.Count()) + "\r\n"; ;
                    }
                }
                else
                {
                    if (greenDigCount == "2")
                    {
                        var greenDigRows = senderParams[6];
                        resultString += greenDigRows + "\r\n";
                    }
                }

                // The marker is added only if the point lies inside the current map control; the
                // route is rescaled and the map shown either way.
                if (GisHelper.CheckPointInMap(ReportManager.GisManager.CurrentMapControl, p.Lat, p.Lon))
                    viewForm.EventPoints.Add(new ReportEventPoint(p, resultString, ReportEventPointType.UnloadingConcrete, null));
                // Rescales the route to the map's current scale; the ScaleMap call that follows
                // centres the map on the clicked point.
                route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);

                // хак, чтобы карта отобразила маршрут (нужно чтобы был ресайз карты)
                ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint>() { new GeoPoint(p.Lat, p.Lon)});
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        #endregion

        #region Работа с отчетом

        /// <summary>
        /// Collects routes for the selected vehicles and passes them to the private overload.
        /// Returns null when cancelled or when no vehicle yields a route with a revolution sensor.
        /// Any exception is rethrown wrapped, with the original as inner exception.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportOptions)
        {
            var options = (UnloadingTruckReportParams)reportOptions;

            var report = new UnloadingTruckReportObject
            {
                Name = Name,
                BeginDateTime = options.BeginDateTime,
                EndDateTime = options.EndDateTime,
                TabText = "Отчет по разгрузкам АБС"
            };

            var vehicles = options.Vehicles;
            var beginDate = options.BeginDateTime;
            var endDate = options.EndDateTime;

            var routes = new List<Route>();
            UpdateProgress(0, Resources.Reports_LoadingData);

            try
            {
                for (int i = 0; i < vehicles.Count; i++)
                {
                    // Cancellation is checked once per vehicle before its track is loaded.
                    if (CancellationPending)
                    {
                        return null;
                    }

                    UpdateProgress(0, Resources.Reports_LoadingData);

                    Vehicle vehicle = vehicles[i];
                    // Vehicles without a terminal or without points in the period are skipped
                    // silently.
                    if (vehicle.Terminal == null)
                    {
                        continue;
                    }
                    Terminal terminal = vehicle.Terminal;

                    var points = LoadDataTrack(terminal, beginDate, endDate);
                    if (points.Count == 0)
                    {
                        continue;
                    }

                    UpdateProgress(10, Resources.SpecialEquipmentReportBuilder_Build_ProcessStandsMoving);

                    // ProcessDataByDays builds the route's periods using the vehicle's filter
                    // settings; the move, stop and speed calculations that follow use those
                    // periods, so this order must be kept.
                    var route = new Route(terminal, beginDate, endDate, points);
                    FilterParams filterOptions = vehicle.Params.FilterOptions;
                    route.ProcessDataByDays(filterOptions);
                    route.CalcMoveTime();
                    route.CalcStopTime();
                    route.CalcAvgSpeed();
                    route.ObjectName = vehicle.GosNumber;

                    // Only routes whose profile has a RevolutionSensor go on to the report; the
                    // others are still processed above but then dropped.
                    var revolutionSensor = route.Terminal.Profile.Sensors.GetSensor<RevolutionSensor>();
                    if (revolutionSensor != null)
                    {
                        routes.Add(route);
                    }
                }

                // The cancellation check is repeated so that a cancel during the last vehicle also
                // returns null.
                if (routes.Count == 0 || CancellationPending)
                {
                    return null;
                }
                MakeReport(report, routes, options);
            }
            catch (Exception ex)
            {
                // Wraps every failure, including failures from the private overload, in one
                // exception with a fixed message.
                throw new Exception("Ошибка при построении отчета", ex);
            }
            return report;
        }

        #endregion

        #region Работа с отчетом

        /// <summary>
        /// Построить отчет
        /// </summary>
        /// <param name="report">отчет</param>
        /// <param name="routes">маршруты объектов</param>
        /// <param name="options">параметры построения отчета</param>
        private void MakeReport(UnloadingTruckReportObject report, IList<Route> routes, UnloadingTruckReportParams options)
        {
            // Fills report.UnloadingTable and report.RoutesInfo from routes that were already
            // processed. For each route it walks the periods once, carrying state across them:
            // distances since the last zone exit and since the last unloading, the label and point
            // where the current trip started, and the index of the last row written. At each date
            // change that state is reset, so trips never span two days.
            if (routes.Count == 0)
            {
                return;
            }

            // Progress step per route; e.g. 4 routes give 25 each without SensorFlag, reaching
            // 100, but only 12.5 each with it, reaching 50.
            double step = options.SensorFlag ? 50.0 / routes.Count : 100.0 / routes.Count;

            // The lists are attached to the report first and filled in place, so later changes to
            // rows, including GroupRows rewriting addresses, show up in the report.
            var table = new List<UnloadingRow>();
            report.UnloadingTable = table;

            var routesInfo = new List<RouteInfo>();
            report.RoutesInfo = routesInfo;

            // счетчик маршрутов
            int n = 0;

            // цикл по всем маршрутам
            foreach (var route in routes)
            {
                // есть ли датчик работы двигателя на машине
                List<MotorSensor> motorSensors = route.Terminal.Profile.Sensors.GetMotorSensors();
                // Only the first motor sensor in the list is used for engine filtering below.
                bool motorSensorExist = motorSensors.Count > 0;
                var engineWorkData = new EngineWorkData();
                // Routes lacking a revolution sensor get no RouteInfo; the index-based loop at the
                // end assumes every route added one, which holds because the caller passes only
                // routes with this sensor.
                var revolutionSensor = route.Terminal.Profile.Sensors.GetSensor<RevolutionSensor>();

                if (revolutionSensor != null)
                {
                    // счетчик разгрузок
                    int unloadings = 0;
                    // curDate tracks the calendar day of the current period and starts at the
                    // report's begin date.
                    DateTime dt = options.BeginDateTime;
                    DateTime curDate = dt.Date;
                    // unloadPoint is the point the current trip started from (a zone exit or a
                    // fallback); beforeLastPoint is its label; beforeDistance is the distance from
                    // that start, and afterDistance the distance since the previous unloading.
                    RoutePoint unloadPoint = null;
                    string beforeLastPoint = "";
                    double beforeDistance = 0.0;
                    double afterDistance = 0.0;

                    // номер последней разгрузки
                    int lastUnload = -1;

                    // метка, что была хоть 1 разгрузка
                    int exist = 0;
                    TimeSpan loadingTimeResult = new TimeSpan();
                    TimeSpan unloadingTimeResult = new TimeSpan();
                    // Copies the periods one by one into a new collection and assigns it back, so
                    // later code works on a new collection holding the same period objects.
                    var newPeriods = new RoutePeriodCollection();
                    for (int j = 0; j < route.Periods.Count; j++)
                    {
                        RoutePeriodBase lastPeriod = route.Periods[j];
                        newPeriods.Add(lastPeriod);
                    }
                    route.Periods = newPeriods;
                    
                    for (int periodIndex = 0; periodIndex < route.Periods.Count; periodIndex++)
                    {
                        //Получение данных о периоде
                        var currentPeriod = route.Periods[periodIndex];

                        //Если в атрибутах машины указаны датчики работы двигателя делаем фильтр на работу двигателя
                        if (motorSensorExist)
                        {
                            //Получаем время работы двигателя в периоде
                            EngineWorkData engineWorkTime = motorSensors[0].FilterRoute(route.Terminal, currentPeriod.Points);
                            // Engine idling and worked times are rounded to whole seconds per
                            // period before being summed into the route totals.
                            engineWorkData.IdlingTime += TimeFormatter.TimeRoundToSecond(engineWorkTime.IdlingTime);
                            engineWorkData.WorkedTime += TimeFormatter.TimeRoundToSecond(engineWorkTime.WorkedTime);
                        }

                        //Если период является остановкой, то смотрим, была ли разгрузка внутри этой остановки
                        if (currentPeriod is RouteStopPeriod)
                        {
                            //Индекс текущей точки остановки
                            int spiningCount = 0;

                            //Был ли сигнал разгрузки
                            bool spin = false;

                            //Время процесса
                            DateTime spinBegin = new DateTime();
                            DateTime lastSpinningTime = new DateTime();

                            //Общая длительность всех кручений
                            TimeSpan spinningTime = new TimeSpan();

                            //Количество кручений
                            int spininigCount = 0;

                            // Starting at the route end and DateTime.MinValue lets the first spin
                            // start and end found replace them, leaving the earliest start and
                            // latest end in this stop.
                            var minUnloadingTime = route.EndDateTime;
                            var maxUnloadingTime = DateTime.MinValue;
                            foreach (RoutePoint p in currentPeriod.Points)
                            {
                                //Определение кручения пошло по признаку включения и отключения сигнала
                                //Если режим разгрузки включен и точка вне зон
                                if (revolutionSensor.IsUnloading(route.Terminal.Profile, p.DIG_IO) && !spin)
                                {
                                    // A spin starts only if the sensor reports unloading and the
                                    // point lies outside every zone; an unloading signal inside a
                                    // zone is ignored.
                                    var zone = FindZone(options.ZoneFiles, p);
                                    if (zone == null)
                                    {
                                        // spinBegin is overwritten by each new spin start;
                                        // spinningTime keeps the running total over all spins in
                                        // this stop.
                                        spin = true;
                                        spinBegin = p.DateTime;
                                        if (spinBegin < minUnloadingTime)
                                            minUnloadingTime = spinBegin;
                                    }
                                }

                                //Если режим разгрузки выключился или дошли до последней точки остановки во время разгрузки
                                if ((!revolutionSensor.IsUnloading(route.Terminal.Profile, p.DIG_IO) && spin) ||
                                    (spin && spiningCount >= currentPeriod.Points.Count - 1))
                                {
                                    // A spin closes when the signal drops or at the stop's last
                                    // point. If a spin starts on that last point it closes at once
                                    // with zero length but still counts. Example: on at 10:00, off
                                    // at 10:05, on at 10:10 and still on at the last point, 10:20,
                                    // gives two spins, 15 minutes total, start 10:00 and end
                                    // 10:20.
                                    spin = false;
                                    lastSpinningTime = p.DateTime;
                                    spinningTime += lastSpinningTime - spinBegin;
                                    spininigCount++;
                                    if (lastSpinningTime > maxUnloadingTime)
                                        maxUnloadingTime = lastSpinningTime;
                                }
                                spiningCount++;
                            }

                            //Если была разгрузка, то добавляем в таблицу
                            if (spininigCount > 0)
                            {
                                // exist == 0 means no zone exit was seen since the previous
                                // unloading, so a fallback start point is chosen. The first
                                // unloading of the day uses the first point of the first period
                                // starting on curDate; later ones use the last point of the
                                // previous unloading stop.
                                if (exist == 0)
                                {
                                    if (unloadPoint == null)
                                    {
                                        if (lastUnload == -1)
                                        {
                                            foreach (var t in route.Periods)
                                            {
                                                if (t.BeginDateTime.Date == curDate)
                                                {
                                                    unloadPoint = t.Points[0];
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                            unloadPoint = table[lastUnload].LastStopPoint;
                                    }
                                    // The fallback label is the street address of the chosen
                                    // point; if none was found, the label keeps its previous
                                    // value.
                                    if (unloadPoint != null)
                                    {
                                        beforeLastPoint = ReportManager.GetPointAddress(unloadPoint.Lat, unloadPoint.Lon);
                                    }
                                }
                                // One row is written per stop that had any spin, however many
                                // spins it had; the spin count goes into the row's text.
                                WriteToTable(route.Terminal.Vehicle, table, beforeLastPoint,
                                             currentPeriod as RouteStopPeriod, minUnloadingTime, maxUnloadingTime,
                                             spinningTime, spininigCount, beforeDistance, unloadPoint);
                                unloadings++;
                                // Completes the previous row's destination. If afterDistance
                                // equals beforeDistance, no zone exit happened in between, so the
                                // destination is this unloading's address and time. Otherwise it
                                // is the zone left at the exit point, with the distance up to that
                                // exit; e.g. 12 km since the previous unloading minus 5 km since
                                // the zone exit gives "(7 км)".
                                if (lastUnload != -1 && unloadPoint != null)
                                {
                                    table[lastUnload].ToInfo = afterDistance - beforeDistance == 0
                                                                   ? string.Format("{0} в {1} {2}",
                                                                                   table[table.Count - 1].PointAdress,
                                                                                   table[table.Count - 1].StopPoint.
                                                                                       DateTime.ToShortTimeString(),
                                                                                   afterDistance.ToString("(#0.##' км')"))
                                                                   : string.Format("{0} в {1} {2}",
                                                                                   beforeLastPoint,
                                                                                   unloadPoint.DateTime.ToShortTimeString(),
                                                                                   (afterDistance - beforeDistance).ToString("(#0.##' км')"));
                                }
                                // Resets the trip state so the next unloading measures from here;
                                // "?" stays as its label only if no start point is found for it
                                // later.
                                lastUnload = table.Count - 1;
                                beforeDistance = 0.0;
                                afterDistance = 0.0;
                                unloadingTimeResult += spinningTime;
                                exist = 0;
                                unloadPoint = null;
                                beforeLastPoint = "?";
                            }
                        }
                        else if (currentPeriod is RouteMovePeriod)
                        {
                            // Searches backwards so that only the last zone exit in the period
                            // counts; the index stops at 1 because each point is compared with the
                            // one before it.
                            bool unloadPointFinded = false;

                            //Ищем выезд из зоны, проходя точки с конца периода
                            for (int i = currentPeriod.Points.Count - 1; i >= 1; i--)
                            {
                                // FindZone is called twice per step, so the cost grows with points
                                // times zones.
                                var zone = FindZone(options.ZoneFiles, currentPeriod.Points[i]);
                                var lastZone = FindZone(options.ZoneFiles, currentPeriod.Points[i - 1]);

                                //Если точка вне зон, а предыдущая в зоне, то просчитываем расстояние от выезда из зоны
                                if (zone == null && lastZone != null)
                                {
                                    // The distance runs from the exit point to the end of the
                                    // period; e.g. with points 0 to 9 and the exit at 6, points 6
                                    // to 9 are measured.
                                    var list = new List<RoutePoint>();
                                    for (int j = i; j < currentPeriod.Points.Count; j++)
                                        list.Add(currentPeriod.Points[j]);

                                    beforeDistance = RoutePointHelper.CalcDistance(list);
                                    beforeLastPoint = lastZone.Name;
                                    unloadPointFinded = true;
                                    // exist counts exits since the last unloading; any non-zero
                                    // value stops the fallback lookup in the stop branch.
                                    exist++;
                                    unloadPoint = currentPeriod.Points[i];
                                    break;
                                }
                            }

                            // afterDistance always takes the whole period; beforeDistance takes it
                            // too only when no exit was found, so it keeps growing from the last
                            // exit.
                            afterDistance += ((RouteMovePeriod)currentPeriod).Distance;
                            if (!unloadPointFinded)
                                beforeDistance += ((RouteMovePeriod)currentPeriod).Distance;
                        }
                        //Проверка на конец смены
                        if (periodIndex != route.Periods.Count - 1 && route.Periods[periodIndex + 1].BeginDateTime.Date > curDate)
                        {
                            // Moves curDate to midnight of the next period's date when that period
                            // begins on a later day.
                            curDate = new DateTime(route.Periods[periodIndex + 1].BeginDateTime.Year, route.Periods[periodIndex + 1].BeginDateTime.Month, route.Periods[periodIndex + 1].BeginDateTime.Day);
                            // Closes the day's last row with the final point of the current
                            // period, its address, time and the distance since that unloading.
                            if (lastUnload != -1)
                            {
                                var lastPoint = route.Periods[periodIndex].Points[route.Periods[periodIndex].Points.Count - 1];
                                table[lastUnload].ToInfo = string.Format("{0} в {1} {2}", ReportManager.GetPointAddress(lastPoint.Lat, lastPoint.Lon), lastPoint.DateTime.ToShortTimeString(), afterDistance.ToString("(#0.##' км')"));
                            }
                            // Resets the trip state and the time totals at each date change; the
                            // unloading counter is not reset, so UnloadingCount covers the whole
                            // route.
                            beforeDistance = 0.0;
                            afterDistance = 0.0;
                            beforeLastPoint = "";
                            loadingTimeResult = new TimeSpan();
                            unloadingTimeResult = new TimeSpan();
                            lastUnload = -1;
                            exist = 0;
                            unloadPoint = null;
                        }
                        // After the final period, the last row of the route gets the route's last
                        // recorded point as its destination.
                        if (lastUnload != -1 && periodIndex >= route.Periods.Count - 1)
                        {
                            var lastPoint = route.AllPoints[route.AllPoints.Count - 1];
                            table[lastUnload].ToInfo = string.Format("{0} в {1} {2}", ReportManager.GetPointAddress(lastPoint.Lat, lastPoint.Lon), lastPoint.DateTime.ToShortTimeString(), afterDistance.ToString("(#0.##' км')"));
                        }

                    }
                    //Актуализация прогресса загрузки
                    UpdateProgress(step * ++n, "");

                    //Запись общих данных для маршрута
                    routesInfo.Add(new RouteInfo
                    {
                        GosNumber = route.ObjectName,
                        IdlingTime = engineWorkData.IdlingTime,
                        WorkedTime = engineWorkData.WorkedTime,
                        MotorSensorExist = motorSensorExist,
                        TotalLoadingTime = loadingTimeResult,
                        TotalUnloadingTime = unloadingTimeResult,
                        UnloadingCount = unloadings
                    });
                }
            }
            // Runs GroupRows for span.Days + 1 calendar dates, starting from the begin date at
            // midnight.
            var span = options.EndDateTime - options.BeginDateTime;
            for (int i = 0; i <= span.Days; i++)
            {
                var curDate = new DateTime(options.BeginDateTime.Year, options.BeginDateTime.Month, options.BeginDateTime.Day).AddDays(i);
                // FindAll returns a new list, so GroupRows can remove items from it without
                // touching the table; changes to the row objects still reach the table.
                var curRows = table.FindAll(row => row.StopPeriod.BeginDateTime.Day == curDate.Day &&
                                                   row.StopPeriod.BeginDateTime.Month == curDate.Month &&
                                                   row.StopPeriod.BeginDateTime.Year == curDate.Year);
                GroupRows(curRows, curDate, options);
            }
            // routesInfo[i] is matched to routes[i] by position, which relies on one RouteInfo per
            // route, added in route order.
            for (int i = 0; i < routes.Count; i++)
            {
                routesInfo[i].GosNumber = routes[i].Terminal.Vehicle.GosNumber;
                routesInfo[i].RouteDuration = TimeFormatter.TimeRoundToSecond(routes[i].Duration);
                routesInfo[i].RouteStopTime = TimeFormatter.TimeRoundToSecond(routes[i].StopTime);
                routesInfo[i].RouteMoveTime = TimeFormatter.TimeRoundToSecond(routes[i].MoveTime);
                // Move and stop shares are percentages of the route duration rounded to one
                // decimal, e.g. 3 h moving in 8 h gives 37.5; a zero duration gives 0.
                routesInfo[i].RouteMoveTimePers = routes[i].Duration.TotalSeconds > 0 ? Math.Round(routes[i].MoveTime.TotalSeconds * 100 / routes[i].Duration.TotalSeconds, 1) : 0;
                routesInfo[i].RouteStopTimePers = routes[i].Duration.TotalSeconds > 0 ? Math.Round(routes[i].StopTime.TotalSeconds * 100 / routes[i].Duration.TotalSeconds, 1) : 0;
                routesInfo[i].RouteStage = Math.Round(routes[i].Distance, 1);
                // The estimate must run before FuelSpent and FuelSpentLabel are read.
                routes[i].CalcEstimatedFuelSpent(this.ReportManager);
                routesInfo[i].FuelRate = Math.Round(routes[i].FuelSpent);
                routesInfo[i].FuelRateString = routesInfo[i].FuelRate + " л " + routes[i].FuelSpentLabel;
                routesInfo[i].AvgSpeed = routes[i].AvgSpeed;
                if (routesInfo[i].MotorSensorExist)
                {
                    // Idling as a percent of engine worked time, e.g. 30 min idle in 2 h worked
                    // gives 25.0; 0 when no worked time was recorded.
                    routesInfo[i].IdlingTimePers = routesInfo[i].WorkedTime.Ticks != 0 ? ((double)routesInfo[i].IdlingTime.Ticks / (double)routesInfo[i].WorkedTime.Ticks) * 100.0 : 0.0;
                }
            }
        }

        /// <summary>
        /// Returns the first zone containing the point, or null. Files are searched in order, and a
        /// match among a file's top-level zones returns at once. A match inside a group only ends
        /// that group's loop, so a later group, or a top-level zone in a later file, can replace it
        /// before it is returned.
        /// </summary>
        private static ZalbeNex.Data.MapZones.MapZone FindZone(ZalbeNex.Data.MapZones.MapZoneFileCollection zonefiles, RoutePoint point)
        {
            ZalbeNex.Data.MapZones.MapZone zone = null;
            foreach (ZalbeNex.Data.MapZones.MapZoneFile mapZoneFile in zonefiles)
            {
                foreach (ZalbeNex.Data.MapZones.MapZone z in mapZoneFile.Zones)
                {
                    if (z.CheckPointInZone(point))
                    {
                        zone = z;
                        break;
                    }
                }
                if (zone != null)
                    return zone;
                foreach (ZalbeNex.Data.MapZones.MapZoneGroup group in mapZoneFile.Groups)
                {
                    foreach (ZalbeNex.Data.MapZones.MapZone z in group.Zones)
                    {
                        if (z.CheckPointInZone(point))
                        {
                            zone = z;
                            break;
                        }
                    }
                }
            }
            return zone;
        }

        /// <summary>
        /// Merges each day's rows that lie close together. The first remaining row is the anchor,
        /// and every other row whose StopPoint is closer to the anchor's than options.Radius takes
        /// the anchor's address and leaves the pool. Radius uses the same units as
        /// RoutePointHelper.CalcDistance, which are shown elsewhere as km. Later lookups group rows
        /// by PointAdress, so this decides which unloadings share one map marker.
        /// </summary>
        private void GroupRows(IList<UnloadingRow> rows, DateTime curDate, UnloadingTruckReportParams options)
        {
            var same = new List<UnloadingRow>();
            double radius = options.Radius;
            while (rows.Count > 0)
            {
                same.Add(rows[0]);
                rows.RemoveAt(0);
                // Iterates backwards so RemoveAt(i) does not shift rows that are still to be
                // checked.
                for (int i = rows.Count - 1; i >= 0; i--)
                {
                    var points = new List<RoutePoint>() { same[0].StopPoint, rows[i].StopPoint };
                    // Distance is measured to the anchor only, not between pairs of other rows, so
                    // a chain of rows each within radius of the next is not merged in one pass.
                    if (RoutePointHelper.CalcDistance(points) < radius)
                    {
                        rows[i].PointAdress = same[0].PointAdress;
                        same.Add(rows[i]);
                        rows.RemoveAt(i);
                    }
                }
                // Sorts the merged rows by stop start and counts rows per plate in a hashtable,
                // then formats the date and the counts into a local StringBuilder.
                same.Sort(delegate(UnloadingRow row1, UnloadingRow row2)
                {
                    return row1.StopPeriod.BeginDateTime.CompareTo(row2.StopPeriod.BeginDateTime);
                });
                Hashtable table = new Hashtable(10);
                foreach (UnloadingRow o in same)
                {
                    if (table.ContainsKey(o.GosNumber))
                    {
                        table[o.GosNumber] = (int)table[o.GosNumber] + 1;
                    }
                    else
                    {
                        table.Add(o.GosNumber, 1);
                    }
                }
                StringBuilder result = new StringBuilder();
                result.Append(curDate.ToShortDateString());
                result.Append("\r\n");
                foreach (object key in table.Keys)
                {
                    result.AppendFormat("{0}({1}) ", key, table[key]);
                }
                // Clears the group so the next anchor starts with an empty list.
                same.Clear();
            }
        }



        /// <summary>
        /// Reads Tag and Checked from the sender by reflection, so any control type exposing these
        /// properties works. It returns quietly if either property is missing or Tag is not an
        /// IReportView; Checked must be a bool or the cast throws.
        /// </summary>
        private void BtnShowAllUnloadsOnClick(object sender, EventArgs e)
        {
            // получим форму отчета, где была нажата данная кнопка
            PropertyInfo info = sender.GetType().GetProperty("Tag");
            if (info == null)
            {
                return;
            }

            object viewObj = info.GetValue(sender, null);
            var viewForm = viewObj as IReportView;
            if (viewForm == null)
            {
                return;
            }

            // получим нажатие или отжатие кнопки
            info = sender.GetType().GetProperty("Checked");
            if (info == null)
            {
                return;
            }
            bool isVisible = (bool)info.GetValue(sender, null);
            ShowAllUnloads(isVisible, viewForm);
        }

        /// <summary>
        /// When the button is checked, replaces all event points with one marker per date and
        /// address, placed at the first row's stop point and labelled with the date and "plate
        /// (count)" lines. When it is unchecked, clears every event point, including any added by
        /// ReportClick.
        /// </summary>
        private void ShowAllUnloads(bool isVisible, IReportView viewForm)
        {
            var report = (UnloadingTruckReportObject)viewForm.ReportResult.ReportObject;

            // проверяем нажатость кнопки
            if (isVisible)
            {
                // очищаем точки событий
                viewForm.EventPoints.Clear();

                var list = new List<GeoPoint>();

                // обработка разгрузок
                var groups = from o in report.UnloadingTable
                             group o by o.UnloadingBegin.Date;
                // Groups by unloading date, then by address, then by plate; addresses merged by
                // GroupRows fall into one group.
                foreach (var group in groups)
                {
                    var halfGroup = from r in @group
                                    group r by r.PointAdress;
                    var unloadingBegin = group.Key;

                    foreach (var gr in halfGroup)
                    {
                        var halfGroup2 = from a in gr
                                         group a by a.GosNumber;
                        var p = gr.First().StopPoint;
                        string result = unloadingBegin.ToString("dd.MM.yyyy") + "\r\n";

                        foreach (var g in halfGroup2)
                        {
                            result += String.Format("{0} ({1})", g.Key, g.Count()) + "\r\n";
                        }

                        // Points outside the current map control are neither marked nor used for
                        // scaling.
                        if (GisHelper.CheckPointInMap(ReportManager.GisManager.CurrentMapControl, p.Lat, p.Lon))
                        {
                            viewForm.EventPoints.Add(new ReportEventPoint(p, result, ReportEventPointType.UnloadingConcrete, ""));
                            list.Add(new GeoPoint(p.Lat, p.Lon));
                        }
                    }
                }
                // The map is rescaled only if at least one marker was added; otherwise it keeps
                // its current view but is still refreshed and shown.
                if (list.Count > 0)
                    ReportManager.GisManager.CurrentMapControl.ScaleMap(list);
                ReportManager.GisManager.CurrentMapControl.Refresh();
                ReportManager.Host.ShowMap();
            }
            else
            {
                viewForm.EventPoints.Clear();
            }
        }

        /// <summary>
        /// Запись данных о разгрузке
        /// </summary>
        /// <param name="v">Транспортное средство</param>
        /// <param name="table">Таблица</param>
        /// <param name="zoneName">Имя Зоны</param>
        /// <param name="stopPeriod">Период остановки</param>
        /// <param name="startTime">Начало разгрузки</param>
        /// <param name="endTime">Конец разгрузки</param>
        /// <param name="spininigTime">Длительность разгрузки</param>
        /// <param name="spiningCount">Количество разгрузок</param>
        /// <param name="beforeDistance">Расстояние до разгрузки</param>
        /// <param name="firstPoint">Путевая точка</param>
        private void WriteToTable(Vehicle v, ICollection<UnloadingRow> table,
                                  string zoneName, RouteStopPeriod stopPeriod, DateTime startTime,
                                  DateTime endTime, TimeSpan spininigTime, int spiningCount, double beforeDistance, RoutePoint firstPoint)
        {
            // Builds one row for a stop with unloading. The address comes from the stop period's
            // own coordinates. FromInfo reads "label at time (km)", or only "label (km)" when
            // there is no start point. SpiningTime joins the total with the count, e.g. "00:15:00
            // -  2 раз(а)". StopPoint and LastStopPoint are the stop's first and last points; the
            // caller only writes a row after a spin was found, so the stop has points.
            var row = new UnloadingRow
            {
                PointAdress = ReportManager.GetPointAddress(stopPeriod.Lat, stopPeriod.Lon),
                GosNumber = v.GosNumber,
                StopBegin = stopPeriod.BeginDateTime,
                UnloadingBegin = startTime,
                UnloadingEnd = endTime,
                StopEnd = stopPeriod.EndDateTime,
                SpiningTime = spininigTime + "  -  " + spiningCount + " раз(а)",
                FromInfo = firstPoint != null ? string.Format("{0} в {1} {2}", zoneName, firstPoint.DateTime.ToShortTimeString(), beforeDistance.ToString("(#0.##' км')")) : string.Format("{0} {1}", zoneName, beforeDistance.ToString("(#0.##' км')")),
                StopPeriod = stopPeriod,
                StopPoint = stopPeriod.Points.Count > 0 ? stopPeriod.Points[0] : null,
                StartTime = startTime,
                EndTime = endTime,
                LastStopPoint = stopPeriod.Points[stopPeriod.Points.Count - 1]
            };
            table.Add(row);
        }
        /// <summary>
        /// Formats a duration as whole days, hours and minutes, each only when non-zero; e.g. 1 day
        /// 2 h 5 min gives "1 сут. 2 ч. 5 мин. ". Seconds are dropped, so 30 seconds gives an empty
        /// string, and only an exactly zero span gives "0 ч. ".
        /// </summary>
        public string GetSpanString(TimeSpan span)
        {
            string result = "";
            if (span.Days > 0)
            {
                result += span.Days.ToString("#' сут. '");
            }
            if (span.Hours > 0)
            {
                result += span.Hours.ToString("#' ч. '");
            }
            if (span.Minutes > 0)
            {
                result += span.Minutes.ToString("#' мин. '");
            }
            if (span.Ticks == 0)
                result = "0 ч. ";
            return result;
        }

        /// <summary>
        /// Builds a per-vehicle log of sensor state changes with a start event, the changes in
        /// between and an end event, and counts transitions into the unloading state as unloadings.
        /// The result is added to report.UnloadingSensorReports.
        /// </summary>
        private void MakeDetailedReport(UnloadingTruckReportObject report, Terminal terminal, IList<RoutePoint> points, RevolutionSensor revolutionSensor)
        {
            var sensorReport = new UnloadingSensorReport
            {
                ObjectName = terminal.Vehicle.GosNumber
            };

            bool state = false;
            // With a single point the starting state stays false and no change or end events are
            // produced.
            if (points.Count > 1)
            {
                state = revolutionSensor.IsUnloading(terminal.Profile, points[0].DIG_IO);
            }

            string place = GetPointAddress(points[0]);

            var beginEvent = new UnloadingSensorEvent
            {
                DateTime = points[0].DateTime,
                State = state,
                Message = revolutionSensor.GetStateString(),
                Place = place,
                Point = points[0]
            };
            sensorReport.EventsAtBegin.Add(beginEvent);

            int unloadingCount = 0;

            if (points.Count > 1)
            {
                // Only changes of state are recorded, each with the address of the point where it
                // happened.
                for (int i = 1; i < points.Count; i++)
                {
                    var point = points[i];

                    bool newState = revolutionSensor.IsUnloading(terminal.Profile, point.DIG_IO);

                    if (state != newState)
                    {
                        state = newState;

                        place = GetPointAddress(point);

                        var sensorEvent = new UnloadingSensorEvent
                        {
                            DateTime = point.DateTime,
                            State = state,
                            Message = revolutionSensor.GetStateString(),
                            Place = place,
                            Point = point
                        };
                        sensorReport.EventsAtWork.Add(sensorEvent);
                    }
                }
            }
            // The recorded changes already alternate, so filtering keeps them all; the count then
            // includes only events whose State is true.
            var auraEvents = FilterFormulars(sensorReport.EventsAtWork);
            sensorReport.EventsAtWork = auraEvents;
            for (int i = 0; i < auraEvents.Count; i++)
            {
                if (auraEvents[i].State)
                {
                    unloadingCount++;
                }
            }

            // The end event repeats the state at the last point whether or not it changed.
            if (points.Count > 1)
            {
                int last = points.Count - 1;
                var point = points[last];
                state = revolutionSensor.IsUnloading(terminal.Profile, point.DIG_IO);

                place = GetPointAddress(point);

                var endEvent = new UnloadingSensorEvent
                {
                    DateTime = point.DateTime,
                    State = state,
                    Message = revolutionSensor.GetStateString(),
                    Place = place,
                    Point = point
                };
                sensorReport.EventsAtEnd.Add(endEvent);
            }
            sensorReport.UnloadingCount = unloadingCount;
            report.UnloadingSensorReports.Add(sensorReport);
        }

        /// <summary>
        /// Resolves a point's address through ReportManager.
        /// </summary>
        private string GetPointAddress(RoutePoint p)
        {
            return ReportManager.GetPointAddress(p.Lat, p.Lon);
        }

        /// <summary>
        /// Keeps the first event and each event whose State differs from the event just before it
        /// in the input; e.g. states true, true, false keep the first true and the false.
        /// </summary>
        private static List<UnloadingSensorEvent> FilterFormulars(IList<UnloadingSensorEvent> formulars)
        {
            var result = new List<UnloadingSensorEvent>();
            UnloadingSensorEvent prevEvent = null;
            for (int i = 0; i < formulars.Count; i++)
            {
                UnloadingSensorEvent r = formulars[i];
                if (prevEvent != null)
                {
                    if (prevEvent.State != r.State)
                        result.Add(r);
                }
                else
                {
                    result.Add(r);
                }
                prevEvent = r;
            }
            return result;
        }
        #endregion
    }
}
