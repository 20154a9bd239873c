/*
 * Builds a voyage report for each vehicle. The vehicle's track over the chosen interval becomes a
 * route of move, stop and break periods. That route is cut into voyages that leave a base zone and
 * return to one, and each voyage is turned into a list of events carrying running distances.
 * MakeReport drives this per vehicle: GetVoyagesPeriods finds the voyages, ProcessData builds
 * their events through FilterStops, the per-period builders and FilterEventsInZones, and an
 * optional map image is finished by a map-painted handler through two static fields. Events are
 * numbered in one sequence across a vehicle's voyages, and ReportClick uses that number, or a
 * voyage header, to show the matching periods on the map.
 */
#region using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using GMap.NET;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.Properties;
using ZalbeNex.Reporting.ReportHelpers;
using Point = System.Drawing.Point;

#endregion

namespace ZalbeNex.Reporting.Builders
{
    public class VoyagesReportBuilder : ReportBaseBuilder
    {
        /// <summary>
        /// Fixed pixel width of every map image drawn here; DefineSize only varies the height.
        /// </summary>
        private const int StimulsoftPageWidth = 750;

        public VoyagesReportBuilder()
        {
            Name = Resources.VoyagesReportBuilder_Name;
            Description = Resources.VoyagesReportBuilder_Description;
            ReportName = "Voyages";
        }

        /// <summary>
        /// Returns null if cancellation is requested at any of the checkpoints, or if no vehicle
        /// produced a voyage. A vehicle adds a VoyageState only when its track is non-empty and at
        /// least one voyage is found in it.
        /// </summary>
        protected override ReportBaseObject MakeReport(object reportOptions)
        {
            var options = (VoyagesReportParams)reportOptions;
            var reportObject = new VoyagesReportObject
            {
                BeginDateTime = options.BeginDateTime,
                EndDateTime = options.EndDateTime,
                Name = Name,
                ReportColumns = options.ReportColumns,
                TabText = Name
            };
            UpdateProgress(0, Resources.Reports_LoadingData);

            foreach (var group in options.VehiclesGroups)
                foreach (var vehicle in @group.Vehicles)
                {
                    // Cancellation is polled after each load, since loading one vehicle's track is
                    // the slow step.
                    var track = LoadDataTrack(vehicle.Terminal, options.BeginDateTime, options.EndDateTime);
                    if (CancellationPending)
                        return null;
                    if (track.Count == 0)
                        UpdateProgress(0, Resources.Reports_LoadingData);
                    else
                    {
                        UpdateProgress(10, Resources.SpecialEquipmentReportBuilder_Build_ProcessStandsMoving);
                        var route = new Route(vehicle.Terminal, options.BeginDateTime, options.EndDateTime, track);
                        var filterParams = vehicle.Params.FilterOptions;
                        // Kept so the shared filter options can be put back after the temporary
                        // change below.
                        var minStopTimeBase = filterParams.MinStopTime;
                        // Each threshold is the larger of the vehicle's own minimum stop and the
                        // report option. For example, with a vehicle value of 5 min and an option
                        // of 10 min, minStopTime is 10 min.
                        var minStopTime = filterParams.MinStopTime > options.MinStopTime
                                              ? filterParams.MinStopTime
                                              : options.MinStopTime;
                        var minStopTimeInZone = filterParams.MinStopTime > options.MinStorageStopTime
                                                    ? filterParams.MinStopTime
                                                    : options.MinStorageStopTime;
                        // The route is split into periods with the loading-zone threshold.
                        // FilterStops later applies both thresholds, chosen per stop by whether
                        // the stop lies in a loading zone.
                        filterParams.MinStopTime = minStopTimeInZone;
                        route.ProcessDataByDays(filterParams);
                        // filterParams belongs to the vehicle's params, so it is restored after
                        // the split; otherwise later runs would see the changed value.
                        filterParams.MinStopTime = minStopTimeBase;
                        route.EnumerateStopPoints();
                        route.ObjectName = vehicle.GosNumber;
                        if (CancellationPending)
                            return null;
                        // Empty when the route never leaves a base zone and comes back, and then
                        // the vehicle is skipped.
                        var voyagesPeriods = GetVoyagesPeriods(route.Periods, options);
                        if (voyagesPeriods.Count != 0)
                        {
                            // Only used by the GetPicture branch below, when the map control has
                            // no Google config.
                            var mapRoute = options.IncludeMap
                                               ? new Route { Terminal = vehicle.Terminal }
                                               : null;
                            var state = new VoyageState
                                   {
                                       TerminalNumber = vehicle.Terminal.SerialNo,
                                       ShowOnlyTotals = options.ShowOnlyTotals,
                                       IncludeMap = options.IncludeMap,
                                       SeparatePictures = options.SeparatePictures,
                                       ObjectName = vehicle.GosNumber
                                   };
                            if (CancellationPending)
                                return null;
                            state.Voyages = ProcessData(voyagesPeriods, options, minStopTime, minStopTimeInZone);
                            // One zero-based counter across all voyages of this vehicle, so an
                            // event's number is its position in the flattened event list.
                            // GetOneEventPeriods maps a clicked number back by walking the voyages
                            // in the same order.
                            var number = 0;
                            foreach (var voyageEvent in state.Voyages.SelectMany(voyage => voyage.Events))
                                voyageEvent.EventNumber = number++;
                            if (options.IncludeMap)
                            {
                                var iGoogleMapControlConfig = ReportManager.GisManager.CurrentMapControl.MapControlConfig as IGoogleMapControlConfig;
                                if (iGoogleMapControlConfig != null)
                                {
                                    // Points at exactly 0,0 are removed before centring and
                                    // scaling so they do not stretch the map extent.
                                    route.AllPoints.RemoveAll(p => p.Lon == 0 && p.Lat == 0);
                                    var center = ImageCreator.FindCenter(route);
                                    var list = route.AllPoints.Select(point => new PointLatLng(point.Lat, point.Lon)).ToList();
                                    ImageCreator.InitGMapControl(iGoogleMapControlConfig, Name + "MapControl");
                                    ImageCreator.ScaleMap(list);
                                    // The same zoom (one level below what ScaleMap chose) must be
                                    // used for the size, the left-top corner, the drawing and the
                                    // map request; otherwise the drawn route and the map tiles
                                    // would not line up.
                                    var size = DefineSize(list, ImageCreator.Zoom - 1);
                                    var leftTop = ImageCreator.GetLeftTop(size, center, ImageCreator.Zoom - 1);
                                    var image = DrawRoute(route, size, leftTop, ImageCreator.Zoom - 1);
                                    _isNeedShowMap = true;
                                    RiseMapImageCreate(iGoogleMapControlConfig, center, size, image,
                                                                  Name);
                                    // The flag is raised before the request, so the handler may
                                    // run on this thread or another. It clears the flag when the
                                    // painted map arrives, and this loop spins until then.
                                    while (_isNeedShowMap)
                                        ;
                                    // Set by ImageCreator_MapPaintedEvent once the flag has been
                                    // cleared.
                                    state.MapView = _map;
                                }
                                else
                                    ReportManager.GisManager.CurrentMapControl.Control.Invoke(new GetPictureDelegate(GetPicture),
                                                                                              new object[] { mapRoute, state });
                            }
                            // Added even when no map was produced, so the report still lists the
                            // events.
                            reportObject.ReportData.Add(state);
                        }
                    }
                }
            // A report with no vehicle data is returned as null rather than as an empty report.
            if (reportObject.ReportData.Count == 0)
                return null;
            return reportObject;
        }

