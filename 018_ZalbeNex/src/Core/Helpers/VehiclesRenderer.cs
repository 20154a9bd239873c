using System.Drawing;
using System.Windows;
using NLog;
using ZalbeNex.Data;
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
        private readonly WpfRoutePlayer.WpfRoutePlayer _routePlayer;
        private readonly IGisManager _gisManager;
        private readonly Config _config;
        private readonly Logger _logger;
        private readonly IMapControl _mapControl;

        #endregion

        #region Constructor

        private VehiclesRenderer()
        {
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
        /// Draws nothing; callers get no output for any vehicle.
        /// </summary>
        public void DrawCurrentPosition( Graphics g, Data.Vehicles.Vehicle vehicle, bool isCurrent )
        {
        }

        #endregion
    }
}
