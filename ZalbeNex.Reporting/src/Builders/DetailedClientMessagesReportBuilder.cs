/*
 * Builds a detailed report of one vehicle's track over a date range. Each report row is a track
 * period paired with a client message from the selected user, and the report also carries route
 * totals, task counters and an optional route picture. MakeReport(object) loads the points, builds
 * a Route and computes its statistics, then hands off to the second MakeReport. That overload
 * turns periods into rows through ProceedPeriods, SplitMovePeriod and CreateMovesPeriod, passing
 * the current task by ref across all rows. The picture is composed either through ImageCreator's
 * paint event, which uses the static _map and _isNeedShowMap, or by invoking GetPicture on the map
 * control's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GMap.NET;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using Point = System.Drawing.Point;


namespace ZalbeNex.Reporting.Builders
{
    public class DetailedClientMessagesReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Fixed width in pixels given to every route image, whatever the horizontal extent of the
        /// track.
        /// </summary>
        private const int StimulsoftPageWidth = 750;
        /// <summary>
        /// Static and shared by every instance: the paint handler writes the composed map here, and
        /// MakeReport reads it once its wait loop ends.
        /// </summary>
        private static Image _map;
        /// <summary>
        /// Set to true before a map image is requested and cleared by the paint handler. Being
        /// volatile, each read in the wait loop fetches the value written by the handler's thread.
        /// </summary>
        private static volatile bool _isNeedShowMap;

        public DetailedClientMessagesReportBuilder()
        {
            Name = Properties.Resources.DetailedClientMessageReportBuilder_Name;
            Description = Properties.Resources.DetailedClientMessageReportBuilder_Description;
            ReportName = "DetailedClientMessages";
        }

        /// <summary>
        /// Returns null when the work is cancelled or the terminal has no points in the range.
        /// Otherwise it filters the route and computes move time, stop time and average speed
        /// before the report pass reads those totals.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportParams)
        {
            var options = (DetailedClientMessagesReportParams)reportParams;

            UpdateProgress(0, Properties.Resources.Reports_LoadingData);

            Terminal terminal = options.Vehicle.Terminal;

            List<RoutePoint> points = LoadDataTrack(terminal, options.BeginDateTime, options.EndDateTime);
            if (CancellationPending)
                return null;

            // An empty track produces no report, and the progress bar is reset to 0.
            if (points.Count == 0)
            {
                UpdateProgress(0, Properties.Resources.Reports_LoadingData);
                return null;
            }

            UpdateProgress(10, Properties.Resources.Reports_HandleStopsAndMovies);

            var route = new Route(terminal,
                                  options.BeginDateTime,
                                  options.EndDateTime,
                                  points);

            FilterParams filterParams = options.Vehicle.Params.FilterOptions;
            route.ProcessDataByDays(filterParams);
            route.EnumerateStopPoints();

            route.CalcMoveTime();
            route.CalcStopTime();
            route.CalcAvgSpeed();

            // The registration number becomes the route's object name, which is copied into the
            // report header.
            route.ObjectName = options.Vehicle.GosNumber;

            return MakeReport(route, options);
        }

        /// <summary>
        /// Builds the report object, its rows and totals from an already processed route. It
        /// returns null when the route has no periods or when row building is cancelled.
        /// </summary>
        private ReportBaseObject MakeReport(Route route, DetailedClientMessagesReportParams options)
        {
            if (route.Periods.Count == 0)
                return null;

            var reportObject = new DetailedClientMessagesReportObject
            {
                Name = Name,
                BeginDateTime = route.BeginDateTime,
                EndDateTime = route.EndDateTime,
                ObjectName = route.ObjectName,
                TabText = string.Format("{0} ({1})", Name, options.Vehicle.GosNumber),
                ReportColumns = options.ReportColumns
            };

            RoutePeriodCollection periods = route.Periods;
            List<DetailedClientMessagesPeriod> reportPeriods = ProceedPeriods(periods, options);

            // ProceedPeriods returns null only after cancellation, so both conditions mean the
            // work was abandoned.
            if (CancellationPending || reportPeriods == null)
                return null;

            // Fuel estimation runs here, before FuelSpent and FuelSpentLabel are read into the
            // totals.
            route.CalcEstimatedFuelSpent(ReportManager);

            reportObject.ReportPeriods = reportPeriods;

            TimeFormatType motoFormat = MotoHoursFormat;
            reportObject.Totals.EngineWorkTime = TimeFormatter.ToString(route.MotorWorkTime, motoFormat);
            reportObject.Totals.IdleTime = TimeFormatter.ToString(route.MotorIdleTime, motoFormat);
            double fuelSpent = route.FuelSpent;
            // The number is formatted with one decimal and the literal unit, then followed by the
            // route's label. For example, 12.34 becomes "12.3 л" plus the label.
            reportObject.Totals.FuelSpent = string.Format("{0} {1}",
                                                          fuelSpent.ToString("#0.0' л'"),
                                                          route.FuelSpentLabel);
            reportObject.Totals.OverallTime = TimeFormatter.TimeRoundToSecond(route.Duration);
            reportObject.Totals.MoveTime = TimeFormatter.TimeRoundToSecond(route.MoveTime);
            reportObject.Totals.Stage = route.Distance;
            reportObject.Totals.AvgSpeed = route.AvgSpeed;
            reportObject.Totals.MaxSpeed = route.GetMaxSpeed();
            reportObject.Totals.StopTime = TimeFormatter.TimeRoundToSecond(route.StopTime);

            // Sent tasks are Outgoing messages with status NoError or OutTarget, or News messages,
            // addressed to this user or to receiver 0. Grouping by task id makes the count the
            // number of distinct tasks, and every message without a task falls into group 0. For
            // example, three messages for task 5 and two with no task give 2.
            var listTasksOnController= options.DeviceMessages.FindAll(x =>
            ((x.MessageInfo.Type == MessageViewInfo.MessageType.Outgoing && (x.MessageInfo.MessageAdditional == (byte)MessageViewInfo.MessageAdditionals.NoError || 
            x.MessageInfo.MessageAdditional == (byte)MessageViewInfo.MessageAdditionals.OutTarget)) || 
            (x.MessageInfo.Type == MessageViewInfo.MessageType.News))
            && (x.MessageInfo.ReceiverCode == options.UserId || x.MessageInfo.ReceiverCode == 0));

            reportObject.Totals.TasksSended = listTasksOnController.GroupBy(x=> (x.TaskInfo == null? 0 : x.TaskInfo.Id)).Count();

            // Accepted tasks are Outgoing AnswerYes messages sent by this user, counted per
            // distinct task id in the same way.
            var listTasksAppliedOnController = options.DeviceMessages.FindAll(x =>
            (x.MessageInfo.Type == MessageViewInfo.MessageType.Outgoing && x.MessageInfo.MessageAdditional == (byte)MessageViewInfo.MessageAdditionals.AnswerYes
            && x.MessageInfo.SenderCode == options.UserId));

            reportObject.Totals.TasksApplied = listTasksAppliedOnController.GroupBy(x => (x.TaskInfo == null ? 0 : x.TaskInfo.Id)).Count();

            // Performed tasks are Outgoing Performed messages sent by this user, again counted per
            // distinct task id.
            var listTasksPerformedOnController = options.DeviceMessages.FindAll(x =>
            (x.MessageInfo.Type == MessageViewInfo.MessageType.Outgoing && x.MessageInfo.MessageAdditional == (byte)MessageViewInfo.MessageAdditionals.Performed 
            && x.MessageInfo.SenderCode == options.UserId));

            reportObject.Totals.TasksPerformed = listTasksPerformedOnController.GroupBy(x => (x.TaskInfo == null ? 0 : x.TaskInfo.Id)).Count();

            reportObject.ShowMap = options.IncludeRoutePicture;

            if (options.IncludeRoutePicture)
            {
                var centerGeoPoint = new PointLatLng();

                var googleMapCtrl = ReportManager.GisManager.CurrentMapControl.MapControlConfig as IGoogleMapControlConfig;
                if (googleMapCtrl != null)
                {   
                    // DrawRoute cannot use RoutePoints with Lon = 0 and Lat = 0
                    route.AllPoints.RemoveAll(p => (p.Lon == 0 && p.Lat == 0));

                    centerGeoPoint = ImageCreator.FindCenter(route);
                    var geoPoints = (from point in route.AllPoints
                                     select new PointLatLng {Lat = point.Lat, Lng = point.Lon}).ToList();

                    // After InitGMapControl and ScaleMap, ImageCreator.Zoom is read. The same
                    // value is passed to the size, the top-left corner and the drawing, so the
                    // overlay lines up with the map.
                    ImageCreator.InitGMapControl(googleMapCtrl, Name + "MapControl");
                    ImageCreator.ScaleMap(geoPoints);

                    var size = DefineSize(geoPoints, ImageCreator.Zoom);
                    var leftTop = ImageCreator.GetLeftTop(size, centerGeoPoint, ImageCreator.Zoom);

                    
                    // The route is drawn on a transparent overlay of the computed size, offset so
                    // that pixel (0,0) is the map's top-left corner.
                    Image image = DrawRoute(route, size, leftTop, ImageCreator.Zoom);

                    // The flag is set before the request is raised, so the handler, which clears
                    // it, cannot run before it is set.
                    _isNeedShowMap = true;

                    RiseMapImageCreate(googleMapCtrl, centerGeoPoint, size, image, Name);
                    // The loop spins until the paint handler clears the flag, and by then _map
                    // holds the map with the overlay on it.
                    do
                    {

                    } while (_isNeedShowMap);


                    reportObject.MapView = _map;
                }
                else
                {
                    // Without a Google map configuration, Control.Invoke runs GetPicture
                    // synchronously on the map control's thread, passing the route and the report
                    // object.
                    ReportManager.GisManager.CurrentMapControl.Control.Invoke(new GetPictureDelegate(GetPicture), route, reportObject);
                }
            }
                     
            return reportObject;
        }


        /// <summary>
        /// Converts the points to pixels at the given zoom and keeps only the height of their
        /// extent, plus a 100-pixel margin. The width is always the page width, so an extent 400
        /// pixels high gives a 750x500 image.
        /// </summary>
        static Size DefineSize(IEnumerable<PointLatLng> vehicleStates, int zoom)
        {
            // Точки на карте в Pixels
            var screenPoints = (from vehicle in vehicleStates
                                select GeoHelper.FromLatLngToPixel(vehicle.Lat, vehicle.Lng, zoom)).ToList();

            Size size = ImageCreator.GetSize(screenPoints);
            return new Size(StimulsoftPageWidth, size.Height + 100); 
        }

        /// <summary>
        /// The handler is subscribed before the request is raised, so a paint that completes at
        /// once is not missed.
        /// </summary>
        static void RiseMapImageCreate(IGoogleMapControlConfig iGoogleMapControlConfig, PointLatLng centerGeoPoint, Size size, Image image, string name)
        {
            ImageCreator.MapPaintedEvent += ImageCreator_MapPaintedEvent;
            ImageCreator.RiseMapImageCreate(iGoogleMapControlConfig, ImageCreator.Zoom, centerGeoPoint, size, image, name);
        }


        /// <summary>
        /// The handler unsubscribes itself, so each subscription handles one paint. It draws the
        /// route overlay at the map's origin and publishes the map only while MakeReport is still
        /// waiting for it.
        /// </summary>
        static void ImageCreator_MapPaintedEvent(object sender, ImageEventArgs e)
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
        /// Draws the route on a temporary bitmap, saves it as PNG into memory, and copies the
        /// loaded image into a new Bitmap. A GDI+ image loaded from a stream needs that stream to
        /// stay open, so the copy is what lets the returned image outlive the disposed stream and
        /// the temporary bitmap.
        /// </summary>
        static Image DrawRoute(Route route, Size size, Point leftTop, int zoom)
        {
            Image image = null;
            using (var b = new Bitmap(size.Width, size.Height))
            {
                using (Graphics graphics = Graphics.FromImage(b))
                {
                    DrawRoute(route, graphics, leftTop, zoom);
                }
                using (var ms = new MemoryStream())
                {
                    b.Save(ms, ImageFormat.Png);
                    using (Image loaded = Image.FromStream(ms))
                    {
                        image = new Bitmap(loaded);
                    }
                }
            }

            return image;
        }

        /// <summary>
        /// Sets a screen position on every route point relative to leftTop, then draws the
        /// background line and, period by period, the move points, labels, breaks and stops.
        /// </summary>
        static void DrawRoute(Route route, Graphics graphics, Point leftTop, int zoom)
        {
            // AsOrdered keeps the source order, so index i in batchList still matches AllPoints[i]
            // in the loop below.
            var geoPoints = (from point in route.AllPoints.AsParallel().AsOrdered()
                             select new PointLatLng {Lat = point.Lat, Lng = point.Lon}).ToList();

            List<Point> batchList = (from p in geoPoints 
                                     select GeoHelper.FromLatLngToPixel(p, zoom)).ToList();
            try
            {
                // Each screen point is the point's world pixel minus leftTop. A pixel at (1200,
                // 900) with leftTop (1000, 800) becomes (200, 100). Any failure is rethrown as a
                // general exception with a fixed message.
                Parallel.For(0, route.AllPoints.Count, i => route.AllPoints[i].ScreenPoint = new Point(batchList[i].X - leftTop.X, batchList[i].Y - leftTop.Y));
            }
            catch (Exception)
            {
                throw new Exception("Ошибка при построении маршрута");
            }
            


            // draw background route line
            ImageCreator.DrawCurve(route, graphics, new Pen(Color.FromArgb(255, 0, 150, 0), 4),
                                   new Pen(Color.FromArgb(255, 50, 225, 50), 1),
                                   zoom, leftTop);

            int  iZoom = GeoHelper.ConvertToScoutZoomLevel(zoom);
            // The map zoom is converted to the route's own zoom scale before rescaling, and
            // drawing then continues with the rescaled periods.
            route.Rescale(iZoom, true);

            foreach (RoutePeriodBase period in route.Periods)
            {
                // Move periods get their own screen points again, using the same pixel minus
                // leftTop rule, before their points and labels are drawn.
                if (period is RouteMovePeriod)
                {
                    var geoPointsPeriod = (from dotPoint in period.Points.AsParallel().AsOrdered()
                                           select new PointLatLng { Lat = dotPoint.Lat, Lng = dotPoint.Lon }).ToList();

                    List<Point> batchList2 = (from p in geoPointsPeriod
                                              select GeoHelper.FromLatLngToPixel(p, zoom)).ToList();

                    RoutePeriodBase tempPeriod = period;
                    Parallel.For(0, period.Points.Count, i => tempPeriod.Points[i].ScreenPoint = new Point(batchList2[i].X - leftTop.X, batchList2[i].Y - leftTop.Y));

                    ImageCreator.DrawMovePoints(period.Points, graphics, new Pen(Color.FromArgb(255, 0, 100, 0), 2), new SolidBrush(Color.FromArgb(255, 50, 225, 50)));
                    ImageCreator.DrawSignature(period.Points, graphics, new Font(new FontFamily("Arial"), 8, FontStyle.Bold, GraphicsUnit.Point), new SolidBrush(Color.FromArgb(255, 0, 0, 0)), new Pen(Color.FromArgb(255, 0, 128, 0)), new SolidBrush(Color.FromArgb(255, 255, 255, 128)));   
                }

                // A move period matches neither this test nor the next one, so only breaks and
                // stops reach the marker drawing below.
                if (period is RouteBreakPeriod)
                {
                    var breakPoint = period as RouteBreakPeriod;
                    ImageCreator.DrawBreak(breakPoint, graphics, new Pen(Color.FromArgb(255, 0, 150, 0), 4),
                                            new Pen(Color.FromArgb(255, 50, 225, 50), 1), zoom, leftTop);
                }
                else if (period is RouteStopPeriod)
                {
                    ImageCreator.DrawStopPeriod(period as RouteStopPeriod, graphics, new Font(new FontFamily("Arial"), 8, FontStyle.Bold, GraphicsUnit.Point),
                                               new SolidBrush(Color.FromArgb(255, 255, 255, 255)), new Pen(Color.White),
                                               new SolidBrush(Color.FromArgb(255, 0, 112, 224)), true, zoom, leftTop);
                }
            }
        }

        /// <summary>
        /// Keeps periods of at least one minute. A shorter period at index 2 up to Count-2 whose
        /// neighbours share a type is dropped and joins them: the previous period takes the next
        /// one's points and end time, and the next period is skipped. Example: with move 5m, stop
        /// 3m, move 10m, stop 30s, move 4m, index 3 merges index 4 into index 2, and the result
        /// holds indices 0 to 2. Short periods at the first two or the last index are simply
        /// dropped.
        /// </summary>
        private static IEnumerable<RoutePeriodBase> FilterPeriods(RoutePeriodCollection periods)
        {
            var result = new List<RoutePeriodBase>();

            // Отбрасываем короткие остановки 
            for (int i = 0; i < periods.Count; i++)
            {
                RoutePeriodBase period = periods[i];

                // Periods are added to the result by reference, so a later merge into an earlier
                // kept period is visible in the result.
                if (period.Duration >= TimeSpan.FromMinutes(1))
                {
                    // Оставляем длинные периоды
                    result.Add(period);
                }
                else if (i > 1 && i < periods.Count - 1)
                {
                    // Склеиваем остановку и движении в промежутке
                    RoutePeriodBase prevPeriod = periods[i - 1];
                    RoutePeriodBase nextPeriod = periods[i + 1];

                    if (prevPeriod.PeriodType == nextPeriod.PeriodType)
                    {
                        prevPeriod.Points.AddRange(nextPeriod.Points);
                        prevPeriod.EndDateTime = nextPeriod.EndDateTime;
                        i++;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Handles a click on a report row. It turns off the temperature view, saves the
        /// configuration, clears the report routes, and then shows the clicked period alone on the
        /// map.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();
            ReportManager.ReportRoutes.Clear();

            string message = e.Message;
            if (message != null)
            {
                // The message has the form "reportId;periodIndex". The first part must parse as an
                // integer, and if the second part does not parse, the click is ignored.
                string[] msg = message.Split(';');

                int reportObjectId = int.Parse(msg[0]);

                IReportView reportView = GetView(reportObjectId);
                int periodId;
                if (!int.TryParse(msg[1], out periodId))
                    return;

                var reportObject = (DetailedClientMessagesReportObject)reportView.ReportResult.ReportObject;
                // periodId indexes ReportPeriods, and each row there points back to the route
                // period it was built from.
                RoutePeriodBase period = reportObject.ReportPeriods[periodId].BasePeriod;

                Route route = reportView.ReportRoute;

                // The route's periods are cleared here, so the map shows only the clicked period.
                route.Periods.Clear();
                // This changes the view's own route object, so its period list keeps only the
                // clicked period after the click.
                route.Periods.Add(period);
                // The route is rescaled to the map's current scale before the host fits the map to
                // it and the route is published.
                route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                ReportManager.Host.ScaleMap(route);

                ReportManager.RouteBuilded(route);
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();
            }
        }

        /// <summary>
        /// Builds the rows for all periods and moves progress from 10 to 55. The 45 points are
        /// split evenly: with 9 periods each adds 5, so after the third period progress reads 25.
        /// The current task starts from options.StartTask and goes by ref through every period, so
        /// a task opened in one period carries into rows of later periods.
        /// </summary>
        private List<DetailedClientMessagesPeriod> ProceedPeriods(IEnumerable<RoutePeriodBase> periods,
                                                                  DetailedClientMessagesReportParams options)
        {
            var result = new List<DetailedClientMessagesPeriod>();

            int periodsCount = periods.Count();
            double durationPerPeriod = periodsCount != 0 ? 45.0d / periodsCount : 0;
            int i = 0;
            double stageCounter = 0.0d;

            TaskViewInfo currentTask = options.StartTask;
            foreach (RoutePeriodBase p in periods)
            {
                if (CancellationPending)
                    return null;

                i++;

                result.AddRange(SplitMovePeriod(p, options, ref stageCounter, ref currentTask));

                UpdateProgress(10 + (durationPerPeriod * i), Properties.Resources.DetailedMovesReportBuilder_HandleAddresses);
            }

            return result;
        }

        /// <summary>
        /// A row with no message: it has an empty address and no event or task data.
        /// </summary>
        private DetailedClientMessagesPeriod CreateMovesPeriod(RoutePeriodBase p, ref TaskViewInfo currentTask)
        {
            return CreateMovesPeriod(p, null, null, ref currentTask);
        }

        private DetailedClientMessagesPeriod CreateMovesPeriod(RoutePeriodBase p, MessageViewInfoWhithTask message, ref TaskViewInfo currentTask)
        {
            return CreateMovesPeriod(p, null, message, ref currentTask);
        }

        /// <summary>
        /// Each row spans the whole period from its first to its last point, whatever the message
        /// time. It shows the duration in hours and minutes and an address from the message's
        /// coordinates, not from the track. The row type follows the period's class, and any class
        /// other than move or stop counts as a break.
        /// </summary>
        private DetailedClientMessagesPeriod CreateMovesPeriod(RoutePeriodBase p, MapZone zone, MessageViewInfoWhithTask message, ref TaskViewInfo currentTask)
        {
            bool isMoves = p is RouteMovePeriod;
            bool  isCleanPeriod = message == null;
            RoutePoint firstPoint = p.Points.First();
            RoutePoint lastPoint = p.Points.Last();
            DateTime startTime = firstPoint.DateTime;
            DateTime endTime = lastPoint.DateTime;
            TimeSpan diff = endTime.Subtract(startTime);

            string sDuration = TimeFormatter.ToString(diff, TimeFormatType.HoursAndMinutes);

            string addr = isCleanPeriod ? "" : ReportManager.GisManager.GetPointAddress(message.MessageInfo.Latitude, message.MessageInfo.Longitude, true);

            DetailedMovesPeriodType type = isMoves
                                               ? DetailedMovesPeriodType.Move
                                               : p is RouteStopPeriod
                                                     ? DetailedMovesPeriodType.Stop
                                                     : DetailedMovesPeriodType.Break;

            var reportPeriod =
                new DetailedClientMessagesPeriod
                    {
                        BasePeriod = p,
                        BeginDateTime = startTime,
                        EndDateTime = endTime,
                        PeriodType = type,
                        Duration = diff,
                        DurationInfo = sDuration,
                        AddressInfo = addr,
                        AtControlPoint = zone != null
                    };

            if (message != null)
            {
                // The row is first stamped with the task that was current before this message. An
                // Opened message then replaces the current task and stamps the row again, while
                // any other Outgoing status clears the current task only when the ids match.
                reportPeriod.SetCurrentTask(currentTask);
                reportPeriod.InPeriodTime = message.MessageInfo.LocalDate.ToString("HH:mm:ss");

                switch (message.MessageInfo.Type)
                {
                    case MessageViewInfo.MessageType.CallMe:
                        reportPeriod.EventType = "Позвони мне";
                        break;
                    case MessageViewInfo.MessageType.Incoming:
                    case MessageViewInfo.MessageType.OutToAll:
                        reportPeriod.EventType = "Сообщение";
                        break;
                    case MessageViewInfo.MessageType.Outgoing:
                        var msgType = (TaskViewInfo.TaskStatus)message.MessageInfo.MessageAdditional;
                        if (msgType == TaskViewInfo.TaskStatus.Opened)
                        {
                            currentTask = message.TaskInfo;
                            reportPeriod.SetCurrentTask(currentTask);
                        }
                        else
                        {
                            if (currentTask != null && message.TaskInfo != null && currentTask.Id == message.TaskInfo.Id)
                                currentTask = null;
                        }
                        break;
                    default:
                        // Message types not listed above are labelled as history.
                        reportPeriod.EventType = "История";
                        break;
                }
                // For a message with a task, the text spans several lines: task id, creation date
                // as dd.MM.yy, address, task comment and message text. Without a task it is just
                // the message text.
                reportPeriod.EventText = message.TaskInfo != null ?
                    string.Format("Задача {0} от {1:dd.MM.yy} ({2})\n {3} \n{4}", message.TaskInfo.Id, message.TaskInfo.CreateDate, message.TaskInfo.Address, message.TaskInfo.TaskComment, message.MessageInfo.Text) :
                    message.MessageInfo.Text;
            }
            return reportPeriod;
        }

        /// <summary>
        /// Looks up an address for the last point of a move, using its coordinates and course.
        /// </summary>
        private string GetMovePeriodAddressAndCourse(RoutePoint lastPoint)
        {
            return ReportManager.GisManager.GetPointAddressbyCourse(lastPoint.Lat, lastPoint.Lon, true,
                                                                    lastPoint.Course, true);
        }

        /// <summary>
        /// Produces one row per message sent by this user whose local time falls in the half-open
        /// range from the first to the last point time. When no message falls in that range, it
        /// produces one plain row. It also adds each computed stage to stageCounter, which the
        /// caller keeps across periods.
        /// </summary>
        private IEnumerable<DetailedClientMessagesPeriod> SplitMovePeriod(RoutePeriodBase p,
                                                                          DetailedClientMessagesReportParams options,
                                                                          ref double stageCounter, ref TaskViewInfo currentTask)
        {
            var result = new List<DetailedClientMessagesPeriod>();

            List<MapZone> zones = options.Zones.ToList();

            if (p.Points.Count == 0) return result;

            RoutePoint first = p.Points.First();
            RoutePoint previous = first;
            int firstIndex = 0, lastIndex = 0;

            // Move periods compute their distance before any stage is read from them below.
            if (p is RouteMovePeriod) ((RouteMovePeriod) p).CalcDistance(true);

            RoutePoint last = p.Points.Last();

            // ToList runs the query at once, while previous still equals the first point. Setting
            // previous to null inside the loop therefore does not affect the filter. A message
            // stamped exactly at the last point's time is left out.
            var periodSessages = options.DeviceMessages.Where(message => message.MessageInfo.SenderCode == options.UserId && message.MessageInfo.LocalDate >= previous.DateTime && message.MessageInfo.LocalDate < last.DateTime).ToList();

            foreach (var message in periodSessages)
            {
                var clientMessagePeriod = CreateMovesPeriod(p, null, message, ref currentTask);
                var curDistance = p.CalcStage(lastIndex, firstIndex, true);
                stageCounter += curDistance;

                // Average speed is the stage divided by the row's duration in hours, and 0 when
                // the duration is zero.
                double averageSpeed = clientMessagePeriod.Duration.TotalHours > 0 ? curDistance / clientMessagePeriod.Duration.TotalHours: 0;
                result.Add(clientMessagePeriod);
                previous = null;
                lastIndex = firstIndex;
            }

            // A period with no matching messages still gets one row, so every period appears in
            // the report.
            if (result.Count == 0)
            {

                var cleanPeriod = CreateMovesPeriod(p, ref currentTask);
                result.Add(cleanPeriod);
            }

            return result;
        }
    }
}
