/*
 * Converts between geographic coordinates and screen pixels, either through a caller's
 * Geo2Dev-style callback or through one shared GMap.NET Mercator projection at a given zoom level.
 * The list overloads of GetPoints convert each input point the same way as the single-point
 * helpers and collect the results into a new list. FindCenter and GetLeftTop can be combined to
 * place a viewport: the first gives the middle of a point set's bounding box, the second turns a
 * centre pixel and a size into the viewport's top-left pixel. Two lookup tables translate between
 * zoom levels 0–20 and scale values, one for each direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Scout.Common.Libraries.Helpers;
using System.Drawing;
using GMap.NET;
using GMap.NET.Projections;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.GIS
{
    public static class GeoHelper
    {
        /// <summary>
        /// Matches the signature of IMapControl.Geo2Dev, so a control's method can be passed
        /// straight to GetPoints.
        /// </summary>
        public delegate void Geo2DevHandler(double lat, double lon, out int x, out int y);
        /// <summary>
        /// Matches IMapControl.Dev2Geo in the same way.
        /// </summary>
        public delegate void Dev2GeoHandler(int x, int y, out double lat, out double lon);

        #region Fields (3) 

        private const double EarthRad = 6372795;
        /// <summary>
        /// Degrees-to-radians factor: 180 × Rad gives π.
        /// </summary>
        private  const double Rad = System.Math.PI / 180.0;
        /// <summary>
        /// One projection instance, shared by every zoom-based conversion in this class.
        /// </summary>
        private static readonly MercatorProjection MercatorProjection = new MercatorProjection();

        #endregion Fields 
        #region Methods (10) 

        // Public Methods (10) 
        /// <summary>
        /// Получить коллекцию точек на экран
        /// </summary>
        /// <param name="geoPointCollection"></param>
        /// <param name="geo2Dev"></param>
        /// <returns></returns>
        public static List<System.Drawing.Point> GetPoints(IEnumerable<GMap.NET.PointLatLng> geoPointCollection, Geo2DevHandler geo2Dev)
        {
            // Gets one pixel point for each input point that ForEach visits.
            var points = new List<System.Drawing.Point>();
            geoPointCollection.ForEach((p) =>
            {
                int x, y;
                // The callback fills x and y through out parameters, so the mapping used here is
                // the callback's, not the shared Mercator projection.
                geo2Dev(p.Lat, p.Lng, out x, out y);
                points.Add(new System.Drawing.Point(){X = x, Y = y});
            });
            return points;
        }

        public static System.Drawing.Point FromLatLngToPixel(double lat, double lng, int zoom)
        {
            var r = new System.Drawing.Point();
            // The result is in the projection's global pixel space at that zoom, not relative to
            // any control; GetLeftTop subtracts half a viewport size from such a value.
            r = new System.Drawing.Point() { X = MercatorProjection.FromLatLngToPixel(lat, lng, zoom).X, Y = MercatorProjection.FromLatLngToPixel(lat, lng, zoom).Y };
            return r;
        }
        /// <summary>
        /// Extension form of the same conversion for a PointLatLng, callable as
        /// p.FromLatLngToPixel(zoom).
        /// </summary>
        public static System.Drawing.Point FromLatLngToPixel(this PointLatLng p, int zoom)
        {
            var r = new System.Drawing.Point();
            r = new System.Drawing.Point() { X = MercatorProjection.FromLatLngToPixel(p, zoom).X, Y = MercatorProjection.FromLatLngToPixel(p, zoom).Y };
            return r;
        }

        /// <summary>
        /// Получить коллекцию точек на экран
        /// </summary>
        /// <param name="geoPointCollection"></param>
        /// <param name="zoom"></param>
        /// <returns></returns>
        public static List<System.Drawing.Point> GetPoints(IEnumerable<GMap.NET.PointLatLng> geoPointCollection, int zoom)
        {
            // Unlike the callback overload, these pixels come from the shared Mercator projection,
            // so they are global pixel coordinates at the given zoom.
            var points = new List<System.Drawing.Point>();
            geoPointCollection.ForEach((p) =>
            {
                System.Drawing.Point r = GeoHelper.FromLatLngToPixel(p, zoom);
                points.Add(new System.Drawing.Point(){X = r.X, Y = r.Y});
            });
            return points;
        }

        /// <summary>
        /// Returns the centre of the bounding box, not the average: latitudes 10, 20 and 40 give
        /// (40 + 10) / 2 = 25, whatever the middle values are. A null list gives a default
        /// PointLatLng; an empty list makes Max throw InvalidOperationException.
        /// </summary>
        public static PointLatLng FindCenter(IList<PointLatLng> points)
        {
            var res = new PointLatLng();
            if (points != null)
            {
                // Deferred LINQ queries, so each Max and Min call enumerates the points again.
                IEnumerable<double> latValues = points.Select((p) => { return p.Lat; });
                IEnumerable<double> lonValues = points.Select((p) => { return p.Lng; });
                res = new PointLatLng((latValues.Max() + latValues.Min()) / 2,
                                      (lonValues.Max() + lonValues.Min()) / 2);
            }
            return res;
        }

        /// <summary>
        /// Top-left pixel of a viewport is the centre pixel minus half the size. Example: centre at
        /// (1000, 2000) with size 800×600 gives (600, 1700); integer division drops the remainder,
        /// so a width of 801 also subtracts 400.
        /// </summary>
        public static System.Drawing.Point GetLeftTop(System.Drawing.Size size, GMap.NET.PointLatLng centerGeoPoint, int zoom)
        {
            var res = new System.Drawing.Point();
            res = GeoHelper.FromLatLngToPixel(centerGeoPoint, zoom);
            res.X -= size.Width / 2;
            res.Y -= size.Height / 2;

            return res;
        }

        /// <summary>
        /// Reverse of the zoom-based GetPoints: each PointF is truncated to int before
        /// unprojecting, so 12.7 becomes 12 and sub-pixel parts are lost.
        /// </summary>
        public static List<PointLatLng> GetPoints(IList<PointF> pointCollection, int zoom)
        {
            var points = new List<PointLatLng>();
            pointCollection.ForEach((p) =>
            {
                PointLatLng r = GeoHelper.FromPixelToLatLng((int)p.X, (int)p.Y, zoom);
                points.Add(r);
            });
            return points;
        }

        /// <summary>
        /// Reverse of FromLatLngToPixel at the same zoom, using the shared projection.
        /// </summary>
        public static PointLatLng FromPixelToLatLng(int x, int y, int zoom)
        {
            return MercatorProjection.FromPixelToLatLng(x, y, zoom);
        }

        /// <summary>
        /// Extension on int mapping zoom levels 0–20 to scale values, e.g.
        /// 12.ConvertToScoutZoomLevel() returns 66000. Values grow as zoom falls, but not every
        /// step doubles: 1000 at 18, 2500 at 17, 4000 at 16. Any zoom outside 0–20 returns 1000000,
        /// the same value as zoom 8.
        /// </summary>
        public static int ConvertToScoutZoomLevel(this int zoom)
        {
            if(zoom == 20)
                return 250;
            if(zoom == 19)
                return 500;
            if(zoom == 18)
                return 1000;
            if(zoom == 17)
                return 2500;
            if(zoom == 16)
                return 4000;
            if(zoom == 15)
                return 8000;
            if(zoom == 14)
                return 16000;
            if(zoom == 13)
                return 34000;
            if(zoom == 12)
                return 66000;
            if(zoom == 11)
                return 132000;
            if(zoom == 10)
                return 250000;
            if(zoom == 9)
                return 500000;
            if(zoom == 8)
                return 1000000;
            if(zoom == 7)
                return 2000000;
            if(zoom == 6)
                return 4000000;
            if(zoom == 5)
                return 8000000;
            if(zoom == 4)
                return 16000000;
            if(zoom == 3)
                return 32000000;
            if(zoom == 2)
                return 64000000;
            if(zoom == 1)
                return 128000000;
            if(zoom == 0)
                return 256000000;
            return 1000000;
        }

        /// <summary>
        /// Reverse table of ConvertToScoutZoomLevel: converting a zoom from 0–20 there and back
        /// gives the same zoom. The comparison on doubles is exact, so only listed values match;
        /// 66000 gives 12, while 66000.5 or 70000 falls through.
        /// </summary>
        public static int ConvertScoutZoomLevel(double zoom)
        {
            if (zoom == 250)
                return 20;
            if (zoom == 500)
                return 19;
            if (zoom == 1000)
                return 18;
            if (zoom == 2500)
                return 17;
            if (zoom == 4000)
                return 16;
            if (zoom == 8000)
                return 15;
            if (zoom == 16000)
                return 14;
            if (zoom == 34000)
                return 13;
            if (zoom == 66000)
                return 12;
            if (zoom == 132000)
                return 11;
            if (zoom == 250000)
                return 10;
            if (zoom == 500000)
                return 9;
            if (zoom == 1000000)
                return 8;
            if (zoom == 2000000)
                return 7;
            if (zoom == 4000000)
                return 6;
            if (zoom == 8000000)
                return 5;
            if (zoom == 16000000)
                return 4;
            if (zoom == 32000000)
                return 3;
            if (zoom == 64000000)
                return 2;
            if (zoom == 128000000)
                return 1;
            if (zoom == 256000000)
                return 0;
            // The fallback is zoom 8, the level whose scale is 1000000, matching the fallback of
            // ConvertToScoutZoomLevel when no table entry matches.
            return 8;
        }
        #endregion Methods 
    }
}
