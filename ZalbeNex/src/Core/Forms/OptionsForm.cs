/*
 * Runs the program's options dialog. The constructor puts a view on each tab page, keeps those
 * views as the list of pages, and drops the tabs that get no view. Switching tabs first writes the
 * left page's edits back through its view, then fills the new page's view with its settings;
 * OptionsLoad starts this with the general page. OK writes back the open page, then saves in a
 * fixed order: the database editor's changes, the vehicle containers' changes, the database
 * choice, and last the device profiles. The caller reads the results from Config and
 * DatabaseState. The nested classes expose config values, mostly captured once at construction,
 * behind the options interfaces.
 */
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
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Database.Common;
using ZalbeNex.UI.Forms;
using ZalbeNex.UI.Tools;
using Telerik.WinControls.UI;

namespace ZalbeNex.Core.Forms
{
    public partial class OptionsForm : DialogBaseForm
    {
        /// <summary>
        /// This is the list capacity: the dialog's thirteen pages, of which this version fills ten.
        /// </summary>
        private const int AllPagesCount = 13;

        /// <summary>
        /// Not readonly: UpdateDatabase writes the chosen server type, server name and path into
        /// this instance, and the Config property hands the same instance back to the caller.
        /// </summary>
        private Config _config;

        private readonly IPluginHost _host;
        /// <summary>
        /// The constructor only reads its ref parameter, so the caller's variable still refers to
        /// this same collection afterwards.
        /// </summary>
        private VehicleCollection _vehicles;
        private readonly DeviceProfileCollection _deviceProfiles;
        private readonly OptionsViewFactory _viewFactory;
        private readonly IReplicator _replicator;
        /// <summary>
        /// The page whose settings are on screen. It is null before OptionsLoad, and it becomes
        /// null after a tab whose control matches no entry in _allPages is selected.
        /// </summary>
        private IOptions _currentPage;
        /// <summary>
        /// Holds only tabs that received a view, in the order they were added. The database editor
        /// comes last, or is absent if creating it failed.
        /// </summary>
        private readonly List<IOptions> _allPages;
        private bool _closing;

        public OptionsForm(IPluginHost host, Config config, ref VehicleCollection vehicles, DeviceProfileCollection deviceProfiles, IReplicator replicator)
        {
            InitializeComponent();
            _config = config;
            _host = host;
            _deviceProfiles = deviceProfiles;
            _viewFactory = new OptionsViewFactory(host, config);
            _replicator = replicator;

            // Only the list's initial capacity; the list may end up holding fewer pages, and
            // nothing checks its count.
            _allPages = new List<IOptions>(AllPagesCount);

            // The filtration page edits copies of the vehicles' own filters, which OK gives back.
            _vehicles = vehicles;
            // Set before any view below is created, so a view that reads the global cache during
            // creation already finds this collection.
            GlobalCache.Instance.Vehicles = vehicles;

            // This order is the list's order. SelectPage's Find and the FirstOrDefault in
            // UpdateMonitoringObjects both take the first match. The map and fuel views come from
            // static factory methods, so the config is passed to them explicitly.
            _allPages.AddRange(
                new[]
                {
                    GetxControl(generalTabPage, _viewFactory.CreateGeneralView()),
                    GetxControl(filtrationTabPage, _viewFactory.CreateFiltrationView(_vehicles)),
                    GetxControl(networkTabPage, _viewFactory.CreateNetworkView()),
                    GetxControl(databaseTabPage, _viewFactory.CreateDatabaseView()),
                    GetxControl(mapsTabPage, OptionsViewFactory.CreateMapView(config, _host.GisManager)),
                    GetxControl(sensorsTabPage, _viewFactory.CreateSensorsPage(_vehicles)),
                    GetxControl(fuelControlTabPage, OptionsViewFactory.CreateFuelControlView(config, _vehicles)),
                    GetxControl(smsTranslatorTabPage, _viewFactory.CreateSMSTranslatorPage()),
                    GetxControl(modulesTabPage, _viewFactory.CreateModulesView()),
                    GetxControl(mailTabPage, _viewFactory.CreateMailView())
                }
            );
            // The vehicles' database editor is a WPF view: where WPF cannot run (Mono has none), its
            // page is left out.
            try
            {
                // If the factory throws, GetxControl never runs, so no half-made page enters the
                // list. The catch also covers GetxControl's own cast failing for this one page.
                _allPages.Add(GetxControl(dbEditorTabPage, _viewFactory.CreateMonitoringView(_replicator)));
            }
            catch (Exception ex)
            {
                NLog.LogManager.GetCurrentClassLogger().Warn("The vehicles' database editor cannot be shown: {0}", ex.Message);
                // Removing the tab means no empty page is left to select.
                optionsTabControl.Pages.Remove(dbEditorTabPage);
            }
            // The pages that this version has no view for (the users, the view settings) are left
            // out.
            foreach (RadPageViewPage page in new[] { usersTabPage, viewTabPage })
                optionsTabControl.Pages.Remove(page);
            AllControlsLocalized();
        }

