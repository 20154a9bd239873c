using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Manco.Licensing;
using NLog;
using Scout.Common.Libraries.MicrosoftUnity;
using Telerik.WinControls.UI.Docking;
using Unity;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Common;
using ZalbeNex.Core;
using ZalbeNex.Core.CurrentData;
using ZalbeNex.Core.Events;
using ZalbeNex.Core.Events.Commands;
using ZalbeNex.Core.AutoUpdate;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Forms.FullScreen;
using ZalbeNex.Core.GSM;
using ZalbeNex.Core.Helpers;
using ZalbeNex.Core.Login;
using ZalbeNex.Core.Replication;
using ZalbeNex.Core.Reports;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.StageControl;
using ZalbeNex.Core.RouteControl;
using ZalbeNex.Core.UI;
using ZalbeNex.Core.ZoneMonitoring;
using ZalbeNex.Core.WpfRoutePlayer;
using ZalbeNex.Data;
using ZalbeNex.Data.Demo.Abstract;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ZalbeNex.Forms;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Controls;
using ZalbeNex.GIS.Controls.Forms;
using ZalbeNex.GIS.Interface;
using ZalbeNex.LicenseForms;
using ZalbeNex.Properties;
using ZalbeNex.Reporting.Base;
using ZalbeNex.UI;
using XPTable.Models;
using License = Manco.Licensing.License;
using CoreSettings = ZalbeNex.Core.Properties.Settings;
using CoreResources = ZalbeNex.Core.Properties.Resources;

namespace ZalbeNex
{
    /// <summary>
    /// The main window. On load it checks the licence; behind the check it loads the settings, lets the
    /// user log in, registers the services the parts resolve, opens the database with its vehicles, and
    /// builds the docking frame where the parts (IPluginHost) put their windows. Closing it saves the
    /// settings.
    /// </summary>
    public class MainForm : Form, IPluginHost
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly List<IPlugin> _plugins = new List<IPlugin>();
        private LoginManager _loginManager;
        private SystemTablesWorker _systemTablesWorker;
        private Replicator _replicator;
        private ReportWizardForm _reportWizard;
        private Tuple<Vehicle, DateTime, DateTime> _reportParams;
        private GisManager _gisManager;
        private ToolStripStatusLabel _latLonLabel;
        private ToolStripStatusLabel _addressLabel;
        private CurrentDataForm _currentData;
        private SmsTranslator _smsTranslator;
        private SmsTranslatorForm _smsTranslatorForm;
        private AutoUpdater _autoUpdater;
        private Thread _autoUpdaterThread;
        private ZoneMonitor _zoneMonitor;
        private readonly FullScreen _fullScreen;
        private RouteManager _routeManager;
        private ToolWindow _routeWizard;
        private WpfRoutePlayer _routePlayer;
        private Core.WpfRouteTaskEditor.RouteTaskEditor _routeTaskEditor;
        private Core.WpfRouteTasksMonitoring.RouteTasksMonitoring _routeTasksMonitoring;

        public MainForm()
        {
            Name = "MainForm";
            Routes = new RouteCollection();
            _fullScreen = new FullScreen(this, this);
        }

        #region Start

        /// <summary>
        /// The splash window shows the start; a licence that is not valid ends it with a message.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SplashManager.BeginSplash(new SplashForm());
            SplashManager.SetMessage(Resources.MainForm_Init_Initialization);

            var status = CheckLicense();
            if (status != LicenseStatus.OK)
            {
                Logger.Warn("Licence {0}: the program closes", status);
                SplashManager.EndSplash();
                MessageBoxAdv.Show(status == LicenseStatus.Expired ? Resources.MainForm_LicenseExpired : Resources.MainForm_InvalidLicense,
                    Resources.MainForm_ErrorTitle, MessageBoxButtons.OK);
                Close();
                return;
            }

