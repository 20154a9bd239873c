// Stand-in for GMap.NET (GMap.NET.Core): the library's shared settings. This stand-in fetches no tiles (the
// machine reaches no tile server), so the settings are kept for the callers and change nothing drawn.
using System.Net;

namespace GMap.NET
{
    public class GMaps
    {
        public static readonly GMaps Instance = new GMaps();

        private GMaps()
        {
            Mode = AccessMode.ServerAndCache;
            MaxZoom = 17;
        }

        public LanguageType Language { get; set; }
        public AccessMode Mode { get; set; }
        public int MaxZoom { get; private set; }
        public bool UseRouteCache { get; set; }
        public bool UseGeocoderCache { get; set; }
        public bool UsePlacemarkCache { get; set; }
        public bool UseMemoryCache { get; set; }
        public PureImageCache ImageCacheSecond { get; set; }
        public IWebProxy Proxy { get; set; }
        public bool PreAuthenticateProxy { get; set; }
        public string VersionGoogleMap { get; set; }
        public string VersionGoogleSatellite { get; set; }
        public string VersionGoogleLabels { get; set; }
        public string VersionYandexMap { get; set; }
        public string VersionYandexSatellite { get; set; }
        public string VersionBingMaps { get; set; }
    }

    /// <summary>
    /// A second-level store of map tiles.
    /// </summary>
    public abstract class PureImageCache
    {
    }
}
