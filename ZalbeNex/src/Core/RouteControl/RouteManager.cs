/*
 * Runs route control for vehicles as a map-tool plugin: it adds toolbar buttons and dock handlers
 * to the host, loads route tracks and a journal from the settings folder, and builds one control
 * formular for each vehicle that has an issue on a route today. A background thread ticks every 25
 * ms. While online control is on, each tick sets every formular's step from its vehicle's status,
 * follows the vehicle along its track and through its planned zones, queues status rows, and hands
 * them and the journal to the online window. The online button turns control on and off, and
 * turning it off saves the journal.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
#region -- Imports --
using System.IO;
using System.Windows.Forms;
using NLog;
using Scout.Common.Helpers;
using ZalbeNex.Core.Reports;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Controls;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.RouteControl;
using Telerik.WinControls.UI.Docking;

#endregion

namespace ZalbeNex.Core.RouteControl
{
    /// <summary>
    /// All route-control state lives here: the UI thread changes it through the button handlers,
    /// and the control thread reads and updates the formulars on every tick.
    /// </summary>
    public class RouteManager : IDisposable, IMapTool
    {
        #region private fields declaration

        /// <summary>
        /// The status rows built by AddRouteControlMessage in a tick of the control thread;
        /// UpdateOnlineRoute hands them on and empties the list.
        /// </summary>
        private readonly List<RouteControlMessage> _controlMessages;
        /// <summary>
        /// The background loop running DoWork. It starts at the end of the constructor and is
        /// stopped by Dispose or Shutdown.
        /// </summary>
        private readonly Thread _controlThread;
        private readonly Logger _logger;
        private RadDock _dockingManager;
        private IPluginHost _host;
        private MapZoneFileCollection _mapZoneFiles;
        private ToolStripButton _routeAssignButton;
        private ToolStripButton _routeEditorButton;
        private RouteEditorForm _routeEditorForm;
        private readonly RouteOnlineForm _routeOnlineForm;
        private ToolStripButton _routeOnlineButton;

        /// <summary>
        /// Gates each tick's work in DoWork and UpdateEvents. EnableOnline sets it and
        /// DisableOnline clears it.
        /// </summary>
        private bool _enabled;
        /// <summary>
        /// DoWork keeps looping while this is true. The constructor sets it before starting the
        /// thread, and Dispose and Shutdown clear it.
        /// </summary>
        private bool _shutdown;

        #endregion

        #region public fields declaration

        public List<ListViewItem> ListViewItems;

        #endregion
        #region public property declaration

        /// <summary>
        /// The journal: LoadEvents reads it from RouteJournal.xml, ProcessEvents adds to it and
        /// SaveEvents writes it back.
        /// </summary>
        public List<RouteControlJournalEvent> Events
        {
            get;
            set; }

        /// <summary>
        /// HandleRoutes steps these formulars on every tick. InitControlFormulars replaces the
        /// whole list rather than editing it.
        /// </summary>
        public List<RouteControlFormular> ControlFormulars
        {
            get;
            set; }

        public ReportManager ReportManager
        {
            get;
            set; }

        public Config Settings
        {
            get;
            set;
        }

        /// <summary>
        /// InitControlFormulars replaces this together with ControlFormulars.
        /// </summary>
        public VehicleCollection Vehicles
        {
            get;
            set;

        }

        public string ConnectionString
        {
            get;
            set;
        }

        public IMapControl MapControl
        {
            get;
            set;
        }

        /// <summary>
        /// Routes loaded from the Routes folder. InitControlFormulars looks up today's issue for
        /// each vehicle in them.
        /// </summary>
        public RouteTrackCollection ControlTracks
        {
            get;
            set;
        }

        public Form OwnerForm
        {
            get;
            set;
        }

        public ToolStripButton RouteAssignButton
        {
            get
            {
                return _routeAssignButton;
            }
            set
            {
                _routeAssignButton = value;
                
            }
        }

        /// <summary>
        /// The program's zones, which the routes' zones are chosen from.
        /// </summary>
        public MapZoneFileCollection MapZoneFiles
        {
            get { return _mapZoneFiles; }
        }

        /// <summary>
        /// Setting this attaches RouteOnlineButtonCheckedChanged on every set. Register fills the
        /// field directly and attaches the handler once itself.
        /// </summary>
        public ToolStripButton RouteOnlineButton
        {
            get
            {
                return _routeOnlineButton;
            }
            set
            {
                _routeOnlineButton = value;
                _routeOnlineButton.CheckedChanged += RouteOnlineButtonCheckedChanged;
                
            }
        }

        public GisManager GisManager
        {
            get;
            set;
        }

        /// <summary>
        /// IMapTool members: the tool supplies no image or button of its own, and the Button setter
        /// ignores its value.
        /// </summary>
        public Bitmap ToolImage
        {
            get { return null; }
        }

        public ToolStripButton Button
        {
            get { return null; }
            set { }
        }

        public IPluginHost Host {
            get
            {
                return _host;
            }
            set
            {
                _host = value;
                
            }
        }

        public RouteControlReportBuilder ReportBuilder
        {
            get;
            set;
        }

        #endregion

        #region constructors

        /// <summary>
        /// The order matters. Register needs the host's docking manager and toolbar, and the zones
        /// need ReportManager. LoadEvents needs Host.Vehicles and GisManager, so both are set
        /// before it runs. The control thread starts last, once the formulars exist.
        /// </summary>
        public RouteManager(IPluginHost setHost, ReportManager setReportManager, GisManager gm)
        {
            Events = new List<RouteControlJournalEvent>();
            ControlFormulars = new List<RouteControlFormular>();
            Vehicles= new VehicleCollection();
            _controlMessages = new List<RouteControlMessage>();
            ReportManager = setReportManager;
            _logger = LogManager.GetCurrentClassLogger();
            _routeOnlineForm = new RouteOnlineForm(this);
            // The form stays hidden; it is docked only when the online button is checked.
            _routeOnlineForm.Hide();
            Settings = Config.Instance;
            GisManager = gm;
            Register(setHost);
            // ReportManagerGeoZoneGroupChanged rebuilds this whenever the report manager's zone
            // groups change.
            _mapZoneFiles = MapZoneFileCollection.FromGeoZones(ReportManager.GeoZoneGroups);
            ReportManager.GeoZoneGroupChanged += ReportManagerGeoZoneGroupChanged;
            MapControl = GisManager.MapControl;
            ControlTracks = new RouteTrackCollection();

            InitEvents();
            LoadEvents();
            _shutdown = true;
            // A background thread, so it does not keep the process alive on exit.
            _controlThread = new Thread(DoWork) { IsBackground = true };
            _controlThread.Start();
            ListViewItems = new List<ListViewItem>();

        }

        #endregion

        #region private methods

        /// <summary>
        /// Fills in a sample formular with one route description and a control parameter of 90,
        /// plus two sample tracks. LoadEvents, which the constructor calls next, replaces
        /// ControlTracks and ControlFormulars, so these entries do not outlast construction.
        /// </summary>
        private void InitEvents()
        {
            
            RouteDesc rd;

            string regNumber;
            regNumber = "деж16";

            var v = new VehicleControlFormular( );
            rd = new RouteDesc(VehicleType.Transport);
            v.AddDesc(rd);

            var rc = new RouteControlParam(90);
            v.AddParam(rc);
            
            v.RegNumber = regNumber;
            ControlFormulars.Add(v);
            
            var t = new RouteTrack
            {
                FileName = "Mogilev_Belane.track",
                Name = "Могилёв-Белынкович"
            };
            ControlTracks.Add(t);

            t = new RouteTrack
            {
                FileName = "Belane_Mogilev.track",
                Name = "Белыничи-Могилёв"
            };
            ControlTracks.Add(t);


        }

        /// <summary>
        /// The route control's data beside the settings: its routes (Routes\routes.cfg and the route
        /// files it lists) and its journal (RouteJournal.xml); the vehicles on the routes follow.
        /// </summary>
        public void LoadEvents()
        {
            // The data files sit beside the settings file, in its folder.
            var folder = Path.GetDirectoryName(Config.FileName);
            ControlTracks = RouteTrackCollection.Load(Path.Combine(folder, "Routes"));
            // When loading yields null, the journal starts empty.
            Events = SerializationHelper.LoadFromFile<List<RouteControlJournalEvent>>(Path.Combine(folder, "RouteJournal.xml"))
                     ?? new List<RouteControlJournalEvent>();
            // Runs after the tracks load, since the formulars are built from ControlTracks.
            InitControlFormulars();
        }

        /// <summary>
        /// Writes the journal to the same file that LoadEvents reads. DisableOnline calls this, and
        /// EnableOnline's LoadEvents reads it back.
        /// </summary>
        public void SaveEvents()
        {
            SerializationHelper.SaveToFile(Path.Combine(Path.GetDirectoryName(Config.FileName), "RouteJournal.xml"), Events);
        }

        /// <summary>
        /// A formular for each vehicle that today's timetable of a route puts on an issue of it: the
        /// route (a day of it, with the issue's planned visits to its zones, each at its place on the
        /// track), the issue with its departure and return, and the control's values. The vehicles
        /// stand in Vehicles in the formulars' order, and the map follows each on its route.
        /// </summary>
        private void InitControlFormulars()
        {
            var today = DateTime.Today;
            var settings = Settings.RouteManagerSettings;
            var formulars = new List<RouteControlFormular>();
            var vehicles = new VehicleCollection();
            foreach (Vehicle vehicle in Host.Vehicles)
            {
                // Cleared first, so a vehicle with no issue on any route today loses the track it
                // was shown with before.
                GisManager.SetControlTrack(vehicle, null);
                foreach (RouteTrack track in ControlTracks)
                {
                    // Finds the timetable that puts this vehicle on this track today. A null
                    // result skips the track.
                    var issueTable = track.FindIssueTable(vehicle.RegNumber, today, settings.IssueGroups);
                    // IssueGroups chooses the issue set: 0 takes Issues and any other value takes
                    // IceIssues. The issue is found by the matched table's name.
                    var issue = issueTable == null ? null : (settings.IssueGroups == 0 ? track.Issues : track.IceIssues)[issueTable.TableName];
                    if (issue == null)
                    {
                        continue;
                    }
                    // A copy for today that shares the track's points and zones but gets its own
                    // zone formulars with today's planned times.
                    var day = new RouteTrack(track.FileName) { Name = track.Name, Points = track.Points, Zones = track.Zones,
                                                               ZoneFormulars = RouteControlHelper.FillPlanFormulars(track.Zones, issueTable, today) };
                    foreach (var zone in day.ZoneFormulars)
                    {
                        var mapZone = (MapZone)zone.Zone;
                        // Each zone is placed at the track point nearest the centre of its
                        // bounding box; for example, south 53.80 and north 53.90 give a latitude
                        // of 53.85. With no nearest point, the zone gets no point and a distance
                        // of 0.
                        var place = day.GetNearestWayPoint((mapZone.SouthLat + mapZone.NorthLat) / 2, (mapZone.WestLon + mapZone.EastLon) / 2);
                        zone.GisPoint = place == null ? null : place.Value.GisPoint;
                        zone.Distance = place == null ? 0 : place.Value.Distance;
                    }
                    // Departure is the first zone's planned time and return is the last one's.
                    // Both stay null when the day has no zones.
                    issue.DepartureDateTime = day.ZoneFormulars.Select(z => (DateTime?)z.PlanDateTime).FirstOrDefault();
                    issue.ReturningDateTime = day.ZoneFormulars.Select(z => (DateTime?)z.PlanDateTime).LastOrDefault();
                    var formular = new VehicleControlFormular
                        {
                            Vehicle = vehicle, RegNumber = vehicle.RegNumber, CurrentIssue = issue, ControlTrack = track, ControlTimeStart = DateTime.Now
                        };
                    formular.AddDesc(new RouteDesc(vehicle.Type) { Track = day });
                    // Each formular gets the configured MaxDeltaTime as its control parameter,
                    // unlike the fixed 90 in InitEvents.
                    formular.AddParam(new RouteControlParam(settings.MaxDeltaTime));
                    formulars.Add(formular);
                    vehicles.Add(vehicle);
                    GisManager.SetControlTrack(vehicle, day);
                    // Only the first track with an issue counts, so each vehicle gets at most one
                    // formular.
                    break;
                }
            }
            // Both lists are built locally and assigned only once complete.
            Vehicles = vehicles;
            ControlFormulars = formulars;
        }

        private IssueCollection GetCurrentIssues(RouteTrack controlTrack)
        {
            // Returns the issues of the first formular whose route description holds this track,
            // or null when none does.
            return ControlFormulars.Find(o => o.Desc.Track == controlTrack)?.Issues;
            
        }

        /// <summary>
        /// Adds the plugin's three images and three buttons to the host and wires their handlers.
        /// </summary>
        private void Register(IPluginHost aHost)
        {
            _host = aHost;
            _dockingManager = _host.DockingManager;
            _dockingManager.DockWindowAdded += DockingManagerDockWindowAdded;
            _dockingManager.DockWindowClosed += DockingManagerDockWindowClosed;

            _host.DockingManagerImageList.Images.Add("control", Properties.Resources.car_control);
            _host.DockingManagerImageList.Images.Add("online", Properties.Resources.car_online);
            _host.DockingManagerImageList.Images.Add("transport_route", Properties.Resources.transport_route);
            _routeAssignButton = AddToolStripButton("transport_route", _host.DockingManagerImageList.Images["control"]);
            _routeOnlineButton = AddToolStripButton("online", _host.DockingManagerImageList.Images["online"]);
            _routeOnlineButton.CheckOnClick = true;
            _routeEditorButton = AddToolStripButton("transport_route", Properties.Resources.route);
            // Set before the CheckedChanged handler is attached at the end, so it enables nothing.
            // The form is hidden here, so the button starts unchecked.
            RouteOnlineButton.Checked = _routeOnlineForm.Visible;
            
            RouteAssignButton.Checked = false;
            // The assign button is not CheckOnClick, so ButtonCheckedChanged toggles its check
            // itself.
            _routeAssignButton.Click += ButtonCheckedChanged;
            _routeEditorButton.Click += RouteControlButtonCheckedChanged;
            _routeOnlineButton.CheckedChanged += RouteOnlineButtonCheckedChanged;

        }

        private void DockingManagerDockWindowAdded(object sender, DockWindowEventArgs e)
        {
            
        }

        /// <summary>
        /// Both branches uncheck the online button. So closing any dock window while the button is
        /// checked turns online control off through RouteOnlineButtonCheckedChanged.
        /// </summary>
        private void DockingManagerDockWindowClosed(object sender, DockWindowEventArgs e)
        {
            var routeEditorForm = e.DockWindow as RouteOnlineForm;
            if (routeEditorForm == null) {
                RouteOnlineButton.Checked = false;
                return;
            }

            RouteOnlineButton.Checked = false;
        }

        /// <summary>
        /// Adds a 70×70 button, image above text, to the host's main toolbar. The button is hidden,
        /// tagged with the plugin's tag and named after its text.
        /// </summary>
        private ToolStripButton AddToolStripButton(string name, Image bitmap)
        {
            var newToolStripButton = new ToolStripButton(name);
            Host.MainToolStrip.Items.Add(newToolStripButton);
            newToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
            newToolStripButton.ImageAlign = ContentAlignment.MiddleCenter;
            newToolStripButton.Size = new Size(70, 70);
            newToolStripButton.TextAlign = ContentAlignment.BottomCenter;
            newToolStripButton.TextImageRelation = TextImageRelation.ImageAboveText;
            newToolStripButton.Visible = false;
            newToolStripButton.Image = bitmap;
            newToolStripButton.Tag = "RouteControlPlugin";
            newToolStripButton.Name = name;
            return newToolStripButton;
        }

        /// <summary>
        /// Each tick runs in this order: HandleRoutes queues status rows into _controlMessages,
        /// UpdateOnlineRoute hands them to the online window, then UpdateEvents passes on the
        /// journal. This order lets a tick's rows reach the window in that same tick.
        /// </summary>
        private void DoWork()
        {
            while (_shutdown)
            {
                if (_enabled)
                {
                    this.HandleRoutes(DateTime.Now);
                    this.UpdateOnlineRoute(_controlMessages);
                    this.UpdateEvents(Events);
                    
                    
                }

                // Sleeps even while disabled, so the thread wakes at most about 40 times a second.
                Thread.Sleep(25);
            }
        }

        private void HandleRoutes(DateTime dt)
        {
            // Walks the formulars nested in each route formular. Each vehicle formular is stepped
            // once per tick, with the same time for all.
            foreach (RouteControlFormular formular in this.ControlFormulars)
            {
                foreach (VehicleControlFormular ControlFormular in formular.ControlFormulars)
                {
                    HandleStateMachine(dt, ControlFormular);
                }
            }
        }

        /// <summary>
        /// The step is refreshed from the vehicle's status whether or not the vehicle is online;
        /// only online vehicles get their step handled. Waiting can add the departure event through
        /// CheckRouteBegin. OnRoute and OnPause can add the break event through
        /// CheckRouteBreakTime, then share the same following and zone handling.
        /// </summary>
        private void HandleStateMachine(DateTime dt, VehicleControlFormular vf)
        {
            var controlStep = this.CheckActualData(vf);
            if (vf.Vehicle.IsOnLine)
            {
                switch (vf.ControlStep)
                {
                    case RouteControlStep.Waiting:
                        CheckRouteBegin(vf.Desc.Track, vf.CurrentIssue, dt, vf.ControlParams);
                        return;

                    case RouteControlStep.OnRoute:
                        CheckRouteBreakTime(vf.CurrentIssue, dt, RouteControlStep.OnRoute);
                        this.HandleOnRoute(vf, vf.Desc.Track, vf.ControlParams);
                        return;

                    case RouteControlStep.OnPause:
                        CheckRouteBreakTime(vf.CurrentIssue, dt, RouteControlStep.OnPause);
                        this.HandleOnRoute(vf, vf.Desc.Track, vf.ControlParams);
                        return;

                    case RouteControlStep.Completed:
                        return;
                }
            }
        }

        /// <summary>
        /// ControlChanged is true only for the tick in which the step, zone, stage or direction
        /// differs from the last tick's. After the check, the current values are copied into the
        /// Prev fields.
        /// </summary>
        private static void CheckVehicleDataChanged(VehicleControlFormular vf)
        {
            bool flag = vf.ControlStep != vf.PrevControlStep || vf.ControlZone != vf.PrevControlZone || vf.ControlStage != vf.PrevControlStage || vf.ControlDirection != vf.PrevControlDirection;
            
            vf.ControlChanged = flag;

            vf.PrevControlStep = vf.ControlStep;
            vf.PrevControlZone = vf.ControlZone;
            vf.PrevControlStage = vf.ControlStage;
            vf.PrevControlDirection = vf.ControlDirection;
        }

        /// <summary>
        /// In this class the step is set only here, from the vehicle's own status. The steps
        /// returned by the route and break checks do not change it.
        /// </summary>
        private RouteControlStep CheckActualData(VehicleControlFormular vf)
        {
            var vehicleStatus = vf.Vehicle.Status;
            var controlStatus = vehicleStatus.Status;
            switch (controlStatus)
            {
                case VehicleTrackStatus.Complete:
                    vf.ControlStep = RouteControlStep.Completed;
                    break;
                case VehicleTrackStatus.Production:
                    vf.ControlStep = RouteControlStep.OnRoute;
                    break;
                case VehicleTrackStatus.Pause:
                    vf.ControlStep = RouteControlStep.OnPause;
                    break;
                default:
                    vf.ControlStep = RouteControlStep.Waiting;
                    break;
            }

            CheckVehicleDataChanged(vf);
            return vf.ControlStep;
        }

        /// <summary>
        /// An issue counts as completed once it has both a departure and a return time. A missing
        /// issue counts as not completed.
        /// </summary>
        private bool CheckIssueCompleted(VehicleControlFormular vf)
        {
            if (vf.CurrentIssue == null)
                return false;
            return vf.CurrentIssue.DepartureDateTime.HasValue &&
                   vf.CurrentIssue.ReturningDateTime.HasValue;
        }

        /// <summary>
        /// Builds one status row for the online table and appends it to _controlMessages. Rows with
        /// a route name also go into the formular's own message list.
        /// </summary>
        private void AddRouteControlMessage(VehicleControlFormular vehicleFormular, ZoneFormular zoneFormular, string message, TimeSpan span, RouteControlStep step)
        {
            var routeControlMessage = new RouteControlMessage();
            Vehicle vehicle = vehicleFormular.Vehicle;

            routeControlMessage.Name = vehicle.RegNumber;
            // Steps up to Waiting show no route name.
            routeControlMessage.Route = (step <= RouteControlStep.Waiting ? "" : vehicleFormular.Desc.TrackName);
            routeControlMessage.Place = vehicleFormular.Vehicle.Places;
            routeControlMessage.Speed = $"{vehicleFormular.Vehicle.Speed:0.0} {"км/ч"}";
            
            string text = "";
            TimeSpan t = DateTime.Now - vehicleFormular.Vehicle.LastUpdateTime;
            // Updates within the last 24 hours show as a short time; older ones show their date as
            // well.
            text = (t < TimeSpan.FromHours(24.0)) ? $"{vehicleFormular.Vehicle.LastUpdateTime:t}" : $"{vehicleFormular.Vehicle.LastUpdateTime}";
            routeControlMessage.VehicleTime = text;
            routeControlMessage.Plan = (zoneFormular != null) ? zoneFormular.GeoZoneName : "---";
            // The planned time is shown only when there is a planned zone.
            if (routeControlMessage.Plan != "---")
            {
                string value = $"{zoneFormular.PlanDateTime:t}";
                routeControlMessage.PlanTime = value;
            }

            routeControlMessage.Issue = ((vehicleFormular.CurrentIssue != null) ? vehicleFormular.CurrentIssue.ToString() : "---");
            TrackPlaceFormular currentPoint = new TrackPlaceFormular();
            // Finds the vehicle's place on its track. Its GeneralIndicator is compared with the
            // issue's below.
            bool result = GisManager.SearchWayPoint(vehicle, ref currentPoint, ref message);
            double? currentValue = default(double?);
            double? pviValue = default(double?);
            double? productivity = default(double?);
            if (vehicleFormular.CurrentIssue != null)
            {
                var issue = vehicleFormular.CurrentIssue;
                pviValue = issue.GeneralIndicator;

                currentValue = currentPoint.GeneralIndicator;
                productivity = issue.PeformanceIndex;

            }
            // Delta is the gap between the place's indicator and the issue's, as a percentage of
            // the issue's performance index. For example, 12 against 10 with an index of 40 gives
            // 5.00. Without a control track, a found place or either value, it shows ---.
            routeControlMessage.Delta = vehicleFormular.ControlTrack != null
                ? result && currentValue.HasValue && pviValue.HasValue
                    ? $"{((currentValue.Value - pviValue.Value) * 100.0 / productivity.Value):F}"
                    : "---"
                : "---";
            routeControlMessage.Span = span;
            routeControlMessage.Status = (vehicleFormular.Desc.Track != null) ? step.ToString() : "---";
            routeControlMessage.Latitude = vehicleFormular.Vehicle.Lat;
            routeControlMessage.Longitude = vehicleFormular.Vehicle.Lon;
            routeControlMessage.Course = vehicleFormular.Vehicle.Course;
            routeControlMessage.Step = step;
            // Rows with no route name, such as those for steps up to Waiting, reach only the
            // online table.
            if (!string.IsNullOrWhiteSpace(routeControlMessage.Route.Trim()))
            {
                vehicleFormular.ControlMessages.Add(routeControlMessage);
            }

            _controlMessages.Add(routeControlMessage);
        }

        #endregion

        /// <summary>
        /// Follows a vehicle along its track between control points. When the sign test below
        /// fires, it reports OnRoute and moves the current zone on to the predicted one. A standing
        /// vehicle is reported after 5 minutes. Arrival at zones is left to HandleControlZone.
        /// </summary>
        private void HandleOnRoute(VehicleControlFormular vehicleFormular, RouteTrack track, RouteControlParams stateParams)
        {
            var currentDt = DateTime.Now;
            bool switchZone = false;
            var vehicle = vehicleFormular.Vehicle;
            // While either control point is unset, SearchPosition seeds both with the track's
            // first point and sets WayPoint.
            if (vehicleFormular.PrevСontrolGisPoint == null || vehicleFormular.ControlGisPoint == null)
            {
                SearchPosition(vehicle, track, currentDt, stateParams);
            }

            if (vehicleFormular.PrevСontrolGisPoint != null && vehicleFormular.ControlGisPoint != null)
            {
                if (vehicle.Speed > double.Epsilon)
                {
                    double latitude = vehicle.Lat;
                    double longitude = vehicle.Lon;
                    
                    // The track point nearest the vehicle's reported position, kept as WayPoint
                    // for HandleControlZone.
                    TrackPlaceFormular? nearestWayPoint = vehicleFormular.Desc.Track.GetNearestWayPoint(latitude, longitude);
                    vehicleFormular.WayPoint = nearestWayPoint;
                    if (vehicleFormular.WayPoint.HasValue)
                    {
                        TrackPlaceFormular? nearPoint = vehicleFormular.Desc.Track.GetNearestWayPoint(vehicleFormular.ControlGisPoint.Lat, vehicleFormular.ControlGisPoint.Lon);
                        if (nearPoint.HasValue)
                        {
                            // The difference of the two points' Distance values; for example, 1200
                            // for the vehicle and 1500 for the control point give -300.
                            double differenc = vehicleFormular.WayPoint.Value.Distance - nearPoint.Value.Distance;
                            // The test fires when the difference has the opposite sign to the
                            // vehicle point's GeneralIndicator, or to the Distance of the point
                            // nearest the previous control point. For example, -300 with an
                            // indicator of 2 gives -600, which is below zero.
                            if (differenc * vehicleFormular.WayPoint.Value.GeneralIndicator < 0.0 ||
                                         differenc * vehicleFormular.Desc.Track.GetNearestWayPoint(
                                             vehicleFormular.PrevСontrolGisPoint.Lat,
                                             vehicleFormular.PrevСontrolGisPoint.Lon).Value.Distance < 0.0)
                            {
                                // The control point falls back to the previous one, and switchZone
                                // defers the zone change until HandleControlZone has run.
                                vehicleFormular.ControlGisPoint = vehicleFormular.PrevСontrolGisPoint;
                                
                                vehicleFormular.DistanceTarget = vehicleFormular.WayPoint.Value;
                                var time = DateTime.Now - vehicleFormular.ControlTimeStart;
                                AddRouteControlMessage(vehicleFormular, vehicleFormular.ControlZone, "", time, RouteControlStep.OnRoute);
                                switchZone = true;                                
                            }
                            
                        }
                    }
                }
                else
                {
                    // Speed at or below epsilon is treated as standing still, but it is only
                    // reported once the vehicle was last seen moving more than 5 minutes ago.
                    if (vehicleFormular.VelocityControlTime + TimeSpan.FromMinutes(5.0) < DateTime.Now)
                    {
                        TimeSpan t = DateTime.Now - vehicleFormular.ControlTimeStart;
                        AddRouteControlMessage(vehicleFormular, vehicleFormular.ControlZone, "", t, RouteControlStep.Standing);
                    }
                }

            }

            // Runs on every call, moving or not. It may set a current zone itself before the
            // switch below replaces it.
            HandleControlZone(vehicleFormular, currentDt, stateParams);
            if (switchZone)
            {
                // Both old zones lose IsNow before the predicted zone becomes current and is
                // marked live.
                if (vehicleFormular.ControlZone != null)
                {
                    vehicleFormular.ControlZone.IsNow = false;
                }

                if (vehicleFormular.PredictedControlZone != null)
                {
                    vehicleFormular.PredictedControlZone.IsNow = false;
                }

                vehicleFormular.ControlZone = vehicleFormular.PredictedControlZone;
                if (vehicleFormular.ControlZone != null)
                {
                    vehicleFormular.ControlZone.IsNow = true;
                }
            }
            // Refreshed only while the vehicle moves, so the standing check above measures from
            // when it stopped.
            if (vehicle.Speed > double.Epsilon)
            {
                vehicleFormular.VelocityControlTime = DateTime.Now;
            }
            // The previous point advances only while OnRoute, so during a pause it keeps the last
            // point from the route.
            if (vehicleFormular.ControlStep == RouteControlStep.OnRoute)
            {
                vehicleFormular.PrevСontrolGisPoint = vehicleFormular.ControlGisPoint;
            }

        }

        /// <summary>
        /// Returns the first zone planned at most 90 minutes before dt; for example, a plan of
        /// 10:00 matches 11:30 but not 11:31.
        /// </summary>
        private static ZoneFormular GetPlanZoneByTime(IEnumerable<ZoneFormular> fc, DateTime dt)
        {
            return fc.FirstOrDefault(f => f.PlanDateTime <= dt && dt <= f.PlanDateTime + TimeSpan.FromMinutes(90.0));
        }

        /// <summary>
        /// When no zone is current, works out a predicted zone and marks arrival if the vehicle has
        /// come up to it along the track, its place name matches a zone, or it lies on the track within
        /// DefaultTrackPorog. Any current zone resets the stage to 0.
        /// </summary>
        private void HandleControlZone(VehicleControlFormular vehicleFormular, DateTime dt, RouteControlParams stateParams)
        {
            string message = "";
            Vehicle vehicle = vehicleFormular.Vehicle;
            // Arrival is looked for only while no zone is current and live; otherwise the target
            // just follows WayPoint.
            if (vehicleFormular.ControlZone == null || !vehicleFormular.ControlZone.IsNow)
            {

                TrackPlaceFormular currentPoint = new TrackPlaceFormular();
                // Nothing changes this tick unless GisManager finds the vehicle's place on its
                // track.
                if (GisManager.SearchWayPoint(vehicle, ref currentPoint, ref message))
                {

                    if (vehicleFormular.PredictedControlZone == null || !vehicleFormular.PredictedControlZone.IsNow)
                    {

                        // A new prediction is made only while none is live.
                        var zoneFormular = FindNearestZoneFormular(vehicleFormular.Desc.Track.ZoneFormulars, vehicleFormular.Vehicle.RegNumber, dt);
                        vehicleFormular.PredictedControlZone = zoneFormular;
                        if (vehicleFormular.PredictedControlZone != null)
                        {

                            // Counts as arrival once the vehicle's place has reached the predicted
                            // zone's distance, for example 2300 against a zone at 2250.
                            if (currentPoint.Distance >= vehicleFormular.PredictedControlZone.Distance)
                            {

                                // Reads WayPoint as last set by HandleOnRoute or SearchPosition.
                                vehicleFormular.DistanceTarget = vehicleFormular.WayPoint.Value;
                                vehicleFormular.ControlZone = vehicleFormular.PredictedControlZone;
                                vehicleFormular.ControlZone.IsNow = true;
                                AddRouteControlMessage(vehicleFormular, vehicleFormular.ControlZone, "", default(TimeSpan),
                                    RouteControlStep.Arrived);
                                vehicleFormular.ControlGisPoint = vehicleFormular.PredictedControlZone.GisPoint;
                            }
                            else
                            {

                                // Otherwise arrival is taken from the place name. A
                                // case-insensitive match with any planned zone's name makes the
                                // predicted zone current, not the matched one.
                                var formular =
                                    vehicleFormular.Desc.Track.ZoneFormulars.Find(
                                        z =>
                                            z.GeoZoneName.ToLower()
                                                .Equals(vehicle.Places.ToLower())); 
                                if (formular != null)
                                {

                                    vehicleFormular.ControlZone = vehicleFormular.PredictedControlZone;
                                    vehicleFormular.ControlZone.IsNow = true;
                                    AddRouteControlMessage(vehicleFormular, vehicleFormular.ControlZone, "",
                                        default(TimeSpan), RouteControlStep.Arrived);
                                    vehicleFormular.ControlGisPoint = vehicleFormular.PredictedControlZone.GisPoint;
                                }
                            }
                        }
                        else
                        {

                            // With no zone predicted, being on the track within DefaultTrackPorog
                            // reports Arrived but leaves the current zone as it is. So the row's
                            // plan shows --- when there is no current zone.
                            bool isPointOnTrack = IsPointOnTrack(vehicleFormular.Desc.Track, vehicle.Lat,
                                vehicle.Lon, this.Settings.DefaultTrackPorog);
                            if (isPointOnTrack)
                            {
                                vehicleFormular.DistanceTarget = vehicleFormular.WayPoint.Value;
                                AddRouteControlMessage(vehicleFormular, vehicleFormular.ControlZone, "", default(TimeSpan),
                                    RouteControlStep.Arrived);
                                vehicleFormular.ControlGisPoint = vehicleFormular.WayPoint.Value.GisPoint;
                            }
                        }
                    }
                    
                    else
                    {
                        // A live prediction becomes the current zone once the vehicle is on the
                        // track within DefaultTrackPorog.
                        if (IsPointOnTrack(vehicleFormular.Desc.Track, vehicle.Lat, vehicle.Lon,
                            Settings.DefaultTrackPorog))
                        {
                            vehicleFormular.DistanceTarget = vehicleFormular.WayPoint.Value;
                            vehicleFormular.ControlZone = vehicleFormular.PredictedControlZone;
                            vehicleFormular.PredictedControlZone.IsNow = true;
                            AddRouteControlMessage(vehicleFormular, vehicleFormular.ControlZone, "", default(TimeSpan),
                                RouteControlStep.Arrived);
                            vehicleFormular.ControlGisPoint = vehicleFormular.PredictedControlZone.GisPoint;

                        }
                    }
                }
            }
            
            else
            {
                // With a live current zone, the target just follows WayPoint, or is reset to the
                // default when there is none.
                var target = vehicleFormular.WayPoint;
                vehicleFormular.DistanceTarget = target != null ? target.GetValueOrDefault() : default(TrackPlaceFormular);
            }

            if (vehicleFormular.ControlZone != null)
            {
                vehicleFormular.ControlStage = 0;

            }
        }


        /// <summary>
        /// Seeds the vehicle's formular. Both control points go to the track's first point.
        /// WayPoint and DistanceTarget go to the vehicle's place on the track or, failing that, to
        /// a track point picked at random. A null or empty track, or a vehicle with no formular,
        /// leaves everything unchanged.
        /// </summary>
        private void SearchPosition(Vehicle vehicle, RouteTrack track, DateTime dt, RouteControlParams stateParams)
        {
            if (track != null && track.GisPoints.Any())
            {
                VehicleControlFormular controlFormular = ControlFormulars.SelectMany(x => x.ControlFormulars).FirstOrDefault(x => x.Vehicle == vehicle);
                if (controlFormular != null)
                {
                    controlFormular.ControlGisPoint = track.GisPoints.First();
                    controlFormular.PrevСontrolGisPoint = track.GisPoints.First();

                    var message = "";
                    var p = new TrackPlaceFormular();

                    Vehicle v = controlFormular.Vehicle;

                    bool found = GisManager.SearchWayPoint(v, ref p, ref message);
                    if (v != null && found)
                    {
                        // A place counts only when GisManager also gives a track position above 0.
                        found = GisManager.GetTrackPos(v) > 0.0;
                    }

                    if (!found)
                    {
                        // The fixed seed makes the pick the same on every call for a given number
                        // of points.
                        var rnd = new Random(10000);
                        int nextInt = rnd.Next(track.GisPoints.Count);
                        // If no nearest point comes back, p keeps whatever SearchWayPoint left in
                        // it.
                        p = track.GetNearestWayPoint(track.GisPoints[nextInt].Lat, track.GisPoints[nextInt].Lon) ??
                            p;
                    }

                    controlFormular.DistanceTarget = p;
                    controlFormular.WayPoint = p;
                }
            }
        }

        /// <summary>
        /// Picks the zone to expect at dt in three tries, the first two in list order. With zones
        /// at 08:00, 10:00 and 12:00: at 08:45 the first try gives 08:00. At 09:45 the second try
        /// gives 08:00, the first zone planned no later than 10:05. At 07:00 only the third try
        /// works, giving the earliest zone ahead, 08:00. Together the tries cover every zone, so
        /// null comes back only for an empty list.
        /// </summary>
        private static ZoneFormular FindNearestZoneFormular(IList<ZoneFormular> zoneFormulars, string name, DateTime dt)
        {
            var zoneFormular = (from f in zoneFormulars
                                where f.PlanDateTime <= dt && f.PlanDateTime.AddMinutes(90.0) >= dt
                                select f).FirstOrDefault();
            if (zoneFormular != null)
            {
                return zoneFormular;
            }

            zoneFormular = (from f in zoneFormulars
                            where f.PlanDateTime <= dt.AddMinutes(20.0)
                            select f).FirstOrDefault();
            if (zoneFormular != null)
            {
                return zoneFormular;
            }

            zoneFormular = (from f in zoneFormulars
                            where f.PlanDateTime > dt
                            orderby f.PlanDateTime
                            select f).FirstOrDefault();
            return zoneFormular;
        }

        #region Handle RouteManager Logic

        /// <summary>
        /// Decides whether the issue has begun at dt. It returns Missing when there is no issue.
        /// Otherwise it returns Waiting until the first zone is near enough, the turnout time has
        /// passed and departure is reached, and then OnRoute.
        /// </summary>
        private static RouteControlStep CheckRouteBegin(RouteTrack track, Issue issue, DateTime dt, RouteControlParams stateParams)
        {
            if (issue == null)
            {
                return RouteControlStep.Missing;
            }

            // For example, with a MaxDeltaTime of 30 minutes and a first zone at 09:00, dt 08:20
            // keeps waiting but 08:40 goes on.
            if (track.ZoneFormulars.Count != 0 && (track.ZoneFormulars[0].PlanDateTime - dt) > stateParams.MaxDeltaTime)
            {
                return RouteControlStep.Waiting;
            }

            // Without a departure time, the sum below is null and the comparison is false, so the
            // turnout check lets it through.
            if (issue.CarTurnoutTime.HasValue)
            {
                if (issue.DepartureDateTime + issue.CarTurnoutTime > dt)
                {
                    return RouteControlStep.Waiting;
                }
            }

            var controlStep = RouteControlStep.Waiting;
            DateTime? departureDateTime = issue.DepartureDateTime;
            // With no departure time, the issue stays Waiting.
            bool beforeDeparture = !departureDateTime.HasValue || dt < departureDateTime.Value;
            if (!beforeDeparture)
            {
                // The event is stamped with the planned departure, not with the moment it is
                // noticed.
                issue.Events.AddEvent(1, issue.DepartureDateTime ?? DateTime.Now);
                controlStep = RouteControlStep.OnRoute;
            }

            return controlStep;
        }

        private static RouteControlStep CheckRouteBreakTime(Issue issue, DateTime dt, RouteControlStep step)
        {
            // No issue, or no break time, returns the step unchanged: the OnRoute→OnPause branch
            // below, which records event 2, needs a BreakDateTime.
            if (issue == null || !issue.BreakDateTime.HasValue)
            {
                return step;
            }

            // A recorded GoBreakDateTime ends the break handling, and the step comes back
            // unchanged.
            if (issue.GoBreakDateTime.HasValue)
            {
                return step;
            }

            // With a break time and no GoBreakDateTime, OnPause goes straight back to OnRoute.
            // OnRoute turns to OnPause from the break time on, for example from 12:00 for a break
            // at 12:00.
            if (step != RouteControlStep.OnRoute)
            {
                if (step == RouteControlStep.OnPause)
                {
                    return RouteControlStep.OnRoute;
                }
            }
            else
            {
                DateTime? breakDateTime = issue.BreakDateTime;
                if (breakDateTime.HasValue && dt >= breakDateTime.Value)
                {
                    issue.Events.AddEvent(2, issue.BreakDateTime ?? DateTime.Now);
                    return RouteControlStep.OnPause;
                }
            }

            return step;
        }

        /// <summary>
        /// Delegates to the track, with porog as the distance threshold.
        /// </summary>
        public bool IsPointOnTrack(RouteTrack track, double lat, double lon, double porog)
        {
            return track.IsPointOnWay(lat, lon, porog);
        }
        #endregion

        #region Update Online Route

        /// <summary>
        /// The tick's messages update the online table's rows and make the journal's events, on the
        /// window's thread once it shows; the list then starts again.
        /// </summary>
        private void UpdateOnlineRoute(List<RouteControlMessage> messages)
        {
            if (messages.Count == 0)
            {
                return;
            }
            // The copy is taken and the shared list cleared before marshalling, so the next tick
            // can queue new rows while the window works through this tick's copy.
            var tick = messages.ToList();
            messages.Clear();
            MethodInvoker update = () =>
                {
                    tick.ForEach(_routeOnlineForm.UpdateRow);
                    ProcessEvents(tick);
                };
            // Without a window handle, BeginInvoke cannot be used, so the update runs on the
            // control thread instead.
            if (_routeOnlineForm.IsHandleCreated)
            {
                _routeOnlineForm.BeginInvoke(update);
            }
            else
            {
                update();
            }
        }

        /// <summary>
        /// An event of the journal for each message that changes what it says of its vehicle: the
        /// vehicle, its step at the zone of its plan, when and where, and how long it has been on its
        /// route; the image tells an arrival (a green zone), standing (an orange lamp) or another step
        /// (a white lamp).
        /// </summary>
        private void ProcessEvents(IEnumerable<RouteControlMessage> messages)
        {
            foreach (var message in messages)
            {
                // A row that repeats its vehicle's latest event, with the same status and plan
                // text (for example, a second Arrived row for the same zone), is skipped.
                var last = Events.LastOrDefault(e => e.RegNumber == message.Name);
                if (last != null && last.EventMessage == message.Status + " " + message.Plan)
                {
                    continue;
                }
                // The span's hh:mm:ss form shows hours within a day only; whole days are not
                // shown.
                Events.Add(new RouteControlJournalEvent
                    {
                        RegNumber = message.Name,
                        EventMessage = message.Status + " " + message.Plan,
                        EventTime = DateTime.Now,
                        Place = message.Place,
                        CurrentSummaryTime = message.Span.ToString(@"hh\:mm\:ss"),
                        Lat = message.Latitude,
                        Long = message.Longitude,
                        ImageIndex = message.Step == RouteControlStep.Arrived ? 11 : message.Step == RouteControlStep.Standing ? 8 : 10
                    });
            }
        }


        /// <summary>
        /// Runs on the control thread on every tick, and the form gets the whole journal, not just
        /// new events.
        /// </summary>
        private void UpdateEvents(IEnumerable<RouteControlJournalEvent> messages)
        {
            if (_enabled)
                _routeOnlineForm.UpdateEvents(messages);
            return;
        }

        #endregion
        /// <summary>
        /// Opens the online window when the assign button's check turns on; a second click only
        /// unchecks it.
        /// </summary>
        private void ButtonCheckedChanged(object sender, EventArgs e)
        {
            RouteAssignButton.Checked = !RouteAssignButton.Checked;
            if (RouteAssignButton.Checked)
            {
                Host.DockingManager.ActivateWindow(_routeOnlineForm);
            }
        }

        /// <summary>
        /// Rereads the tracks, journal and formulars before the control thread is let in, then
        /// registers a fresh report builder with the report manager.
        /// </summary>
        public void EnableOnline()
        {
            _logger.Info("Route control on");
            LoadEvents();
            _enabled = true;
            ReportBuilder = new RouteControlReportBuilder(this);
            ReportManager.AddBuilder(ReportBuilder);
        }

        /// <summary>
        /// Clears the flag first so later ticks skip their work, then saves the journal and
        /// withdraws the builder added by EnableOnline.
        /// </summary>
        private void DisableOnline()
        {
            _logger.Info("Route control off");
            _enabled = false;
            SaveEvents();
            ReportManager.RemoveBuilder(ReportBuilder);
            ReportBuilder = null;
        }

        /// <summary>
        /// Rebuilds the formulars from the tracks in memory and the host's current vehicles,
        /// without rereading any files.
        /// </summary>
        public void Reinit()
        {
            InitControlFormulars();
        }

        /// <summary>
        /// The program's zones given anew (a change of the firm's zones, another main database): the routes' zones
        /// are chosen from them, in the open editor too.
        /// </summary>
        private void ReportManagerGeoZoneGroupChanged(object sender, Scout.SystemTables.Synchronization.DatabaseUpdatedEventArgs e)
        {
            _mapZoneFiles = MapZoneFileCollection.FromGeoZones(ReportManager.GeoZoneGroups);
            if (_routeEditorForm != null)
            {
                _routeEditorForm.FillZones();
            }
        }
       
        /// <summary>
        /// The editor is created once, placed and sized from the settings, and docked at the
        /// bottom. Later clicks only bring it forward.
        /// </summary>
        private void RouteControlButtonCheckedChanged(object sender, EventArgs e)
        {
            if (_routeEditorForm == null)
            {
                _routeEditorForm = new RouteEditorForm(this, true);
                _routeEditorForm.Location = Config.Instance.RouteFormLocation;
                _routeEditorForm.Size = Config.Instance.RouteFormSize;
                _routeEditorForm.Show(Host.DockingManager, DockPosition.Bottom);


            }
            else
            {
                _routeEditorForm.Activate();
            }
            
        }

        private void RouteOnlineButtonCheckedChanged(object sender, EventArgs e)
        {
            if (RouteOnlineButton.Checked)
            {
                // docked (and given its handle) and filled before the control thread updates the window
                Host.DockingManager.DockWindow(_routeOnlineForm, DockPosition.Bottom);
                _routeOnlineForm.InitOnlineListView();
                EnableOnline();
            }
            else
            {
                DisableOnline();
                _routeOnlineForm.Hide();
            }
        }

        /// <summary>
        /// Clears the loop flag, aborts the control thread and disposes the online window.
        /// </summary>
        public void Dispose()
        {
            _shutdown = false;
            _controlThread.Abort();
            if (_routeOnlineForm != null)
            {
                _routeOnlineForm.Dispose();
            }
        }

        public string Name
        {
            get { return "Управление движением ТС по маршруту"; }
        }

        public string Author
        {
            get { return "ООО \"Образец\""; }
        }

        public string Version
        {
            get { return $"0.8 build 1.0"; }
        }

        /// <summary>
        /// Stops the control thread, then disposes through Dispose.
        /// </summary>
        public void Shutdown()
        {
            _shutdown = false;
            _controlThread.Abort();
            Dispose();
        }
    }
}
