/*
 * Plain mutable latitude/longitude pair; the parameterless constructor leaves both values at 0.
 */
namespace ZalbeNex.GIS
{
    public class GeoPoint
    {
        public GeoPoint()
        {
        }

        public GeoPoint(double lat, double lon)
        {
            Lat = lat;
            Lon = lon;
        }
        public double Lat { get; set; }
        public double Lon { get; set; }
    }
}
