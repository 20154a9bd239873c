using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Manco.Licensing;
using NLog;
using Scout.SystemTables.Synchronization;
using ZalbeNex.Core.Properties;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.WpfRoutePlayer;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.UI;
using License = Manco.Licensing.License;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace ZalbeNex.Core.Reports
{
    /// <summary>
    /// Менеджер отчетов: the reports of ZalbeNex.Reporting that the licence allows (the add-on modules' reports
    /// only with their module's licence), the reports' settings file with the saved parameters, building a
    /// report after its parameters are validated, and the viewer, graph and chart windows of the results.
    /// </summary>
    public class ReportManager : IReportManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The reports' settings file and the vehicles' parameters file (filters, fuel sensors), in the
        /// program's settings folder.
        /// </summary>
        public const string ReportsFileName = "reports.xml";
        public const string VehiclesFileName = "vehicles.xml";

        /// <summary>
        /// The builders of the add-on modules' reports and the licence check of each module.
        /// </summary>
        private static readonly Dictionary<string, Func<IModuleValidator>> ModuleReports = new Dictionary<string, Func<IModuleValidator>>
            {
                { "RouteControlReportBuilder", () => new global::ZalbeNex.RouteControl.ModuleValidator() },
                { "FuelReportBuilder", () => new global::ZalbeNex.FuelControl.ModuleValidator() },
                { "FuelGroupReportBuilder", () => new global::ZalbeNex.FuelControl.ModuleValidator() },
                { "MovesWithFuelReportBuilder", () => new global::ZalbeNex.FuelControl.ModuleValidator() },
                { "FuelTanksReportBuilder", () => new global::ZalbeNex.FuelControl.ModuleValidator() }
            };

        private readonly List<IReportBuilder> _reports;
        private bool _cancellationPending;
        private List<GeoZoneGroup> _geoZoneGroups;

        public event DatabaseUpdatedDelegate GeoZoneGroupChanged;
        public event MapZoneEventHandler ZoneAdded;
        public event MapZoneEventHandler ZoneRemoved;
        public event MapZoneChangedEventHandler ZoneChanged;

        /// <summary>
        /// Loads the settings file and the vehicles' parameters (missing ones give the defaults), makes the
        /// factory's builders know this manager, and lists the reports whose licence allows them.
        /// </summary>
        public ReportManager(IPluginHost host, IConfig config, string settingsFolder)
        {
            Host = host;
            Config = config;
            GisManager = host.GisManager;
            Profiles = host.Profiles;
            ReportRoutes = new RouteCollection();
            ReportEvents = new List<ReportEventPointCollection>();
            VehiclesToDraw = new RouteRendererVehicleStateCollection();
            GeoZoneGroups = host.DatabaseManager != null ? host.DatabaseManager.GeoZoneGroups : new List<GeoZoneGroup>();
            ReportsFile = ReportSettingsFile.Load(Path.Combine(settingsFolder, ReportsFileName));
            VehiclesFile = VehicleParamsFile.Load(Path.Combine(settingsFolder, VehiclesFileName));
            VehiclesFile.CheckContants(host.Vehicles);

            ReportBuilderFactory.ReportManager = this;
            _reports = BuilderTypes()
                .Where(t => !t.IsAbstract && typeof(ReportBaseBuilder).IsAssignableFrom(t) && IsLicensed(t.Name))
                .Select(t => ReportBuilderFactory.GetBuilder(t.Name))
                .Where(b => b != null)
                .OrderBy(b => b.Name)
                .ToList();
            foreach (var report in _reports.Where(r => ReportSettingsCollection.All(s => s.ReportName != r.GetType().Name)))
            {
                ReportSettingsCollection.Add(new ReportSettings { ReportName = report.GetType().Name, ShowInList = true });
            }
            Logger.Info("{0} reports", _reports.Count);
        }

        /// <summary>
        /// The types of ZalbeNex.Reporting; without WPF (under Mono) those that need it are left aside.
        /// </summary>
        private static IEnumerable<Type> BuilderTypes()
        {
            try
            {
                return typeof(ReportBaseBuilder).Assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }

        /// <summary>
        /// An add-on module's report needs its module's licence; the other reports need none beyond the program's.
        /// </summary>
        private static bool IsLicensed(string builderName)
        {
            Func<IModuleValidator> validator;
            return !ModuleReports.TryGetValue(builderName, out validator) || validator().License != null;
        }

        #region Reports and their settings

        public List<IReportBuilder> Reports
        {
            get { return _reports; }
        }

        /// <summary>
        /// The reports that the settings show in the list.
        /// </summary>
        public IEnumerable<IReportBuilder> ListedReports
        {
            get { return _reports.Where(r => ReportSettingsCollection.Any(s => s.ReportName == r.GetType().Name && s.ShowInList)); }
        }

        public IReportBuilder GetReportBuilder<T>()
        {
            return _reports.FirstOrDefault(r => r is T);
        }

        /// <summary>
        /// A report that a part builds on its own data (the route control's route trips): it takes the
        /// place of the report of its name, with that one's settings.
        /// </summary>
        public void AddBuilder(ReportBaseBuilder builder)
        {
            builder.ReportManager = this;
            _reports.RemoveAll(r => r.GetType().Name == builder.GetType().Name);
            _reports.Add(builder);
            if (ReportSettingsCollection.All(s => s.ReportName != builder.GetType().Name))
            {
                ReportSettingsCollection.Add(new ReportSettings { ReportName = builder.GetType().Name, ShowInList = true });
            }
        }

        public void RemoveBuilder(ReportBaseBuilder builder)
        {
            _reports.Remove(builder);
        }

        /// <summary>
        /// The reports as the reports' settings window lists them, checked when the list shows them; the
        /// route control's report with the route control.
        /// </summary>
        public List<ReportItem> ReportItems
        {
            get
            {
                var listed = ListedReports.ToList();
                return _reports.Select(r => r is RouteControl.RouteControlReportBuilder
                                                ? new RouteReportItem(r, this, ((RouteControl.RouteControlReportBuilder)r).RouteManager)
                                                : new ReportItem(r, this))
                               .Select(i =>
                                   {
                                       i.IsChecked = listed.Contains(i.ReportBuilder);
                                       return i;
                                   })
                               .ToList();
            }
        }

        public ReportSettingsFile ReportsFile { get; private set; }

        public List<ReportSettings> ReportSettingsCollection
        {
            get { return ReportsFile.ReportSettingsCollection; }
            set { ReportsFile.ReportSettingsCollection = value; }
        }

        public ReportParamsCollection ReportParameterCollection
        {
            get { return ReportsFile.ReportParameterCollection; }
            set { ReportsFile.ReportParameterCollection = value; }
        }

        /// <summary>
        /// The saved parameters of the builder's report (its params class is named like the builder:
        /// MoviesAndStopsReportBuilder takes MoviesAndStopsReportParams); new ones (the class's Default where
        /// it has one), saved with the others, when none are saved yet; null for a builder without a params
        /// class.
        /// </summary>
        public object GetParams(IReportBuilder builder)
        {
            // the concrete mixer's report takes the truck unloading's parameters
            var type = builder is UnloadingConcreteReportBuilder ? typeof(UnloadingTruckReportParams) : typeof(ReportParamsCollection).Assembly.GetType(
                typeof(ReportParamsCollection).Namespace + "." + builder.GetType().Name.Replace("Builder", "Params"));
            if (type == null)
            {
                return null;
            }
            var saved = ReportParameterCollection.FirstOrDefault(p => p.GetType() == type);
            if (saved == null)
            {
                var defaults = type.GetProperty("Default", BindingFlags.Public | BindingFlags.Static);
                saved = defaults != null ? defaults.GetValue(null, null) : Activator.CreateInstance(type);
                ReportParameterCollection.Add(saved);
            }
            return saved;
        }

        public void SaveReportsFile()
        {
            ReportsFile.Save();
        }

        /// <summary>
        /// The vehicles' parameters: the filters of their tracks and their sensors' report settings.
        /// </summary>
        public VehicleParamsFile VehiclesFile { get; private set; }

        public void SaveVehiclesFile()
        {
            VehiclesFile.Save();
        }

        public void CheckReportsDirectory(string dir)
        {
            var reports = Path.Combine(dir, "Reports");
            if (!Directory.Exists(reports))
            {
                Directory.CreateDirectory(reports);
            }
        }

        #endregion

        #region Building

        public bool CancellationPending
        {
            get { return _cancellationPending; }
        }

        /// <summary>
        /// Asks the report being built to stop.
        /// </summary>
        public void Cancel()
        {
            _cancellationPending = true;
        }

        /// <summary>
        /// Builds the report that the view's parameters describe, into the report's saved parameters: the view
        /// fills them, then its validation and the period (it must begin before it ends) must pass, else the
        /// report is refused with the reason and null comes back. The parameters take the period, the state's
        /// date (the period's end), the chosen vehicles and the same vehicles by their groups.
        /// </summary>
        public ReportBuilderResult BuildReport(IReportParamsView view)
        {
            var options = GetParams(view.ReportBuilder);
            if (options == null)
            {
                MessageBoxAdv.Show(Resources.ReportManager_Error, view.ReportBuilder.Name, MessageBoxButtons.OK);
                return null;
            }
            GiveToView(view, options);
            view.FillParams();
            var validation = view.ValidateOptions() ?? new ValidationResult();
            if (validation.IsSuccess && view.BeginDateTime >= view.EndDateTime)
            {
                validation = new ValidationResult(false, "Отчет нельзя построить. Начало периода не раньше его конца");
            }
            if (!validation.IsSuccess)
            {
                Logger.Info("{0} refused: {1}", view.ReportBuilder.Name, validation.Text);
                MessageBoxAdv.Show(validation.Text, Resources.ReportManager_CannotBuildReport, MessageBoxButtons.OK);
                return null;
            }
            GiveZones(options);
            Set(options, "BeginDateTime", view.BeginDateTime);
            Set(options, "EndDateTime", view.EndDateTime);
            Set(options, "Vehicles", view.SelectedVehicles);
            Set(options, "Vehicle", view.SelectedVehicle);
            Set(options, "CurrentDate", view.EndDateTime);
            var groups = VehicleGroupCollection.FromList(view.SelectedVehicles).ToList();
            Set(options, "VehiclesGroups", groups);
            Set(options, "VehicleGroups", groups);
            Set(options, "ObjectGroups", groups);
            if (options is VehicleParkStateReportParams)
            {
                ((VehicleParkStateReportParams)options).SetVehicles(view.SelectedVehicles);
            }
            return Build((ReportBaseBuilder)view.ReportBuilder, options);
        }

        /// <summary>
        /// Hands the view its report's saved parameters as its window opens, so that it shows them.
        /// </summary>
        public void GiveParams(IReportParamsView view)
        {
            GiveToView(view, GetParams(view.ReportBuilder));
        }

        /// <summary>
        /// A view with parameters of its own (its Options or ReportOptions) gets the report's parameters, or
        /// the part of them of that type, unless it holds them already.
        /// </summary>
        private static void GiveToView(IReportParamsView view, object options)
        {
            var property = view.GetType().GetProperty("Options") ?? view.GetType().GetProperty("ReportOptions");
            if (property == null || !property.CanWrite || options == null)
            {
                return;
            }
            var given = options;
            if (!property.PropertyType.IsInstanceOfType(options))
            {
                var part = options.GetType().GetProperties().FirstOrDefault(p => p.PropertyType == property.PropertyType);
                if (part == null)
                {
                    return;
                }
                if (part.GetValue(options, null) == null)
                {
                    part.SetValue(options, Activator.CreateInstance(part.PropertyType), null);
                }
                given = part.GetValue(options, null);
            }
            if (!property.CanRead || property.GetValue(view, null) != given)
            {
                property.SetValue(view, given, null);
            }
        }

        /// <summary>
        /// The reports on zones that no view of theirs picks take the program's zones that their saved zone settings
        /// name (and those around the vehicles named there): the tech objects' work and the field square their zones,
        /// the dumpers' load its loading and unloading zones and its garage.
        /// </summary>
        private void GiveZones(object options)
        {
            var groups = MapZoneFileCollection.FromGeoZones(GeoZoneGroups)[0].Groups;
            var techObjects = options as TechObjectsWorkReportParams;
            if (techObjects != null)
            {
                techObjects.ReportZones = (techObjects.ReportZonesSettings ?? new List<ZonesReportParamsZone>()).GetZones(groups, Vehicles);
            }
            var fields = options as FieldSquareReportParams;
            if (fields != null)
            {
                fields.ReportZones = (fields.ReportZonesSettings ?? new List<ZonesReportParamsZone>()).GetStaticZones(groups).Cast<MapZone>().ToList();
            }
            var dumpers = options as DumpersReportParams;
            if (dumpers != null)
            {
                dumpers.Zones = dumpers.ZoneSettings.GetZones(groups, Vehicles).Cast<ZalbeNex.Reporting.Objects.Zone>().ToList();
                dumpers.Garage = new[] { dumpers.GarageSetings }.GetStaticZones(groups).FirstOrDefault();
            }
        }

        /// <summary>
        /// Sets the parameters' member of this name, where they have one that takes the value.
        /// </summary>
        private static void Set(object options, string name, object value)
        {
            var property = options.GetType().GetProperty(name);
            if (property != null && property.CanWrite && (value == null || property.PropertyType.IsInstanceOfType(value)))
            {
                property.SetValue(options, value, null);
            }
        }

        /// <summary>
        /// The drill-downs' way: builds and shows the report with these options as they are.
        /// </summary>
        public void BuildReportWithoutValidation(ReportBaseBuilder reportBuilder, object reportOptions)
        {
            Build(reportBuilder, reportOptions);
        }

        /// <summary>
        /// Builds the report, shows it when it is built, and tells why when it is not.
        /// </summary>
        private ReportBuilderResult Build(ReportBaseBuilder builder, object reportOptions)
        {
            _cancellationPending = false;
            UpdateProgress(0, Resources.ReportManager_Rendering);
            var result = builder.Build(reportOptions);
            if (result.Status is FinishedReportStatus)
            {
                builder.PreviewReport(result);
                UpdateProgress(100, Resources.ReportManager_Ready);
            }
            else
            {
                Logger.Info("{0}: {1}", builder.Name, result.Status.Message);
                UpdateProgress(100, result.Status is CancelledReportStatus ? Resources.ReportManager_OperationCancelled : Resources.ReportManager_Error);
                MessageBoxAdv.Show(result.Status.Message, builder.Name, MessageBoxButtons.OK);
            }
            return result;
        }

        public void UpdateProgress(double persent, string message)
        {
            Logger.Debug("{0:0}% {1}", persent, message);
        }

        #endregion

        #region Windows

        public IReportView CreateView(IReportBuilder builder)
        {
            return new ReportViewForm(builder);
        }

        public IReportGraphView CreateGraphView(string title)
        {
            return new ReportFuelGraphForm(title);
        }

        public IReportZedGraphView CreateZedGraphView(string title)
        {
            return new ReportFuelGraphForm(title);
        }

        public void ShowDocument(IReportZedGraphView reportGraphForm)
        {
            reportGraphForm.Graph.AxisChange();
            reportGraphForm.Show();
        }

        /// <summary>
        /// The pictures of the report windows' buttons.
        /// </summary>
        public IReportGraphics GetGraphics()
        {
            return new ReportGraphics();
        }

        private class ReportGraphics : IReportGraphics
        {
            public System.Drawing.Image GraphAnalysis { get { return Resources.chart; } }
            public System.Drawing.Image GraphShow { get { return Resources.chart_titlebar; } }
            public System.Drawing.Image Concrete { get { return Resources.concreteTruck_16; } }
            public System.Drawing.Image TruckUnloading { get { return Resources.showAllUnloading; } }
            public System.Drawing.Image FuelFilling { get { return Resources.ShowFuelStation; } }
        }

        #endregion

        #region The host: vehicles, map, zones

        public IPluginHost Host { get; set; }

        public IGisManager GisManager { get; set; }

        public IMapControlConfig MapControlConfig { get; set; }

        public IConfig Config { get; private set; }

        public DeviceProfileCollection Profiles { get; set; }

        public ILoginManager LoginManager
        {
            get { return Host.LoginManager; }
        }

        /// <summary>
        /// The program's licence.
        /// </summary>
        public License License
        {
            get { return License.Load(Host.GetType().Assembly); }
        }

        public List<Vehicle> Vehicles
        {
            get { return Host.Vehicles == null ? new List<Vehicle>() : Host.Vehicles.Cast<Vehicle>().ToList(); }
        }

        public RouteCollection ReportRoutes { get; set; }

        public List<ReportEventPointCollection> ReportEvents { get; set; }

        public RouteRendererVehicleStateCollection VehiclesToDraw { get; set; }

        /// <summary>
        /// The program's zone groups (the firm's, then the main database's); the reports are told when they are given
        /// anew.
        /// </summary>
        public List<GeoZoneGroup> GeoZoneGroups
        {
            get { return _geoZoneGroups; }
            set
            {
                _geoZoneGroups = value;
                if (GeoZoneGroupChanged != null)
                {
                    GeoZoneGroupChanged(this, new DatabaseUpdatedEventArgs());
                }
            }
        }

        /// <summary>
        /// The address of the place through the map, the zones first; empty until a map is loaded.
        /// </summary>
        public string GetPointAddress(double lat, double lon)
        {
            return GisManager == null ? string.Empty : GisManager.GetPointAddress(lat, lon, true);
        }

        public void RouteBuilded(Route r)
        {
            if (!Host.Routes.Contains(r))
            {
                Host.Routes.Add(r);
            }
        }

        public void RouteDeleted(Route r)
        {
            Host.RouteDeleted(r);
        }

        /// <summary>
        /// Reads the zone groups from the database again and tells the reports.
        /// </summary>
        public void UpdateGeoZoneGroup()
        {
            GeoZoneGroups = Host.DatabaseManager.LoadGeoZoneGroups();
        }

        #endregion
    }
}
