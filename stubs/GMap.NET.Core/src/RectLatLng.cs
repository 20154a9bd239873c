// Stand-in for GMap.NET (GMap.NET.Core): a geographic rectangle given by its north-west corner, its width in
// degrees of longitude and its height in degrees of latitude.
namespace GMap.NET
{
    public struct RectLatLng
    {
        public static readonly RectLatLng Empty = new RectLatLng();

        public RectLatLng(double lat, double lng, double widthLng, double heightLat) : this()
        {
            Lat = lat;
            Lng = lng;
            WidthLng = widthLng;
            HeightLat = heightLat;
        }

        public double Lat { get; set; }
        public double Lng { get; set; }
        public double WidthLng { get; set; }
        public double HeightLat { get; set; }

        public static bool operator ==(RectLatLng a, RectLatLng b)
        {
            return a.Lat == b.Lat && a.Lng == b.Lng && a.WidthLng == b.WidthLng && a.HeightLat == b.HeightLat;
        }

        public static bool operator !=(RectLatLng a, RectLatLng b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return obj is RectLatLng && this == (RectLatLng)obj;
        }

        public override int GetHashCode()
        {
            return Lat.GetHashCode() ^ Lng.GetHashCode() ^ WidthLng.GetHashCode() ^ HeightLat.GetHashCode();
        }
    }
}
