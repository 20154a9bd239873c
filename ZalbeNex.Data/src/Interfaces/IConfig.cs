using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Drawing;
using ZalbeNex.GIS.Maps;

namespace ZalbeNex.Data.Interfaces
{
    /// <summary>
    /// Application settings: demo mode, season, map and route display, network, proxy and service
    /// connection.
    /// </summary>
    public interface IConfig
    {
        /// <summary>
        /// Принудительный  демо режим
        /// </summary>
        bool IsDemo { get; set; }

        /// <summary>
        /// Сезон
        /// </summary>
        Configuration.SeasoneTime Seasone { get; set; }

        /// <summary>
        /// Настройки карт
        /// </summary>
        MapSettings MapSettings { get; set; }

        /// <summary>
        /// Настройки отображения маршрутов
        /// </summary>
        RouteRendererSettings RouteRendererSettings { get; set; }

        /// <summary>
        /// Сохранение конфигурации на адрес по умолчанию
        /// </summary>
        void Save();

        /// <summary>
        /// Scale factor applied to vehicle icons on the map.
        /// </summary>
        double VehicleIconsScale { get; set; }

        CurrentDataSettings CurrentDataSettings { get; set; }

        /// <summary>
        /// Текущие настройки сети
        /// </summary>
        IReplicatorOptionsProfile CurrentNetworkProfile { get; }

        /// <summary>
        /// Текущие настрйоки прокси сервера
        /// </summary>
        IProxySettings ProxySettings { get; }


        /// <summary>
        /// Конфигурация подключения к сервису
        /// </summary>
        ServiceSettings ServiceSettings { get; set; }
    }
}