        /// <summary>
        /// Shows the page's view on its tab page; the view is the options it edits.
        /// </summary>
        private static IOptions GetxControl(RadPageViewPage page, Control view)
        {
            // Filling the tab page lets the view resize with the dialog, whose tab control is
            // docked to fill the form.
            view.Dock = DockStyle.Fill;
            page.Controls.Add(view);
            // The view itself is the options object. For every page except the database editor, a
            // view that does not implement IOptions throws InvalidCastException and the dialog
            // cannot be built.
            return (IOptions)view;
        }

        /// <summary>
        /// From a worker thread, base.Invoke blocks until the UI thread has run the action. On the
        /// UI thread the action runs at once.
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
            // The handler is attached only here, so no tab change made while the constructor
            // removes pages reaches SelectPage. The general page is then filled explicitly.
            optionsTabControl.SelectedPageChanged += SelectedPageChanged;
            SelectPage(optionsTabControl.GetNativeControl(generalTabPage));

        }

        private void SelectedPageChanged(object sender, EventArgs e)
        {
            // Detached while SelectPage runs, so a selection change made from inside it, by a view
            // for example, does not re-enter this handler. It is attached again afterwards.
            optionsTabControl.SelectedPageChanged -= SelectedPageChanged;

            RadPageViewPage selectedPage = optionsTabControl.SelectedPage;
            var page = optionsTabControl.GetNativeControl(selectedPage);
            SelectPage(page);

            optionsTabControl.SelectedPageChanged += SelectedPageChanged;
        }

        /// <summary>
        /// For example, going from Network to Database: the network view's UpdateSettings stores
        /// its edits, then the database view's SetCurrentSettings fills it. If no page matches the
        /// control, Find returns null, _currentPage becomes null, and the next switch skips the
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

        /// <summary>
        /// A view that does not implement ISettable gets no settings. options may be null here when
        /// SelectPage found no matching page.
        /// </summary>
        private void FillPage(Control page, IOptions options)
        {
            ISettable settablePage = page as ISettable;
            if (settablePage != null)
                settablePage.SetCurrentSettings(options);           
        }

        /// <summary>
        /// Expects _currentPage to be set; OkButtonClick calls this without the null check that
        /// SelectPage makes.
        /// </summary>
        private void ProcessPreviousPageChanges()
        {
            ISettable settablePage = _currentPage.GetControl() as ISettable;
            if (settablePage != null)
                settablePage.UpdateSettings(_currentPage);
        }

        /// <summary>
        /// The OK button has no DialogResult of its own, so the dialog closes only because a step
        /// below sets one. UpdateSensors does this whenever the form is Enabled.
        /// </summary>
        private void OkButtonClick(object sender, EventArgs e)
        {
            _closing = true;

            // Runs first, so edits on the open tab are in its options before anything below reads
            // them.
            ProcessPreviousPageChanges();

            // The pages that write to the database (the objects' editor, the fuel norms) write to the one
            // they were made on, before UpdateDatabase may switch to another.
            var objectsSaved = UpdateMonitoringObjects();

            UpdateFuel();

            // UpdateDatabase treats a state of Nothing as "no change recorded yet", so the objects'
            // change is recorded after it.
            UpdateDatabase();
            if (objectsSaved && DatabaseState == DatabaseChangeState.Nothing)
                DatabaseState = DatabaseChangeState.Updated;

            // Runs last, after the database has been chosen.
            UpdateSensors();
        }

