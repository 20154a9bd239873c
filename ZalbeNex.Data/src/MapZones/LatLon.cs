/*
 * A latitude/longitude value type with component-wise addition and subtraction; each operator
 * returns a new value and leaves both operands unchanged.
 */
namespace ZalbeNex.Data.MapZones
{
    public struct LatLon
    {
        public double Lat { get; set; }
        public double Lon { get; set; }

        public static LatLon operator +(LatLon p1, LatLon p2)
        {
            return new LatLon() {Lat = p1.Lat + p2.Lat, Lon = p1.Lon + p2.Lon};
        }

        public static LatLon operator -(LatLon p1, LatLon p2)
        {
            return new LatLon() {Lat = p1.Lat - p2.Lat, Lon = p1.Lon - p2.Lon};
        }
    }
}
