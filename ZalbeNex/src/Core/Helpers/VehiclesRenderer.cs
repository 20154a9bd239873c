using System.Drawing;
using System.Windows;
using NLog;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.Data;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Core.Helpers
{
    /// <summary>
    /// Lazily created single instance; the getter has no lock, so two threads could each create
    /// one.
    /// </summary>
    public class VehiclesRenderer : IVehiclesRenderer
    {
        #region Variables

        private static VehiclesRenderer _instance;
        private readonly IRoutePlayer _routePlayer;
        private readonly IGisManager _gisManager;
        private readonly Config _config;
        private readonly Logger _logger;
        private readonly IMapControl _mapControl;

        #endregion

        #region Constructor

        /// <summary>
        /// On the map of the GIS manager that the program registered.
        /// </summary>
        private VehiclesRenderer()
        {
            _gisManager = IoC.Container.Resolve<IGisManager>();
            _config = Config.Instance;
            _logger = LogManager.GetCurrentClassLogger();
        }
        #endregion

        #region Properties

        public static VehiclesRenderer Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new VehiclesRenderer();
                return _instance;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The vehicle at its terminal's last point on the GIS manager's current map, moving or
        /// stopped, at the settings' scale of the vehicles' icons.
        /// </summary>
        public void DrawCurrentPosition( Graphics g, Data.Vehicles.Vehicle vehicle, bool isCurrent )
        {
            CurrentPositionDrawSettings.DrawCurrentPosition(_gisManager.CurrentMapControl, g, vehicle, isCurrent, Config.Instance.VehicleIconsScale);
        }

        #endregion
    }
}
