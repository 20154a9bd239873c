/*
 * Builds the detailed-moves report for one vehicle. It loads the vehicle's track for the requested
 * interval and turns it into a route with move, stop and break periods. Those periods become
 * report rows with durations, addresses, per-row distance and a running distance total. Periods
 * shorter than a minute are filtered out first, and move periods can be cut into sub-rows by
 * elapsed minutes, by distance or on entering map zones. When a route picture is requested, the
 * track is drawn onto a bitmap and combined with a map image, and clicking a row shows only that
 * row's period on the map.
 */
namespace ZalbeNex.Reporting.Builders
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using Base;
    using Data.MapZones;
    using Data.Routes;
    using Data.Terminals;
    using Data.Vehicles;
    using GIS;
    using GIS.Ingit;
    using GIS.Interface;
    using GMap.NET;
    using Objects;
    using Options.Params;
    using Properties;
    using ReportHelpers;
    using Point = System.Drawing.Point;
    using MapType = ZalbeNex.GIS.MapType;

    public class DetailedMovesReportBuilder : ReportBaseBuilder
    {
        #region Constants

        /// <summary>
        /// Every map image gets this fixed width whatever the track's horizontal extent; only the
        /// height follows the track (see DefineSize).
        /// </summary>
        private const int StimulsoftPageWidth = 750;

        #endregion Constants

        #region Fields

        /// <summary>
        /// Shared by all instances. MakeReport sets _isNeedShowMap, starts map image creation and
        /// spins until the painted-event handler stores the finished image here and clears the
        /// flag.
        /// </summary>
        private static Image _map;
        /// <summary>
        /// Marked volatile so the spinning thread in MakeReport sees the handler's write that ends
        /// the wait.
        /// </summary>
        private static volatile bool _isNeedShowMap;

        #endregion Fields

        #region Constructors

        public DetailedMovesReportBuilder()
        {
            Name = Resources.DetailedMovesReportBuilder_Name;
            Description = Resources.DetailedMovesReportBuilder_Description;
            ReportName = "DetailedMoves";
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Casts the parameters, loads raw track points for the vehicle's terminal, builds and
        /// processes a Route, then passes it to the private overload. Returns null on cancellation
        /// or when no points were loaded.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var parameters = (DetailedMovesReportParams)reportParams;

            UpdateProgress(0, Resources.Reports_LoadingData);

            Terminal terminal = parameters.Vehicle.Terminal;
            List<RoutePoint> pts = LoadDataTrack(terminal, parameters.BeginDateTime, parameters.EndDateTime);
            if (CancellationPending)
            {
                return null;
            }

            // An empty track yields no report; progress is reset to 0 with the loading message.
            if (pts.Count == 0)
            {
                UpdateProgress(0, Resources.Reports_LoadingData);
                return null;
            }

            UpdateProgress(10, Resources.Reports_HandleStopsAndMovies);

            // ProcessDataByDays builds the periods using the vehicle's filter options; the
            // following Calc calls fill the route figures that the totals section reads later.
            var route = new Route(terminal, parameters.BeginDateTime, parameters.EndDateTime, pts);
            FilterParams filterParams = parameters.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterParams);
            route.EnumerateStopPoints();
            route.CalcMoveTime();
            route.CalcStopTime();
            route.CalcAvgSpeed();
            route.CalcBreakTime();
            route.ObjectName = parameters.Vehicle.GosNumber;

            return MakeReport(route, parameters);
        }

        /// <summary>
        /// Returns null when the route has no periods or when row building is cancelled. Otherwise
        /// it fills rows, then totals, then the optional picture.
        /// </summary>
        private ReportBaseObject MakeReport(Route route, DetailedMovesReportParams options)
        {
            if (route.Periods.Count == 0)
            {
                return null;
            }

            var reportObject = new DetailedMovesReportObject
                {
                    Name = Name,
                    BeginDateTime = route.BeginDateTime,
                    EndDateTime = route.EndDateTime,
                    ObjectName = route.ObjectName,
                    TabText = string.Format("{0} ({1})", Name, options.Vehicle.GosNumber),
                    ReportColumns = options.ReportColumns
                };

            // Periods shorter than one minute are dropped or merged before any row is built (see
            // FilterPeriods).
            IEnumerable<RoutePeriodBase> periods = FilterPeriods(route.Periods);

            // Row building drives progress from 10 up to 55 percent.
            List<DetailedMovesPeriod> reportPeriods = ProceedPeriods(periods, options);
            if (CancellationPending || reportPeriods == null)
            {
                return null;
            }

            // The fuel estimate is computed before the totals below read FuelSpent and
            // FuelSpentLabel.
            route.CalcEstimatedFuelSpent(ReportManager);

            reportObject.ReportPeriods = reportPeriods;
            TimeFormatType timeFormat = MotoHoursFormat;

            reportObject.Totals.EngineWorkTime = TimeFormatter.ToString(route.MotorWorkTime, timeFormat);

            reportObject.Totals.IdleTime = TimeFormatter.ToString(route.MotorIdleTime, timeFormat);
            double fuelSpent = route.FuelSpent;

            // One decimal with a literal unit suffix; for example 12.345 becomes "12.3 л",
            // followed by the route's fuel label.
            reportObject.Totals.FuelSpent = string.Format("{0} {1}", fuelSpent.ToString("#0.0' л'"), route.FuelSpentLabel);
            reportObject.Totals.OverallTime = TimeFormatter.TimeRoundToSecond(route.Duration);
            reportObject.Totals.MoveTime = TimeFormatter.TimeRoundToSecond(route.MoveTime);
            reportObject.Totals.Stage = route.Distance;
            reportObject.Totals.AvgSpeed = route.AvgSpeed;
            reportObject.Totals.MaxSpeed = route.GetMaxSpeed();
            reportObject.Totals.StopTime = TimeFormatter.TimeRoundToSecond(route.StopTime);

            // ShowMap follows the option even when the branches below produce no image.
            reportObject.ShowMap = options.IncludeRoutePicture;
            if (options.IncludeRoutePicture)
            {
                var centerGeoLocation = new PointLatLng();
                centerGeoLocation = ImageCreator.FindCenter(route);
                var googleMapControlConfig = (ReportManager.GisManager.CurrentMapControl.MapControlConfig as IGoogleMapControlConfig);

                // POI - точки, заданные нулевой стрелкой - необходимо удалить
                route.AllPoints.RemoveAll(p => p.Lon == 0 && p.Lat == 0);

                Image map = null;
                Size size = new Size();
                // A route bitmap is drawn when the current control has a Google-style config or is
                // of the Ingit type. Tile setup uses the GoogleMaps control's config, so such a
                // control must be registered, or First throws. All sizes and positions use one
                // zoom level below ImageCreator.Zoom as left by ScaleMap for these points.
                if (googleMapControlConfig != null || ReportManager.GisManager.CurrentMapControl.MapType == MapType.Ingit)
                {
                    IMapControl mapTileControlBase = ReportManager.GisManager.MapControls.First(m => m.MapType == MapType.GoogleMaps);
                    centerGeoLocation = ImageCreator.FindCenter(route);
                    var vehicleStates = from point in route.AllPoints
                                        select new PointLatLng
                                        {
                                            Lat = point.Lat,
                                            Lng = point.Lon
                                        };
                    ImageCreator.InitGMapControl((mapTileControlBase.MapControlConfig as IGoogleMapControlConfig), Name + "MapControl");
                    ImageCreator.ScaleMap(vehicleStates.ToList());
                    size = DefineSize(vehicleStates, ImageCreator.Zoom - 1);
                    Point leftTop = ImageCreator.GetLeftTop(size, centerGeoLocation, ImageCreator.Zoom - 1);
                    map = DrawRoute(route, size, leftTop, ImageCreator.Zoom - 1);
                }

                // With a Google-style config, the flag is set, creation starts and this thread
                // loops until the handler stores the combined image in _map. Otherwise the route,
                // the report object and the drawn bitmap go to GetPicture, run through
                // Control.Invoke on the map control's thread.
                if (googleMapControlConfig != null)
                {
                    _isNeedShowMap = true;
                    RiseMapImageCreate(googleMapControlConfig, centerGeoLocation, size, map, Name);
                    do
                    {
                    } while (_isNeedShowMap);
                    reportObject.MapView = _map;
                }
                else
                {
                    ReportManager.GisManager.CurrentMapControl.Control.Invoke(new GetPictureDelegate(GetPicture), route, reportObject, map);
                }
            }

            return reportObject;
        }

        /// <summary>
        /// Projects each point to pixels at the given zoom and measures their extent with
        /// ImageCreator.GetSize. It returns the fixed width and the extent height plus 100; for
        /// example, a height of 420 gives Size(750, 520).
        /// </summary>
        private static Size DefineSize(IEnumerable<PointLatLng> vehicleStates, int zoom)
        {
            List<Point> points = vehicleStates.Select(vehicle => GeoHelper.FromLatLngToPixel(vehicle.Lat, vehicle.Lng, zoom)).ToList();
            Size reportSize = ImageCreator.GetSize(points);
            return new Size(StimulsoftPageWidth, reportSize.Height + 100);
        }

        /// <summary>
        /// The handler is subscribed before creation starts, so a painted event raised during the
        /// call is still caught.
        /// </summary>
        private static void RiseMapImageCreate(IGoogleMapControlConfig iGoogleMapControlConfig, PointLatLng centerGeoPoint, Size size, Image image, string name)
        {
            ImageCreator.MapPaintedEvent += ImageCreator_MapPaintedEvent;
            ImageCreator.RiseMapImageCreate(iGoogleMapControlConfig, ImageCreator.Zoom - 1, centerGeoPoint, size, image, name);
        }

        /// <summary>
        /// Unsubscribes first, so each creation request is handled once. It overlays the vehicle
        /// image at the origin of the map image, stores the map only while a waiter is pending,
        /// then clears the flag to release the loop in MakeReport.
        /// </summary>
        private static void ImageCreator_MapPaintedEvent(object sender, ImageEventArgs e)
        {
            ImageCreator.MapPaintedEvent -= ImageCreator_MapPaintedEvent;
            using (Graphics graphics = Graphics.FromImage(e.Map))
            {
                graphics.DrawImage(e.VehicleImage, 0, 0);
            }

            if (_isNeedShowMap)
            {
                _map = e.Map;
                _isNeedShowMap = false;
            }
        }

        /// <summary>
        /// Draws into a temporary bitmap, then round-trips it through a PNG stream and copies the
        /// result into a new Bitmap. An image from Image.FromStream depends on its stream, so the
        /// copy stays valid after the stream and the temporary bitmap are disposed.
        /// </summary>
        private static Image DrawRoute(Route route, Size size, Point leftTop, int zoom)
        {
            Image image = null;
            using (var bitmap = new Bitmap(size.Width, size.Height))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    DrawRoute(route, graphics, leftTop, zoom);
                }

                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    using (Image loaded = Image.FromStream(stream))
                    {
                        image = new Bitmap(loaded);
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Projects every route point to pixels at the zoom and subtracts leftTop so coordinates
        /// are relative to the bitmap's corner. It then draws the track curve and an overlay for
        /// each period. For example, pixel (1050, 830) with leftTop (1000, 800) becomes screen
        /// point (50, 30).
        /// </summary>
        private static void DrawRoute(Route route, Graphics graphics, Point leftTop, int zoom)
        {
            // AsOrdered keeps the projected list in AllPoints order, so index i in batchList
            // matches AllPoints[i] inside the Parallel.For below.
            List<PointLatLng> pointLatLngList = (from point in route.AllPoints.AsParallel().AsOrdered()
                                                 select new PointLatLng
                                                    {
                                                        Lat = point.Lat,
                                                        Lng = point.Lon
                                                    }).ToList();
            List<Point> batchList = pointLatLngList.Select(p => p.FromLatLngToPixel(zoom)).ToList();

            try
            {
                Parallel.For(0, route.AllPoints.Count, i =>
                    {
                        route.AllPoints[i].ScreenPoint = new Point((batchList[i].X - leftTop.X), (batchList[i].Y - leftTop.Y));
                    });
            }
            catch(Exception)
            {
                // Any failure inside the parallel loop is replaced by a plain Exception with a
                // fixed message.
                throw new Exception("Ошибка при построении маршрута");
            }

            ImageCreator.DrawCurve(route, graphics, new Pen(Color.FromArgb(255, 0, 150, 0), 4), new Pen(Color.FromArgb(255, 50, 225, 50), 1), zoom, leftTop);

            // The route is rescaled to the converted zoom level before the period overlays are
            // drawn.
            int scoutZoom = zoom.ConvertToScoutZoomLevel();
            route.Rescale(scoutZoom);
            foreach (RoutePeriodBase rangePeriod in route.Periods)
            {
                // Move period points are projected the same way, then drawn as markers with
                // signature labels. A move period matches neither type test below, so it gets only
                // this drawing.
                var period = rangePeriod as RouteMovePeriod;
                if (period != null)
                {
                    var points = period.Points.AsParallel().AsOrdered().Select(point => new PointLatLng { Lat = point.Lat, Lng = point.Lon }).ToList();
                    List<Point> batchList2 = points.Select(p => p.FromLatLngToPixel(zoom)).ToList();
                    var tempPeriod = period;
                    Parallel.For(0, period.Points.Count, i =>
                        {
                            tempPeriod.Points[i].ScreenPoint = new Point(batchList2[i].X - leftTop.X, batchList2[i].Y - leftTop.Y);
                        });
                    ImageCreator.DrawMovePoints(period.Points, graphics, new Pen(Color.FromArgb(255, 0, 100, 0), 2), new SolidBrush(Color.FromArgb(255, 50, 225, 50)));
                    ImageCreator.DrawSignature(period.Points, graphics, new Font(new FontFamily("Arial"), 8, FontStyle.Bold, GraphicsUnit.Point), new SolidBrush(Color.FromArgb(255, 0, 0, 0)), new Pen(Color.FromArgb(255, 0, 128, 0)), new SolidBrush(Color.FromArgb(255, 255, 255, 128)));
                }

                // Break periods reuse the main curve's pens; stop periods get labeled markers
                // drawn with the filled blue brush.
                if (rangePeriod is RouteBreakPeriod)
                {
                    var breakPeriod = rangePeriod as RouteBreakPeriod;
                    ImageCreator.DrawBreak(breakPeriod, graphics, new Pen(Color.FromArgb(255, 0, 150, 0), 4), new Pen(Color.FromArgb(255, 50, 225, 50), 1), zoom, leftTop);
                }
                else if (rangePeriod is RouteStopPeriod)
                {
                    ImageCreator.DrawStopPeriod(rangePeriod as RouteStopPeriod, graphics, new Font(new FontFamily("Arial"), 8, FontStyle.Bold, GraphicsUnit.Point), new SolidBrush(Color.FromArgb(255, 255, 255, 255)), new Pen(Color.White), new SolidBrush(Color.FromArgb(255, 0, 112, 224)), true, zoom, leftTop);
                }
            }
        }

        /// <summary>
        /// Keeps only periods lasting at least one minute. A shorter period at index 2 or later,
        /// which is not last and whose neighbours have the same type, merges the next period's
        /// points and end time into the previous one. The index then skips the next period so it is
        /// not handled again.
        /// </summary>
        private static IEnumerable<RoutePeriodBase> FilterPeriods(RoutePeriodCollection periods)
        {
            var newperiods = new List<RoutePeriodBase>();
            int numPeriods = periods.Count;
            for (int i = 0; i < numPeriods; i++)
            {
                RoutePeriodBase period = periods[i];
                if (period.Duration >= TimeSpan.FromMinutes(1))
                {
                    newperiods.Add(period);
                    continue;
                }

                // Indices 0 and 1 and the last index are never merged, so short periods there are
                // simply dropped.
                if (i <= 1 || i >= periods.Count - 1)
                {
                    continue;
                }

                RoutePeriodBase previousPeriod = periods[i - 1];
                RoutePeriodBase nextPeriod = periods[i + 1];
                if (previousPeriod.PeriodType != nextPeriod.PeriodType)
                {
                    continue;
                }

                // For example, with Stop(5 min) at 1, Move(30 s) at 2 and Stop(4 min) at 3, stop 1
                // takes stop 3's points and end time. Stop 1 was already added by reference, so
                // the merged data appears through it and stop 3 is skipped.
                previousPeriod.Points.AddRange(nextPeriod.Points);
                previousPeriod.EndDateTime = nextPeriod.EndDateTime;
                i++;
            }

            return newperiods;
        }

        /// <summary>
        /// Handles a click on a report row. The temperature setting is turned off, the config saved
        /// and the report routes cleared even when the message is null.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();
            ReportManager.ReportRoutes.Clear();
            string message = e.Message;
            if (message == null)
            {
                return;
            }

            // Expected format is "viewId;periodId", for example "3;12" for view 3, row 12. A
            // non-numeric view id makes int.Parse throw, while a non-numeric row id returns
            // quietly.
            string[] msgData = message.Split(';');

            int viewId = int.Parse(msgData[0]);
            IReportView view = GetView(viewId);

            int periodId;
            if (!int.TryParse(msgData[1], out periodId))
            {
                return;
            }

            var resultObject = (DetailedMovesReportObject)view.ReportResult.ReportObject;
            // periodId indexes the report rows, not the route's periods; the row's BasePeriod maps
            // it back.
            RoutePeriodBase period = resultObject.ReportPeriods[periodId].BasePeriod;
            Route reportRoute = view.ReportRoute;
            // The view's route keeps only the clicked period. It is rescaled to the current map
            // scale, then the map is fitted, the route published, the map shown and refreshed.
            reportRoute.Periods.Clear();
            reportRoute.Periods.Add(period);
            reportRoute.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale);
            ReportManager.Host.ScaleMap(reportRoute);
            ReportManager.RouteBuilded(reportRoute);
            ReportManager.Host.ShowMap();
            ReportManager.GisManager.CurrentMapControl.Refresh();
        }

        /// <summary>
        /// Turns the filtered periods into rows and carries the running distance, stageCounter,
        /// through all of them. Each period adds 45 divided by the period count to the progress
        /// percentage; for example, 9 periods add 5 each, from 10 toward 55. Returns null on
        /// cancellation.
        /// </summary>
        private List<DetailedMovesPeriod> ProceedPeriods(IEnumerable<RoutePeriodBase> periods, DetailedMovesReportParams options)
        {
            var result = new List<DetailedMovesPeriod>();

            int periodsCount = periods.Count();
            double progressStep = periodsCount == 0 ? 0 : 45.0 / periodsCount;
            int counter = 0;
            double stageCounter = 0;
            foreach (RoutePeriodBase p in periods)
            {
                if (CancellationPending)
                {
                    return null;
                }

                counter++;
                if (p is RouteMovePeriod)
                {
                    result.AddRange(SplitMovePeriod((RouteMovePeriod)p, options, ref stageCounter));
                }
                else
                {
                    // Stop and break periods without points produce no row.
                    if (p.Points.Count > 0)
                    {
                        DetailedMovesPeriod createdPeriod = CreateMovesPeriod(p, p.Points);
                        // A break row gets its own distance, which is also added to the running
                        // total. Its continue skips the progress update for that period.
                        if (p is RouteBreakPeriod)
                        {
                            double currentStage = p.CalcStage();
                            createdPeriod.Stage = currentStage.ToString("0.0 км");
                            stageCounter += currentStage;
                            createdPeriod.StageCounter += stageCounter.ToString("0.0 км");
                            result.Add(createdPeriod);
                            continue;
                        }
                        else
                        {
                            // A stop row adds no distance and shows the running total as it
                            // stands.
                            createdPeriod.StageCounter = stageCounter.ToString("0.0 км");
                            result.Add(createdPeriod);
                        }
                    }
                }

                UpdateProgress(10 + (progressStep * counter), Resources.DetailedMovesReportBuilder_HandleAddresses);
            }

            return result;
        }

        /// <summary>
        /// Summary-row overload: times come from the period's own bounds, the address is empty and
        /// a move row shows the total label instead of an end time.
        /// </summary>
        private DetailedMovesPeriod CreateMovesPeriod(RoutePeriodBase p)
        {
            return CreateMovesPeriod(p, null, null);
        }

        private DetailedMovesPeriod CreateMovesPeriod(RoutePeriodBase p, IEnumerable<RoutePoint> points)
        {
            return CreateMovesPeriod(p, points, null);
        }

        /// <summary>
        /// Row times come from the first and last of the given points, or from the period's bounds
        /// when points is null. A non-null points sequence must not be empty, since First and Last
        /// throw on it. For example, points from 10:05 to 10:47 give a 42-minute duration formatted
        /// as hours and minutes.
        /// </summary>
        private DetailedMovesPeriod CreateMovesPeriod(RoutePeriodBase p, IEnumerable<RoutePoint> points, MapZone zone)
        {
            bool isMove = p is RouteMovePeriod;
            bool pointsIsNull = points == null;
            RoutePoint firstPoint = pointsIsNull ? null : points.First();
            RoutePoint lastPoint = pointsIsNull ? null : points.Last();

            DateTime beginDateTime = pointsIsNull ? p.BeginDateTime : firstPoint.DateTime;
            DateTime endDateTime = pointsIsNull ? p.EndDateTime : lastPoint.DateTime;

            string inPeriodTime = isMove ? (pointsIsNull ? "Всего:" : endDateTime.ToShortTimeString()) : "-";

            TimeSpan duration = endDateTime.Subtract(beginDateTime);
            string durationInfo = TimeFormatter.ToString(duration, TimeFormatType.HoursAndMinutes);
            // For moves, the address is the zone name when a zone is given, else the address by
            // last point and course. Stops and breaks use the plain address of the last point.
            string addressInfo = pointsIsNull ? "" : (isMove ? (zone == null ? GetMovePeriodAddressAndCourse(lastPoint) : zone.ZoneName) : ReportManager.GisManager.GetPointAddress(lastPoint.Lat, lastPoint.Lon, true));
            // Anything that is neither move nor stop is typed as Break. AtControlPoint is true
            // only when a zone was passed.
            DetailedMovesPeriodType type = isMove ? DetailedMovesPeriodType.Move : p is RouteStopPeriod ? DetailedMovesPeriodType.Stop : DetailedMovesPeriodType.Break;
            return new DetailedMovesPeriod
                {
                    BasePeriod = p,
                    BeginDateTime = beginDateTime,
                    EndDateTime = endDateTime,
                    PeriodType = type,
                    Duration = duration,
                    DurationInfo = durationInfo,
                    InPeriodTime = inPeriodTime,
                    AddressInfo = addressInfo,
                    AtControlPoint = zone != null
                };
        }

        private string GetMovePeriodAddressAndCourse(RoutePoint lastPoint)
        {
            return ReportManager.GisManager.GetPointAddressbyCourse(lastPoint.Lat, lastPoint.Lon, true, lastPoint.Course, true);
        }

        /// <summary>
        /// Returns optional sub-rows for a move period, then one summary row for the whole period;
        /// a period without points yields nothing. Sub-rows are made only when mid points or zones
        /// are enabled and the period exceeds MidPointsParam. That limit is read as minutes or
        /// distance according to ParamType.
        /// </summary>
        private IEnumerable<DetailedMovesPeriod> SplitMovePeriod(RouteMovePeriod p, DetailedMovesReportParams options, ref double stageCounter)
        {
            var res = new List<DetailedMovesPeriod>();
            MapZoneCollection zones = options.Zones;
            if (p.Points.Count == 0)
            {
                return res;
            }

            if (options.AddMoveMidPoints || options.UseZones)
            {
                RoutePoint previousPoint = p.Points.First();
                var tempRoute = new List<RoutePoint> { previousPoint };
                bool paramInMinutes = options.ParamType == DetailedMovesReportParams.MidPointsParamType.Minutes;
                // In minutes mode, positions are each point's minutes since midnight. In distance
                // mode, a position is the distance covered since the segment start, via CalcStage
                // over the point indices routeBegin to routeEnd.
                double previousMinPoint = paramInMinutes ? previousPoint.DateTime.TimeOfDay.TotalMinutes : 0;
                // routeEnd advances once per point, including the first; when a segment closes,
                // routeBegin moves up to routeEnd.
                int routeEnd = 0;
                int routeBegin = 0;
                p.CalcDistance();
                if ((paramInMinutes && p.Duration.TotalMinutes > options.MidPointsParam) || (!paramInMinutes && p.Distance > options.MidPointsParam))
                {
                    MapZone prevZone = zones.GetZoneContainsPoint(previousPoint);
                    foreach (RoutePoint point in p.Points)
                    {
                        if (point != previousPoint)
                        {
                            double currentMinPoint = paramInMinutes ? point.DateTime.TimeOfDay.TotalMinutes : p.CalcStage(routeBegin, routeEnd);

                            tempRoute.Add(point);

                            // A segment closes once the position has moved more than
                            // MidPointsParam past its reference. For example, in minutes mode with
                            // a limit of 15, a reference of 600 (10:00) and a point at 10:16 (616)
                            // give 16, which closes the segment.
                            bool makeNewPeriod = options.AddMoveMidPoints && (currentMinPoint - previousMinPoint > options.MidPointsParam);

                            MapZone curZone = options.UseZones ? zones.GetZoneContainsPoint(point) : null;
                            // Entering a different zone also closes the segment. A point outside
                            // every zone gives null, which neither closes the segment nor changes
                            // prevZone.
                            if (options.UseZones && curZone != null && curZone != prevZone)
                            {
                                makeNewPeriod = true;
                                prevZone = curZone;
                            }

                            if (makeNewPeriod)
                            {
                                // The row's distance comes from CalcStage over the segment's index
                                // range and is added to the running total. Average speed is
                                // distance divided by hours, so 12.0 km over 0.5 h gives 24.0
                                // km/h; a zero duration gives 0.
                                DetailedMovesPeriod resPeriod = CreateMovesPeriod(p, tempRoute, curZone);

                                double currentStage = p.CalcStage(routeBegin, routeEnd);
                                stageCounter += currentStage;
                                resPeriod.Stage = currentStage.ToString("0.0 км");
                                resPeriod.StageCounter = stageCounter.ToString("0.0 км");

                                TimeSpan dur = resPeriod.Duration;
                                double avspeed = dur.TotalHours > 0 ? currentStage / resPeriod.Duration.TotalHours : 0;
                                resPeriod.AvgSpeed = avspeed.ToString("0.0 км/ч");

                                res.Add(resPeriod);

                                // The next segment's reference is the previous point's time in
                                // minutes mode, or 0 in distance mode because CalcStage then
                                // starts from the new routeBegin.
                                previousMinPoint = paramInMinutes ? (previousPoint == null ? point.DateTime.TimeOfDay.TotalMinutes : previousPoint.DateTime.TimeOfDay.TotalMinutes) : (double)0;

                                // Splitting stops when the limit would reach past the period's end
                                // time, or in distance mode when the limit exceeds the period's
                                // distance. Points after that appear only in the summary row.
                                if ((paramInMinutes && point.DateTime.AddMinutes(options.MidPointsParam) > p.EndDateTime) || (!paramInMinutes && (previousMinPoint + options.MidPointsParam > p.Distance)))
                                {
                                    break;
                                }

                                // The new segment starts empty and previousPoint is null, so the
                                // next point is always handled.
                                previousPoint = null;
                                tempRoute = new List<RoutePoint>();
                                routeBegin = routeEnd;
                            }
                            else
                            {
                                previousPoint = point;
                            }
                        }

                        routeEnd++;
                    }
                }
            }
            
            {
                // The summary row gets the full distance and average speed. The running total
                // grows only by the full distance minus the sub-rows already added, so the period
                // counts once. For example, sub-rows of 3.2 and 4.1 km with a full 8.0 km add 0.7
                // here.
                DetailedMovesPeriod resPeriod = CreateMovesPeriod(p);
                resPeriod.Stage = p.CalcDistance().ToString("0.0 км");
                resPeriod.AvgSpeed = p.CalcAvgSpeed().ToString("0.0 км/ч");

                if (res.Count != 0)
                {
                    // Sub-row distances are parsed back from their one-decimal text with the unit
                    // stripped, so the sum uses rounded values.
                    double sum = res.Sum(i => double.Parse(i.Stage.Replace("км", string.Empty).Trim()));
                    stageCounter += double.Parse(resPeriod.Stage.Replace("км", string.Empty).Trim()) - sum;
                }
                else
                {
                    stageCounter += double.Parse(resPeriod.Stage.Replace("км", string.Empty).Trim());
                }
                resPeriod.StageCounter = stageCounter.ToString("0.0 км");
                

                res.Add(resPeriod);
            }

            return res;
        }

        #endregion Methods
    }
}
