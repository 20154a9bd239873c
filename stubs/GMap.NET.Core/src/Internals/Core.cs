// Stand-in for GMap.NET (GMap.NET.Core): the view state behind the map control (centre, zoom, view size) and
// the conversions between the view's local pixels and geographic points.
using System;
using GMap.NET.Projections;

namespace GMap.NET.Internals
{
    public class Core
    {
        private readonly MercatorProjection _projection = new MercatorProjection();
        private double _zoom;

        public Core()
        {
            MaxZoom = 17;
        }

        public PointLatLng Position { get; set; }
        public int MinZoom { get; set; }
        public int MaxZoom { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Kept between MinZoom and MaxZoom.
        /// </summary>
        public double Zoom
        {
            get { return _zoom; }
            set { _zoom = Math.Max(MinZoom, Math.Min(MaxZoom, value)); }
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            Point center = _projection.FromLatLngToPixel(Position, (int)Zoom);
            return _projection.FromPixelToLatLng(center.X + x - Width / 2, center.Y + y - Height / 2, (int)Zoom);
        }

        public Point FromLatLngToLocal(PointLatLng p)
        {
            Point center = _projection.FromLatLngToPixel(Position, (int)Zoom);
            Point pixel = _projection.FromLatLngToPixel(p, (int)Zoom);
            return new Point(pixel.X - center.X + Width / 2, pixel.Y - center.Y + Height / 2);
        }

        /// <summary>
        /// Moves the view so that the point at local pixel (x, y) comes to (x + dx, y + dy).
        /// </summary>
        public void Drag(int dx, int dy)
        {
            Position = FromLocalToLatLng(Width / 2 - dx, Height / 2 - dy);
        }

        /// <summary>
        /// Changes the zoom keeping the point under local pixel (x, y) in its place.
        /// </summary>
        public void ZoomAt(int x, int y, double zoom)
        {
            PointLatLng fixedPoint = FromLocalToLatLng(x, y);
            Zoom = zoom;
            Point moved = FromLatLngToLocal(fixedPoint);
            Drag(x - moved.X, y - moved.Y);
        }

        /// <summary>
        /// Centres the view on the rectangle at the largest zoom that shows it whole.
        /// </summary>
        public bool SetZoomToFitRect(RectLatLng rect)
        {
            Position = new PointLatLng(rect.Lat - rect.HeightLat / 2, rect.Lng + rect.WidthLng / 2);
            for (int zoom = MaxZoom; zoom >= MinZoom; zoom--)
            {
                Point nw = _projection.FromLatLngToPixel(rect.Lat, rect.Lng, zoom);
                Point se = _projection.FromLatLngToPixel(rect.Lat - rect.HeightLat, rect.Lng + rect.WidthLng, zoom);
                if (se.X - nw.X <= Width && se.Y - nw.Y <= Height)
                {
                    Zoom = zoom;
                    return true;
                }
            }
            Zoom = MinZoom;
            return false;
        }
    }
}
