// Stand-in for GMap.NET (GMap.NET.Core): the spherical Mercator projection of 256-pixel web map tiles. Pixels
// are global: (0, 0) is the north-west corner of the world map at the given zoom, which is 256 * 2^zoom wide.
using System;

namespace GMap.NET.Projections
{
    public class MercatorProjection
    {
        private const double MinLatitude = -85.05112878;
        private const double MaxLatitude = 85.05112878;
        private const int TileSize = 256;

        public Point FromLatLngToPixel(PointLatLng p, int zoom)
        {
            return FromLatLngToPixel(p.Lat, p.Lng, zoom);
        }

        public Point FromLatLngToPixel(double lat, double lng, int zoom)
        {
            double size = MapSize(zoom);
            double sinLat = Math.Sin(Clip(lat, MinLatitude, MaxLatitude) * Math.PI / 180);
            double x = (Clip(lng, -180, 180) + 180) / 360;
            double y = 0.5 - Math.Log((1 + sinLat) / (1 - sinLat)) / (4 * Math.PI);
            return new Point((int)Clip(x * size + 0.5, 0, size - 1), (int)Clip(y * size + 0.5, 0, size - 1));
        }

        public PointLatLng FromPixelToLatLng(int x, int y, int zoom)
        {
            double size = MapSize(zoom);
            double xx = Clip(x, 0, size - 1) / size - 0.5;
            double yy = 0.5 - Clip(y, 0, size - 1) / size;
            return new PointLatLng(90 - 360 * Math.Atan(Math.Exp(-yy * 2 * Math.PI)) / Math.PI, 360 * xx);
        }

        private static double MapSize(int zoom)
        {
            return (double)TileSize * (1L << zoom);
        }

        private static double Clip(double n, double min, double max)
        {
            return Math.Min(Math.Max(n, min), max);
        }
    }
}
