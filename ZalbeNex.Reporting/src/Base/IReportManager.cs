/*
 * Contract for the central service that report builders run against. It exposes vehicles, routes,
 * zone groups, device profiles, settings, configuration and licensing. It raises events when
 * geozone groups or individual zones change. It creates the views that builders render into, and
 * it takes progress updates and route notifications from builders while they run.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Scout.SystemTables;
using Scout.SystemTables.Synchronization;
using ZalbeNex.Data;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Options.Params;
using Manco.Licensing;
using ZalbeNex.Data.Drawing;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace ZalbeNex.Reporting.Base
{
    public interface IReportManager
    {
        event DatabaseUpdatedDelegate GeoZoneGroupChanged;
        event MapZoneEventHandler ZoneAdded;
        event MapZoneEventHandler ZoneRemoved;
        event MapZoneChangedEventHandler ZoneChanged;

        List<Vehicle> Vehicles { get; }
        List<IReportBuilder> Reports { get; }
        bool CancellationPending { get; }
        RouteCollection ReportRoutes { get; set; }
        List<ReportEventPointCollection> ReportEvents { get; set; }

        void CheckReportsDirectory(string dir);
        IPluginHost Host { get; set; }
        IGisManager GisManager { get; set; }
        /// <summary>
        /// Turns a latitude and longitude pair into an address string.
        /// </summary>
        string GetPointAddress(double lat, double lon);
        void RouteBuilded(Route r);
        void RouteDeleted(Route r);
        /// <summary>
        /// The options object is passed through untyped, as in IReportBuilder.Build.
        /// </summary>
        void BuildReportWithoutValidation(ReportBaseBuilder reportBuilder, object reportOptions);
        void UpdateProgress(double persent, string message);
        List<GeoZoneGroup> GeoZoneGroups { get; set; }
        ILoginManager LoginManager { get; }
        void SaveVehiclesFile();
        void SaveReportsFile();
        List<ReportSettings> ReportSettingsCollection { get; set; }
        ReportParamsCollection ReportParameterCollection { get; set; }
        /// <summary>
        /// Looks up a builder by the type argument T; T has no constraint, so any type compiles
        /// here.
        /// </summary>
        IReportBuilder GetReportBuilder<T>();
        RouteRendererVehicleStateCollection VehiclesToDraw { get; set; }
        ReportSettingsFile ReportsFile { get; }
        /// <summary>
        /// Factory-style members that return a report view for a builder, or a chart or graph view
        /// for a window title.
        /// </summary>
        IReportView CreateView(IReportBuilder builder);
        IReportZedGraphView CreateZedGraphView(string title);
        IConfig Config { get; }
        IMapControlConfig MapControlConfig { get; set; }
        IReportGraphics GetGraphics();
        IReportGraphView CreateGraphView(string title);
        DeviceProfileCollection Profiles { get; set; }
        License License { get; }
        void ShowDocument(IReportZedGraphView reportGraphForm);
        void UpdateGeoZoneGroup();
    }
}