            if (!Initialize())
            {
                Close();
            }
        }

        /// <summary>
        /// Loads the program's licence, reset first when the program was started with "reset". When it
        /// is not valid, the licence window lets the user activate it; the status is then read again,
        /// whatever the window answered.
        /// </summary>
        private LicenseStatus CheckLicense()
        {
            var license = License.Load(Assembly.GetExecutingAssembly());
            if (Program.IsLicenseReset)
            {
                license.Reset();
            }
            if (license.Status != LicenseStatus.OK)
            {
                using (var form = new LicenseForm(license))
                {
                    // The window closes itself at once when it has activated the licence online.
                    if (license.Status != LicenseStatus.OK)
                    {
                        form.ShowDialog();
                    }
                }
            }
            return license.Status;
        }

        /// <summary>
        /// All that comes after the licence check: the settings, the login, the services the parts
        /// resolve, the database with its groups, vehicles, terminals, device profiles and zones, the
        /// docking frame and the title. False when the program cannot go on.
        /// </summary>
        internal bool Initialize()
        {
            SplashManager.SetMessage(Resources.MainForm_Init_LoadConfig);
            var config = Config.Instance;
            _loginManager = new LoginManager(config.LoginManagerSettings);
            if (!_loginManager.Login())
            {
                SplashManager.EndSplash();
                return false;
            }

            IoC.Container.RegisterInstance<IConfig>(config);
            IoC.Container.RegisterInstance<IPluginHost>(this);

            SplashManager.SetMessage(Resources.MainForm_Init_CheckDatabase);
            Database.Database.IsDemo = config.IsDemo;
            var connection = config.GetDatabaseConnectionString();
            if (!Database.Database.TestConnection(connection))
            {
                Logger.Error("No database at {0} on {1}", config.DatabasePath, config.DatabaseServerName);
                SplashManager.EndSplash();
                MessageBoxAdv.Show(Resources.MainForm_Init_FirebirdError, Resources.MainForm_ErrorTitle, MessageBoxButtons.OK);
                return false;
            }
            DatabaseManager = new DatabaseManager(connection.ToString());
            DatabaseManagerControl = new DatabaseManagerControl();
            IoC.Container.RegisterInstance(DatabaseManager);
            _systemTablesWorker = new SystemTablesWorker(config.CurrentNetworkProfile, config.ProxySettings, config.ServiceSettings);
            IoC.Container.RegisterInstance<ISystemTablesWorker>(_systemTablesWorker);
            _systemTablesWorker.Start();

            SplashManager.SetMessage(Resources.MainForm_Init_LoadGroups);
            Groups = new VehicleGroupCollection();
            foreach (var group in DatabaseManager.Groups)
            {
                Groups.Add(new VehicleGroup(group.Name));
            }

            SplashManager.SetMessage(Resources.MainForm_Init_LoadVehicles);
            Terminals = new TerminalCollection();
            Terminals.LoadTerminals(DatabaseManager, true);
            // The terminals' databases beside the main database, where replication writes their tracks
            Terminals.DatabasePath = DatabaseManager.TerminalDbPath = Path.GetDirectoryName(config.DatabasePath);
            foreach (var terminal in Terminals)
            {
                var terminalPath = Path.Combine(Terminals.DatabasePath, terminal.Id + ".fdb");
                if (File.Exists(terminalPath))
                {
                    terminal.Database = new TerminalDatabase(terminalPath);
                }
            }
            Vehicles = new VehicleCollection();
            Vehicles.LoadVehicles(DatabaseManager);
            Vehicles.SetTerminals(Terminals);
            foreach (var vehicle in Vehicles)
            {
                var group = Groups[vehicle.GroupName];
                if (group == null)
                {
                    Groups.Add(group = new VehicleGroup(vehicle.GroupName));
                }
                group.Vehicles.Add(vehicle);
            }

            SplashManager.SetMessage(Resources.MainForm_Init_LoadSensors);
            Profiles = DeviceProfileCollection.Load(Path.Combine(Path.GetDirectoryName(Config.FileName), "profiles.xml"), Terminals);
            Terminals.SetSensors(Profiles);

            SplashManager.SetMessage(Resources.MainForm_Init_LoadZones);
            DatabaseManager.GeoZoneGroups = DatabaseManager.LoadGeoZoneGroups();

            // The reports, on the vehicles, their profiles and the zones
            ReportManager = new ReportManager(this, config, Path.GetDirectoryName(Config.FileName));

            SplashManager.SetMessage(Resources.MainForm_InitDocking);
            InitDocking();
            InitGis(config);
            InitReplication(config);
            InitCurrentData(config);
            InitRouteWizard();
            InitRouteTasks();
            InitSkywave(config);
            InitZoneMonitor(config);
            LoadZoneGroups();
            _systemTablesWorker.DatabaseUpdated += SystemTablesWorkerDatabaseUpdated;
            InitStageControl();
            InitAutoUpdater(config);
            InitRouteControl();
            InitRoutePlayer();
            foreach (var plugin in PluginManager.Load(Path.Combine(Application.StartupPath, "Plugins"), "IPlugin", this) ?? new List<IPlugin>())
            {
                Register(plugin);
            }
            WindowState = FormWindowState.Maximized;

            Text = Tetra.ProdName + " " + Resources.MainForm_TitleVersion + " " + Tetra.ProdVersion +
                   (config.IsDemo ? " " + Resources.MainForm_TitleDemo : string.Empty);
            FormClosed += MainFormFormClosed;
            Logger.Info("{0} vehicles in {1} groups, {2} terminals", Vehicles.Count, Groups.Count, Terminals.Count);
            SplashManager.EndSplash();
            return true;
        }

        /// <summary>
        /// The route wizard's button on the main tool strip; the wizard follows the vehicle chosen.
        /// </summary>
        private void InitRouteWizard()
        {
            MainToolStrip.Items.Add(new ToolStripButton(null, Resources.route, TsbRouteWizardClick) { Name = "tsbRouteWizard" });
            OnSelectedVehicleChanged += (sender, vehicle) =>
            {
                if (_routeWizard != null && !_routeWizard.IsDisposed)
                {
                    SetRouteWizardVehicle(vehicle);
                }
            };
        }

        /// <summary>
        /// The route wizard (a WPF view in a window docked at the right), on the vehicle chosen; shown again when it
        /// is open. Where WPF cannot run (Mono has none), it does not open.
        /// </summary>
        private void TsbRouteWizardClick(object sender, EventArgs e)
        {
            var button = (ToolStripItem)sender;
            if (_routeWizard != null && !_routeWizard.IsDisposed)
            {
                _routeWizard.Focus();
                return;
            }
            try
            {
                _routeWizard = CreateRouteWizard();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, Resources.MainForm_RouteWizard_CannotBuildRoute);
                return;
            }
            button.ToolTipText = Resources.MainForm_TsbRouteWizardClick_RouteWizardOpen;
            _routeWizard.Disposed += (s, args) => button.ToolTipText = Resources.MainForm_RouteWizardClosed;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ToolWindow CreateRouteWizard()
        {
            var form = new WpfRouteWizardForm { Name = "RouteWizardForm" };
            form.SetSelectedVehicle(HierarchyAccessor.LastSelectedVehicle);
            DockingManager.DockWindow(form, DockPosition.Right);
            return form;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetRouteWizardVehicle(Vehicle vehicle)
        {
            ((WpfRouteWizardForm)_routeWizard).SetSelectedVehicle(vehicle);
        }

        /// <summary>
        /// The docking frame that holds the parts' windows, under the main tool strip and the map's.
        /// </summary>
        private void InitDocking()
        {
            DockingManagerImageList = new ImageList();
            DockingManager = new RadDock { Dock = DockStyle.Fill, Name = "DockingManager" };
            MapToolStrip = new ToolStrip { Name = "MapToolStrip" };
            MainToolStrip = new ToolStrip { Name = "MainToolStrip" };
            MainToolStrip.Items.Add(new ToolStripButton(Resources.AboutForm_About, Resources.about, AboutClick) { Name = "tsbAbout" });
            MainToolStrip.Items.Add(new ToolStripButton(null, Resources.settings, SettingsClick) { Name = "tsbSettings" });
            var reports = new ToolStripDropDownButton(null, Resources.Reports) { Name = "tsbReports" };
            foreach (var report in ReportManager.ListedReports)
            {
                reports.DropDownItems.Add(new ToolStripMenuItem(report.Name, null, ReportClick) { Tag = report });
            }
            MainToolStrip.Items.Add(reports);
            MainToolStrip.Items.Add(new ToolStripButton(null, CoreResources.full_screen_up_24x24, FullScreenClick) { Name = "tsbFullScreen" });

            SuspendLayout();
            Controls.Add(DockingManager);
            Controls.Add(MapToolStrip);
            Controls.Add(MainToolStrip);
            ResumeLayout();
        }

        /// <summary>
        /// The map: the GIS manager with the map plug-ins it finds beside the program and the settings' maps, its
        /// map window docked as a document of the docking frame, and under it the coordinates and the nearest
        /// address of the point under the mouse.
        /// </summary>
        private void InitGis(Config config)
        {
            SplashManager.SetMessage(Resources.MainForm_InitGis);
            _gisManager = new GisManager(new List<IMapControl>(), config.MapSettings, DatabaseManager, config.GisManagerSettings, config.IsDemo);
            IoC.Container.RegisterInstance<IGisManager>(_gisManager);
            ReportManager.GisManager = _gisManager;
            _gisManager.MouseAction += MainForm_MapControlMouseAction;
            _gisManager.SelfDraw += MainForm_MapControlSelfDraw;
            DockingManager.AddDocument(_gisManager.GisForm);
            _latLonLabel = new ToolStripStatusLabel { Name = "tsslLatLon" };
            _addressLabel = new ToolStripStatusLabel { Name = "tsslAddress" };
            var statusStrip = new StatusStrip { Name = "MapStatusStrip" };
            statusStrip.Items.AddRange(new ToolStripItem[] { _latLonLabel, _addressLabel });
            Controls.Add(statusStrip);
        }

        /// <summary>
        /// Over the map: the firm's zones, when the settings show them and the geozone editor (which draws them itself)
        /// is closed, and the map's scale in its lower left corner.
        /// </summary>
        private void MainForm_MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            if (_gisManager.Settings.GeoZoneLayerVisible && !_gisManager.GeoZoneEditMode)
            {
                _gisManager.DrawGeoZones(e.Graphics);
            }
            foreach (Route route in Routes)
            {
                RouteRenderer.DrawRoute(route, e.Graphics, (IMapControl)sender, false);
            }
            if (CanDrawCurrentStates)
            {
                foreach (var vehicle in CurrentDataVehicles.Where(v => v.Terminal != null && v.Terminal.LastPoint.IsValidCoordinate))
                {
                    VehiclesRenderer.Instance.DrawCurrentPosition(e.Graphics, vehicle, vehicle == HierarchyAccessor.LastSelectedVehicle);
                }
            }
            if (_routePlayer != null)
            {
                DrawRoutePlayer(e.Graphics);
            }
            if (EventManager != null)
            {
                lock (EventManager.Alarms)
                {
                    EventManager.Alarms.ForEach(alarm => new AlarmFormCommandProvider().DrawOnMap(e.Graphics, (IMapControl)sender, alarm));
                }
            }
            e.Graphics.DrawString(Resources.MainForm_MapControlSelfDraw_MapScale + " 1:" + ((IMapControl)sender).CurScale.ToString("0", CultureInfo.InvariantCulture),
                                  Font, System.Drawing.Brushes.Black, e.left + 4, e.bottom - 20);
        }

        /// <summary>
        /// The point under the mouse as it moves over the map, and its nearest address (a zone's name where the
        /// point is in an address zone) where the left button is released.
        /// </summary>
        private void MainForm_MapControlMouseAction(object sender, MouseActionEventArgs e)
        {
            if (e.action != GIS_MouseAction.GIS_MouseMove && e.action != GIS_MouseAction.GIS_LButtonUp)
            {
                return;
            }
            double lat, lon;
            ((IMapControl)sender).Dev2Geo(e.x, e.y, out lat, out lon);
            if (e.action == GIS_MouseAction.GIS_MouseMove)
            {
                _latLonLabel.Text = string.Format(CultureInfo.InvariantCulture, "{0} {1:0.000000}, {2:0.000000}",
                                                  Resources.MainForm_MapControlMouseAction_LatLon, lat, lon);
            }
            else
            {
                _addressLabel.Text = Resources.MainForm_MapControlMouseAction_NearestAddress + " " + _gisManager.GetPointAddress(lat, lon, true);
                if (_routePlayer != null)
                {
                    ClickRoutePlayer(e.x, e.y);
                }
            }
        }

        /// <summary>
        /// The route player's button on the main tool strip, which opens the player on the route built last
        /// and closes it.
        /// </summary>
        private void InitRoutePlayer()
        {
            MainToolStrip.Items.Add(new ToolStripButton(Resources.MainForm_PlayRoute_Open, Resources.routeplayer24x24_2, RoutePlayerClick) { Name = "tsbPlayRoute" });
        }

        /// <summary>
        /// Opens the route player (made at its first use) or closes it. Its window is a WPF view: where WPF does
        /// not run, the player cannot be made, and the user is told why.
        /// </summary>
        private void RoutePlayerClick(object sender, EventArgs e)
        {
            try
            {
                if (_routePlayer == null)
                {
                    CreateRoutePlayer();
                }
                ToggleRoutePlayer((ToolStripItem)sender);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "The route player cannot be opened");
                ShowExclamation(ex.Message);
            }
        }

        private void CreateRoutePlayer()
        {
            _routePlayer = new WpfRoutePlayer(this, _gisManager, ReportManager);
        }

        private void ToggleRoutePlayer(ToolStripItem button)
        {
            var open = !_routePlayer.IsVisible;
            _routePlayer.IsVisible = open;
            button.Text = open ? Resources.MainForm_PlayRoute_Close : Resources.MainForm_PlayRoute_Open;
            _gisManager.Refresh();
        }

        /// <summary>
        /// The played route's track and the played vehicle where the player is, with its icons.
        /// </summary>
        private void DrawRoutePlayer(System.Drawing.Graphics graphics)
        {
            var route = _routePlayer.GetPlayedRoute();
            var vehicle = route == null || route.Terminal == null ? null : route.Terminal.Vehicle;
            if (_routePlayer.IsVisible && vehicle != null)
            {
                _routePlayer.Draw(graphics, route, vehicle.MoveImage, vehicle.StopImage, _routePlayer.MinStopSpeed, Config.Instance.VehicleIconsScale);
            }
        }

        /// <summary>
        /// A click on the map moves the route player to the track's point clicked.
        /// </summary>
        private void ClickRoutePlayer(int x, int y)
        {
            if (_routePlayer.IsVisible)
            {
                _routePlayer.ClickOnTrack(x, y);
            }
        }

        /// <summary>
        /// The replicator, with its buttons on the main tool strip (start or stop, replicate now); it writes the
        /// terminals' tracks beside the main database. It starts with the program when the profile asks for it.
        /// </summary>
        private void InitReplication(Config config)
        {
            SplashManager.SetMessage(Resources.MainForm_Init_ForceStartReplication);
            _replicator = CreateReplicator(config);
            MainToolStrip.Items.Add(new ToolStripButton(Resources.MainForm_Replicator_Start, Resources.start_replication, ReplicationClick) { Name = "tsbReplication" });
            MainToolStrip.Items.Add(new ToolStripButton(Resources.MainForm_Replicator_ForceStart, Resources.start_forward, BtnForceReplicationClick) { Name = "tsbForceReplication" });
            if (config.CurrentNetworkProfile.AutoStart)
            {
                _replicator.Start();
            }
        }

        /// <summary>
        /// The current data window, docked under the map: a tab of all the vehicles, then one for each
        /// group (CarsGroupCollection keeps their order and columns); a row chosen selects its vehicle and
        /// centres the map on it, and the map shows the vehicles of the tab chosen. What replication brings
        /// refreshes it and is checked against the event rules (EventManager, alarms in alarms.db3 beside the
        /// settings). The SMS relay, which the window and the relay's own window use, and the notification
        /// rules' window, on the main tool strip.
        /// </summary>
        private void InitCurrentData(Config config)
        {
            SplashManager.SetMessage(Resources.MainForm_Init_LoadCurrentData);
            IoC.Container.RegisterInstance<IUserIconsRepository>(new UserIconsRepository());
            IoC.Container.RegisterType<ICarsIconSelector, CarsIconForm>();
            _smsTranslator = new SmsTranslator(config.SmsTranslatorSettings, this);
            _smsTranslator.Load(CoreSettings.Default.SmsTranslatorFile, Vehicles);
            _smsTranslator.TranslationAdded += translation => WithSmsTranslatorForm(form => form.AddSmsTranslation(translation));
            _smsTranslator.TranslationRemoved += translation => WithSmsTranslatorForm(form => form.RemoveSmsTranslationRow(translation));
            _smsTranslator.MessageStatusChanged += message => WithSmsTranslatorForm(form => form.UpdateTranslation(message));
            LoadCurrentData(config);

            MainToolStrip.Items.Add(new ToolStripButton(Resources.MainForm_CurrentData, Resources.currentDataForm1, CurrentDataClick) { Name = "tsbCurrentData" });
            MainToolStrip.Items.Add(new ToolStripButton(null, Resources.ZoneNotification_24, NotificationsClick) { Name = "tsbNotifications" });
            MainToolStrip.Items.Add(new ToolStripButton(null, Resources.SMS_Message_24x24, SmsTranslatorClick) { Name = "tsbSmsTranslator" });
        }

        /// <summary>
        /// The vehicles' icons, the event manager on the vehicles and the current data window of them, which the map
        /// draws: at the start, and after a database switch in place of the window of the vehicles before.
        /// </summary>
        private void LoadCurrentData(Config config)
        {
            var icons = (UserIconsRepository)IoC.Container.Resolve<IUserIconsRepository>();
            foreach (var vehicle in Vehicles)
            {
                vehicle.MoveImage = icons.GetIcon(icons.GetVehicleMoveIconName(vehicle.Id));
                vehicle.StopImage = icons.GetIcon(icons.GetVehicleStopIconName(vehicle.Id));
            }
            EventManager = new EventManager(DatabaseManager, Vehicles, new SQLiteAlarmMessagesStorage(Path.Combine(Path.GetDirectoryName(Config.FileName), "alarms.db3")),
                                            _smsTranslator, config.MailSettings);
            EventManager.SetZones(_gisManager.GeoZoneGroupCollection ?? new List<Scout.SystemTables.BusinessObjects.GeoZoneGroup>());

            SplashManager.SetMessage(Resources.MainForm_Init_UpdateCurrentData);
            if (_currentData != null)
            {
                _currentData.CloseAction = DockWindowCloseAction.CloseAndDispose;
                _currentData.Close();
            }
            _currentData = new CurrentDataForm(BuildRoute, _smsTranslator, _gisManager) { Name = "CurrentDataForm", Text = Resources.MainForm_CurrentData, CloseAction = DockWindowCloseAction.Hide };
            var groups = new CarsGroupCollection(CoreSettings.Default.All);
            groups.CheckContants(Vehicles, DatabaseManager);
            _currentData.Init(groups, Vehicles, null, CurrentDataGridDoubleClick, (tab, page) => _gisManager.Refresh());
            _currentData.tab.SelectedTab = (Crownwood.DotNetMagic.Controls.TabPage)_currentData.grid.Parent;
            _currentData.SelectedRowChanged += CurrentDataSelectedRowChanged;
            DockingManager.DockWindow(_currentData, DockPosition.Bottom);
            CanDrawCurrentStates = true;
        }

        /// <summary>
        /// The route tasks' editor (routes and geo points) and their monitoring, ZalbeNex.Wpf.RouteTaskEditor's WPF windows, with their
        /// buttons on the main tool strip; each is made at its button's first click, which opens it, and then its
        /// button opens and closes it.
        /// </summary>
        private void InitRouteTasks()
        {
            var editorButton = new ToolStripButton(null, Resources.routeEditor) { Name = "tsbRouteTaskEditor" };
            editorButton.Click += RouteTaskEditorFirstClick;
            var monitoringButton = new ToolStripButton(null, Resources.RouteTaskMonitor) { Name = "tsbRouteTasksMonitoring" };
            monitoringButton.Click += RouteTasksMonitoringFirstClick;
            MainToolStrip.Items.Add(editorButton);
            MainToolStrip.Items.Add(monitoringButton);
        }

        private void RouteTaskEditorFirstClick(object sender, EventArgs e)
        {
            var button = (ToolStripButton)sender;
            button.Click -= RouteTaskEditorFirstClick;
            _routeTaskEditor = new Core.WpfRouteTaskEditor.RouteTaskEditor(button, this) { Enabled = true };
        }

        private void RouteTasksMonitoringFirstClick(object sender, EventArgs e)
        {
            var button = (ToolStripButton)sender;
            button.Click -= RouteTasksMonitoringFirstClick;
            _routeTasksMonitoring = new Core.WpfRouteTasksMonitoring.RouteTasksMonitoring(button, this) { Enabled = true };
        }

        /// <summary>
        /// The Skywave messaging module (ZalbeNex.SkywaveMessaging), when the settings ask for it and its own licence allows it: the
        /// messaging service's client (its endpoint in the program's config) with the tracking server's login,
        /// through the interception that logs it in again when the service asks (LoginIfNeed). The current data
        /// window's Skywave menu uses it.
        /// </summary>
        private void InitSkywave(Config config)
        {
            if (!config.IsSkywave || new SkywaveMessaging.ModuleValidator().License == null)
            {
                return;
            }
            try
            {
                IoC.Container.RegisterFactory<SkywaveMessaging.ServiceReference.ISkywaveMessagingProxy>(c => new SkywaveMessaging.ServiceReference.SkywaveMessagingClient());
                IoC.Container.RegisterInstance(Microsoft.Practices.Unity.InterceptionExtension.Intercept.ThroughProxy<SkywaveMessaging.Client.IWcfClient>(
                    new SkywaveMessaging.Client.WcfClient(config.CurrentDataSettings.Login, config.CurrentDataSettings.Password), IoC.Container));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Cannot start the Skywave module");
                MessageBoxAdv.Show(Resources.MainForm_MainFormLoad_CannotInitSkywave, Resources.MainForm_ErrorTitle, MessageBoxButtons.OK);
            }
        }

        /// <summary>
        /// The route control (module ZalbeNex.RouteControl), with its buttons on the main tool strip, when the module's licence
        /// is valid.
        /// </summary>
        private void InitRouteControl()
        {
            if (new global::ZalbeNex.RouteControl.ModuleValidator().License == null)
            {
                return;
            }
            _routeManager = new RouteManager(this, ReportManager, _gisManager);
            foreach (ToolStripItem item in MainToolStrip.Items)
            {
                item.Visible |= "RouteControlPlugin".Equals(item.Tag);
            }
        }

        /// <summary>
        /// The vehicles of the current data window's tab that is shown.
        /// </summary>
        private IEnumerable<Vehicle> CurrentDataVehicles
        {
            get
            {
                var table = _currentData == null || _currentData.tab.SelectedTab == null ? null : _currentData.tab.SelectedTab.Controls[0] as Table;
                return table == null || table.TableModel == null ? Enumerable.Empty<Vehicle>() : table.TableModel.Rows.Select(row => row.Tag as Vehicle).Where(vehicle => vehicle != null);
            }
        }

        /// <summary>
        /// The row chosen in the current data window's main table: its vehicle becomes the selected one,
        /// in the middle of the map.
        /// </summary>
        private void CurrentDataSelectedRowChanged(int index)
        {
            if (index < 0)
            {
                return;
            }
            var vehicle = (Vehicle)_currentData.grid.TableModel.Rows[index].Tag;
            SelectVehicle(vehicle);
            if (MapControl != null && vehicle.Terminal != null && vehicle.Terminal.LastPoint.IsValidCoordinate)
            {
                MapControl.SetGeoCenter(vehicle.Terminal.LastPoint.Lat, vehicle.Terminal.LastPoint.Lon);
            }
            _gisManager.Refresh();
        }

        /// <summary>
        /// A double click on the current data window brings the map forward.
        /// </summary>
        private void CurrentDataGridDoubleClick(object sender, EventArgs e)
        {
            ShowMap();
        }

        private void CurrentDataClick(object sender, EventArgs e)
        {
            DockingManager.DockWindow(_currentData, DockPosition.Bottom);
        }

        /// <summary>
        /// The notification rules and the clients they are sent to; the rules' zones are taken again after.
        /// </summary>
        private void NotificationsClick(object sender, EventArgs e)
        {
            using (var form = new NotificationsForm(Vehicles.ToList()))
            {
                form.ShowDialog(this);
            }
            EventManager.SetZones(_gisManager.GeoZoneGroupCollection ?? new List<Scout.SystemTables.BusinessObjects.GeoZoneGroup>());
        }

        /// <summary>
        /// The SMS relay's window, docked under the map, with the relay's translations; the relay runs while
        /// it is open, when the settings enable it.
        /// </summary>
        private void SmsTranslatorClick(object sender, EventArgs e)
        {
            if (_smsTranslatorForm == null || _smsTranslatorForm.IsDisposed)
            {
                _smsTranslatorForm = new SmsTranslatorForm(_smsTranslator) { Name = "SmsTranslatorForm" };
                foreach (var translation in _smsTranslator.Translations)
                {
                    _smsTranslatorForm.AddSmsTranslation(translation);
                }
            }
            DockingManager.DockWindow(_smsTranslatorForm, DockPosition.Bottom);
            _smsTranslator.Enabled = Config.Instance.SmsTranslatorSettings.Enabled;
        }

        /// <summary>
        /// The zone monitor, with its button on the main tool strip while the settings' modules enable it: while the
        /// button is down, its window among the documents shows who enters and leaves the zones, from what
        /// replication brings.
        /// </summary>
        private void InitZoneMonitor(Config config)
        {
            var button = new ToolStripButton(null, Resources.ZoneMonitor24x24) { Name = "tsbZoneMonitor", CheckOnClick = true, Visible = config.ZoneMonitorSettings.Enabled };
            MainToolStrip.Items.Add(button);
            _zoneMonitor = new ZoneMonitor(DatabaseManager.GeoZoneGroups, Vehicles, button, this);
            _zoneMonitor.MonitorForm.Name = "ZoneMonitorForm";
            _zoneMonitor.MonitorForm.CloseAction = DockWindowCloseAction.Hide;
            DockingManager.AddDocument(_zoneMonitor.MonitorForm);
            _zoneMonitor.MonitorForm.DockState = DockState.Hidden;
        }

        /// <summary>
        /// The zones of the zone monitor, the reports and route control: the firm's zones of the system tables (the
        /// map's), then the main database's own groups; the zone monitor and the reports (and, through their event, route
        /// control) are given them each time.
        /// </summary>
        private void LoadZoneGroups()
        {
            var groups = GeoZoneConvertHelper.ConvertGeoZones(_gisManager.GeoZoneGroupCollection ?? new List<Scout.SystemTables.BusinessObjects.GeoZoneGroup>());
            groups.AddRange(DatabaseManager.GeoZoneGroups);
            _zoneMonitor.MapZoneFiles = groups;
            ReportManager.GeoZoneGroups = groups;
        }

        /// <summary>
        /// A change of the firm's zones, which the map has taken (it may come from the worker's thread), reaches the
        /// zone monitor and the reports on the window's thread.
        /// </summary>
        private void SystemTablesWorkerDatabaseUpdated(object sender, Scout.SystemTables.Synchronization.DatabaseUpdatedEventArgs e)
        {
            if (!IsHandleCreated || !(sender is Scout.SystemTables.BusinessObjects.GeoZone || sender is Scout.SystemTables.BusinessObjects.GeoZoneGroup || sender is Scout.SystemTables.BusinessObjects.GeoPoint))
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(LoadZoneGroups));
                return;
            }
            LoadZoneGroups();
        }

        /// <summary>
        /// The stage control's button, on the main tool strip while the licence carries the module.
        /// </summary>
        private void InitStageControl()
        {
            var license = Licensing.GetBaseLicense();
            License moduleLicense;
            if (license.Valid && license.Header != null &&
                Licensing.ValidateModuleLicense(license.Header.Lock.Code, license.DataBlock, out moduleLicense, Licensing.StageControlLicName))
            {
                MainToolStrip.Items.Add(new ToolStripButton(null, Resources.StageControl, StageControlClick) { Name = "tsbStageControl" });
            }
        }

        /// <summary>
        /// The vehicles' stages, brought up to date from their tracks, their maintenance and the clients mailed
        /// of it; the vehicles' file keeps the stages.
        /// </summary>
        private void StageControlClick(object sender, EventArgs e)
        {
            using (var form = new StageControlForm { Vehicles = Vehicles, VehiclesFile = ReportManager.VehiclesFile })
            {
                form.ShowDialog(this);
            }
            ReportManager.SaveVehiclesFile();
        }

        private void FullScreenClick(object sender, EventArgs e)
        {
            ToggleFullScreenMode();
            ((ToolStripItem)sender).Image = _fullScreen.IsFullScreen ? CoreResources.full_screen_down_24x24 : CoreResources.full_screen_up_24x24;
        }

        private void WithSmsTranslatorForm(Action<SmsTranslatorForm> action)
        {
            if (_smsTranslatorForm != null && !_smsTranslatorForm.IsDisposed)
            {
                action(_smsTranslatorForm);
            }
        }

        /// <summary>
        /// A replicator on the settings' network profile, the first one and each that the settings make: its state shows
        /// on the main tool strip, and what it brings goes to the current data window, the alarms and the zone monitor.
        /// </summary>
        private Replicator CreateReplicator(Config config)
        {
            var replicator = new Replicator(config, Terminals, DatabaseManager, DatabaseManagerControl);
            replicator.StateChanged += ReplicatorStateChanged;
            replicator.CurrentDataUpdated += ReplicatorCurrentDataUpdated;
            return replicator;
        }

        /// <summary>
        /// What replication brings is checked against the event rules, refreshes the current data and the map, and
        /// goes to the zone monitor.
        /// </summary>
        private void ReplicatorCurrentDataUpdated(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            var events = (List<ReplicatorDataEvent>)e.UserState;
            events.ForEach(dataEvent => EventManager.Process(dataEvent));
            UpdateCurrentPositionData();
            _zoneMonitor.DataProcessor.Push(events);
        }

        private void ReplicationClick(object sender, EventArgs e)
        {
            if (_replicator.IsRunning)
            {
                ((ToolStripItem)sender).ToolTipText = Resources.MainForm_BtnForceReplicationClick_StopReplication;
                _replicator.StopReplication();
            }
            else
            {
                _replicator.Start();
            }
        }

        private void BtnForceReplicationClick(object sender, EventArgs e)
        {
            ((ToolStripItem)sender).ToolTipText = _replicator.IsRunning ? Resources.MainForm_BtnForceReplicationClick_ForceReplication
                                                                         : Resources.MainForm_BtnForceReplicationClick_StartReplication;
            _replicator.ForceStart();
        }

        /// <summary>
        /// The start or stop button tells whether the replicator runs, and what it did last.
        /// </summary>
        private void ReplicatorStateChanged(object sender, EventArgs e)
        {
            if (!IsHandleCreated)
            {
                return;
            }
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(ReplicatorStateChanged), sender, e);
                return;
            }
            var button = MainToolStrip.Items["tsbReplication"];
            button.Text = _replicator.IsRunning ? Resources.MainForm_Replicator_Stop : Resources.MainForm_Replicator_Start;
            button.Image = _replicator.IsRunning ? Resources.stop_replication : Resources.start_replication;
            button.ToolTipText = _replicator.Message;
        }

        /// <summary>
        /// The auto-updater of the update server that the settings name, with its button on the main tool
        /// strip: its image tells the updater's step, its tool tip what is new or what failed, and a click
        /// checks now or goes on to the step offered (download, install). It checks at the start when the
        /// settings ask for it.
        /// </summary>
        private void InitAutoUpdater(Config config)
        {
            SplashManager.SetMessage(Resources.MainForm_Init_StartAutoupdater);
            var button = new ToolStripButton(Resources.MainForm_Autoupdater_Version, Resources.update_check, AutoUpdateClick) { Name = "tsbAutoUpdate", ToolTipText = Resources.MainForm_Autoupdater_Stopped };
            MainToolStrip.Items.Add(button);
            if (string.IsNullOrEmpty(config.AutoUpdateUrl))
            {
                return;
            }
            _autoUpdater = new AutoUpdater(config.AutoUpdateUrl, Application.StartupPath);
            _autoUpdater.OnImageSet += image => InvokeOnButton(() => button.Image = image);
            _autoUpdater.OnSetUpdateDescription += description => InvokeOnButton(() => button.ToolTipText = Resources.MainForm_Autoupdater_WhatNews + Environment.NewLine + description);
            _autoUpdater.OnPopupShow += step => InvokeOnButton(() => button.Text = step == AutoupdateState.ReadyToInstall ? Resources.Autoupdater_Ready : Resources.Autoupdater_Product);
            _autoUpdater.OnSetUpdaterExceptionMessage += message => InvokeOnButton(() => button.ToolTipText = message);
            _autoUpdater.CheckLocalUpdates();
            if (config.CheckUpdatesAfterStart)
            {
                StartAutoUpdater();
            }
        }

        private void StartAutoUpdater()
        {
            _autoUpdaterThread = new Thread(_autoUpdater.Run) { IsBackground = true, Name = "AutoUpdater" };
            _autoUpdaterThread.Start();
        }

        private void InvokeOnButton(MethodInvoker action)
        {
            if (IsHandleCreated)
            {
                BeginInvoke(action);
            }
        }

        private void AutoUpdateClick(object sender, EventArgs e)
        {
            if (_autoUpdater == null)
            {
                return;
            }
            if (_autoUpdaterThread == null)
            {
                StartAutoUpdater();
            }
            else if (_autoUpdater.Step == AutoupdateState.Wait)
            {
                _autoUpdater.TaskTime = DateTime.Now;
            }
            else
            {
                _autoUpdater.StepIn = true;
            }
        }

        /// <summary>
        /// The options dialog on a copy of the settings: OK makes the copy the program's settings and saves
        /// them and the vehicles' filters, then the program takes up a changed database, the network
        /// profile, the map settings and the zone monitor's switch.
        /// </summary>
        private void SettingsClick(object sender, EventArgs e)
        {
            var vehicles = Vehicles;
            using (var form = new OptionsForm(this, Config.GetClone(), ref vehicles, Profiles, _replicator))
            {
                if (form.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                var databaseChanged = form.Config.DatabasePath != Config.Instance.DatabasePath || form.DatabaseState != DatabaseChangeState.Unchanged;
                Config.NewConfig(form.Config);
                Config.Save();
                ReportManager.VehiclesFile.Save();
                if (databaseChanged)
                {
                    Vehicles = UpdateDatabase(form.DatabaseOptions);
                }
                UpdateReplicatorOptions(form.Config);
                _gisManager.Settings = form.Config.GisManagerSettings;
                _gisManager.MapSettings = form.Config.MapSettings;
                var zoneMonitorButton = (ToolStripButton)MainToolStrip.Items["tsbZoneMonitor"];
                zoneMonitorButton.Visible = form.Config.ZoneMonitorSettings.Enabled;
                zoneMonitorButton.Checked &= form.Config.ZoneMonitorSettings.Enabled;
            }
        }

        /// <summary>
        /// A replicator on the new settings' network profile, replicating when the old one was; what the old one still
        /// brings (of the old database, after a switch) reaches the program no more.
        /// </summary>
        private void UpdateReplicatorOptions(Config config)
        {
            var running = _replicator.IsRunning;
            _replicator.Stop();
            _replicator.StateChanged -= ReplicatorStateChanged;
            _replicator.CurrentDataUpdated -= ReplicatorCurrentDataUpdated;
            _replicator = CreateReplicator(config);
            if (running)
            {
                _replicator.Start();
            }
        }

        private void AboutClick(object sender, EventArgs e)
        {
            using (var form = new Branding.Tetra.AboutForm(Licensing.GetBaseLicense()))
            {
                form.ShowDialog(this);
            }
        }

        /// <summary>
        /// A report of the Reports drop-down: its parameters window.
        /// </summary>
        private void ReportClick(object sender, EventArgs e)
        {
            ShowReportWizard((IReportBuilder)((ToolStripItem)sender).Tag);
        }

        private void ShowReportWizard(IReportBuilder report)
        {
            if (_reportWizard != null && !_reportWizard.IsDisposed)
            {
                _reportWizard.Close();
            }
            _reportWizard = new ReportWizardForm(ReportManager, report);
            _reportWizard.Show(this);
        }

        private void MainFormFormClosed(object sender, FormClosedEventArgs e)
        {
            if (_autoUpdater != null)
            {
                _autoUpdater.Shutdown();
                if (_autoUpdater.RunUpdaterOnExit)
                {
                    _autoUpdater.ExecuteSetup();
                }
            }
            _replicator.Stop();
            _zoneMonitor.Dispose();
            if (_routeManager != null)
            {
                _routeManager.Dispose();
            }
            if (_routeTasksMonitoring != null)
            {
                _routeTasksMonitoring.AbortThreads();
            }
            _smsTranslator.Dispose();
            _systemTablesWorker.Dispose();
            _gisManager.SaveConfig();
            Config.Save();
            ReportManager.SaveReportsFile();
        }

        #endregion

        /// <summary>
        /// The vehicles by their groups.
        /// </summary>
        public VehicleGroupCollection Groups { get; private set; }

        /// <summary>
        /// The reports.
        /// </summary>
        public ReportManager ReportManager { get; private set; }

        /// <summary>
        /// The event rules' checks of the replicated data, and their alarms.
        /// </summary>
        public EventManager EventManager { get; private set; }

        #region IPluginHost

        public event OnRouteBuildHandler OnRouteBuilded;

        public event OnRouteDeleteHandler OnRouteDeleted;

        public event OnVehiclesUpdateHandler OnVehicleUpdated;

        public event OnSelectedVehicleChangedHandler OnSelectedVehicleChanged;

        public DeviceProfileCollection Profiles { get; private set; }

        public SensorCollection Sensors
        {
            get { return SensorCollection.Default; }
        }

        public DeviceProfileUpdater DeviceProfileUpdater { get; set; }

        public IDatabaseManager DatabaseManager { get; set; }

        public IDatabaseManagerControl DatabaseManagerControl { get; private set; }

        public TerminalCollection Terminals { get; set; }

        public VehicleCollection Vehicles { get; set; }

        public string ConnectionString
        {
            get { return Config.Instance.GetDatabaseConnectionString().ToString(); }
        }

        public Form PluginOwnerForm
        {
            get { return this; }
        }

        public ILoginManager LoginManager
        {
            get { return _loginManager; }
        }

        public IReplicatorOptionsProfile CurrentProfile
        {
            get { return Config.Instance.CurrentNetworkProfile; }
        }

        public RouteCollection Routes { get; private set; }

        public ToolStrip MainToolStrip { get; private set; }

        public ToolStrip MapToolStrip { get; private set; }

        public RadDock DockingManager { get; private set; }

        public ImageList DockingManagerImageList { get; private set; }

        public Form MdiOwner
        {
            get { return this; }
        }

        public bool CanDrawCurrentStates { get; set; }

        public bool Register(IPlugin plugin)
        {
            if (_plugins.Contains(plugin))
            {
                return false;
            }
            plugin.Host = this;
            _plugins.Add(plugin);
            return true;
        }

        public void SelectVehicle(Vehicle vehicle)
        {
            HierarchyAccessor.LastSelectedVehicle = vehicle;
            if (OnSelectedVehicleChanged != null)
            {
                OnSelectedVehicleChanged(this, vehicle);
            }
        }

        public void RouteDeleted(Route r)
        {
            Routes.Remove(r);
            if (OnRouteDeleted != null)
            {
                OnRouteDeleted(this, r);
            }
        }

        public void ShowExclamation(string message)
        {
            MessageBoxAdv.Show(message, Text, MessageBoxButtons.OK);
        }

        public void ShowExceptionWindow(Exception exception, string information)
        {
            Logger.Error(exception, information);
            MessageBoxAdv.Show(information, Resources.MainForm_ErrorTitle, MessageBoxButtons.OK);
        }

        /// <summary>
        /// A database file that the settings' server opens and that holds the program's tables.
        /// </summary>
        public bool IsDataBaseValid(string path)
        {
            var config = Config.Instance;
            return Database.Database.TestConnection(KnownDatabases.GetConnectionString(config.DatabaseServerType, config.DatabaseServerName, path));
        }

        #endregion

        #region IPluginHost

        // The window holds no warning notifier and no current date controller: those two members answer null.

        public IWarningMessageNotifier WarningMessageNotifier
        {
            get { return null; }
        }

        public ICurrentDateController CurrentDateController
        {
            get { return null; }
        }

        public IMapControl MapControl
        {
            get { return _gisManager == null ? null : _gisManager.CurrentMapControl; }
        }

        public IGisManager GisManager
        {
            get { return _gisManager; }
        }

        /// <summary>
        /// Brings the map window forward.
        /// </summary>
        public void ShowMap()
        {
            if (_gisManager != null)
            {
                DockingManager.ActivateWindow(_gisManager.GisForm);
            }
        }

        /// <summary>
        /// Fits the map to the route's points.
        /// </summary>
        public void ScaleMap(Route route)
        {
            if (MapControl != null)
            {
                MapControl.ScaleMap(route.AllPoints.Select(p => new GeoPoint(p.Lat, p.Lon)).ToList());
            }
        }

        /// <summary>
        /// The main window over the whole screen, without its border, or back as it was.
        /// </summary>
        public void ToggleFullScreenMode()
        {
            if (_fullScreen.IsFullScreen)
            {
                _fullScreen.HideFullScreen();
            }
            else
            {
                _fullScreen.ShowFullScreen();
            }
        }

        public string GetPointAddress(double lat, double lon, bool searchInZones)
        {
            return _gisManager == null ? string.Empty : _gisManager.GetPointAddress(lat, lon, searchInZones);
        }

        public object GetRouteManager()
        {
            return _routeManager;
        }

        /// <summary>
        /// The vehicle's route for the period, from its terminal's database: its points processed into moves
        /// and stops by the vehicle's filter, added to the routes and drawn on the map, which is fitted to it
        /// when scale is set and brought forward when @checked is. False when there are no points, or none
        /// with a position; message tells the user so.
        /// </summary>
        public bool BuildRoute(Vehicle vehicle, DateTime time, DateTime dateTime, bool scale, bool message, bool @checked)
        {
            try
            {
                var points = vehicle.Terminal == null ? new List<RoutePoint>() : DataLoader.LoadDataTrack(vehicle.Terminal, time, dateTime);
                if (!points.Any(p => p.IsValidCoordinate))
                {
                    if (message)
                    {
                        MessageBoxAdv.Show(points.Count == 0 ? Resources.MainForm_BuildRoute_NoData : Resources.MainForm_BuildRoute_NoDataWithGps,
                                           Resources.MainForm_BuildRoute_NoDataTitile, MessageBoxButtons.OK);
                    }
                    return false;
                }
                var route = new Route(vehicle.Terminal, time, dateTime, points);
                route.ProcessData(vehicle.Params.FilterOptions);
                Routes.Add(route);
                if (OnRouteBuilded != null)
                {
                    OnRouteBuilded(this, route);
                }
                if (scale)
                {
                    ScaleMap(route);
                }
                if (@checked)
                {
                    ShowMap();
                }
                _gisManager.Refresh();
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Cannot build the route of {0}", vehicle.GosNumber);
                if (message)
                {
                    MessageBoxAdv.Show(Resources.MainForm_BuildRoute_Error, Resources.MainForm_ErrorTitle, MessageBoxButtons.OK);
                }
                return false;
            }
        }

        public void UpdateRouteDistance()
        {
        }

        /// <summary>
        /// The vehicle and period of the report window that is open, and of the one that ShowReportWizard opens.
        /// </summary>
        public void SetReportParams(Vehicle vehicle, DateTime begin, DateTime end)
        {
            _reportParams = Tuple.Create(vehicle, begin, end);
            if (_reportWizard != null && !_reportWizard.IsDisposed)
            {
                _reportWizard.SetParams(vehicle, begin, end);
            }
        }

        /// <summary>
        /// The route player, if it has been made, stops playing.
        /// </summary>
        public void StopRoutePlaying()
        {
            if (_routePlayer != null && _routePlayer.IsVisible)
            {
                _routePlayer.Stop();
            }
        }

        /// <summary>
        /// The report window: the one open, which SetReportParams has set, else the moves and stops report's, on
        /// the vehicle and period that SetReportParams gave.
        /// </summary>
        public void ShowReportWizard()
        {
            if (_reportWizard == null || _reportWizard.IsDisposed)
            {
                ShowReportWizard(ReportManager.GetReportBuilder<ZalbeNex.Reporting.Builders.MoviesAndStopsReportBuilder>());
                if (_reportParams != null)
                {
                    _reportWizard.SetParams(_reportParams.Item1, _reportParams.Item2, _reportParams.Item3);
                }
            }
            _reportWizard.Activate();
        }

        /// <summary>
        /// The current data window's rows again from the vehicles' current data, the map redrawn, and the
        /// parts told.
        /// </summary>
        public void UpdateCurrentPositionData()
        {
            if (_currentData != null)
            {
                foreach (System.Windows.Forms.TabPage page in _currentData.tab.TabPages)
                {
                    // the window's first page holds a table of no model
                    var table = page.Controls[0] as Table;
                    if (table == null || table.TableModel == null)
                    {
                        continue;
                    }
                    table.BeginUpdate();
                    foreach (Row row in table.TableModel.Rows)
                    {
                        Invalidator.Invalidate(null, row, table);
                    }
                    table.EndUpdate();
                }
            }
            if (_gisManager != null)
            {
                _gisManager.Refresh();
            }
            if (OnVehicleUpdated != null)
            {
                OnVehicleUpdated(this);
            }
        }

        /// <summary>
        /// The terminals, vehicles, groups and zones of the database that the database manager has
        /// switched to (the options' database page).
        /// </summary>
        public VehicleCollection UpdateDatabase(IDatabaseOptions options)
        {
            Terminals = new TerminalCollection();
            Terminals.LoadTerminals(DatabaseManager, true);
            Vehicles = new VehicleCollection();
            Vehicles.LoadVehicles(DatabaseManager);
            Vehicles.SetTerminals(Terminals);
            Terminals.SetSensors(Profiles);
            Groups = new VehicleGroupCollection();
            foreach (var vehicle in Vehicles)
            {
                var group = Groups[vehicle.GroupName];
                if (group == null)
                {
                    Groups.Add(group = new VehicleGroup(vehicle.GroupName));
                }
                group.Vehicles.Add(vehicle);
            }
            DatabaseManager.TerminalDbPath = Path.GetDirectoryName(options.DbPath);
            DatabaseManager.GeoZoneGroups = DatabaseManager.LoadGeoZoneGroups();
            // the zone monitor on the new vehicles, the old database's zones and their visits gone before the new zones come
            _zoneMonitor.Vehicles = Vehicles;
            _zoneMonitor.MapZoneFiles = new List<Database.DAO.Entities.GeoZoneGroup>();
            LoadZoneGroups();
            ReportManager.VehiclesFile.CheckContants(Vehicles);
            LoadCurrentData(Config.Instance);
            if (OnVehicleUpdated != null)
            {
                OnVehicleUpdated(this);
            }
            return Vehicles;
        }

        /// <summary>
        /// A window of its own that follows the vehicle, on a new map of the current map's kind.
        /// </summary>
        public void AddMonitoringWindow(Vehicle vehicle)
        {
            var form = new AdditionalMonitoringForm((IMapControl)Activator.CreateInstance(MapControl.GetType()), vehicle);
            form.FormClosing += (sender, e) => _gisManager.DeleteMonitoringWindow(form);
            _gisManager.AddMonitoringWindow(form);
            DockingManager.AddDocument(form);
        }

        #endregion
    }
}