        /// <summary>
        /// Static, so they are shared by every builder instance. A map request in flight is matched
        /// to whichever MakeReport is currently spinning on the flag.
        /// </summary>
        private static Image _map;
        /// <summary>
        /// volatile so that the spin loop in MakeReport re-reads the value written by the handler
        /// instead of a cached copy.
        /// </summary>
        private static volatile bool _isNeedShowMap;

        /// <summary>
        /// Subscribes before requesting the image, so the painted event cannot arrive before a
        /// handler is attached. The handler removes itself, making each subscription one-shot.
        /// </summary>
        private static void RiseMapImageCreate(IGoogleMapControlConfig iGoogleMapControlConfig, PointLatLng centerGeoPoint, Size size, Image image, string name)
        {
            ImageCreator.MapPaintedEvent += ImageCreator_MapPaintedEvent;
            ImageCreator.RiseMapImageCreate(iGoogleMapControlConfig, ImageCreator.Zoom - 1, centerGeoPoint, size, image, name);
        }

        /// <summary>
        /// Runs once per request because it unsubscribes first. It draws the vehicle overlay onto
        /// the map at the top-left corner, then publishes the map only if a request is still
        /// waiting on the flag.
        /// </summary>
        private static void ImageCreator_MapPaintedEvent(object sender, ImageEventArgs e)
        {
            ImageCreator.MapPaintedEvent -= ImageCreator_MapPaintedEvent;
            using (Graphics gr = Graphics.FromImage(e.Map))
            {
                gr.DrawImage(e.VehicleImage, 0, 0);
            }
            if (_isNeedShowMap)
            {
                // _map is written before the flag is cleared, so the waiting loop reads the
                // finished image once it sees false.
                _map = e.Map;
                _isNeedShowMap = false;
            }
        }

        /// <summary>
        /// Projects the points to pixels at the given zoom and returns a size whose width is always
        /// the fixed page width and whose height is the vertical pixel extent plus 100. For
        /// example, points spanning 420 px vertically give 750 x 520.
        /// </summary>
        private static Size DefineSize(IEnumerable<PointLatLng> vehicleStates, int zoom)
        {
            var points = vehicleStates.Select(vehicle => GeoHelper.FromLatLngToPixel(vehicle.Lat, vehicle.Lng, zoom)).ToList();
            var dimensions = ImageCreator.GetSize(points);

            return new Size(StimulsoftPageWidth, dimensions.Height + 100);
        }