        /// <summary>
        /// The server name and path come from the database page's view. The server type is read
        /// from the config itself.
        /// </summary>
        private void UpdateDatabase()
        {
            // The database page chooses the file on the settings' server.
            ServerType serverType = _config.DatabaseServerType;
            string serverName = DatabaseOptions.ServerName;
            string dbName = DatabaseOptions.DbPath;

            // For example, if no change is recorded and the page's path equals
            // _config.DatabasePath, CreateDb is not called and the config stays as it was.
            if (DatabaseState == DatabaseChangeState.Nothing
             && _config.DatabaseServerType == serverType
             && _config.DatabaseServerName == serverName
             && _config.DatabasePath == dbName)
                return;

            DatabaseChangeState databaseChangeState;
            string errorMessage1;

            // The fifth argument is true only when no database change has yet been recorded on
            // this OK press.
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

            // On failure the method returns before anything is written, so the config,
            // DatabaseState and DialogResult are not changed here.
            if (result != CreateDbResult.Ok)
            {
                return;
            }

            _config.DatabaseServerType = serverType;
            _config.DatabaseServerName = serverName;
            _config.DatabasePath = dbName;

            // Only the first change recorded on an OK press is kept; a change already set is not
            // overwritten.
            if (DatabaseState == DatabaseChangeState.Nothing)
                DatabaseState = databaseChangeState;

            DialogResult = DialogResult.OK;
        }

        private bool UpdateMonitoringObjects()
        {
            // The vehicles' database editor writes what it changed to the database; the main
            // window then loads the database's objects again.
            var monitoringOptions = _allPages.OfType<IMonitoringOptions>().FirstOrDefault();
            // Only the first monitoring page is considered, and it is saved only if it reports a
            // change.
            var saved = monitoringOptions != null && monitoringOptions.IsChanged;
            if (saved)
            {
                monitoringOptions.SaveChanges();
                DialogResult = DialogResult.OK;
            }

            // The open page's own change flag also closes the dialog with OK, whether or not
            // anything was saved.
            if (_currentPage.IsChanged)
                DialogResult = DialogResult.OK;

            // The objects page (the vehicles' database editor) that excludes vehicles from
            // monitoring is not in this version, so none is excluded.
            List<ZalbeNex.Database.DAO.Entities.Vehicle> excludedVehicles = new List<ZalbeNex.Database.DAO.Entities.Vehicle>();

            ZalbeNex.Database.DAO.Entities.Vehicle[] excludedVehiclesArray = excludedVehicles.ToArray();

            // With the list empty, ExcludedTrackers ends as an empty list, never null. An existing
            // list is cleared in place, so any other holder of that list also sees it empty.
            if (excludedVehiclesArray.Length == 0)
            {
                if (_config.ExcludedTrackers != null)
                    _config.ExcludedTrackers.Clear();
                else
                    _config.ExcludedTrackers = new List<int>();
            }

            if (excludedVehiclesArray.Length > 0)
            {
                if (_config.ExcludedTrackers != null)
                {
                    List<int> excludedIds = new List<int>();

                    foreach (ZalbeNex.Database.DAO.Entities.Vehicle vehicle in excludedVehiclesArray)
                        excludedIds.Add(vehicle.TerminalId);

                    if (excludedIds.Count > 0)
                    {
                        foreach (int trackerId in _config.ExcludedTrackers)
                        {
                            if (!excludedIds.Contains(trackerId))
                                excludedIds.Add(trackerId);
                        }
                    }

                    _config.ExcludedTrackers.Clear();
                    _config.ExcludedTrackers = excludedIds;
                }
                else
                {
                    _config.ExcludedTrackers = new List<int>();

                    foreach (ZalbeNex.Database.DAO.Entities.Vehicle vehicle in excludedVehiclesArray)
                        _config.ExcludedTrackers.Add(vehicle.TerminalId);
                }
            }
            // Tells OkButtonClick whether to record Updated when UpdateDatabase recorded nothing.
            return saved;
        }

