using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Core.Handlers;
using ZalbeNex.Core.Views;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Data.Options;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.UI.Forms;
using ZalbeNex.UI.Tools;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Forms
{
    public partial class OptionsForm : DialogBaseForm
    {
        /// <summary>
        /// This is the list capacity and matches the thirteen pages added below.
        /// </summary>
        private const int AllPagesCount = 13;

        private Config _config;

        private readonly IPluginHost _host;
        private VehicleCollection _vehicles;
        private readonly DeviceProfileCollection _deviceProfiles;
        private readonly ProfileSensorsInfo _profileInfo;
        private readonly OptionsViewFactory _viewFactory;
        private readonly IReplicator _replicator;
        private IOptions _currentPage;
        private readonly List<IOptions> _allPages;
        private bool _closing;

        public OptionsForm(IPluginHost host, Config config, ref VehicleCollection vehicles, DeviceProfileCollection deviceProfiles, IReplicator replicator)
        {
            InitializeComponent();
            _config = config;
            _host = host;
            _deviceProfiles = deviceProfiles;
            _viewFactory = new OptionsViewFactory();
            _replicator = replicator;

            _profileInfo = ProfileSensorsInfo.Load(config.ConnectionString);

            _allPages = new List<IOptions>(AllPagesCount);

            var monitoringObjects = vehicles.GetPackage();
            // Each monitored object is swapped for the data-layer vehicle found by its ID. The
            // cast fails if host.Data is not a DAV.
            var transports = monitoringObjects.Select(vehicle => (ZalbeNex.Data.Vehicles.Vehicle) ((DAV) host.Data).Id[vehicle.ID]).ToArray();
            _vehicles = new VehicleCollection(transports);

            List<Group> groups;
            List<ZalbeNex.Database.DAO.Entities.Vehicle> dbVehicles;

            using (new ClientDatabase())
            {
                groups = new List<Group>(GroupAdapter.Instance.Select());

                var allDbVehccles = VehicleAdapter.Instance.Select();
                   // Only vehicles with a terminal count. An Installed value of null counts as
                   // installed; only false excludes a vehicle.
                   var dbAvaliableVehicles = allDbVehccles.Where(v => v.TerminalId != null && (v.Terminal.Installed == null || v.Terminal.Installed == true)).ToList();
            
                dbVehicles = GroupDependent.GetGroupsWithVehicles(groups, dbAvaliableVehicles);
            }

            // ToDictionary throws if two groups share an Id.
            var groupsNames = groups.ToDictionary(x => x.Id, x => x.Name);

            MonitoringTreeView monitoringTreeView = OptionsViewFactory.CreateMonitoringView(dbVehicles, groupsNames, _vehicles);

            // This marks the page currently shown as dirty, not the view that raised the event. It
            // is shared by the objects view and the user view.
            EventHandler pageSettingsChangedHandler = delegate { optionsTabControl.GetCurrentPage().SetDirty(); };
            monitoringTreeView.SettingsChanged += pageSettingsChangedHandler;

            int barsCount;
            using (DatabaseAdapter sa = new ClientDatabase())
            {
                barsCount = PreparedVehicleFuelBarsViewAdapter.Instance.CountBarsMax();
            }
            var sensorsView = new OptionsSensorsHelper(_profileInfo);
            var sensorsPage = _viewFactory.CreateSensorsPage(sensorsView.GetView());

            var mapView = OptionsViewFactory
                .CreateMapView(
                    config.MapCacheSettings,
                    new LicenseKeyChecker()
                    );

            var generalView = _viewFactory.CreateGeneralView(
                new GeneralOptionsClass(config),
                _replicator != null,
                _host.Data.Database.IsServerOnLocalHost()
                );

            var userView = OptionsViewFactory.CreateUserView(config.User, config.Language);
            userView.SettingsChanged += pageSettingsChangedHandler;

            // The SMS translator gets its own Clone() of the profile info rather than the instance
            // that the sensors page and UpdateSensors use.
            var smsTranslatorView = new OptionsSMSTranslatorHelper((ProfileSensorsInfo)_profileInfo.Clone());
            var smsTranslatorPage = _viewFactory.CreateSMSTranslatorPage(smsTranslatorView.GetView());

            // Pages are later found by control identity, so their order here does not affect
            // lookup.
            _allPages.AddRange(
                new[]
                {
                    _host.GetxControl("Options/GeneralPage", generalView),
                    _host.GetxControl("Options/FiltrationPage", _viewFactory.CreateFiltrationView(new FiltrationOptionsClass())),
                    _host.GetxControl("Options/NetworkPage", _viewFactory.CreateNetworkView(new NetworkOptionsClass(config), _replicator, config.RouterSettings)),
                    _host.GetxControl("Options/DatabasePage", _viewFactory.CreateDatabaseView(new DatabaseOptionsClass(config), ((ExClientDataProvider) _host.Data).CreatorId)),
                    _host.GetxControl("Options/Database", _viewFactory.CreateDbEditorView()),
                    _host.GetxControl("Options/MapsPage", mapView),
                    _host.GetxControl("Options/ObjectsPage", monitoringTreeView),
                    _host.GetxControl("Options/Sensors", sensorsPage),
                    _host.GetxControl("Options/UsersPage", userView),
                    _host.GetxControl("Options/FuelPage", OptionsViewFactory.CreateFuelControlView(barsCount)),
                    _host.GetxControl("Options/ViewPage", _viewFactory.CreateViewView(new ViewOptionsClass(config))),
                    _host.GetxControl("Options/SMSTranslator", smsTranslatorPage),
                    _host.GetxControl("Options/Modules", 
                        _viewFactory.CreateModulesView(
                            config.ReportsExtensionPath,
                            config.ConnectionString,
                            _host,
                            config.ExtensionEnabled
                            ))
                }
            );
            AllControlsLocalized();
        }

        /// <summary>
        /// From a non-UI thread this marshals the action through Control.Invoke and waits. On the
        /// UI thread it runs the action directly.
        /// </summary>
        private void Invoke(Action action)
        {
            if (InvokeRequired)
            {
                base.Invoke(action);
                return;
            }
            action();
        }

        private void OptionsLoad(object sender, EventArgs e)
        {
            // Every page is cleared before the first one is filled.
            foreach (IOptions option in _allPages)
                option.Clear();

            foreach (var v in _vehicles)
            {
                string text = v.Vehicle.MobitelId + @": " + v.Vehicle.Vehicle;

                ZalbeNex.Data.Interfaces.Options.IDatabaseOptions databaseOptions;

                databaseOptions = new DatabaseOptionsClass(_config);

                if (v.IsChanged(databaseOptions))
                    text += @" *";
            }

            // The handler is subscribed before the General page is filled directly. SelectPage
            // does not change the tab selection, so the event is not raised here.
            optionsTabControl.SelectedPageChanged += SelectedPageChanged;
            SelectPage(generalTabPage);

        }

        private void SelectedPageChanged(object sender, EventArgs e)
        {
            // The handler is detached while the page switches so that any selection change made
            // during SelectPage does not re-enter it. It is attached again at the end.
            optionsTabControl.SelectedPageChanged -= SelectedPageChanged;

            RadPageViewPage selectedPage = optionsTabControl.SelectedPage;
            var page = optionsTabControl.GetNativeControl(selectedPage);
            SelectPage(page);

            optionsTabControl.SelectedPageChanged += SelectedPageChanged;
        }

        /// <summary>
        /// The leaving page's edits are written back before the new page is filled. A control with
        /// no matching entry in _allPages leaves _currentPage null, so the next switch skips the
        /// write-back.
        /// </summary>
        private void SelectPage(Control page)
        {
            if (_currentPage != null)
                ProcessPreviousPageChanges();

            IOptions options = _allPages.Find(p => p.GetControl() == page);
            _currentPage = options;
            FillPage(page, options);
        }

        private void FillPage(Control page, IOptions options)
        {
            // Pages that do not implement ISettable are neither filled nor read back.
            ISettable settablePage = page as ISettable;
            if (settablePage != null)
                settablePage.SetCurrentSettings(options);           
        }

        private void ProcessPreviousPageChanges()
        {
            ISettable settablePage = _currentPage.GetControl() as ISettable;
            if (settablePage != null)
                settablePage.UpdateSettings(_currentPage);
        }

        /// <summary>
        /// The OK button has no DialogResult of its own, so the form closes only if one of the
        /// steps below sets it to OK.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            _closing = true;

            // The visible page's edits are flushed into its options first, so the update steps
            // below read current values.
            ProcessPreviousPageChanges();

            // This runs before the vehicles' state is merged in, because UpdateDatabase treats a
            // state of Nothing as "no change recorded yet".
            UpdateDatabase();

            // OR keeps any flags already set and adds those from the vehicles.
            DatabaseState = DatabaseState | _vehicles.DatabasesState;

            UpdateMonitoringObjects();

            UpdateSensors();

            UpdateFuel();
        }

        private void UpdateDatabase()
        {
            ServerType serverType = DatabaseOptions.ServerType;
            string serverName = DatabaseOptions.ServerName;
            string dbName = DatabaseOptions.DbPath;

            // Nothing is done when no state change is recorded and the server type, name and path
            // still match the config.
            if (DatabaseState == DatabaseChangeState.Nothing
             && _config.DbType == serverType
             && _config.ServerName == serverName
             && _config.DbPath == dbName)
                return;

            DatabaseChangeState databaseChangeState;
            string errorMessage1;

            // The fifth argument is true only when no state change has been recorded yet.
            CreateDbResult result = KnownDatabases.CreateDb(
                _host,
                serverType,
                serverName,
                dbName,
                DatabaseState == DatabaseChangeState.Nothing,
                false,
                out databaseChangeState,
                out errorMessage1
                );

            // On failure the config keeps its old connection, and this step does not set
            // DialogResult.
            if (result != CreateDbResult.Ok)
            {
                return;
            }

            _config.DbType = serverType;
            _config.ServerName = serverName;
            _config.DbPath = dbName;

            // An earlier recorded state wins over the one from CreateDb.
            if (DatabaseState == DatabaseChangeState.Nothing)
                DatabaseState = databaseChangeState;

            DialogResult = DialogResult.OK;
        }

        private void UpdateMonitoringObjects()
        {
            // This checks the page that was shown when OK was pressed, not the objects page.
            // Snapshot option classes always report IsChanged as true.
            if (_currentPage.IsChanged)
                DialogResult = DialogResult.OK;

            List<ZalbeNex.Database.DAO.Entities.Vehicle> excludedVehicles = _vehicles.Export(false);

            ZalbeNex.Database.DAO.Entities.Vehicle[] excludedVehiclesArray = excludedVehicles.ToArray();

            // With nothing excluded, the config is left with an empty list, never null.
            if (excludedVehiclesArray.Length == 0)
            {
                if (_config.ExcludedTrackers != null)
                    _config.ExcludedTrackers.Clear();
                else
                    _config.ExcludedTrackers = new List<int>();
            }

            // Exclusions are merged, not replaced: the new IDs come first, then every earlier ID
            // not already present. For example, if the export gives 5 and 7 and the config held 7
            // and 9, the result is 5, 7, 9. An earlier exclusion is dropped only when the export
            // is empty.
            if (excludedVehiclesArray.Length > 0)
            {
                if (_config.ExcludedTrackers != null)
                {
                    List<int> excludedIds = new List<int>();

                    foreach (ZalbeNex.Database.DAO.Entities.Vehicle vehicle in excludedVehiclesArray)
                        excludedIds.Add(vehicle.MobitelId);

                    if (excludedIds.Count > 0)
                    {
                        foreach (int trackerId in _config.ExcludedTrackers)
                        {
                            if (!excludedIds.Contains(trackerId))
                                excludedIds.Add(trackerId);
                        }
                    }

                    // The old list is cleared before it is replaced, so any other holder of that
                    // list sees it empty.
                    _config.ExcludedTrackers.Clear();
                    _config.ExcludedTrackers = excludedIds;
                }
                else
                {
                    _config.ExcludedTrackers = new List<int>();

                    foreach (ZalbeNex.Database.DAO.Entities.Vehicle vehicle in excludedVehiclesArray)
                        _config.ExcludedTrackers.Add(vehicle.MobitelId);
                }
            }
        }

        /// <summary>
        /// This runs only while the form is Enabled. It always sets OK and writes each updated
        /// device profile's sensors within one database scope.
        /// </summary>
        private void UpdateSensors()
        {
            if (Enabled)
            {
                DialogResult = DialogResult.OK;

                using (DatabaseAdapter sa = new ClientDatabase())
                {
                    foreach (DeviceProfile it in _profileInfo.Update())
                    {
                        DeviceConfigAdapter.Instance.UpdateSensors(it);
                    }
                    // Because of the comparison with true, a null value counts as unchanged.
                    if (_profileInfo.InitStateChanged == true)
                    {
                        using (new ClientDatabase())
                        {

                            var devProfLi = DeviceProfileAdapter.Instance.Select();
                        }
                        MobitelsAdapter.Instance.UpdateSensorsInit(_profileInfo.InitType);
                    }

                    if (_profileInfo.OdoMaskChanged)
                    {
                        MobitelsAdapter.Instance.UpdateMobitelsConfigOdo(_profileInfo.OdoMask);
                    }
                    if (_profileInfo.CANOdoMaskChanged)
                    {
                        MobitelsAdapter.Instance.UpdateMobitelsConfigCANOdo(_profileInfo.CanOdoMask);
                    }
                    if (_profileInfo.ShowEngineChanged)
                    {
                        MobitelsAdapter.Instance.UpdateMobitelsConfigShowEng(_profileInfo.ShowEngineHours);
                    }
                    if (_profileInfo.MotohourSourceChanged)
                    {
                        MobitelsAdapter.Instance.UpdateMobitelsConfigShowEng(_profileInfo.MotohourSource);
                    }
                    // A high-voltage device ID is written only when it differs from the default
                    // profile's ID.
                    if (_profileInfo.MotohourHighVoltChanged &&
                        (_profileInfo.MotohourHighVoltDevId != DeviceProfileAssistant.DefaultDeviceProfile.Id))
                        {
                        MobitelsAdapter.Instance.UpdateMobitelsConfigHighVolt(_profileInfo.MotohourHighVoltDevId);
                    }
                }
            }
        }
        /// <summary>
        /// This only sets OK; no fuel data is written here.
        /// </summary>
        private void UpdateFuel()
        {
            if (Enabled)
            {
                DialogResult = DialogResult.OK;
            }
        }
        //==========Open interface==========

        public Config Config
        {
            get { return _config; }
        }

        public DatabaseChangeState DatabaseState { get; private set; }

        /// <summary>
        /// These getters cast the live page controls, not the snapshot classes below. A page
        /// control that lacks the interface throws InvalidCastException.
        /// </summary>
        public IGeneralOptions GeneralOptions
        {
            get { return (IGeneralOptions)optionsTabControl.GetControl(generalTabPage); }
        }

        public IFiltrationOptions FiltrationOptions
        {
            get { return (IFiltrationOptions)optionsTabControl.GetControl(filtrationTabPage); }
        }

        public INetworkOptions NetworkOptions
        {
            get { return (INetworkOptions) optionsTabControl.GetControl(networkTabPage); }
        }

        public IDatabaseOptions DatabaseOptions
        {
            get { return (IDatabaseOptions) optionsTabControl.GetControl(databaseTabPage); }
        }

        public IViewOptions ViewOptions
        {
            get { return (IViewOptions) optionsTabControl.GetControl(viewTabPage); }
        }

        #region Options private classes

        /// <summary>
        /// This is the base for read-only snapshots of config values taken at construction. The
        /// private setters are empty, so values never change afterwards.
        /// </summary>
        private abstract class OptionsImmutableClass : IOptions
        {
            protected OptionsImmutableClass()
            {
            }

            public bool IsChanged
            {
                // This is always true, so the owning page always counts as changed.
                get { return true; }
            }
        }

        private class GeneralOptionsClass : OptionsImmutableClass, IGeneralOptions
        {
            private bool _checkForUpdates;
            private bool _useLogging;
            private bool _deleteLog;
            private int _logAliveTime;
            private CultureInfo _culture;

            public GeneralOptionsClass(Config config)
            {
                _checkForUpdates = config.CheckForUpdates;
                _useLogging = config.UseLogging;
                _deleteLog = config.DeleteLog;
                _logAliveTime = config.LogAliveTime;
                _culture = config.Culture;
            }

            public bool CheckForUpdates
            {
                get { return _checkForUpdates; }
                private set { }
            }

            public bool UseLogging
            {
                get { return _useLogging; }
                private set { }
            }

            public bool DeleteLog
            {
                get { return _deleteLog; }
                private set { }
            }

            public int LogAliveTime
            {
                get { return _logAliveTime; }
                private set { }
            }

            public CultureInfo Culture
            {
                get { return _culture; }
                private set { }
            }
        }

        /// <summary>
        /// This is not a snapshot: each get returns the current application-wide filter settings.
        /// </summary>
        private class FiltrationOptionsClass : OptionsImmutableClass, IFiltrationOptions
        {

            public Dictionary<int, FilterParams> FiltrationOptions
            {
                get { return ApplicationData.Instance.FilterSettings; }
            }
        }

        private class NetworkOptionsClass : OptionsImmutableClass, INetworkOptions
        {
            private NetworkSettings _networkSettings;
            private ServiceSettings _serviceSettings;
            private object _replicatorOptions;

            public NetworkOptionsClass(Config config)
            {
                _networkSettings = config.NetworkSettings;
                _serviceSettings = config.ServiceSettings;
                _replicatorOptions = config.ReplicatorOptions;
            }

            public NetworkSettings NetworkSettings
            {
                get { return _networkSettings; }
                private set { }
            }

            public ServiceSettings ServiceSettings
            {
                get { return _serviceSettings; }
                private set { }
            }

            public object ReplicatorOptions
            {
                get { return _replicatorOptions; }
                private set { }
            }
        }

        private class DatabaseOptionsClass : OptionsImmutableClass, IDatabaseOptions
        {
            private ServerType _type;
            private string _serverName;
            private string _dbName;

            public DatabaseOptionsClass(Config config)
            {
                _type = config.DbType;
                _serverName = config.ServerName;
                _dbName = config.DbPath;
            }

            public ServerType ServerType
            {
                get { return _type; }
                private set { }
            }

            public string ServerName
            {
                get { return _serverName; }
                private set { }
            }

            public string DbPath
            {
                get { return _dbName; }
                private set { }
            }
        }

        private class ViewOptionsClass : OptionsImmutableClass, IViewOptions
        {
            private bool _acceptUpdateTrackerData;
            private bool _onlyActiveTransportOnMap;
            private bool _onlyMessage;
            private double _transportSize;
            private Color _aliveColor;
            private Color _backlogColor;
            private Color _nonValidColor;
            private TimeSpan _aliveInterval;
            private TimeSpan _backlogInterval;
            private bool _showIncreasedPrecision;

            public ViewOptionsClass(Config config)
            {
                // The field names do not match the properties. Each property returns the config
                // value of the same name.
                _acceptUpdateTrackerData = config.AutoCloseRoute;
                _onlyActiveTransportOnMap = config.ShowOnlyActiveVehicle;
                _onlyMessage = config.ShowZones;
                _transportSize = config.VehicleIconsScale;
                _aliveColor = config.OnlineColor;
                _backlogColor = config.BacklogColor;
                _nonValidColor = config.OfflineColor;
                _aliveInterval = config.TimeOnline;
                _backlogInterval = config.TimeOffline;
                _showIncreasedPrecision = config.ShowIncreasedSpeedPrecision;
            }

            public bool AutoCloseRoute
            {
                get { return _acceptUpdateTrackerData; }
                private set { }
            }

            public bool ShowOnlyActiveVehicle
            {
                get { return _onlyActiveTransportOnMap; }
                private set { }
            }

            public bool ShowZones
            {
                get { return _onlyMessage; }
                private set { }
            }

            public double VehicleIconsScale
            {
                get { return _transportSize; }
                private set { }
            }

            public Color OnlineColor
            {
                get { return _aliveColor; }
                private set { }
            }

            public Color BacklogColor
            {
                get { return _backlogColor; }
                private set { }
            }

            public Color OfflineColor
            {
                get { return _nonValidColor; }
                private set { }
            }

            public TimeSpan TimeOnline
            {
                get { return _aliveInterval; }
                private set { }
            }

            public TimeSpan TimeOffline
            {
                get { return _backlogInterval; }
                private set { }
            }

            public bool ShowIncreasedSpeedPrecision
            {
                get { return _showIncreasedPrecision; }
                private set { }
            }
        }

        #endregion
    }
}