        /// <summary>
        /// Draws the route onto a temporary bitmap, round-trips it through PNG in memory, and
        /// copies the loaded image into a new Bitmap. An image read with Image.FromStream depends
        /// on its stream, and the copy removes that dependency so both the stream and the original
        /// bitmap can be disposed while the returned image stays usable.
        /// </summary>
        private static Image DrawRoute(Route route, Size size, Point leftTop, int zoom)
        {
            Image result = null;
            using (var bitmap = new Bitmap(size.Width, size.Height))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                    DrawRoute(route, graphics, leftTop, zoom);
                using (var ms = new MemoryStream())
                {
                    bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    using (Image loaded = Image.FromStream(ms))
                    {
                        result = new Bitmap(loaded);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Assigns each route point a screen position relative to leftTop at this zoom, then draws
        /// the whole curve and then each period on top of it. Move periods get markers and labels,
        /// break periods a break line, and stop periods a stop badge.
        /// </summary>
        private static void DrawRoute(Route route, Graphics graphics, Point leftTop, int zoom)
        {
            // AsOrdered keeps the projected list in the same order as AllPoints, so index i in the
            // loop below refers to the same point in both lists.
            var geoPoints = route.AllPoints.AsParallel().AsOrdered().Select(point => new PointLatLng { Lat = point.Lat, Lng = point.Lon }).ToList();
            var batchList = geoPoints.Select(p => GeoHelper.FromLatLngToPixel(p, zoom)).ToList();
            try
            {
                // Each iteration writes only its own index, so the points can be updated in
                // parallel.
                Parallel.For(0, route.AllPoints.Count,
                     delegate(int i)
                     {
                         route.AllPoints[i].ScreenPoint = new Point(batchList[i].X - leftTop.X, batchList[i].Y - leftTop.Y);
                     });
            }
            catch (Exception)
            {
                // Any failure while assigning screen points is replaced by a general Exception
                // with a fixed message, and the original exception is not kept.
                throw new Exception("Ошибка при построении маршрута");
            }

            ImageCreator.DrawCurve(route, graphics, new Pen(Color.FromArgb(255, 0, 150, 0), 4), new Pen(Color.FromArgb(255, 50, 225, 50), 1), zoom, leftTop);

            // Rescale gets the zoom converted to the route's own scale, and this happens before
            // the per-period drawing below.
            var scoutZoom = GeoHelper.ConvertToScoutZoomLevel(zoom);
            route.Rescale(scoutZoom);

            foreach (var period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    // Period points are projected and offset again in the same way as AllPoints,
                    // since the per-period drawing calls read ScreenPoint from these points.
                    var geoPoints2 = period.Points.AsParallel().AsOrdered().Select(point => new PointLatLng { Lat = point.Lat, Lng = point.Lon }).ToList();
                    var batchList2 = geoPoints2.Select(p => GeoHelper.FromLatLngToPixel(p, zoom)).ToList();
                    var tempPeriod = period;
                    Parallel.For(0, period.Points.Count,
                                 delegate(int i)
                                     {
                                         tempPeriod.Points[i].ScreenPoint = new Point(batchList2[i].X - leftTop.X,
                                                                                      batchList2[i].Y - leftTop.Y);
                                     });

                    ImageCreator.DrawMovePoints(period.Points, graphics, new Pen(Color.FromArgb(255, 0, 100, 0), 2) {},
                                                new SolidBrush(Color.FromArgb(255, 50, 225, 50)));

                    ImageCreator.DrawSignature(period.Points, graphics,
                                          new Font(new FontFamily("Arial"), 8, FontStyle.Bold, GraphicsUnit.Point),
                                          new SolidBrush(Color.FromArgb(255, 0, 0, 0)),
                                          new Pen(Color.FromArgb(255, 0, 128, 0)),
                                          new SolidBrush(Color.FromArgb(255, 255, 255, 128)));
                }
                // Checked separately rather than with else, but a period matches at most one of
                // the three types.
                if (period is RouteBreakPeriod)
                {
                    var routeBreakPeriod = period as RouteBreakPeriod;
                    ImageCreator.DrawBreak(routeBreakPeriod, graphics, new Pen(Color.FromArgb(255, 0, 150, 0), 4), new Pen(Color.FromArgb(255, 50, 225, 50), 1), zoom, leftTop);
                }

                if (period is RouteStopPeriod)
                    ImageCreator.DrawStopPeriod(period as RouteStopPeriod, graphics,
                                           new Font(new FontFamily("Arial"), 8, FontStyle.Bold, GraphicsUnit.Point),
                                           new SolidBrush(Color.FromArgb(255, 255, 255, 255)),
                                           new Pen(Color.White),
                                           new SolidBrush(Color.FromArgb(255, 0, 112, 224)), true, zoom, leftTop);
            }
        }

        protected override void ModifyReportView(ReportBuilderResult result, IReportView view)
        {
        }

        /// <summary>
        /// e.Message is read as "viewId;event;terminalSerial". The middle part is either a flat
        /// event number from MakeReport's numbering or, when it is not an integer, a voyage header
        /// or info text. Single() throws unless exactly one vehicle and one report entry match the
        /// terminal serial. If no periods are found, the method returns after the config has been
        /// saved and the report routes cleared, but before the view's route is touched.
        /// </summary>
        protected override void ReportClick(object sender, ReportClickEventArgs e)
        {
            // The temperature display is switched off and saved before any route is built from the
            // click.
            ReportManager.Config.RouteRendererSettings.ViewTemperature = false;
            ReportManager.Config.Save();
            ReportManager.ReportRoutes.Clear();
            if (e.Message != null)
            {
                var periodsVoyage = new List<RoutePeriodBase>();
                var tockens = e.Message.Split(';');
                var viewId = Int32.Parse(tockens[0]);
                var view = GetView(viewId);
                var vehicle = ReportManager.Vehicles.Where(o => o.Terminal.SerialNo == tockens[2]).Single();
                var state = ((VoyagesReportObject)view.ReportResult.ReportObject).ReportData.Where(i => i.TerminalNumber == tockens[2]).Single();
                int eventIndex;
                if (!Int32.TryParse(tockens[1], out eventIndex))
                {
                    var fullVoyage = GetFullVoyage(tockens[1], state);
                    if (fullVoyage == null)
                        return;
                    periodsVoyage = fullVoyage;
                }
                else
                {
                    var periods = GetOneEventPeriods(eventIndex, state);
                    if (periods == null)
                        return;
                    periodsVoyage.AddRange(periods);
                }
                // The view's existing route object is reused: its periods are replaced and then
                // rescaled to the map's current scale before it is shown.
                var route = view.ReportRoute;
                route.Terminal = vehicle.Terminal;
                route.Periods.Clear();
                route.Periods.AddRange(periodsVoyage);
                route.Rescale(ReportManager.GisManager.CurrentMapControl.CurScale);
                ReportManager.Host.ScaleMap(route);
                ReportManager.RouteBuilded(route);
                ReportManager.Host.ShowMap();
                ReportManager.GisManager.CurrentMapControl.Refresh();  
            }         
        }
        
        /// <summary>
        /// Returns the base periods of the first voyage whose Header or VoyageInfo equals the given
        /// text, or null when none matches.
        /// </summary>
        private static List<RoutePeriodBase> GetFullVoyage(string voyageHeader, VoyageState reportObject)
        {
            var voyages = reportObject.Voyages;
            return voyages.Where(voyage => voyage.Header == voyageHeader || voyage.VoyageInfo == voyageHeader)
                    .Select(voyage => voyage.BasePeriods)
                    .FirstOrDefault();
        }
        
        /// <summary>
        /// Finds the voyage that holds a flat event index by subtracting each voyage's event count
        /// in turn. For example, with voyages of 3 and 4 events, index 5 skips the first (0+3 &lt;=
        /// 5, currentIndex becomes 3) and picks event 2 of the second. If every voyage is skipped,
        /// the empty new Voyage stays chosen.
        /// </summary>
        private static List<RoutePeriodBase> GetOneEventPeriods(int index, VoyageState reportObject)
        {
            var voyages = reportObject.Voyages;
            var currentIndex = 0;
            var choosenVoyage = new Voyage();
            foreach (var voyage in voyages)
            {
                var eventsCount = voyage.Events.Count;
                if (currentIndex + eventsCount <= index)
                    currentIndex += eventsCount;
                else
                {
                    choosenVoyage = voyage;
                    break;
                }
            }
            if (index - currentIndex > choosenVoyage.Events.Count)
                return null;
            var choosenEvent = choosenVoyage.Events[index - currentIndex];
            return choosenEvent.BasePeriods;
        }

        /// <summary>
        /// A small state machine over the route periods. Outside a voyage, only a move period that
        /// starts in a base zone can open one. Inside a voyage, every period is collected until a
        /// move period ends in a base zone, which closes the voyage with its start and end zones. A
        /// voyage still open when the periods run out is not returned. Because only move periods
        /// open or close a voyage, every returned list starts and ends with a RouteMovePeriod.
        /// </summary>
        private List<VoyageData> GetVoyagesPeriods(IEnumerable<RoutePeriodBase> periods, VoyagesReportParams options)
        {
            var voyageData = new List<VoyageData>();
            var currentData = new List<RoutePeriodBase>();
            var isBaseLeft = false;
            var currentFromBase = new MapZone();
            var currentToBase = new MapZone();
            var isCompleteVoyage = false;
            foreach (var period in periods)
            {
                if (isBaseLeft)
                {
                    currentData.Add(period);
                    if (period is RouteMovePeriod)
                        if (IsLastVoyagePeriod(period, ref currentToBase, options))
                        {
                            isBaseLeft = false;
                            voyageData.Add(new VoyageData
                            {
                                Periods = currentData,
                                BaseZoneEndAt = currentToBase,
                                BaseZoneStartFrom = currentFromBase
                            });
                            // Fresh lists and zones are created rather than cleared, because the
                            // finished VoyageData keeps references to the old ones.
                            currentData = new List<RoutePeriodBase>();
                            currentToBase = new MapZone();
                            currentFromBase = new MapZone();
                        }
                }
                else
                    if (period is RouteMovePeriod)
                        if (IsFirstVoyagePeriod(period, ref currentFromBase, options, ref isCompleteVoyage))
                        {
                            isBaseLeft = true;
                            currentData.Add(period);
                            // One move period can start in a base, leave it and come back.
                            // IsFirstVoyagePeriod reports that case, and the voyage is closed
                            // right away with this single period, after looking up the end zone
                            // from its last point.
                            if (isCompleteVoyage)
                            {
                                IsLastVoyagePeriod(period, ref currentToBase, options);
                                isBaseLeft = false;
                                isCompleteVoyage = false;
                                voyageData.Add(new VoyageData
                                {
                                    Periods = currentData,
                                    BaseZoneEndAt = currentToBase,
                                    BaseZoneStartFrom = currentFromBase
                                });
                                currentData = new List<RoutePeriodBase>();
                                currentToBase = new MapZone();
                                currentFromBase = new MapZone();
                            }
                        }
            }
            return voyageData;
        }
        
        /// <summary>
        /// Returns true when the first point lies in a base zone and the last does not, meaning the
        /// vehicle leaves. When both ends are in base zones, it sets isCompleteVoyage and returns
        /// true only if some point in between lies outside every base zone. baseZone is set
        /// whenever the first point is in a base zone, even if the result is false.
        /// </summary>
        private bool IsFirstVoyagePeriod(RoutePeriodBase period, ref MapZone baseZone, VoyagesReportParams options, ref bool isCompleteVoyage)
        {
            var baseZones = options.BaseZones;
            if (period.Points.Count == 0)
                return false;
            var point = period.Points.First();
            var inBaseZone = baseZones.GetZoneContainsPoint(point);
            if (inBaseZone == null)
                return false;
            var lastPoint = period.Points.Last();
            baseZone = inBaseZone;
            var inBaseZoneByLastPoint = baseZones.GetZoneContainsPoint(lastPoint);
            if (inBaseZoneByLastPoint == null)
                return true;
            isCompleteVoyage = period.Points.Any(p => baseZones.GetZoneContainsPoint(p) == null);
            return isCompleteVoyage;
        }

        /// <summary>
        /// True when the period's last point lies in a base zone; that zone is then written to
        /// baseZone. An empty period is never a voyage end.
        /// </summary>
        private bool IsLastVoyagePeriod(RoutePeriodBase period, ref MapZone baseZone, VoyagesReportParams options)
        {
            var baseZones = options.BaseZones;
            if (period.Points.Count == 0)
                return false;
            var lastPoint = period.Points.Last();
            var inBaseZone = baseZones.GetZoneContainsPoint(lastPoint);
            if (inBaseZone == null)
                return false;
            baseZone = inBaseZone;
            return true;
        }

        /// <summary>
        /// Builds one Voyage per VoyageData, then puts the voyage's 1-based position into each
        /// header.
        /// </summary>
        private List<Voyage> ProcessData(IEnumerable<VoyageData> voyageData, VoyagesReportParams options, TimeSpan minStopTime, TimeSpan minStopTimeInZone)
        {
            var voyages = voyageData.Select(o => ProcessData(o, options, minStopTime, minStopTimeInZone)).ToList();
            EnumerateVoyages(voyages);

            return voyages;
        }

        /// <summary>
        /// Replaces every "#" in a header with the voyage's 1-based number, so the second voyage's
        /// "# (" becomes "2 (".
        /// </summary>
        private void EnumerateVoyages(IList<Voyage> voyages)
        {
            for (int i = 1, count = voyages.Count + 1; i < count; i++)
            {
                var voyage = voyages[i - 1];
                voyage.Header = voyage.Header.Replace("#", i.ToString());
            }
        }
        
        /// <summary>
        /// Appends " №n" to Storage events only, counting 1, 2, … in list order. It runs after
        /// FilterEventsInZones, so merged visits are counted once.
        /// </summary>
        private void EnumerateStorageVisits(List<VoyageEvent> voyageEvents)
        {
            var events = voyageEvents.Where(o => o.EventType == EventType.Storage).ToList();
            for (int i = 1, count = events.Count + 1; i < count; i++)
            {
                var voyageEvent = events[i - 1];
                voyageEvent.Description = voyageEvent.Description + " №" + i;
            }
        }

        /// <summary>
        /// Assumes the first and last periods are moves, which GetVoyagesPeriods guarantees; the
        /// casts would give null otherwise. Events are built from a filtered clone of the periods,
        /// while the running distance "stage" is accumulated in order through moves, stops and
        /// breaks. At the end, each event's base periods are mapped back to the original periods.
        /// </summary>
        private Voyage ProcessData(VoyageData voyageData,
                                              VoyagesReportParams options, 
                                              TimeSpan minStopTime,
                                              TimeSpan minStopTimeInZone)
        {
            var firstMove = voyageData.Periods.First() as RouteMovePeriod;
            var lastMove = voyageData.Periods.Last() as RouteMovePeriod;
            var stage = 0.0;
            var voyageNumber = "Рейс # (" + firstMove.BeginDateTime.ToShortDateString() + " - " + lastMove.EndDateTime.ToShortDateString() + ")";
            var voyage = new Voyage
                             {
                                 BeginDateTime = firstMove.BeginDateTime,
                                 EndDateTime = lastMove.EndDateTime,
                                 Header = voyageNumber
                             };
            var newPeriods = FilterStops(voyageData.Periods, options, minStopTime, minStopTimeInZone);
            voyage.Events.Add(AddBaseData(firstMove, voyageData.BaseZoneStartFrom, true));
            // Holds the last move event seen just before a break. If a move period follows the
            // break and the break is still the last event, that earlier move event is removed. If
            // a stop follows the break instead, the move event is kept.
            VoyageEvent breakEvent = null;
            foreach (var period in newPeriods)
            {
                var lastEvent = voyage.Events.Last();                
                if (period is RouteMovePeriod)
                {
                    if (lastEvent.EventType == EventType.Break && breakEvent != null)
                    {
                        voyage.Events.Remove(breakEvent);
                        breakEvent = null;
                    }
                    var movePeriod = (RouteMovePeriod)period;
                    if (options.IncludeMovesAndStops)
                        voyage.Events.AddRange(ProcessMovePeriod(movePeriod, ref stage, voyage.VisitedZones, options));
                    else stage += movePeriod.CalcDistance();                    
                }
                if (period is RouteStopPeriod)
                {
                    if (lastEvent.EventType == EventType.Break)
                        breakEvent = null;
                    var stopPeriodEvent = ProcessStopPeriod((RouteStopPeriod) period, stage, voyage.VisitedZones, options);
                    if (stopPeriodEvent != null)
                    {
                        stopPeriodEvent.BasePeriods = new List<RoutePeriodBase> {period};
                        voyage.Events.Add(stopPeriodEvent);
                    }
                }
                if (period is RouteBreakPeriod)
                {
                    if (lastEvent.EventType == EventType.Move)
                        breakEvent = lastEvent;
                    voyage.HasBreakes = true;
                    var breakPeriodEvent = ProcessBreakPeriod((RouteBreakPeriod)period, ref stage, options);
                    if (breakPeriodEvent != null)
                    {
                        breakPeriodEvent.BasePeriods = new List<RoutePeriodBase> {period};
                        voyage.Events.Add(breakPeriodEvent);
                    }
                }
            }
            // FilterStops works on clones and can merge periods, so each event's base periods are
            // swapped for the original periods lying within the first base period's begin and end.
            // An event whose merged move covered several original periods then points at all of
            // them.
            foreach (var voyageEvent in voyage.Events)
            {
                if (voyageEvent.BasePeriods != null && voyageEvent.BasePeriods.Count != 0)
                {
                    var beginDateTime = voyageEvent.BasePeriods[0].BeginDateTime;
                    var endDateTime = voyageEvent.BasePeriods[0].EndDateTime;
                    voyageEvent.BasePeriods = voyageData.Periods.Where(o => o.BeginDateTime >= beginDateTime && o.EndDateTime <= endDateTime).ToList();
                }

            }
            var baseEnding = AddBaseData(lastMove, voyageData.BaseZoneEndAt, false);
            // The arrival event's begin is set to the voyage start, so it spans the whole voyage,
            // and its counter is the total distance.
            baseEnding.BeginDateTime = firstMove.BeginDateTime;
            baseEnding.StageCounter = stage;
            voyage.Events.Add(baseEnding);

            voyage.Events = FilterEventsInZones(voyage.Events, options);

            EnumerateStorageVisits(voyage.Events);
            
            voyage.BasePeriods = voyageData.Periods;
            voyage.Stage = stage;

            if (voyage.BasePeriods.Any(i => i.PeriodType == RoutePeriodType.Break))
                voyage.IsHaveBreakPeriod = true;
            return voyage;            
        }

        /// <summary>
        /// With control points on, the move is cut into pieces at each entry to and exit from a
        /// control zone. Pieces inside a zone carry the zone name and the counter at entry; pieces
        /// outside carry -1. For points outside, A, A, outside, the result is a piece up to the
        /// first A point, a piece through the A points labelled A, then a piece for the rest. A
        /// direct step from one zone into another does not split the piece, which then takes the
        /// later zone's name. A totals event for the whole period is always added last, and
        /// ProcessData's break handling depends on that order.
        /// </summary>
        private IEnumerable<VoyageEvent> ProcessMovePeriod(RouteMovePeriod period, ref double stageCounter, MapZoneCollection visitedZones, VoyagesReportParams options)
        {
            var result = new List<VoyageEvent>();
            var controlPoints = options.ControlPoints;
            var tempPoints = new List<RoutePoint>();
            var isNeighbourZones = false;
            var lastStageCounter = stageCounter;
            MapZone prevZone = null;
            if (options.UseControlPoints)
            {
                foreach (var point in period.Points)
                {
                    var currentZone = controlPoints.GetZoneContainsPoint(point);
                    tempPoints.Add(point);
                    if (currentZone != null && !isNeighbourZones)
                    {
                        var eventPointControl = GetMoveEvent(tempPoints, null, ref stageCounter);
                        eventPointControl.BasePeriods = new List<RoutePeriodBase> { period };
                        if (eventPointControl.BeginDateTime != eventPointControl.EndDateTime)
                            result.Add(eventPointControl);
                        // The boundary point starts the next piece too, so consecutive pieces
                        // share one point.
                        tempPoints = new List<RoutePoint> { point };
                    }
                    if (currentZone == null)
                    {
                        if (isNeighbourZones)
                        {
                            var eventPointControl = GetMoveEvent(tempPoints, prevZone, ref stageCounter);
                            eventPointControl.BasePeriods = new List<RoutePeriodBase> { period };
                            result.Add(eventPointControl);
                            tempPoints = new List<RoutePoint> { point };
                            visitedZones.Add(prevZone);
                        }
                    }
                    prevZone = currentZone;
                    isNeighbourZones = prevZone != null;
                }
            }

            // With control points off, tempPoints is empty and both dates are default, so only the
            // totals event is returned.
            var eventPeriod = GetMoveEvent(tempPoints, null, ref stageCounter);
            eventPeriod.BasePeriods = new List<RoutePeriodBase> { period };
            if (eventPeriod.EndDateTime != eventPeriod.BeginDateTime)
                result.Add(eventPeriod);
            var totalsEvent = GetMoveEvent(period);
            totalsEvent.BasePeriods = new List<RoutePeriodBase> { period };
            result.Add(totalsEvent);
            // The counter is reset to its start plus the whole period's distance, discarding what
            // the pieces added. The pieces share boundary points, and the total should not depend
            // on how the move was cut.
            stageCounter = lastStageCounter + totalsEvent.Stage;
            // Every piece gets the totals description, so all rows of one move show the same
            // distance and speed text.
            foreach (var voyageEvent in result.Where(i => i != totalsEvent))
                voyageEvent.Description = totalsEvent.Description;

            return result;
        }
        
        /// <summary>
        /// Makes the leave-base event at the move's begin time when leavingZone is true, or the
        /// arrive-at-base event at its end time otherwise, with zero distance figures.
        /// </summary>
        private VoyageEvent AddBaseData(RouteMovePeriod period, MapZone baseZone, bool leavingZone)
        {
            var currentDateTime = leavingZone ? period.BeginDateTime : period.EndDateTime;
            var description = leavingZone ? "Выезд из базы " : "Въезд на базу";
            var result = new VoyageEvent
                             {
                                 Address = "База \"" + baseZone.ZoneName + "\"",
                                 BeginDateTime = currentDateTime,
                                 EndDateTime = currentDateTime,
                                 Description = description,
                                 EventType = EventType.Base,
                                 Stage = 0.0,
                                 StageCounter = 0.0
                             };
            return result;
        }
        
        /// <summary>
        /// Wraps the points in a temporary move period only to measure distance. It advances
        /// stageCounter by that distance but reports the counter from before the move, and only for
        /// pieces inside a zone; others get -1. An empty list gives a zero-length event with
        /// default dates.
        /// </summary>
        private VoyageEvent GetMoveEvent(List<RoutePoint> points, MapZone currentZone, ref double stageCounter)
        {
            var movePeriod = new RouteMovePeriod { Points = points };
            var lastPoint = points.Count == 0 ? null : points.Last();
            var firstPoint = points.Count == 0 ? null : points.First();
            var distance = movePeriod.CalcDistance();
            var eventStageCounter = currentZone != null ? stageCounter : -1;
            stageCounter += distance;
            var zoneName = currentZone != null ? currentZone.ZoneName : string.Empty;
            var result = new VoyageEvent
                             {
                                 BeginDateTime = firstPoint != null ? firstPoint.DateTime : new DateTime(),
                                 EndDateTime = lastPoint != null ? lastPoint.DateTime : new DateTime(),
                                 EventType = EventType.Move,
                                 Stage = distance,
                                 StageCounter = eventStageCounter,
                                 Address = zoneName,
                                 IsMovePart = true
                             };
            return result;
        }

        /// <summary>
        /// Summary event for a whole move period. Its description gives distance and average speed
        /// to one decimal, for example 12.5 km over 30 min gives "12.5км. 25.0км/ч". A zero
        /// duration gives a non-finite double speed rather than an exception. First() and Last()
        /// throw on a period without points.
        /// </summary>
        private VoyageEvent GetMoveEvent(RouteMovePeriod period)
        {
            var distance = period.CalcDistance();
            var points = period.Points;
            var result = new VoyageEvent
                             {
                                 BeginDateTime = points.First().DateTime,
                                 EndDateTime = points.Last().DateTime,
                                 EventType = EventType.Move,
                                 Stage = distance,
                                 StageCounter = -1,
                                 Address = "Всего:"
                             };
            var description = new StringBuilder("Движение, ");
            description.Append(distance.ToString("0.0"));
            description.Append("км. ");
            var speed = distance/result.Duration.TotalHours;
            description.Append(speed.ToString("0.0"));
            description.Append("км/ч");
            result.Description = description.ToString();
            return result;
        }

        /// <summary>
        /// A stop whose position lies in a loading zone becomes a Storage event and marks that zone
        /// as visited. Any other stop becomes a Stop event, addressed by a GIS lookup using the
        /// last point's course, and is dropped when moves and stops are not listed. The zone is
        /// recorded in visitedZones before that filter, so it is counted even when no event is
        /// returned.
        /// </summary>
        private VoyageEvent ProcessStopPeriod(RouteStopPeriod period, double stageCounter, MapZoneCollection visitedZones, VoyagesReportParams options)
        {
            var zones = options.LoadingZones;
            var zone = zones.GetZoneContainsPoint(period.Lat, period.Lon);
            var zoneIsFound = zone != null;
            if (zoneIsFound) visitedZones.Add(zone);
            if (!options.IncludeMovesAndStops && !zoneIsFound) return null;            
            var eventType = zoneIsFound ? EventType.Storage : EventType.Stop;
            var address = zoneIsFound
                              ? zone.ZoneName
                              : ReportManager.GisManager.GetPointAddressbyCourse(period.Lat, period.Lon, false, period.Points.Last().Course,false);
            var description = zoneIsFound ? "Зона погрузки/разгрузки" : "Стоянка";
            var result = new VoyageEvent
                             {
                                 Address = address,
                                 BeginDateTime = period.BeginDateTime,
                                 EndDateTime = period.EndDateTime,
                                 Description = description,
                                 EventType = eventType,
                                 Stage = -1,
                                 StageCounter = stageCounter
                             };
            return result;
        }

        private VoyageEvent ProcessBreakPeriod(RouteBreakPeriod period, ref double stageCounter, VoyagesReportParams options)
        {
            // Uses the stored distance, or measures the points when it is zero. The counter is
            // advanced before IncludeBreaks is checked, so hiding breaks does not shift later
            // counters.
            var distance = period.Distance == 0 ? period.CalcDistance() : period.Distance;
            stageCounter += distance;
            if (!options.IncludeBreaks) return null;
            var result = new VoyageEvent
                             {
                                 BeginDateTime = period.BeginDateTime,
                                 EndDateTime = period.EndDateTime,
                                 Description = "Разрыв",
                                 EventType = EventType.Break,
                                 Stage = distance,
                                 StageCounter = -1
                             };
            return result;
        }

        /// <summary>
        /// event3 is the last event kept. With moves and stops listed, a Move lying between a kept
        /// Storage event and a following Storage event at the same address is dropped, and the
        /// later Storage is folded into the earlier one. Without moves, consecutive Storage events
        /// at the same address less than an hour apart are merged. For example, A ending 10:20 and
        /// A starting 11:05 merge; a start at 11:30 would not.
        /// </summary>
        private List<VoyageEvent> FilterEventsInZones(IList<VoyageEvent> events, VoyagesReportParams options)
        {
            var result = new List<VoyageEvent>();
            VoyageEvent event3 = null;
            var count = events.Count;
            for (var i = 0; i < count; i++)
            {
                var event1 = events[i];
                var event2 = i < events.Count - 1 ? events[i + 1] : null;
                if (options.IncludeMovesAndStops)
                {
                    if (event3 != null && event2 != null)
                    {
                        if (event1.EventType == EventType.Move && event3.EventType == EventType.Storage && event2.EventType == EventType.Storage && event3.Address == event2.Address)
                        {
                            event3.EndDateTime = event2.EndDateTime;
                            event3.StageCounter = event2.StageCounter;
                            // Skips the second Storage event, whose end time and counter were just
                            // copied into event3.
                            i++;
                        }
                        else
                        {
                            result.Add(event1);
                            event3 = event1;
                        }
                    }
                    else
                    {
                        result.Add(event1);
                        event3 = event1;
                    }
                }
                else if (event3 != null)
                {
                    if (event1.EventType == EventType.Storage && event3.EventType == EventType.Storage && event1.Address == event3.Address)
                    {
                        var timeSpan = event1.BeginDateTime.Subtract(event3.EndDateTime);
                        if (timeSpan < TimeSpan.FromHours(1.0))
                        {
                            event3.EndDateTime = event1.EndDateTime;
                            event3.StageCounter = event1.StageCounter;
                            continue;
                        }
                    }
                    result.Add(event1);
                    event3 = event1;
                }
                else
                {
                    result.Add(event1);
                    event3 = event1;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Works on a clone so the route's own periods, used for the map and for mapping events
        /// back, are not changed. Stops below the threshold are folded into the preceding period,
        /// and neighbouring moves are joined. For example, move 10:00–10:30, a 3-minute stop
        /// outside any zone with a 5-minute threshold, then move 10:33–11:00 end up as one move
        /// from 10:00 to 11:00.
        /// </summary>
        private List<RoutePeriodBase> FilterStops(List<RoutePeriodBase> periods, VoyagesReportParams options, TimeSpan minStopTime, TimeSpan minStopTimeInZone)
        {
            var resultPeriods = new List<RoutePeriodBase>();
            var clonedPeriods = ZalbeNex.Common.Cloneable<RoutePeriodBase>.CloneList(periods).ToList();
            var zones = options.LoadingZones;
            RoutePeriodBase lastPeriod = null;
            var count = clonedPeriods.Count;
            for (var i = 0; i < count; i++)
            {
                var period = clonedPeriods[i];
                if (period is RouteStopPeriod)
                {
                    var stopPeriod = (RouteStopPeriod)period;
                    var zonePeriod = zones.GetZoneContainsPoint(stopPeriod.Lat, stopPeriod.Lon);
                    // && binds tighter than ||, so a stop is kept when it is in a zone and lasts
                    // at least minStopTimeInZone, or is outside and lasts strictly longer than
                    // minStopTime, or is the first period.
                    if (zonePeriod != null && stopPeriod.Duration >= minStopTimeInZone || zonePeriod == null && stopPeriod.Duration > minStopTime || lastPeriod == null)
                        resultPeriods.Add(period);
                    else
                    {
                        lastPeriod.Points.AddRange(period.Points);
                        lastPeriod.EndDateTime = period.EndDateTime;
                    }
                }
                else if (lastPeriod is RouteMovePeriod && period is RouteMovePeriod)
                {
                    lastPeriod.EndDateTime = period.EndDateTime;
                    lastPeriod.Points.AddRange(period.Points);
                }
                else
                    resultPeriods.Add(period);
                // After a merge, lastPeriod already ends where this period ends, so it stays as
                // the accumulating period. That is how the joined move in the example above
                // absorbs the second move.
                if (lastPeriod == null || lastPeriod.EndDateTime != period.EndDateTime)
                    lastPeriod = period;
            }
            return resultPeriods;
        }

        #region Nested type: VoyageData

        /// <summary>
        /// The periods of one voyage, in route order, together with the base zones where it started
        /// and ended. The zones hold new empty MapZone objects until GetVoyagesPeriods fills them.
        /// </summary>
        private class VoyageData
        {
            public List<RoutePeriodBase> Periods { get; set; }
            public MapZone BaseZoneStartFrom { get; set; }
            public MapZone BaseZoneEndAt { get; set; }

            public VoyageData()
            {
                Periods = new List<RoutePeriodBase>();
            }
        }

        #endregion
    }
}
