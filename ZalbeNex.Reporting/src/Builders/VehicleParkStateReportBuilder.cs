/*
 * Builds a fleet-state report. For each selected vehicle it loads the track for the requested
 * interval and splits it into periods. From those periods it derives one row: the current state,
 * the last long enough stop before it, and the movement since that stop. Each vehicle with a row
 * also gets a route cut to start at that stop, which ReportClick later shows on the live map. When
 * a map picture is requested, vehicle markers are drawn on a separate bitmap and passed to
 * ImageCreator. A static event handler overlays them and then either hands the picture to the
 * report or saves and opens a PNG, while the builder thread spins on volatile flags until the
 * handler clears them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GMap.NET;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using Point = System.Drawing.Point;

namespace ZalbeNex.Reporting.Builders
{
    /// <summary>
    /// Построитель отчета "Отчет о состоянии парка ТС"
    /// </summary>
    public class VehicleParkStateReportBuilder : ReportBaseBuilder
    {
        #region Private Constants

        /// <summary>
        /// Fixed zoom for the saved map picture; the map shown inside the report uses whatever zoom
        /// ImageCreator.ScaleMap picks instead.
        /// </summary>
        private const int Zoom = 13;
        /// <summary>
        /// Pixel bounds and padding for the saved map: an extent below 1000 becomes 1000, otherwise
        /// 500 is added, so a 1200-pixel spread gives 1700.
        /// </summary>
        private const int MinWidth = 1000;
        private const int MinHeight = 1000;
        private const int Increment = 500;

        /// <summary>
        /// Width in pixels that the map shown in the report is forced to; DefineSize derives the
        /// height from the map control's aspect ratio.
        /// </summary>
        private const int StimulsoftPageWidth = 1087;

        #endregion Private Constants

        #region Private Fields

        /// <summary>
        /// Share of the 0–100 progress range given to each vehicle, e.g. 4 vehicles give 25 each.
        /// </summary>
        private double _progressPart;
        /// <summary>
        /// These statics are read by the static paint handler to build the saved file name, so
        /// MakeReport sets them before any map request.
        /// </summary>
        private static DateTime _currentDate;
        private static string _directoryPath;
        /// <summary>
        /// Painted map passed from the paint handler back to MakeReport for display in the report.
        /// </summary>
        private static Image _map;
        /// <summary>
        /// Handshake flags between MakeReport and the paint handler. They are volatile so the
        /// waiting loops see the handler's writes from another thread; one asks the handler to keep
        /// the image, the other to save it to disk.
        /// </summary>
        private static volatile bool _isNeedShowMap;
        private static volatile bool _includeMap;

        #endregion Private Fields

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        public VehicleParkStateReportBuilder()
        {
            Name = Resources.VehicleParkStateReportBuilder_Name;
            Description = Resources.VehicleParkStateReportBuilder_Description;
            ReportName = "VehicleParkState";
        }

        #endregion Constructor

        #region Protected Methods

        protected override ReportBaseObject MakeReport(object reportOptions)
        {
            // The cast throws InvalidCastException if options of another type are passed.
            var options = (VehicleParkStateReportParams) reportOptions;
            var reportObject = new VehicleParkStateReportObject
                               {BeginDateTime = options.BeginDateTime,EndDateTime = options.EndDateTime,Name = Name,TabText = Name + " (состояние на " + options.CurrentDate + ")",ReportColumns = options.ReportColumns,IncludeMap = options.IncludeMap,CurrentDate = options.CurrentDate};
            // Copied to static fields because ImageCreator_MapPaintedEvent is static and has no
            // access to the options object.
            _directoryPath = options.DirectoryPath;
            _currentDate = options.CurrentDate;

            var vehicles = options.Vehicles;
            var config = ReportManager.Config;

            // The marker collection exists only when a map is shown or saved. Draw is true for the
            // map shown in the report and false when the map is only saved; with both flags off it
            // stays null and the map branches below are skipped.
            RouteRendererVehicleStateCollection vehicleStates = options.IncludeMap
                ? new RouteRendererVehicleStateCollection
                      {
                          Draw = true
                      }
                : null;

            // Applies only when the map is not included, so with both flags set the collection
            // with Draw true is kept.
            vehicleStates = !options.IncludeMap && options.IsNeedToSaveMap
                ? new RouteRendererVehicleStateCollection
                      {
                          Draw = false
                      }
                : vehicleStates;

            Dictionary<Vehicle, Route> routes = new Dictionary<Vehicle, Route>();
            List<VehicleState> reportData = new List<VehicleState>();
            _progressPart = 100.0 / vehicles.Count;
            double currentStep = 0;
            foreach (Vehicle v in vehicles)
            {
                if (CancellationPending)
                {
                    return null;
                }
                // Start of this vehicle's progress slice, e.g. the third of four vehicles starts
                // at 50.
                var beginPart = currentStep*_progressPart;
                UpdateProgress(beginPart, "Обработка данных для объекта " + v.GosNumber);
                currentStep++;

                var routePoints = LoadDataTrack(v.Terminal, options.BeginDateTime, options.EndDateTime);
                // Vehicles with no points in the interval get no row, no route and no marker.
                if (routePoints.Count == 0)
                {
                    continue;
                }
                var route = new Route(v.Terminal, options.BeginDateTime, options.EndDateTime, routePoints);
                FilterParams filter = v.Params.FilterOptions;
                // Filtering and stop numbering must run before GetVehicleState, which reads the
                // resulting periods and their types.
                route.ProcessDataByDays(filter);
                route.EnumerateStopPoints();

                if (route.Periods.Count == 0)
                {
                    continue;
                }
                VehicleState reportRow = GetVehicleState(route, v, beginPart, options);
                if (reportRow == null)
                {
                    continue;
                }
                reportData.Add(reportRow);
                var part = new Route();
                // The clickable route keeps only periods that begin at or after the previous stop
                // found for this row.
                Func<RoutePeriodBase, bool> predicate = o => o.BeginDateTime >= reportRow.PreviousStopBeginDate;
                var list = route.Periods.Where(predicate).ToList();
                part.Periods.AddRange(list);
                part.Terminal = v.Terminal;
                // Dictionary.Add throws ArgumentException if the same vehicle appears twice in
                // options.Vehicles.
                routes.Add(v, part);
                if (options.IncludeMap || options.IsNeedToSaveMap)
                {
                    // The marker sits at the row's last route point and uses the moving or
                    // standing state found for the row.
                    vehicleStates.Add(new RouteRendererVehicleState
                                      {IconScale = config.VehicleIconsScale,IsMove = reportRow.IsMoving,Vehicle = v,VehicleRoutePoint = reportRow.LastRoutePoint});
                }
            }

            // With no rows, or after cancellation, no map work is done and the report is null.
            if (reportData.Count == 0 || CancellationPending)
            {
                return null;
            }

            var center = new PointLatLng();
            // Map pictures need a Google-style map config; the cast gives null for any other
            // config.
            var currentMapControlConfig = ReportManager.GisManager.CurrentMapControl.MapControlConfig as IGoogleMapControlConfig;

            if (options.IsNeedToSaveMap)
            {
                if (currentMapControlConfig == null)
                {
                    throw new Exception(Resources.VehicleParkStateReportBuilder_MapConfigException);
                }
                center = FindCenter(vehicleStates);
                // The size comes from the markers' pixel extent at the fixed zoom, padded by the
                // constants above.
                var size = DefineSize(vehicleStates, Zoom);
                var leftTop = ImageCreator.GetLeftTop(size, center, Zoom);

                ImageCreator.InitGMapControl(currentMapControlConfig, Zoom, center, size, Name + "MapControl");

                // Markers are drawn on a separate bitmap with the same left-top pixel origin, so
                // the handler can paste it at 0,0 over the map.
                var vehiclesImage = DrawVehicles(vehicleStates, size, leftTop, ImageCreator.Zoom);

                // Waits until ImageCreator_MapPaintedEvent clears _includeMap after the file is
                // saved. The flag is raised before the request, so the handler may run on this
                // thread or another.
                // стилмулсофт должен сохранить карту, до "удаления образов"
                _includeMap = true;
                RiseMapImageCreate(currentMapControlConfig, center, size, vehiclesImage, Name + "2");

                while (_includeMap) System.Threading.Thread.Sleep(1);
            }

            if (options.IncludeMap)
            {
                if (currentMapControlConfig != null)
                {
                    center = FindCenter(vehicleStates);
                    List<PointLatLng> points = vehicleStates.Select(o => new PointLatLng { Lat = o.VehicleRoutePoint.Lat, Lng = o.VehicleRoutePoint.Lon }).ToList();

                    // Initialised without a zoom; ScaleMap fits the markers, and the later reads
                    // of ImageCreator.Zoom return the level it chose, so this order is required.
                    ImageCreator.InitGMapControl(currentMapControlConfig, Name + "MapControl");
                    ImageCreator.ScaleMap(points);

                    // Passing false makes the width the page width instead of the padded extent.
                    var size = DefineSize(vehicleStates, ImageCreator.Zoom, false);
                    var leftTop = ImageCreator.GetLeftTop(size, center, ImageCreator.Zoom);

                    var vehiclesImage = DrawVehicles(vehicleStates, size, leftTop, ImageCreator.Zoom);

                    // Spins until ImageCreator_MapPaintedEvent stores the painted map in _map and
                    // clears _isNeedShowMap. MapView is read only after that.
                    // нужно чтобы карта уже была передана отчетному объекту
                    _isNeedShowMap = true;
                    RiseMapImageCreate(currentMapControlConfig, center, size, vehiclesImage, Name + "1");

                    while (_isNeedShowMap) System.Threading.Thread.Sleep(1);

                    reportObject.MapView = _map;
                }
                else
                {
                    // Without a Google-style config the live map control itself is used to draw
                    // and capture the cars.
                    DrawMap(vehicleStates, reportObject);
                }
            }
            
            reportObject.ReportData = reportData;
            reportObject.Routes = routes;
            return reportObject;
        }

        // используется без контроллера карты
        private void DrawMap(RouteRendererVehicleStateCollection vehicleStates, VehicleParkStateReportObject reportObject)
        {
            // Invoke runs DisplayReportCars on the control's thread and waits for it. A fixed
            // 2-second pause then runs before GetPicture, and BeginInvoke followed at once by
            // EndInvoke blocks this thread until GetPicture finishes.
            ReportManager.GisManager.CurrentMapControl.Control.Invoke(new GetCarsPictureDelegate(DisplayReportCars), new object[] { vehicleStates, reportObject });
            UpdateProgress(99, "Идет загрузка карты...");
            System.Threading.Thread.Sleep(2000);
            var pt1 = ReportManager.GisManager.CurrentMapControl.Control.BeginInvoke(new GetCarsPictureDelegate(GetPicture), new object[] { vehicleStates, reportObject });
            ReportManager.GisManager.CurrentMapControl.Control.EndInvoke(pt1);
        }

        /// <summary>
        /// Returns the middle of the bounding box, not the mean. Latitudes 55.0, 55.2 and 56.0 give
        /// 55.5; a null or empty collection gives a default PointLatLng.
        /// </summary>
        private static PointLatLng FindCenter(ICollection<RouteRendererVehicleState> vehicleStates)
        {
            var result = new PointLatLng();
            if (vehicleStates != null && vehicleStates.Count != 0)
            {
                var latitudes = vehicleStates.Select(o => o.VehicleRoutePoint.Lat);
                var longitudes = vehicleStates.Select(o => o.VehicleRoutePoint.Lon);
                result = new PointLatLng((latitudes.Max() + latitudes.Min()) / 2, (longitudes.Max() + longitudes.Min()) / 2);
            }

            return result;
        }

        /// <summary>
        /// Converts each marker to pixel coordinates at the given zoom and takes their extent from
        /// ImageCreator.GetSize before adjusting it.
        /// </summary>
        private Size DefineSize(IEnumerable<RouteRendererVehicleState> vehicleStates, int zoom, bool useDefaultValues = true)
        {
            var points = vehicleStates
                .Select(vehicle => GeoHelper.FromLatLngToPixel(vehicle.VehicleRoutePoint.Lat, vehicle.VehicleRoutePoint.Lon, zoom))
                .ToList();

            var size = ImageCreator.GetSize(points);
            if (useDefaultValues)
            {
                size.Width = size.Width < MinWidth ? MinWidth : size.Width + Increment;
                size.Height = size.Height < MinHeight ? MinHeight : size.Height + Increment;
            }
            else
            {
                // картинка не помещается в стимулсофт
                size.Width = StimulsoftPageWidth;
                // Integer arithmetic multiplies before dividing: an 800×600 control gives
                // 1087*600/800 = 815.
                size.Height = StimulsoftPageWidth * ReportManager.GisManager.CurrentMapControl.Height/ReportManager.GisManager.CurrentMapControl.Width;
            }

            return size;
        }

        /// <summary>
        /// The handler is subscribed before the request is raised so the event cannot be missed. It
        /// unsubscribes itself, so each request gets one callback.
        /// </summary>
        private static void RiseMapImageCreate(IGoogleMapControlConfig iGoogleMapControlConfig, PointLatLng centerGeoPoint, Size size, Image image, string name)
        {
            ImageCreator.MapPaintedEvent += ImageCreator_MapPaintedEvent;
            ImageCreator.RiseMapImageCreate(iGoogleMapControlConfig, ImageCreator.Zoom, centerGeoPoint, size, image, name);
        }

        /// <summary>
        /// Pastes the marker bitmap over the painted map at the origin, then serves whichever flag
        /// MakeReport raised; MakeReport raises only one per request.
        /// </summary>
        private static void ImageCreator_MapPaintedEvent(object sender, ImageEventArgs e)
        {
            ImageCreator.MapPaintedEvent -= ImageCreator_MapPaintedEvent;
            using (var g = Graphics.FromImage(e.Map))
            {
                g.DrawImage(e.VehicleImage, 0, 0);
            }

            if (_isNeedShowMap)
            {               
                _map = e.Map;
                _isNeedShowMap = false;
            }

            if (_includeMap)
            {
                // The date is appended directly to the directory path, so the path needs a
                // trailing separator for the file to land inside it. The name has the form
                // day.month.year hour.minute.png.
                var mapPath = _directoryPath + _currentDate.ToString("dd.MM.yyyy HH.mm") + ".png";
                e.Map.Save(mapPath, ImageFormat.Png);
                ShowMap(mapPath);
                // The images are disposed only on the save path; on the display path the map stays
                // alive as the report's MapView.
                e.Map.Dispose();
                e.VehicleImage.Dispose();
                // Cleared last, so MakeReport resumes only after the file is written and the
                // images are disposed.
                _includeMap = false;
            }
        }

        /// <summary>
        /// Opens the saved PNG with the shell's associated program. Any exception is swallowed, so
        /// a failure to open does not fail the report.
        /// </summary>
        private static void ShowMap(string mapPath)
        {
            var p = new Process();
            try
            {
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = mapPath;
                 p.StartInfo.CreateNoWindow = true;
                p.Start();
            }
            catch
            {                
            }
        }

        /// <summary>
        /// Draws every marker onto a new bitmap of the given size and returns a copy. The PNG
        /// round-trip plus the Bitmap copy gives an image that does not depend on the MemoryStream,
        /// which Image.FromStream needs kept open. An ArgumentException, e.g. from the bitmap size,
        /// is rethrown with the resource message.
        /// </summary>
        private static Image DrawVehicles(RouteRendererVehicleStateCollection vehicleStates, Size size, Point leftTop, int zoom)
        {
            Image img = null;
            try
            {
                using (var originalImage = new Bitmap(size.Width, size.Height))
                {
                    using (var gr = Graphics.FromImage(originalImage))
                    {
                        vehicleStates.ForEach(
                            i =>
                            {
                                ImageCreator.DrawVehicle(i, gr, leftTop, zoom);
                            });
                    }

                    using (var ms = new MemoryStream())
                    {
                        originalImage.Save(ms, ImageFormat.Png);
                        using (var streamImage = Image.FromStream(ms))
                        {
                            img = new Bitmap(streamImage);
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                throw new Exception(Resources.VehicleParkStateReportBuilder_ArgumentException);
            }

            return img;
        }

        #endregion Protected Methods

        #region Event Handlers

        /// <summary>
        /// The click message is "tabId;gosNumber": "3;A123BC" selects tab 3 and the vehicle with
        /// that number. int.Parse throws on a non-numeric tab id.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            if (e.Message != null)
            {
                var arrMessage = e.Message.Split(';');
                var tabId = int.Parse(arrMessage[0]);
                string gosNumber = arrMessage[1];
                IReportView view = GetView(tabId);
                var reportParams = (VehicleParkStateReportParams) e.ReportResult.ReportOptions;

                // The vehicle is looked up in the clicked result's options; the route comes from
                // the report object of the view for that tab.
                Vehicle vehicle =
                    reportParams.Vehicles.Where(o => o.GosNumber == gosNumber).FirstOrDefault();
                var reportObject = (VehicleParkStateReportObject) view.ReportResult.ReportObject;
                if (vehicle != null)
                {
                    Route route = reportObject.Routes[vehicle];
                    if (route == null)
                    {
                        return;
                    }
                    view.ReportRoute = route;
                    // The route is rescaled to the control's current scale before it is fitted,
                    // passed to the route-built notification, shown and refreshed.
                    route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale, true);
                    ReportManager.Host.ScaleMap(route);
                    ReportManager.RouteBuilded(route);
                    ReportManager.Host.ShowMap();
                    ReportManager.GisManager.CurrentMapControl.Refresh();
                }
            }
        }

        #endregion Event Handlers

        #region Private Methods

        /// <summary>
        /// Fills one row. The current state comes from the last period with points; the previous
        /// stop is the latest earlier stop period longer than PreviousStopMinTime; mileage and
        /// average speed are measured from the end of that stop.
        /// </summary>
        private VehicleState GetVehicleState(Route route, Vehicle v, double percent, VehicleParkStateReportParams options)
        {
            UpdateProgress(percent + _progressPart / 3, "Обработка текущего состояния для " + v.GosNumber);

            // Trailing periods without points are skipped, so the current state is the last period
            // that has data.
            var lastNonEmpty = route.Periods.Last(p => p.Points.Count > 0);

            var reportRow = new VehicleState { CurrentDate = lastNonEmpty.EndDateTime, GosNumber = v.GosNumber };
            var handledPreviousStop = false;
            var previousBegin = route.BeginDateTime;
            var isMove = lastNonEmpty is RouteMovePeriod;
            reportRow.LastRoutePoint = lastNonEmpty.Points.Last();
            reportRow.CurrentStateAddress = GetPeriodAddress(reportRow.LastRoutePoint, isMove);
            bool onlyPeriod = route.Periods.Count == 1;
            reportRow.CurrentStateBegin = GetStateBegin(lastNonEmpty, onlyPeriod);
            reportRow.CurrentStateDuration = GetStateDuration(lastNonEmpty, onlyPeriod);
            reportRow.CurrentStateInfo = isMove ? "Движение,\n" + reportRow.LastRoutePoint.Speed.ToString("0.0 км/ч") : "Стоянка";
            reportRow.IsMoving = isMove;
            // Data counts as obsolete when the report's current date is later than the last data
            // by more than the configured Time2 duration.
            reportRow.IsObsoleteData =
                options.CurrentDate.Subtract(reportRow.CurrentDate) > ReportManager.Config.CurrentDataSettings.Time2.Duration;

            // A route with one period has no earlier stop, so only the current state is filled and
            // the rest is written as no data.
            if (onlyPeriod)
            {
                VehicleStateUtil.WriteNoData(reportRow);
                return reportRow;
            }

            // Scans backwards from the period before the current one and stops at the first
            // qualifying stop.
            for (int i = route.Periods.Count - 2; i > -1; i--)
            {
                UpdateProgress(percent + _progressPart*2/3, "Поиск предыдущей стоянки " + v.GosNumber + "...");
                var period = route.Periods[i];
                if (period is RouteStopPeriod && period.Duration > options.PreviousStopMinTime)
                {
                    // Movement is measured from the moment the vehicle left that stop.
                    previousBegin = period.EndDateTime;
                    reportRow.PreviousStopAddress = GetPeriodAddress(period.Points.Last(), false);
                    // When the stop is the route's first period, its start is the interval
                    // boundary, so its begin and duration are marked as bounds.
                    bool isEqualZero = i == 0;
                    reportRow.PreviousStopBeginDate = period.BeginDateTime;
                    reportRow.PreviousStopBegin = GetStateBegin(period, isEqualZero);
                    reportRow.PreviousStopDuration = GetStateDuration(period, isEqualZero);
                    handledPreviousStop = true;
                    break;
                }
            }

            if (handledPreviousStop)
            {
                UpdateProgress(percent + (_progressPart * 2) / 3, "Вычисления пробега и скорости " + v.GosNumber + "...");

                // When moving, the end is the latest point; when standing, it is the first point
                // of the current stop, i.e. the arrival.
                RoutePoint endPoint = isMove ? lastNonEmpty.Points.Last() : lastNonEmpty.Points.First();
                var distance = route.CalcDistanceInInterval(previousBegin, endPoint.DateTime);
                var duration = endPoint.DateTime.Subtract(previousBegin);
                var hours = duration.TotalHours;
                // For example, 30 km over 45 minutes gives 40.0 km/h; a zero or negative duration
                // gives 0.
                double avgSpeed = hours > 0 ? distance / hours : 0;

                reportRow.LastMoveAvgSpeed = avgSpeed.ToString("0.0 км/ч");
                reportRow.LastMoveDuration = duration.ToString(true, false);
                reportRow.LastMoveStage = distance.ToString("0.0 км");
            }
            else
            {
                // Without a qualifying previous stop, the movement fields are written as no data.
                VehicleStateUtil.WriteNoData(reportRow);
            }

            return reportRow;
        }

        /// <summary>
        /// Получение строки продолжительности состояния
        /// </summary>
        /// <param name="period">Период, который является текущим или предыдущим</param>
        /// <param name="onlyPeriod">Если маршрут состоит из 1 периода, то данный период будет граничным</param>
        /// <returns></returns>
        private string GetStateBegin(RoutePeriodBase period, bool onlyPeriod)
        {
            // Time comes first, then the date, on two lines. For a boundary period the "до" prefix
            // shows the real start may be earlier than the interval.
            var result = period.BeginDateTime.ToString("HH:mm\ndd.MM.yyyy");
            if (onlyPeriod)
            {
                return ("до " + result);
            }
            return result;
        }

        /// <summary>
        /// Получение продолжительности состояния
        /// </summary>
        /// <param name="period">Период, который является текущим или предыдущим</param>
        /// <param name="onlyPeriod">Если маршрут состоит из 1 периода, то данный период будет граничным</param>
        /// <returns></returns>
        private string GetStateDuration(RoutePeriodBase period, bool onlyPeriod)
        {
            var result = period.Duration.ToString(true, false);
            if (onlyPeriod)
            {
                // For a boundary period the "более" prefix shows the real duration may be longer
                // than the part inside the interval.
                return "более\n" + result;
            }
            return result;
        }

        /// <summary>
        /// Получение адреса по точке (учитывая текущее движение)
        /// </summary>
        /// <param name="point">Точка маршрута</param>
        /// <param name="isMove">Является ли данная точка активной (текущее движение)</param>
        /// <returns></returns>
        private string GetPeriodAddress(RoutePoint point, bool isMove)
        {
            // A moving point is resolved by its course as well as its coordinates; a stop is
            // resolved by coordinates only.
            if (isMove)
            {
                return ReportManager.GisManager.GetPointAddressbyCourse(point.Lat, point.Lon, true, point.Course, true);
            }
            return ReportManager.GisManager.GetPointAddress(point.Lat, point.Lon, true);
        }

        #endregion Private Methods
    }
}
