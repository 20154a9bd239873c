// Stands in for the map engines' own projections (Ingit's GeoWindow, Resident's WMClientX): one plain projection
// through which their stand-ins convert between the window's pixels and latitude and longitude in degrees.
using System;

namespace MapEngineStandIn
{
    /// <summary>
    /// An equirectangular projection about the centre of the window: a degree of latitude is as long everywhere,
    /// a degree of longitude shortens with the cosine of the centre's latitude.
    /// </summary>
    internal class PlainProjection
    {
        /// <summary> Metres in a degree of latitude (and of longitude on the equator). </summary>
        private const double MetresPerDegree = 6378137.0 * Math.PI / 180.0;

        public double CenterLat { get; set; }

        public double CenterLon { get; set; }

        /// <summary> Metres of the ground in a pixel of the window. </summary>
        public double MetresPerPixel { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public PlainProjection()
        {
            MetresPerPixel = 100;
        }

        /// <summary> The pixel of a point, rounded to the nearest. </summary>
        public void ToScreen(double lat, double lon, out int x, out int y)
        {
            x = (int)Math.Round(Width / 2.0 + (lon - CenterLon) * MetresPerDegree * Math.Cos(CenterLat * Math.PI / 180.0) / MetresPerPixel);
            y = (int)Math.Round(Height / 2.0 - (lat - CenterLat) * MetresPerDegree / MetresPerPixel);
        }

        public void ToGeo(double x, double y, out double lat, out double lon)
        {
            lat = CenterLat + (Height / 2.0 - y) * MetresPerPixel / MetresPerDegree;
            lon = CenterLon + (x - Width / 2.0) * MetresPerPixel / (MetresPerDegree * Math.Cos(CenterLat * Math.PI / 180.0));
        }

        /// <summary>
        /// Centres the window on a pixel of it.
        /// </summary>
        public void Recenter(int x, int y)
        {
            double lat, lon;
            ToGeo(x, y, out lat, out lon);
            CenterLat = lat;
            CenterLon = lon;
        }

        /// <summary>
        /// The distance between two points in metres, on a sphere.
        /// </summary>
        public static double Distance(double lat1, double lon1, double lat2, double lon2)
        {
            double dLat = (lat2 - lat1) * Math.PI / 180.0, dLon = (lon2 - lon1) * Math.PI / 180.0;
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                       Math.Cos(lat1 * Math.PI / 180.0) * Math.Cos(lat2 * Math.PI / 180.0) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * 6378137.0 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }
}