        /// <summary>
        /// This runs only while the form is Enabled. It always sets OK and saves the device
        /// profiles, whose sensors the sensors page edits.
        /// </summary>
        private void UpdateSensors()
        {
            if (Enabled)
            {
                DialogResult = DialogResult.OK;

                // Saves the whole collection, whether or not the sensors page changed anything.
                _deviceProfiles.Save();
            }
        }
        /// <summary>
        /// The pages that hold vehicles (the filters, the fuel norms) apply their changes to them.
        /// </summary>
        private void UpdateFuel()
        {
            if (Enabled)
            {
                // OfType skips pages that hold no vehicles. A database editor that failed to be
                // created is not in _allPages, so it is never asked to apply changes.
                foreach (IVehicleContainer container in _allPages.OfType<IVehicleContainer>())
                    container.ApplyChanges();
                DialogResult = DialogResult.OK;
            }
        }
        //==========Open interface==========

        public Config Config
        {
            get { return _config; }
        }

        /// <summary>
        /// Written only by UpdateDatabase and OkButtonClick, and only while it still equals
        /// Nothing.
        /// </summary>
        public DatabaseChangeState DatabaseState { get; private set; }

        public IGeneralOptions GeneralOptions
        {
            // Casts whatever control the tab control returns for the tab; a control that does not
            // implement the interface throws InvalidCastException.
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
        /// Reports a change on every read, so code that checks IsChanged always treats these
        /// objects as changed.
        /// </summary>
        private abstract class OptionsImmutableClass : IOptions
        {
            protected OptionsImmutableClass()
            {
            }

            public bool IsChanged
            {
                // Constant, so any OptionsImmutableClass instance that becomes _currentPage sets
                // DialogResult to OK in UpdateMonitoringObjects.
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

            /// <summary>
            /// Reads each value once, so later changes to the config do not show through this
            /// object.
            /// </summary>
            public GeneralOptionsClass(Config config)
            {
                _checkForUpdates = config.CheckUpdatesAfterStart;
                _useLogging = config.EnableLog;
                _deleteLog = config.DeleteOldLog;
                _logAliveTime = config.LogStoringDays;
                // Read from the Config type, not from the config instance passed in.
                _culture = Config.CultureInfo;
            }

            public bool CheckForUpdates
            {
                get { return _checkForUpdates; }
                // The empty setter discards any value given, so the property keeps what the
                // constructor stored.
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

            /// <summary>
            /// The program's date is the system's.
            /// </summary>
            public DateTime CurrentDate
            {
                // Read live on every access, unlike the captured values above.
                get { return DateTime.Now; }
            }

            public bool UseSystemTime
            {
                get { return true; }
            }
        }

        private class FiltrationOptionsClass : OptionsImmutableClass, IFiltrationOptions
        {

            public Dictionary<int, FilterParams> FiltrationOptions
            {
                // Not captured: every read returns the global cache's dictionary as it is at that
                // moment.
                get { return GlobalCache.Instance.FilterOptions; }
            }
        }

        private class NetworkOptionsClass : OptionsImmutableClass, INetworkOptions
        {
            private NetworkSettings _networkSettings;
            private ServiceSettings _serviceSettings;
            private object _replicatorOptions;

            /// <summary>
            /// Keeps whatever the config's properties returned at construction; later replacements
            /// of those properties on the config are not seen.
            /// </summary>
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

            /// <summary>
            /// Captures the database choice as the config held it when this object was made.
            /// </summary>
            public DatabaseOptionsClass(Config config)
            {
                _type = config.DatabaseServerType;
                _serverName = config.DatabaseServerName;
                _dbName = config.DatabasePath;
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
                // These four use auto-properties, whose private setters do store values, unlike
                // the empty setters above. They are set only in this constructor.
                IsSoundAlarm = config.IsSoundAlarm;
                SatellitesOkColor = config.SatellitesOkColor;
                SatellitesNoColor = config.SatellitesNoColor;
                ColoredSatellites = config.ColoredSatellites;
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

            public bool IsSoundAlarm { get; private set; }

            public Color SatellitesOkColor { get; private set; }

            public Color SatellitesNoColor { get; private set; }

            public bool ColoredSatellites { get; private set; }
        }

        #endregion
    }
}
