using ZalbeNex.GIS;

namespace ZalbeNex.Data.Routes
{
    /// <summary>
    /// A place on a route's track (RouteTrack.GetNearestWayPoint): the track's point, its distance from the
    /// track's start along the track, in km, and the share of the track's length that lies behind it (0 at
    /// the start, 1 at the end).
    /// </summary>
    public struct TrackPlaceFormular
    {
        public GeoPoint GisPoint { get; set; }

        public double Distance { get; set; }

        public double GeneralIndicator { get; set; }
    }
}
