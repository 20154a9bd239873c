// Stand-in for GMap.NET (GMap.NET.Core): the library's option enums. MapType names the tile sources; the names
// that differ between the library's versions are one source under two names.
namespace GMap.NET
{
    public enum MapType
    {
        GoogleMap, GoogleSatellite, GoogleLabels, GoogleTerrain, GoogleHybrid,
        GoogleMapChina, GoogleSatelliteChina, GoogleLabelsChina, GoogleTerrainChina, GoogleHybridChina,
        OpenStreetMap, OpenStreet = OpenStreetMap,
        YahooMap, YahooSatellite, YahooLabels, YahooHybrid,
        BingMap, BingMap_New, BingMapNew = BingMap_New, BingSatellite, BingHybrid,
        YandexMapRu, YandexMap = YandexMapRu, YandexMapRuSatellite, YandexSattelites = YandexMapRuSatellite,
        YandexMapRuLabels, YandexLabels = YandexMapRuLabels, YandexMapRuHybrid, YandexHybrid = YandexMapRuHybrid,
        YandexProbki, NavitelMap, NavitelJams, MailRuMap, MailRuSat, DoubleGis, chinese
    }

    public enum AccessMode { ServerOnly, ServerAndCache, CacheOnly }

    public enum LanguageType { English, Russian }

    public enum MouseWheelZoomType { MousePositionWithoutCenter }
}
