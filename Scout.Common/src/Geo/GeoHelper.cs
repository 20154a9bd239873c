/*
 * Computes the great-circle distance in kilometres between two latitude/longitude points in
 * degrees, on a sphere with radius 6372795 m.
 */
using System;

namespace Scout.Common.Geo
{
    public static class GeoHelper
    {
        private const double EarthRad = 6372795.0;
        private const double Rad = Math.PI / 180;

        /// <summary>
        /// Определение дистанции трассы по координатам (по 2 точкам)
        /// </summary>
        /// <returns>Дистанция(km)</returns>
        public static double CalcStage(double lat1, double lon1, double lat2, double lon2)
        {
            try
            {
                double lat_1 = lat1 * Rad;
                double lat_2 = lat2 * Rad;
                double long_1 = lon1 * Rad;
                double long_2 = lon2 * Rad;
                double cl1 = Math.Cos(lat_1);
                double cl2 = Math.Cos(lat_2);
                double sl1 = Math.Sin(lat_1);
                double sl2 = Math.Sin(lat_2);
                double delta = long_2 - long_1;
                double cdelta = Math.Cos(delta);
                double sdelta = Math.Sin(delta);
                // вычисления длины большого круга
                double y = Math.Pow(cl2 * sdelta, 2);
                double x = Math.Pow(cl1 * sl2 - sl1 * cl2 * cdelta, 2);
                // ad is the sine and cbd the cosine of the central angle, so Atan(ad/cbd) recovers
                // the angle; e.g. (0,0) to (0,1) gives 0.017453 rad, or 111.23 km.
                double ad = Math.Pow(y + x, 0.5);
                double c = sl1 * sl2;
                double bd = cl1 * cl2 * cdelta;
                double cbd = c + bd;
                double db = ad / cbd;
                double p = Math.Atan(db);
                double dist = p * EarthRad;
                // Atan yields a negative angle when cbd is negative, and the sign is dropped here.
                if (dist < 0)
                {
                    dist = -dist;
                }
                return (double)(dist / 1000.0);
            }
            catch (Exception)
            {
                // Any exception during the computation yields 0 km.
                return (double)0.0;
            }
        }
    }
}
