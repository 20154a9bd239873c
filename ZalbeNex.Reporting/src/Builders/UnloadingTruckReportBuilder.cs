/*
 * Builds a grouped report of truck unloadings for the selected vehicles and period, detected by a
 * digital sensor named "TruckSensor", and shows the unloading places on the map.
 * MakeReport(object) loads each vehicle's track, keeps only vehicles whose sensor changes state at
 * least once, and builds a Route for each. The private MakeReport then cuts move periods into stop
 * pieces at sensor-on stretches and turns those pieces into UnloadingRow entries. It also adds
 * Loading rows for zone visits, works out distances and from/to texts between neighbouring rows,
 * and merges rows that lie within the filter time of each other. MakeDetailedReport records each
 * route's sensor state changes, and both passes append to the report's RoutesInfo and
 * UnloadingSensorReports in route order, which the outer method pairs by index. ReportClick and
 * the toolbar button read the finished report to place markers and zoom the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Overrides three base-class hooks: MakeReport computes the report, ModifyReportView adds a
    /// toolbar button to the report view, and ReportClick reacts to clicks on links inside the
    /// report.
    /// </summary>
    public class UnloadingTruckReportBuilder
        : ReportBaseBuilder
    {
        public UnloadingTruckReportBuilder()
        {
            // Name is also used for the report's Name and, with a suffix, for its tab text in
            // MakeReport, so changing this resource changes the tab caption too.
            Name = Resources.UnloadingTruckReportBuilder_Name;
            Description = Resources.UnloadingTruckReportBuilder_Description;
            ReportName = "UnloadingTruck";
        }

        protected override void ModifyReportView(ReportBuilderResult result, IReportView view)
        {
            var button = new ToolbarButton
            {
                Text = "Показать все разгрузки",
                BeginGroup = true,
                AutoCheckOnClick = true,
                ButtonStyle = ToolbarButtonStyle.ImageAndText,
                Image = ReportManager.GetGraphics().TruckUnloading
            };
            // The handler finds the view through the sender's Tag property by reflection, not
            // through Result; if the sender exposes no Tag or its value is not an IReportView, a
            // click does nothing.
            button.Click += BtnShowAllFuelUpDownCheckedChanged;
            button.Result = result;
            view.AddCustomButton(button);
        }

        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // Temperature display is turned off and the config is saved on every click, before
            // Message is checked, so even a click with a null Message rewrites the saved settings.
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();

            if (e.Message != null)
            {
                string message = e.Message;
                // Message is a semicolon-separated record: [0] view number, [1] show type, [2]
                // latitude, [3] longitude, [4] unloading address, [5] unloading date and, for show
                // type 2 only, [6] a station list; fewer fields or malformed numbers throw, and
                // parsing follows the current culture.
                string[] param = message.Split(';');
                int viewNumber = int.Parse(param[0]);

                IReportView view = GetView(viewNumber);
                // A view number that no longer resolves to a view ends the click quietly, after
                // the config has already been saved.
                if (view == null)
                {
                    return;
                }

                var reportObject = (UnloadingTruckReportObject)view.ReportResult.ReportObject;
                Route route = view.ReportRoute;
                string showType = param[1];
                GeoPoint location = new GeoPoint(double.Parse(param[2]), double.Parse(param[3]));
                string unloadingAddress = param[4];
                string unloadingDate = param[5];

                // RoutePoint keeps coordinates as float, so the parsed doubles are narrowed here;
                // the marker, the map check and the zoom all use this narrowed point.
                var point = new RoutePoint {Lat = (float) location.Lat, Lon = (float) location.Lon};

                // The first line of the marker text is the date re-rendered as dd.MM.yyyy;
                // DateTime.Parse accepts any form the current culture understands.
                string description = DateTime.Parse(unloadingDate).ToString("dd.MM.yyyy") + "\r\n";

                if (showType == "1")
                {
                    List<UnloadingRow> rows = reportObject.UnloadingTable;

                    // A row matches only when UnloadingBegin.Date.ToString() equals the raw date
                    // field character for character, and its address equals field 4; matching rows
                    // are grouped by GosNumber, so two unloadings by one truck there that day add
                    // a line such as "A123 (2)".
                    IEnumerable<IGrouping<string, UnloadingRow>> tt =
                       rows.Where(o => o.UnloadingBegin.Date.ToString() == unloadingDate && o.PointAdress == unloadingAddress).GroupBy(
                            o => o.GosNumber);

                    foreach (var r in tt)
                    {
                        description += string.Format("{0} ({1})", r.Key, r.Count()) + "\r\n";
                    }
                }
                else if (showType == "2")
                {
                    // Show type 2 appends the station list exactly as sent; any other show type
                    // leaves only the date line.
                    string stationsList = param[6];
                    description += stationsList + "\r\n";
                }

                // The marker is added only when the point lies inside the current map, but the
                // rescale, zoom and map display below run either way.
                if (GisHelper.CheckPointInMap(ReportManager.GisManager.CurrentMapControl, point.Lat, point.Lon))
                {
                    view.EventPoints.Add(new ReportEventPoint(point, description, ReportEventPointType.UnloadingTruck, null));
                }

                // The report route is rescaled to the current map scale before the map is zoomed
                // to the single clicked point.
                route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                ReportManager.GisManager.CurrentMapControl.ScaleMap(new List<GeoPoint>
                                                  {
                                                      new GeoPoint(point.Lat, point.Lon),
                                                  });

                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        protected override ReportBaseObject MakeReport(object reportOptions)
        {
            // A wrong options type makes this cast throw before the try block, so that error is
            // not wrapped in the report-building exception below.
            var options = (UnloadingTruckReportParams) reportOptions;

            // UnloadingFlag enables the unloading table pass and SensorFlag is stored as the
            // detailed-report flag, but the detailed sensor pass below runs for every route
            // whatever SensorFlag is.
            var report = new UnloadingTruckReportObject
                             {
                                 Name = Name,
                                 BeginDateTime = options.BeginDateTime,
                                 EndDateTime = options.EndDateTime,
                                 TabText = Name + " (групповой)",
                                 IsShowUnloadingReport = options.UnloadingFlag,
                                 IsShowDetailedReport = options.SensorFlag
                             };


            List<Vehicle> vehicles = options.Vehicles;
            DateTime beginDateTime = options.BeginDateTime;
            DateTime endDateTime = options.EndDateTime;

            var routes = new List<Route>();
            // Gets one message per vehicle without unloadings. The same list object is assigned to
            // the report and later extended by the private MakeReport, so those later messages
            // also show up in the report.
            var noUnloadingVehicleInfo = new List<string>();

            // Построение маршрута
            UpdateProgress(0, Resources.Reports_LoadingData);
            try
            {
                int vehiclesCount = vehicles.Count;
                for (int i = 0; i < vehiclesCount; i++)
                {
                    if (CancellationPending)
                    {
                        return null;
                    }
                    UpdateProgress(0, Resources.Reports_LoadingData);

                    Vehicle vehicle = vehicles[i];
                    // Vehicles without a terminal, or whose profile has no sensor named
                    // "TruckSensor", are skipped without any message.
                    if (vehicle.Terminal != null && vehicle.Terminal.Profile.Sensors["TruckSensor"] != null)
                    {
                        Terminal terminal = vehicle.Terminal;

                        // A vehicle with no track points in the period is also skipped without a
                        // message.
                        List<RoutePoint> points = LoadDataTrack(terminal, beginDateTime, endDateTime);
                        if (points.Count == 0)
                        {
                            continue;
                        }

                        UpdateProgress(10, Resources.SpecialEquipmentReportBuilder_Build_ProcessStandsMoving);

                        // A vehicle whose sensor state never changes across the track is listed as
                        // having no unloadings and gets no route; this includes a sensor that
                        // reports unloading at every single point.
                        if (!IsUnloadingExist(points, terminal,(TruckSensor)vehicle.Terminal.Profile.Sensors["TruckSensor"]))
                        {
                           
                            noUnloadingVehicleInfo.Add("Объект: " + vehicle.GosNumber + " отсутствуют разгрузки");
                            continue;
                        }

                        // Move time, stop time and average speed are computed from the periods
                        // ProcessDataByDays produces with the vehicle's own filter options, before
                        // the table pass replaces those periods with its re-segmented list.
                        Route route = new Route(terminal, beginDateTime, endDateTime, points);
                        FilterParams filterOptions = vehicle.Params.FilterOptions;
                        route.ProcessDataByDays(filterOptions);
                        route.CalcMoveTime();
                        route.CalcStopTime();
                        route.CalcAvgSpeed();
                        // ObjectName carries the registration number into the no-unloading
                        // messages and the RouteInfo entries built later.
                        route.ObjectName = vehicle.GosNumber;
                        routes.Add(route);

                    }
                }

                report.NoUnloadingVehicleInfo = noUnloadingVehicleInfo;
                // Null is returned when cancellation was requested, or when no vehicle produced a
                // route and none was listed as lacking unloadings. A report holding only
                // no-unloading messages is still returned.
                if((noUnloadingVehicleInfo.Count == 0 && routes.Count == 0) ||CancellationPending)
                {
                    return null;
                }

                // The unloading table and the RouteInfo entries are built only when UnloadingFlag
                // is set. Otherwise RoutesInfo stays empty and the index-based copy below is
                // skipped.
                if (options.UnloadingFlag && routes.Count > 0)
                {
                    MakeReport(report, routes, options, noUnloadingVehicleInfo);
                }

                int allCount = 0;
                int counter = 0;
                foreach (Route route in routes)
                {
                    if (CancellationPending)
                    {
                        return null;
                    }

                    // The detailed sensor pass reads route.AllPoints. When UnloadingFlag was set,
                    // the table pass has already removed the points at 0,0 from that list.
                    MakeDetailedReport(report, route.Terminal, route.AllPoints, (TruckSensor)route.Terminal.Profile.Sensors["TruckSensor"]);

                    // When the table pass ran first, this pass covers progress 50..100; otherwise
                    // it covers 0..100. With 4 routes and UnloadingFlag set, the reported steps
                    // are 50, 62.5, 75 and 87.5.
                    double piece = options.UnloadingFlag ? 50.0/routes.Count : 100.0/routes.Count;

                    if (options.UnloadingFlag)
                    {
                        UpdateProgress(50 + piece * allCount++, "");
                    }
                    else
                    {
                        UpdateProgress(piece * allCount++, "");
                    }

                    // RoutesInfo and UnloadingSensorReports each gain one entry per route,
                    // appended in route order, so counter pairs them by index. The sensor-based
                    // count from the detailed pass replaces the row count that the table pass
                    // stored.
                    if (report.RoutesInfo.Count() != 0)
                    {
                        report.RoutesInfo[counter].UnloadingCount = report.UnloadingSensorReports[counter].UnloadingCount;
                    }
                    counter++;
                }
                // StopCount counts the UnloadingTable rows whose VehicleId equals the entry's.
                // Entries are then dropped when their final UnloadingCount, which is the
                // sensor-based count, is zero.
                report.RoutesInfo.ForEach(ri=> ri.StopCount = report.UnloadingTable.Where(r=>r.VehicleId==ri.VehicleId).Count());
                report.RoutesInfo.RemoveAll(p => p.UnloadingCount == 0);
            }
            catch (Exception ex)
            {
                // Any failure inside the build, including one from the helpers, is rethrown with a
                // generic report-building message; the original exception is kept as
                // InnerException.
                throw new Exception("Ошибка при построении отчета", ex);
            }

            return report;
        }

        /// <summary>
        /// Прверка позволяет ли построить отчет об остановках с учетом наличия датчика
        /// </summary>
        /// <param name="terminal">терминал</param>
        /// <returns></returns>
        public bool IsUnloadingExist(IList<RoutePoint> points, Terminal terminal, TruckSensor truckSensor)
        {
            bool fl = false;

            // The state at the first point is the reference for the scan. The list must not be
            // empty, and the caller ensures this by skipping empty tracks first.
            bool state1 = truckSensor.IsUnloading(terminal.Profile, points[0].DIG_IO);

            int pointsCount = points.Count;
            // The scan stops at the first point whose state differs from point 0. States off, off,
            // on return true at index 2; an all-on or all-off track returns false.
            for (int i = 1; i < pointsCount; i++)
            {
                bool state2 = truckSensor.IsUnloading(terminal.Profile, points[i].DIG_IO);

                if (state1 != state2)
                {
                    fl = true;
                    break;
                }
            }
            return fl;
        }

        /// <summary>
        /// Fills the unloading table and appends one RouteInfo per route in route order, then
        /// writes route statistics into those same positions. Per route it re-segments move periods
        /// at sensor-on stretches, writes Unloading rows from the resulting stops, and adds Loading
        /// rows for zone visits. It then sets from/to texts and stage distances, folds loading
        /// stages into the preceding unloading, and merges close rows.
        /// </summary>
        private void MakeReport(UnloadingTruckReportObject reportObject, IList<Route> routes, UnloadingTruckReportParams options, List<string> noUnloadingVehicleInfo)
        {
            if (routes.Count == 0)
            {
                return;
            }

            // Each route that yields rows advances progress by piece. With SensorFlag set and 2
            // routes, the reported values are 0 and then 25.
            double piece = options.SensorFlag == true ? 50.0 / routes.Count : 100.0 / routes.Count;

            // Entries go into the report's own RoutesInfo list, which the final loop of this
            // method indexes by route position.
            List<RouteInfo> routesInfo = reportObject.RoutesInfo;
            int i = 0;
            int index = -1;

            foreach (var route in routes)
            {
                
                List<UnloadingRow> table = new List<UnloadingRow>();
                index++;

                Terminal terminal = route.Terminal;
                DeviceProfile profile = terminal.Profile;

                // Only the first motor sensor is looked at, and only to set MotorSensorExist.
                List<MotorSensor> motorSensors = profile.Sensors.GetMotorSensors();
                MotorSensor motorSensor = motorSensors.Count > 0 ? motorSensors[0] : null;
                TruckSensor truckSensor = (TruckSensor)route.Terminal.Profile.Sensors["TruckSensor"];

                RoutePoint firstPoint = null;
                string zoneName = "";
                double distAtbegin = 0;
                double distAtEnd = 0;
                double beforeDistance = 0;

                // Index of the most recent Unloading row, or -1 before the first one. It decides
                // how the leg start point is chosen and which row's ToInfo is filled in.
                int lastAddedTableRowIndex = -1;
                int spiningCount = 0;
                TimeSpan spiningTime = new TimeSpan();
                TimeSpan avtoExtract = new TimeSpan();

                // Replacement period list. Move periods that contain sensor-on stretches are cut
                // into move and stop pieces; all other periods are copied unchanged.
                RoutePeriodCollection newPeriods = new RoutePeriodCollection();

                int periodsCount = route.Periods.Count;
                for (int j = 0; j < periodsCount; j++)
                {
                    RoutePeriodBase period = route.Periods[j];

                    if (period is RouteMovePeriod)
                    {
                        // startindex marks where the current sensor-on stretch began and
                        // lastendindex where the previous one closed. count is the number of
                        // stretches closed in this period.
                        int counter = 0;
                        bool flag = false;
                        int startindex = 0;
                        int lastendindex = 0;
                        int count = 0;

                        List<RoutePoint> points = period.Points;
                        int pointsCount2 = points.Count;
                        for (int k = 0; k < pointsCount2; k++)
                        {
                            // A switch from off to on opens a stretch at this point.
                            if (truckSensor.IsUnloading(route.Terminal.Profile, points[k].DIG_IO) && flag == false)
                            {
                                flag = true;
                                startindex = k;
                            }

                            // A stretch closes at the first point where the sensor is off again,
                            // or at the period's last point while it is still on; counter equals k
                            // here. A sensor that turns on exactly at the last point opens and
                            // closes its stretch on that same point.
                            if ((!truckSensor.IsUnloading(route.Terminal.Profile, points[k].DIG_IO) && flag != false) || (counter >= points.Count-1 && flag != false))
                            {
                                flag = false;
                                int endindex = k;

                                // The move piece runs from the previous closing point up to the
                                // point just before this stretch began. When startindex is 0 the
                                // period starts in unloading, so no move piece is emitted.
                                if (startindex > 0)
                                {
                                    RouteMovePeriod movePeriod = new RouteMovePeriod();
                                    movePeriod.BeginDateTime = points[lastendindex].DateTime;
                                    movePeriod.EndDateTime = points[startindex - 1].DateTime;

                                    for (int d = lastendindex; d < startindex; d++)
                                    {
                                        movePeriod.Points.Add(points[d]);
                                    }
                                    newPeriods.Add(movePeriod);
                                }
                                // The stop piece includes the closing point and takes its
                                // coordinates from the stretch's first point. For example, ten
                                // points with the sensor on at 3 to 5 give move 0..2 and stop
                                // 3..6, and after the loop a final move 6..9.
                                if (endindex > 0)
                                {

                                    RouteStopPeriod stopPeriod = new RouteStopPeriod();
                                    stopPeriod.BeginDateTime = points[startindex].DateTime;
                                    stopPeriod.EndDateTime = points[endindex].DateTime;
                                    stopPeriod.Lat = points[startindex].Lat;
                                    stopPeriod.Lon = points[startindex].Lon;
                                    for (int d = startindex; d <= endindex; d++)
                                    {
                                        stopPeriod.Points.Add(points[d]);
                                    }
                                    newPeriods.Add(stopPeriod);

                                    // The next move piece starts at this closing point, so
                                    // neighbouring pieces share one boundary point.
                                    lastendindex = k;
                                }
                                count++;
                            }
                            counter++;
                        }
                        // When no stretch was found, the original period is kept as it is.
                        // Otherwise a trailing move piece covers the points after the last
                        // stretch, unless that stretch closed on the last point.
                        if (count > 0)
                        {
                            if (lastendindex != points.Count - 1)
                            {
                                RouteMovePeriod finalMovePeriod = new RouteMovePeriod();
                                finalMovePeriod.BeginDateTime = points[lastendindex].DateTime;
                                finalMovePeriod.EndDateTime = points[points.Count - 1].DateTime;

                                for (int d = lastendindex; d < points.Count; d++)
                                {
                                    finalMovePeriod.Points.Add(points[d]);
                                }
                                newPeriods.Add(finalMovePeriod);
                            }
                        }
                        else
                        {
                            newPeriods.Add(period);
                        }
                    }
                    else
                    {
                        newPeriods.Add(period);
                    }
                }
                
                route.Periods = newPeriods;

                //  allowNextPeriodOuput - если нулевая остановка, для вычисл. длительности/конца разгрузки
                bool allowNextPeriodOuput = false;

                // Список зон погузки
                var zonelist = new List<IMapZone>();
                // Zones are flattened from the Zones list of every selected zone file; zones held
                // inside file groups are not included.
                int zoneFilesCount = options.ZoneFiles.Count;
                for (int j = 0; j < zoneFilesCount; j++)
                {
                    int zonesCount = options.ZoneFiles[j].Zones.Count;
                    for (int k = 0; k < zonesCount; k++)
                    {
                        zonelist.Add(options.ZoneFiles[j].Zones[k]);
                    }
                }
                // Zone visits are computed on the re-segmented periods. Their InputDateTime and
                // OutputDateTime are used further down to build Loading rows.
                var zoneformulars = RouteDataProcessor.FillZonesFormular(route.Periods, zonelist);

                // Points at 0,0 are removed from AllPoints before it is searched below for a day's
                // first point and for exact zone timestamps, and before the detailed sensor pass
                // reads it.
                route.AllPoints.RemoveAll(p => p.Lat == 0 && p.Lon == 0);
                int count3 = route.Periods.Count;
                for (int j = 0; j < count3; j++) {

                    var currentPeriod = route.Periods[j];
                    // Only the day of month is compared, so for a period crossing months the first
                    // track point with the same day number is taken, whichever month it falls in.
                    int day = currentPeriod.BeginDateTime.Day;

                    // Остановка -> разгрузка по погрузочной зоне
                    if (currentPeriod is RouteStopPeriod)
                    {
                        // endat ends up as the start of the first unloading in this stop period
                        // and end as the latest unloading end. duration is the sum of all stretch
                        // lengths; for example on 10:00, on 10:04, off 10:06 gives 6 minutes and a
                        // count of 1.
                        int counter = 0;
                        bool flag = false;
                        DateTime begin = new DateTime();
                        TimeSpan duration = new TimeSpan();
                        int count = 0;
                        DateTime endat = route.EndDateTime;
                        DateTime end = DateTime.MinValue;

                        foreach (RoutePoint routePoint in currentPeriod.Points) {

                            bool state = truckSensor.IsUnloading(profile, routePoint.DIG_IO);

                            if (!flag)
                            {
                                if (state)
                                {
                                    flag = true;
                                    begin = routePoint.DateTime;

                                    if (begin < endat)
                                    {
                                        endat = begin;
                                    }
                                    // A single sensor-on point has no later point to close it. Its
                                    // end is therefore taken from the next period's first point
                                    // and it counts as one unloading, and allowNextPeriodOuput
                                    // later moves the row's stop end to that same time.
                                    if (currentPeriod.Points.Count == 1 && j + 1 < route.Periods.Count)
                                    {
                                        RoutePeriodBase nextPeriod = route.Periods[j + 1];
                                        end = nextPeriod.Points[0].DateTime;
                                        duration = end - begin;
                                        count = 1;
                                        allowNextPeriodOuput = true;
                                    }
                                }
                            }
                            else
                            {
                                // A stretch ends when the sensor goes off or at the last point. A
                                // stretch that only opens on the last point of a multi-point
                                // period is neither closed nor counted.
                                if (!state || counter >= currentPeriod.Points.Count - 1)
                                {
                                    flag = false;
                                    DateTime endOfUnloading = routePoint.DateTime;
                                    duration += endOfUnloading - begin;
                                    count++;

                                    if (endOfUnloading > end)
                                    {
                                        end = endOfUnloading;
                                    }
                                }
                            }
                            counter++;
                        }							

                        // если запись имела разгрузку 
                        if (count > 0 || allowNextPeriodOuput)
                        {
                            // The leg before this unloading starts at the first track point of the
                            // same day for the route's first row. For every later row it starts at
                            // the previous row's last stop point.
                            if (spiningCount == 0) {
                                if (firstPoint == null) {
                                    if (lastAddedTableRowIndex == -1) {
                                        firstPoint = route.AllPoints.First(p => p.DateTime.Day == day);
                                    } else {
                                        firstPoint = table[table.Count - 1].LastStopPoint;
                                    }
                                }
                               
                                if (lastAddedTableRowIndex != -1) {
                                    firstPoint = table[table.Count - 1].LastStopPoint;
                                    zoneName = ReportManager.GetPointAddress(firstPoint.Lat, firstPoint.Lon);
                                }
                            }

                            if (firstPoint != null)
                            {
                                if (table.Count > 0)
                                {
                                    firstPoint = table[table.Count - 1].LastStopPoint;
                                }
                                
                                // BeforeStage is the distance of a route built from the leg start
                                // to endat, rounded to 0.1, and it replaces any distance
                                // accumulated from move periods. The leg start's address becomes
                                // the from-place.
                                var distRoute = CreateRoute(route.Terminal.Vehicle, firstPoint.DateTime, endat, false);
                                distAtEnd = Math.Round(distRoute.Distance, 1);
                                zoneName = ReportManager.GetPointAddress(firstPoint.Lat, firstPoint.Lon);
                            } else {
                                distAtEnd = 0;
                            }

                            // The new row takes its stop times from the stop period, and its
                            // unloading start and end from endat and end.
                            WriteToTable(route.Terminal.Vehicle, table, zoneName, currentPeriod as RouteStopPeriod, endat, end, duration, count,
                               distAtEnd, firstPoint);
                            // For a single-point stop, StopEnd and EndTime move to the next
                            // period's first point, so the row gets the same end as its unloading.
                            if (allowNextPeriodOuput) {
                                allowNextPeriodOuput = false;
                                table[table.Count - 1].StopEnd = end;
                                table[table.Count - 1].EndTime = end;
                            }

                            // The previous row's ToInfo is pointed at this row's address and stop
                            // time; ToInfo is rewritten again for every row after sorting below.
                            if(lastAddedTableRowIndex!= -1 && firstPoint != null)
                            {
                                var r = table[table.Count-1];
                                table[lastAddedTableRowIndex].ToInfo = string.Format("{0} в {1}", r.PointAdress, r.StopPoint.DateTime.ToShortTimeString());
                            }

                            lastAddedTableRowIndex = table.Count - 1;

                            // The per-row state is reset here. TotalUnloadingTime adds each
                            // duration rounded to whole seconds.
                            distAtbegin = 0;
                            distAtEnd = 0;
                            avtoExtract += TimeFormatter.TimeRoundToSecond(duration);
                            spiningCount = 0;
                            firstPoint = null;
                            zoneName = "?";
                        }
                    }
                    else if (currentPeriod is RouteMovePeriod)
                    {
                        // Move distances accumulate into distAtEnd, but the built-route distance
                        // replaces that value whenever the next row is written.
                        distAtEnd += ((RouteMovePeriod)currentPeriod).Distance;
                        distAtbegin += ((RouteMovePeriod)currentPeriod).Distance;
                    }

                    // On the last period, the latest row's ToInfo is set to the address and time
                    // of that final period's first point.
                    if (lastAddedTableRowIndex != -1 && j >= route.Periods.Count-1)
                    {
                        var p = route.Periods.LastOrDefault().Points[0];
                        table[lastAddedTableRowIndex].ToInfo = string.Format("{0} в {1}", ReportManager.GetPointAddress(p.Lat, p.Lon), p.DateTime.ToShortTimeString());
                    }
                }


                // No row for this route: a message is added, and a zero-count RouteInfo keeps
                // RoutesInfo aligned with the routes list for the final loop.
                if (table.Count == 0)
                {
                    noUnloadingVehicleInfo.Add("Объект: " + route.ObjectName + " отсутствуют разгрузки");
                    routesInfo.Add(new RouteInfo
                    {
                        GosNumber = route.ObjectName,
                        UnloadingCount = 0
                    });
                }
                else
                {
                    int count = zoneformulars.Count();

                    for (int j = 0; j < count; j++)
                    {
                        if (zoneformulars.Count!=0)
                        {
                           // A zone visit with no exit time is closed at 23:59:59 on its entry
                           // day.
                           if (zoneformulars[j].OutputDateTime == new DateTime())
                            {
                                int year = zoneformulars[j].InputDateTime.Year;
                                int mounth = zoneformulars[j].InputDateTime.Month;
                                int day = zoneformulars[j].InputDateTime.Day;
                                zoneformulars[j].OutputDateTime = new DateTime(year, mounth, day, 23, 59, 59);
                            }
                        }
                        // Together the two conditions accept only a point whose DateTime equals
                        // the entry time exactly, and likewise for the exit. Without both exact
                        // matches, this visit adds no Loading row.
                        RoutePoint beginPoint = route.AllPoints.Where(p => p.DateTime >= zoneformulars[j].InputDateTime).FirstOrDefault(p => p.DateTime <= zoneformulars[j].InputDateTime);
                        RoutePoint endPoint = route.AllPoints.Where(p => p.DateTime >= zoneformulars[j].OutputDateTime).FirstOrDefault(p => p.DateTime <= zoneformulars[j].OutputDateTime);

                        if (beginPoint != null && endPoint != null)
                        {
                            // A Loading row starts without VehicleId, texts or stage distances. It
                            // gets them in the passes below and is removed before the table is
                            // stored.
                            var row = new UnloadingRow
                            {
                                PointAdress = ReportManager.GetPointAddress(beginPoint.Lat, beginPoint.Lon),
                                GosNumber = route.Terminal.Vehicle.GosNumber,
                                StopBegin = zoneformulars[j].InputDateTime,
                                UnloadingBegin = zoneformulars[j].InputDateTime,
                                UnloadingEnd = zoneformulars[j].OutputDateTime,
                                StopEnd = zoneformulars[j].OutputDateTime,
                                StopPoint = beginPoint,
                                LastStopPoint = endPoint,
                                UnloadingType = UnloadingType.Loading,
                            };
                            table.Add(row);

                        }
                    }

                    // Rows are ordered by StopBegin, so Loading and Unloading rows interleave in
                    // time; null entries would sort first.
                    table.Sort((u1, u2) =>
                    {
                        if (u1 == null && u2 == null)
                        {
                            return 0;
                        }
                        else if (u1 != null && u2 == null)
                        {
                            return 1;
                        }
                        else if (u1 == null)
                        {
                            return -1;
                        }
                        else
                        {
                            return u1.StopBegin.CompareTo(u2.StopBegin);
                        }
                    });
                    UpdateProgress(piece * i++, "");

                    // If the earliest row is a Loading row, it starts from the route's very first
                    // point. FromInfo uses that point's address and time, and BeforeStage is the
                    // distance from there to the row's start.
                    if(table[0].UnloadingType == UnloadingType.Loading)
                    {
                        string loadAdress = ReportManager.GetPointAddress(route.Periods[0].Points[0].Lat, route.Periods[0].Points[0].Lon);
                        table[0].FromInfo = string.Format("{0} в {1}", loadAdress, route.Periods[0].Points[0].DateTime.ToShortTimeString());
                        var origin = CreateRoute(route.Terminal.Vehicle, route.Periods[0].Points[0].DateTime, table[0].UnloadingBegin, false);
                        table[0].BeforeStage = Math.Round(origin.Distance, 1);
                    }

                    string nextAdress = "";
                    // The first row's ToInfo names the next row's place and unloading start. With
                    // a single row it names the row's own place and unloading end instead.
                    if(table.Count > 1)
                    {
                        nextAdress = ReportManager.GetPointAddress(table[1].StopPoint.Lat, table[1].StopPoint.Lon);
                        table[0].ToInfo = string.Format("{0} в {1}", nextAdress, table[1].UnloadingBegin.ToShortTimeString());
                    }
                    else
                    {
                        nextAdress = ReportManager.GetPointAddress(table[0].StopPoint.Lat, table[0].StopPoint.Lon);
                        table[0].ToInfo = string.Format("{0} в {1}", nextAdress, table[0].UnloadingEnd.ToShortTimeString());
                    }

                    // The first row's Stage runs from its unloading start to the next row's
                    // unloading start, and is 0 when it is the only row.
                    if (table.Count() > 1)
                    {
                        var routeInfo = CreateRoute(route.Terminal.Vehicle, table[0].UnloadingBegin, table[1].UnloadingBegin, false);
                        table[0].Stage = Math.Round(routeInfo.Distance, 1);
                    }
                    else
                    {
                        table[0].Stage = 0;
                    }

                    // Each later row takes FromInfo from the previous row's address and stop end,
                    // and ToInfo from the next row's address and stop start.
                    for (int j = 1; j < table.Count(); j++)
                    {
                        table[j].FromInfo = string.Format("{0} в {1}", table[j - 1].PointAdress, table[j-1].StopEnd.ToShortTimeString());

                        // The last row's ToInfo and Stage refer to the final period's first point;
                        // Stage runs from the row's unloading start to that point's time.
                        if(j == table.Count() - 1)
                        {
                            var point = route.Periods.LastOrDefault().Points[0];
                            table[j].ToInfo = string.Format("{0} в {1}", ReportManager.GetPointAddress(point.Lat, point.Lon), point.DateTime.ToShortTimeString());
                            var routeInfo = CreateRoute(route.Terminal.Vehicle, table[j].UnloadingBegin, point.DateTime, false);
                            table[j].Stage = Math.Round(routeInfo.Distance, 1);
                            break;
                        }

                        table[j].ToInfo = string.Format("{0} в {1}", ReportManager.GetPointAddress(table[j+1].StopPoint.Lat, table[j+1].StopPoint.Lon), table[j+1].StopBegin.ToShortTimeString());

                        if (table.Count()==1)
                        {
                            table[j].Stage = 0;
                            break;
                        }

                        Route routeInfo2 = null;
                        // Stage is recomputed only when the stop ends before the next unloading
                        // begins; otherwise the row keeps whatever value it already had.
                        if (table[j].StopEnd < table[j+1].UnloadingBegin)
                        {
                            routeInfo2 = CreateRoute(route.Terminal.Vehicle, table[j].StopEnd, table[j+1].UnloadingBegin, false);
                            table[j].Stage = Math.Round(routeInfo2.Distance, 1);
                        }
                           
                        
                        // BeforeStage, from the previous row's unloading end to this stop's start,
                        // overrides the value written with the row, but only when those two times
                        // are in order.
                        if (table[j-1].UnloadingEnd < table[j].StopBegin)
                        {
                            routeInfo2 = CreateRoute(route.Terminal.Vehicle, table[j-1].UnloadingEnd, table[j].StopBegin, false);
                            table[j].BeforeStage = Math.Round(routeInfo2.Distance, 1);
                        } 
                    }


                    // The Stage of each run of consecutive Loading rows is added into beginNum,
                    // the row just before that run. After that, all Loading rows are
                    // removed and only unloadings are kept.
                    bool load = false;
                    // For example, rows U0, L1, L2, U3 leave U0 with its own Stage plus those of
                    // L1 and L2. Loading rows at the very top get beginNum -1, so their stages are
                    // dropped.
                    int beginNum = 0;
                    if (zoneformulars.Count() > 0)
                    {
                        for (int k = 0; k < table.Count; k++)
                        {
                            if (table[k].UnloadingType == UnloadingType.Loading)
                            {
                                if (!load)
                                {
                                    beginNum = k - 1;
                                }
                                if (beginNum >= 0)
                                {
                                    table[beginNum].Stage += table[k].Stage;
                                }
                                load = true;
                            }
                            else
                            {
                                load = false;
                            }
                        }
                        table.RemoveAll(u => u.UnloadingType == UnloadingType.Loading);
                    }

                    // Rows close in time are merged before storing, so the counts and stages
                    // reported are those of the merged rows.
                    table = FilterUnloadings(table, options.FilterTime);

                    reportObject.UnloadingTable.AddRange(table);
                    // UnloadingCount here is the merged row count, which the outer method later
                    // overwrites with the sensor-based count. VehicleId links the entry to its
                    // table rows for StopCount.
                    routesInfo.Add(new RouteInfo
                    {
                        VehicleId = route.Terminal.Vehicle.Terminal.Id,
                        GosNumber = route.ObjectName,
                        MotorSensorExist = (motorSensor != null),
                        TotalLoadingTime = spiningTime,
                        TotalUnloadingTime = avtoExtract,
                        UnloadingCount = table.Count,
                    });
                }
            }

            // routesInfo is indexed by route position. This relies on exactly one entry having
            // been appended per route above, and on RoutesInfo having been empty before.
            for (int j = 0; j < routes.Count; j++)
            {
                routesInfo[j].GosNumber = routes[j].Terminal.Vehicle.GosNumber;
                routesInfo[j].RouteDuration = TimeFormatter.TimeRoundToSecond(routes[j].Duration);
                routesInfo[j].RouteStopTime = TimeFormatter.TimeRoundToSecond(routes[j].StopTime);
                routesInfo[j].RouteMoveTime = TimeFormatter.TimeRoundToSecond(routes[j].MoveTime);

                // Percentages are left at 0 for routes lasting one second or less. Otherwise, for
                // example, 3600 s of moving in a 14400 s route gives 25.0.
                if (routes[j].Duration.TotalSeconds > 1)
                {
                    routesInfo[j].RouteMoveTimePers = Math.Round((routes[j].MoveTime.TotalSeconds * 100) / routes[j].Duration.TotalSeconds, 1);
                    routesInfo[j].RouteStopTimePers = Math.Round((routes[j].StopTime.TotalSeconds * 100) / routes[j].Duration.TotalSeconds, 1);
                }
                else
                {
                    routesInfo[j].RouteMoveTimePers = 0;
                    routesInfo[j].RouteStopTimePers = 0;
                }

                routesInfo[j].RouteStage = Math.Round(routes[j].Distance, 1);

                // The fuel estimate must run before FuelSpent and FuelSpentLabel are read.
                routes[j].CalcEstimatedFuelSpent(ReportManager);
                routesInfo[j].FuelRate = Math.Round(routes[j].FuelSpent, 1);
                routesInfo[j].FuelRateString = Math.Round(routes[j].FuelSpent, 1) + " л "+routes[j].FuelSpentLabel;

                routesInfo[j].AvgSpeed = Math.Round(routes[j].AvgSpeed, 1);

                routesInfo[j].IdlingTime = TimeFormatter.TimeRoundToSecond(routes[j].MotorIdleTime);
                routesInfo[j].IdlingTimePers = routes[j].MotorIdleTimePers;
                routesInfo[j].WorkedTime = TimeFormatter.TimeRoundToSecond(routes[j].MotorWorkTime);
            }
        }

        /// <summary>
        /// Merges each row into the last kept row when its UnloadingBegin is at most filterTime
        /// after that row's UnloadingEnd; overlapping rows merge too. With 10 minutes, a row ending
        /// 10:00 and one starting 10:05 become one row, with end times, Stage sum and ToInfo from
        /// the second. Kept rows are changed in place.
        /// </summary>
        private List<UnloadingRow> FilterUnloadings(List<UnloadingRow> unloadings, TimeSpan filterTime)
        {
            var unloadingsMerge = new List<UnloadingRow>();
            // With zero or one row, the input list itself is returned.
            if (unloadings.Count > 1)
            {
                var prevUnloading = unloadings[0];
                unloadingsMerge.Add(prevUnloading);
                for (int i = 1; i < unloadings.Count; i++)
                {
                    var unloading = unloadings[i];
                    if (unloading.UnloadingBegin - prevUnloading.UnloadingEnd > filterTime)
                    {
                        unloadingsMerge.Add(unloading);
                        prevUnloading = unloading;
                    }
                    else
                    {
                        prevUnloading.UnloadingEnd = unloading.UnloadingEnd;
                        prevUnloading.StopEnd = unloading.StopEnd;
                        prevUnloading.EndTime = unloading.StopEnd;
                        prevUnloading.Stage += unloading.Stage;
                        prevUnloading.ToInfo = unloading.ToInfo;
                            
                    }
                }
            }
            else
            {
                return unloadings;
            }

            return unloadingsMerge;
        }

        /// <summary>
        /// Searches the zone files in order. Within a file, top-level zones are checked before its
        /// groups, and a top-level match is returned at once. Null comes back when no zone contains
        /// the point.
        /// </summary>
        private static MapZone FindZone(MapZoneFileCollection zonefiles, RoutePoint point)
        {
            MapZone result = null;
            foreach (MapZoneFile koll in zonefiles)
            {
                foreach (MapZone zone in koll.Zones)
                {
                    if (zone.CheckPointInZone(point))
                    {
                        result = zone;
                        break;
                    }
                }

                if (result != null)
                    return result;

                foreach (MapZoneGroup group in koll.Groups)
                {
                    foreach (MapZone zone in group.Zones)
                    {
                        if (zone.CheckPointInZone(point))
                        {
                            result = zone;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Empties the input list as it works. Each pass moves the first remaining row into the
        /// result, then moves every remaining row whose distance from the first result row's stop
        /// point is below Radius; each moved row takes that row's address.
        /// </summary>
        private List<UnloadingRow> GroupRows(IList<UnloadingRow> rows,UnloadingTruckReportParams options)
        {
            var result = new List<UnloadingRow>();
            double measureDistance = options.Radius;

            while (rows.Count > 0)
            {
                // результирующая строчка
                result.Add(rows[0]);
                rows.RemoveAt(0);

                // проверяем к этой строчке соседние точки
                int count = rows.Count - 1;
                // Walking backwards means RemoveAt never shifts rows that have not been visited
                // yet.
                for (int i = count; i >= 0; i--)
                {
                    var routePoints = new List<RoutePoint>
                        {
                            result[0].StopPoint,
                            rows[i].StopPoint
                        };
                    double distance = 0;
                    // The distance is the length of a route built for the first selected vehicle
                    // between the two stop times, rounded to 0.1, not a straight-line distance.
                    var route = CreateRoute(options.Vehicles[0], routePoints[0].DateTime, routePoints[1].DateTime, false);
                    distance = Math.Round(route.Distance, 1);

                    if (distance < measureDistance)
                    {
                        rows[i].PointAdress = result[0].PointAdress;
                        result.Add(rows[i]);
                        rows.RemoveAt(i);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds a marker for every unloading row, labelled with the registration number and the
        /// stop time as HH:mm, then zooms the map to all of them. This handler does not clear
        /// markers added earlier.
        /// </summary>
        private void BtnShowAllFuelUpDownCheckedChanged(object sender, EventArgs e)
        {
            // Tag is looked up by reflection, so any sender type that exposes a Tag property works
            // here.
            System.Reflection.PropertyInfo customProperty = sender.GetType().GetProperty("Tag");
            if (customProperty == null)
            {
                return;
            }

            var view = customProperty.GetValue(sender, null) as IReportView;

            if (view == null)
            {
                return;
            }

            var reportObject = (UnloadingTruckReportObject)view.ReportResult.ReportObject;

            List<GeoPoint> geoPoints = new List<GeoPoint>();

            foreach (UnloadingRow row in reportObject.UnloadingTable)
            {
                string message = row.GosNumber + "; " +
                                 row.StopPoint.DateTime.ToString("HH:mm");
                view.EventPoints.Add(new ReportEventPoint(row.StopPoint, message, ReportEventPointType.UnloadingTruck, ""));
                geoPoints.Add(new GeoPoint(row.StopPoint.Lat, row.StopPoint.Lon));
            }

            // When the table has no rows, the zoom and the map display are skipped.
            if (geoPoints.Count > 0)
            {
                ReportManager.GisManager.CurrentMapControl.ScaleMap(geoPoints);
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Appends one Unloading row built from a stop period. The address comes from the period's
        /// Lat/Lon, which for split periods is the first sensor-on point. LastStopPoint needs a
        /// non-empty point list; FromInfo is "place в time" when a leg start point is given, and
        /// just the place otherwise.
        /// </summary>
        private void WriteToTable(Vehicle v, ICollection<UnloadingRow> table, string zoneName,
                                   RouteStopPeriod stopPeriod, DateTime startTime, DateTime endTime, TimeSpan spininigTime, int spiningCount,
                                   double beforeDistance, RoutePoint firstPoint)
        {
            var row = new UnloadingRow
            {
                PointAdress = ReportManager.GetPointAddress(stopPeriod.Lat, stopPeriod.Lon),
                VehicleId = v.Terminal.Id,
                GosNumber = v.GosNumber,
                StopBegin = stopPeriod.BeginDateTime,
                UnloadingBegin = startTime,
                UnloadingEnd = endTime,
                StopEnd = stopPeriod.EndDateTime,
                FromInfo = firstPoint != null ? string.Format("{0} в {1}", zoneName, firstPoint.DateTime.ToShortTimeString()) : string.Format("{0} ", zoneName),
                BeforeStage = beforeDistance,
                StopPoint = stopPeriod.Points.Count>0 ? stopPeriod.Points[0]:null,
                LastStopPoint = stopPeriod.Points[stopPeriod.Points.Count-1],
                UnloadingType = UnloadingType.Unloading
            };
            table.Add(row);
        }

        /// <summary>
        /// Joins the non-zero day, hour and minute parts and ignores seconds; 1 day 2 h 0 min 30 s
        /// gives "1 сут. 2 ч. ". A zero span gives "0 ч. ", while a positive span under a minute,
        /// or any negative span, gives an empty string.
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
            {
                result = "0 ч. ";
            }
            return result;
        }

        /// <summary>
        /// Builds one route's sensor timeline: a start event, one event per state change, and an
        /// end event. Unloadings are counted as the switches to on, plus one if the track begins
        /// on; states off, off, on, on, off, on give events at 2, 4 and 5 and a count of 2. points
        /// must not be empty.
        /// </summary>
        private void MakeDetailedReport(UnloadingTruckReportObject report, Terminal terminal, IList<RoutePoint> points, TruckSensor truckSensor)
        {
            var unloadingReport = new UnloadingSensorReport { ObjectName = terminal.Vehicle.GosNumber };

            bool currentState = false;
            int unloadingCount = 0;

            // With a single point, the start state stays false and no end event is written.
            if (points.Count > 1)
            {
                currentState = truckSensor.IsUnloading(terminal.Profile, points[0].DIG_IO);
                if (currentState)
                {
                    unloadingCount++;
                }
            }

            string place = GetPointAddress(points[0]);
            var ev = new UnloadingSensorEvent
            {
                DateTime = points[0].DateTime,
                State = currentState,
                Message = truckSensor.GetStateString(currentState),
                Place = place,
                Point = points[0]
            };

            unloadingReport.EventsAtBegin.Add(ev);

            int count = points.Count;
            // Пропустим первую точку-то мы ее уже рассмотрели
            for (int i = 1; i < count; i++)
            {
                RoutePoint point = points[i];

                bool state = truckSensor.IsUnloading(terminal.Profile, point.DIG_IO);

                // если у нас с предыдущей точкой состояние изменилось
                if (currentState != state)
                {
                    currentState = state;

                    place = GetPointAddress(point);
                    var evt = new UnloadingSensorEvent
                    {
                        DateTime = point.DateTime,
                        State = currentState,
                        Message = truckSensor.GetStateString(currentState),
                        Place = place,
                        Point = point
                    };
                    unloadingReport.EventsAtWork.Add(evt);
                }
            }

            // FilterFormulars drops any event that repeats the state of the event before it.
            // Events are only recorded on a change, so consecutive events already alternate.
            List<UnloadingSensorEvent> eventList = FilterFormulars(unloadingReport.EventsAtWork);
            unloadingReport.EventsAtWork = eventList;

            int num = eventList.Count;
            for (int i = 0; i < num; i++)
            {
                if (eventList[i].State == true)
                {
                    unloadingCount++;
                }
            }

            if (points.Count > 1)
            {
                int lastIndex = points.Count - 1;
                RoutePoint lastPoint = points[lastIndex];                
                // The end event repeats the last point's state even when it equals the state of
                // the last recorded change.
                currentState = truckSensor.IsUnloading(terminal.Profile, lastPoint.DIG_IO);

                place = GetPointAddress(lastPoint);
                var evt = new UnloadingSensorEvent
                {
                    DateTime = lastPoint.DateTime,
                    State = currentState,
                    Message = truckSensor.GetStateString(currentState),
                    Place = place,
                    Point = lastPoint
                };
                unloadingReport.EventsAtEnd.Add(evt);
            }

            unloadingReport.UnloadingCount = unloadingCount;

            report.UnloadingSensorReports.Add(unloadingReport);

        }

        private string GetPointAddress(RoutePoint p)
        {
            return ReportManager.GetPointAddress(p.Lat, p.Lon);
        }

        /// <summary>
        /// Keeps the first event, then each event whose State differs from the event just before it
        /// in the input. For example, on, on, off keeps the first and the third.
        /// </summary>
        private static List<UnloadingSensorEvent> FilterFormulars(IList<UnloadingSensorEvent> formulars)
        {
            var eventList = new List<UnloadingSensorEvent>();

            UnloadingSensorEvent prevFormula = null;
            int count = formulars.Count;
            for (int i = 0; i < count; i++)
            {
                UnloadingSensorEvent formula = formulars[i];

                if (prevFormula != null)
                {
                    if (prevFormula.State != formula.State)
                    {
                        eventList.Add(formula);
                    }
                }
                else
                {
                    eventList.Add(formula);
                }

                prevFormula = formula;
            }
            return eventList;
        }
    }
}
