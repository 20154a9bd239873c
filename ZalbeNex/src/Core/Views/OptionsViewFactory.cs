using System.Collections.Generic;
using System.Windows.Forms;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Core.Views
{
    /// <summary>
    /// Makes the pages of the options dialog, each on the settings that the dialog edits (a copy of the
    /// program's, taken by OK).
    /// </summary>
    public class OptionsViewFactory
    {
        private readonly IPluginHost _host;
        private readonly Config _config;

        public OptionsViewFactory(IPluginHost host, Config config)
        {
            _host = host;
            _config = config;
        }

        public Control CreateGeneralView()
        {
            return new GeneralOptionsView(_config);
        }

        /// <summary>
        /// The vehicles' track filters (GlobalCache).
        /// </summary>
        public Control CreateFiltrationView(IEnumerable<Vehicle> vehicles)
        {
            return new FiltrationOptionsView(vehicles);
        }

        public Control CreateNetworkView()
        {
            return new NetworkOptionsView(_config);
        }

        public Control CreateDatabaseView()
        {
            return new DatabaseOptionsView(_config, _host);
        }

        public static Control CreateMapView(Config config, IGisManager gisManager)
        {
            return new MapsOptionsView(config, gisManager);
        }

        /// <summary>
        /// The sensors of the vehicles' device profiles.
        /// </summary>
        public Control CreateSensorsPage(IEnumerable<Vehicle> vehicles)
        {
            return new SensorsOptionsView(vehicles, _config);
        }

        /// <summary>
        /// The vehicles' fuel norms in the settings' season.
        /// </summary>
        public static Control CreateFuelControlView(Config config, IEnumerable<Vehicle> vehicles)
        {
            var view = new FuelOptionsView(config.Seasone);
            view.UpdateVehicles(vehicles);
            return view;
        }

        public Control CreateSMSTranslatorPage()
        {
            return new SmsOptionsView(_config.SmsTranslatorSettings);
        }

        public Control CreateModulesView()
        {
            return new ModulesOptionsView(_config);
        }

        public Control CreateMailView()
        {
            return new MailOptionsView(_config.MailSettings);
        }

        /// <summary>
        /// The vehicles' database editor (a WPF view) on the main database's groups and objects.
        /// </summary>
        public Control CreateMonitoringView(IReplicator replicator)
        {
            return new MonitoringOptionsView(_config, replicator);
        }
    }
}
