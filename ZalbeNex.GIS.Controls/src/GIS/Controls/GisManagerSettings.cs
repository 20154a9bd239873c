using ZalbeNex.GIS.Interface;

namespace ZalbeNex.GIS.Controls
{
    /// <summary>
    /// Общие настройки модуля
    /// </summary>
    /// <see cref="IGisManagerSettings"/>
    public class GisManagerSettings : IGisManagerSettings
    {
        #region Implementation of IGisManagerSettings

        /// <summary>
        /// Использовать локальный геокодинг
        /// </summary>
        public bool UseInternalGeocoding
        {
            get;
            set;
        }

        /// <summary>
        /// Непрозрачность слоя геозон
        /// </summary>
        public int GeoZoneLayerOpacity
        {
            get;
            set;
        }

        /// <summary>
        /// Показывать геозоны на карте
        /// </summary>
        public bool GeoZoneLayerVisible
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Defaults: local geocoding on, zone layer fully opaque at 100 and visible.
        /// </summary>
        public GisManagerSettings()
        {
            UseInternalGeocoding = true;
            GeoZoneLayerOpacity = 100;
            GeoZoneLayerVisible = true;
        }
    }
}
