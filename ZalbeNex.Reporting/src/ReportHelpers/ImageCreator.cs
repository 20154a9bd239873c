/*
 * Turns route and map-zone data into report images using two coordinate paths. The scale-based
 * path projects latitude and longitude through one shared MercatorProjection: RenderZone paints a
 * zone as a bitmap sized to its pixel bounding box, and RenderTrack draws a track onto such a
 * bitmap, shifted by the same zone origin so the two line up. The zoom-based path (DrawCurve,
 * DrawStopPeriod, DrawBreak, DrawVehicle) converts points with GeoHelper and subtracts a view
 * origin from GetLeftTop. A single static GMapControl is shared by every caller, so
 * InitGMapControl or RiseMapImageCreate must run before Zoom, FromLocalToLatLng or ScaleMap.
 * RiseMapImageCreate raises MapPaintedEvent once, after the control's tiles finish loading.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using GMap.NET;
using GMap.NET.Projections;
using GMap.NET.WindowsForms;
using ZalbeNex.Common;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Rectangle = System.Drawing.Rectangle;

#endregion

namespace ZalbeNex.Reporting.ReportHelpers
{
    /// <summary>
    /// Holds static state (the map control and the pending vehicle image), so each new
    /// initialisation replaces what earlier callers set up.
    /// </summary>
    public static class ImageCreator
    {
        /// <summary>
        /// Multiplied by the meters argument to get the track pen width, and used alone as the
        /// width of the thin black centre line drawn over every track.
        /// </summary>
        private const float OneMeter = 1.1812346f;

        /// <summary>
        /// Target box of 297 by 210 that ToA4Convert fits a width and height into.
        /// </summary>
        private const int Width = 297;
        private const int Height = 210;

        /// <summary>
        /// Created once in the static constructor and used by every scale-based conversion, so it
        /// does not depend on whether a map control exists.
        /// </summary>
        private static readonly MercatorProjection MercatorProjection;

        /// <summary>
        /// Null until one of the InitGMapControl overloads runs, and replaced on each call; members
        /// that dereference it throw before then.
        /// </summary>
        private static GMapControl _mapControl;
        public static GMapControl GMapControl
        {
            get
            {
                return _mapControl;
            }
        }

        /// <summary>
        /// Set by RiseMapImageCreate and handed, together with the map bitmap, to MapPaintedEvent
        /// handlers once tiles finish loading.
        /// </summary>
        private static Image VehicleImage { get; set; }

        /// <summary>
        /// Reads the shared control directly, so this throws if no control has been initialised
        /// yet.
        /// </summary>
        public static int Zoom { get { return Convert.ToInt32(_mapControl.Zoom); } }

        /// <summary>
        /// Raised with a null sender, because the raising class is static.
        /// </summary>
        public static event EventHandler<ImageEventArgs> MapPaintedEvent;

        static ImageCreator()
        {
            MercatorProjection = new MercatorProjection();
        }

        /// <summary>
        /// Both branches project at the given scale, so the track lines up with zone bitmaps
        /// rendered at that same scale.
        /// </summary>
        public static Bitmap RenderTrack(Bitmap bmp, List<RoutePoint> points, MapZone zone, int scale, float meters, int Din, bool inverted, Pen pen)
        {
            // Polygon zones use the minimum of their projected vertices as the pixel origin. Every
            // other shape uses the north-west corner from GetCornerPoints.
            switch (zone.ShapeType)
            {
                case MapZoneShapeType.Polygon:
                    return RenderTrackForPoligoneZone(bmp, points, zone.Polygon.Coordinates.Select(i => new PointLatLng { Lat = i.Lat, Lng = i.Lon }), scale, meters, Din, inverted, pen);
                default:
                    return GetOtherZoneImage(bmp, points, zone, scale, meters, Din, inverted, pen);
            }
        }

        /// <summary>
        /// Scales both values in place by the larger of the two ratios to the target box, so the
        /// pair fits inside 297 by 210 and keeps its aspect ratio. Small sizes grow as well as
        /// large ones shrink. Example: 594x210 gives xr=2 and yr=1, which yields 297x105. Another:
        /// 100x50 gives xr≈0.337, which yields 297x148 after truncation. If both inputs are 0, yr
        /// is NaN, the comparison fails, and the values stay unchanged.
        /// </summary>
        public static void ToA4Convert(ref int width, ref int height)
        {
            double xr = ((double)width) / Width;
            double yr = ((double)height) / Height;
            if (xr > yr)
            {
                if (height / xr <= Height)
                {
                    width = (int)(width / xr);
                    height = (int)(height / xr);
                }
            }
            else
            {
                if (width / yr <= Width)
                {
                    width = (int)(width / yr);
                    height = (int)(height / yr);
                }
            }
        }

        /// <summary>
        /// Extension method that resamples with bilinear interpolation pixel by pixel, using
        /// GetPixel and SetPixel. It builds a new bitmap in the source pixel format and leaves the
        /// source untouched.
        /// </summary>
        public static Bitmap Resize(this Bitmap currentBitmap, int newWidth, int newHeight)
        {
            Bitmap newBitmap = new Bitmap(newWidth, newHeight, currentBitmap.PixelFormat);

            if (newWidth != 0 && newHeight != 0)
            {
                // Gives source pixels per destination pixel. Example: shrinking 200 wide to 100
                // gives 2.0, so destination x=3 samples source columns 6 and 7.
                double xScale = (double)currentBitmap.Width / newWidth;
                double yScale = (double)currentBitmap.Height / newHeight;
                double fraction_x, fraction_y, one_minus_x, one_minus_y;
                int ceil_x, ceil_y, floor_x, floor_y;
                Color p1 = new Color();
                Color p2 = new Color();
                Color p3 = new Color();
                Color p4 = new Color();

                for (int x = 0; x < newBitmap.Width; ++x)
                {
                    for (int y = 0; y < newBitmap.Height; ++y)
                    {
                        floor_x = (int)Math.Floor(x * xScale);
                        floor_y = (int)Math.Floor(y * yScale);
                        // At the last source column or row the "next" neighbour is clamped to the
                        // same pixel, which keeps GetPixel in range and makes the edge a plain
                        // copy.
                        ceil_x = floor_x + 1;
                        if (ceil_x >= currentBitmap.Width) ceil_x = floor_x;
                        ceil_y = floor_y + 1;
                        if (ceil_y >= currentBitmap.Height) ceil_y = floor_y;
                        // These are the weights of the far neighbour. Example: with xScale 1.5 and
                        // x=3, the position is 4.5, floor_x is 4 and fraction_x is 0.5, so columns
                        // 4 and 5 are blended equally.
                        fraction_x = x * xScale - floor_x;
                        fraction_y = y * yScale - floor_y;
                        one_minus_x = 1.0 - fraction_x;
                        one_minus_y = 1.0 - fraction_y;

                        p1 = currentBitmap.GetPixel(floor_x, floor_y);
                        p2 = currentBitmap.GetPixel(ceil_x, floor_y);
                        p3 = currentBitmap.GetPixel(floor_x, ceil_y);
                        p4 = currentBitmap.GetPixel(ceil_x, ceil_y);

                        //Blue
                        byte blue = (byte)(one_minus_x * p1.B + fraction_x * p2.B);
                        // The variables named blue and blue2 serve as scratch for every channel.
                        // Each channel is interpolated across the top row pair and the bottom row
                        // pair, then between those two results. The byte casts truncate rather
                        // than round.
                        byte blue2 = (byte)(one_minus_x * p3.B + fraction_x * p4.B);
                        byte resultB = (byte)(one_minus_y * blue + fraction_y * blue2);

                        //Green
                        blue = (byte)(one_minus_x * p1.G + fraction_x * p2.G);
                        blue2 = (byte)(one_minus_x * p3.G + fraction_x * p4.G);
                        byte resultG = (byte)(one_minus_y * blue + fraction_y * blue2);

                        //Red
                        blue = (byte)(one_minus_x * p1.R + fraction_x * p2.R);
                        blue2 = (byte)(one_minus_x * p3.R + fraction_x * p4.R);
                        byte resultR = (byte)(one_minus_y * blue + fraction_y * blue2);

                        // Alpha is forced to 255, so any transparency in the source is lost in the
                        // result.
                        newBitmap.SetPixel(x, y, Color.FromArgb((byte)255, resultR, resultG, resultB));
                    }
                }
            }
            return newBitmap;
        }

        /// <summary>
        /// Replaces the shared control with a new one at the given zoom, centre and size, named
        /// with a "MapControl" suffix. Then it starts painting. The image arrives asynchronously
        /// through MapPaintedEvent rather than as a return value.
        /// </summary>
        public static void RiseMapImageCreate(IGoogleMapControlConfig iGoogleMapControlConfig, int zoom, PointLatLng centerGeoPoint, Size size, Image image, string name)
        {
            VehicleImage = image;
            InitGMapControl(iGoogleMapControlConfig, zoom, centerGeoPoint, size, name + "MapControl");
            // The handler unsubscribes itself after the first tile-load completion, so each call
            // yields a single event for this control.
            _mapControl.OnTileLoadComplete += MapControlOnTileLoadComplete;
            _mapControl.StartPaint();
        }

        /// <summary>
        /// Converts using the shared control's current view, so the result depends on its position,
        /// zoom and size.
        /// </summary>
        public static PointLatLng FromLocalToLatLng(int x, int y)
        {
            return _mapControl.FromLocalToLatLng(x, y);
        }

        /// <summary>
        /// Uses the shared projection at an explicit zoom and does not touch the map control.
        /// </summary>
        public static PointLatLng FromPixelToLatLng(int x, int y, int zoom)
        {
            return MercatorProjection.FromPixelToLatLng(x, y, zoom);
        }

        /// <summary>
        /// Fixed 1087x454 view with zoom limited to 2 through 17. No position or zoom is set here,
        /// so callers such as ScaleMap are expected to set them. Any handler attached to a previous
        /// control stays with that old instance.
        /// </summary>
        public static void InitGMapControl(IGoogleMapControlConfig iGoogleMapControlConfig, string name)
        {
            _mapControl = new GMapControl
            {
                CacheLocation = iGoogleMapControlConfig.CacheLocation,
                MapType = iGoogleMapControlConfig.MapType,
                Name = name,
                TabIndex = 0,
                MaxZoom = 17,
                MinZoom = 2,
                Size = new Size(1087, 454)
            };
        }

        /// <summary>
        /// Same settings as the other overload, but it applies the caller's centre, zoom and size
        /// when the control is constructed.
        /// </summary>
        public static void InitGMapControl(IGoogleMapControlConfig iGoogleMapControlConfig, int zoom, PointLatLng centerGeoPoint, Size size, string name)
        {
            _mapControl = new GMapControl
            {
                CacheLocation = iGoogleMapControlConfig.CacheLocation,
                MapType = iGoogleMapControlConfig.MapType,
                Name = name,
                TabIndex = 0,
                MaxZoom = 17,
                MinZoom = 2,
                Position = centerGeoPoint,
                Zoom = zoom,
                Size = size
            };
        }

        /// <summary>
        /// Gives the global pixel of the view's top-left corner: the centre's pixel at this zoom
        /// minus half the size. Example: a centre at (1000,800) with a size of 400x300 gives
        /// (800,650). The Draw methods subtract this value from projected points to get view-local
        /// coordinates.
        /// </summary>
        public static Point GetLeftTop(Size size, PointLatLng centerGeoPoint, int zoom)
        {
            Point centerPoint = new Point();
            centerPoint = GeoHelper.FromLatLngToPixel(centerGeoPoint, zoom);
            centerPoint.X -= size.Width / 2;
            centerPoint.Y -= size.Height / 2;
            return centerPoint;
        }

        /// <summary>
        /// Returns the midpoint of the bounding box, not the mean of the points. A null argument
        /// yields a default PointLatLng. A non-null but empty sequence makes Max throw, and the
        /// sequence is enumerated four times.
        /// </summary>
        public static PointLatLng FindCenter(IEnumerable<PointLatLng> points)
        {
            PointLatLng point = new PointLatLng();
            if (points != null)
            {
                point = new PointLatLng((points.Max(i => i.Lat) + points.Min(i => i.Lat)) / 2, (points.Max(i => i.Lng) + points.Min(i => i.Lng)) / 2);
            }
            return point;
        }

        /// <summary>
        /// Same bounding-box midpoint, taken over every point in route.AllPoints. A null route
        /// gives a default PointLatLng.
        /// </summary>
        public static PointLatLng FindCenter(Route route)
        {
            PointLatLng point = new PointLatLng();
            if (route != null)
            {
                var lats = route.AllPoints.Select(p => p.Lat);
                var lons = route.AllPoints.Select(p => p.Lon);
                point = new PointLatLng((lats.Max() + lats.Min()) / 2, (lons.Max() + lons.Min()) / 2);
            }
            return point;
        }

        /// <summary>
        /// Same bounding-box midpoint over a plain list of route points. A null list gives a
        /// default PointLatLng.
        /// </summary>
        public static PointLatLng FindCenter(List<RoutePoint> route)
        {
            PointLatLng point = new PointLatLng();
            if (route != null)
            {
                var lats = route.Select(p => p.Lat);
                var lons = route.Select(p => p.Lon);
                point = new PointLatLng((lats.Max() + lats.Min()) / 2, (lons.Max() + lons.Min()) / 2);
            }
            return point;
        }

        /// <summary>
        /// Returns the width and height of the points' bounding box. With fewer than two points it
        /// returns an empty size. Example: (0,0) and (10,5) give 10x5. Both dimensions are
        /// non-negative because each is a maximum minus a minimum.
        /// </summary>
        public static Size GetSize(IEnumerable<Point> points)
        {
            Size size = new Size();
            if (points.Count() >= 2)
            {
                Point leftTop = new Point { X = points.Min(i => i.X), Y = points.Max(i => i.Y) };
                Point rightBottom = new Point { X = points.Max(i => i.X), Y = points.Min(i => i.Y) };
                size = new Size { Width = rightBottom.X - leftTop.X, Height = leftTop.Y - rightBottom.Y };
            }
            return size;
        }

        /// <summary>
        /// Fits the shared control to the points' bounding rectangle, whose top-left is (latMax,
        /// lngMin) and whose extent is given as longitude width and latitude height. An empty list
        /// changes nothing.
        /// </summary>
        public static void ScaleMap(List<PointLatLng> geoPoins)
        {
            if (geoPoins.Count > 1)
            {
                double latMin = geoPoins.Min(o => o.Lat);
                double lngMin = geoPoins.Min(o => o.Lng);
                double latMax = geoPoins.Max(o => o.Lat);
                double lngMax = geoPoins.Max(o => o.Lng);
                double lngInterval = Math.Abs(lngMax - lngMin);
                double latInterval = Math.Abs(latMax - latMin);
                RectLatLng tegtRectLatLng = new RectLatLng(latMax, lngMin, lngInterval, latInterval);
                // Zooming is skipped when the constructed rectangle equals RectLatLng.Empty.
                if (tegtRectLatLng != RectLatLng.Empty)
                {
                    _mapControl.SetZoomToFitRect(tegtRectLatLng);
                }
            }
            else if (geoPoins.Count == 1)
            {
                // A single point has no extent to fit, so the control centres on it at three
                // levels below MaxZoom, which is 14 with the limit of 17 set in InitGMapControl.
                _mapControl.Position = new PointLatLng(geoPoins[0].Lat, geoPoins[0].Lng);
                _mapControl.Zoom = _mapControl.MaxZoom - 3;
            }
        }

        /// <summary>
        /// Draws a filled arrowhead of radius 8 at each visible point's ScreenPoint, which is used
        /// as-is with no origin offset. Course is in degrees. Subtracting 90 makes course 0 point
        /// up, because screen Y grows downward. The tip sits at the course angle and the other two
        /// vertices sit 150 degrees to either side. Example: course 90 gives courseRad 0, so the
        /// tip is at (x+8, y), pointing right.
        /// </summary>
        public static void DrawMovePoints(List<RoutePoint> points, Graphics g, Pen pen, SolidBrush solidBrush)
        {
            int count = points.Count;
            for (int i = 0; i < count; i++)
            {
                RoutePoint point = points[i];

                if (!point.Visible)
                {
                    continue;
                }

                int x = point.ScreenPoint.X;
                int y = point.ScreenPoint.Y;
                GraphicsPath path = new GraphicsPath();
                float course = point.Course;

                // First Point
                float courseRad = course - 90;
                float x1 = (float)(8 * Math.Cos(Math.PI * courseRad / 180) + x);
                float y1 = (float)(8 * Math.Sin(Math.PI * courseRad / 180) + y);

                // Second Point
                float x2 = (float)(8 * Math.Cos(Math.PI * (courseRad + 150) / 180) + x);
                float y2 = (float)(8 * Math.Sin(Math.PI * (courseRad + 150) / 180) + y);

                // Third Point
                float x3 = (float)(8 * Math.Cos(Math.PI * (courseRad - 150) / 180) + x);
                float y3 = (float)(8 * Math.Sin(Math.PI * (courseRad - 150) / 180) + y);

                path.AddLine(x1, y1, x2, y2);
                path.AddLine(x2, y2, x3, y3);
                path.AddLine(x3, y3, x1, y1);

                // The fill goes first, so the outline stays visible on top of it.
                g.FillPath(solidBrush, path);
                g.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// Labels each visible point with its formatted time in a rounded box placed 9 pixels right
        /// and 6 pixels up from the point. The box is sized from MeasureString on the same string
        /// and font.
        /// </summary>
        public static void DrawSignature(List<RoutePoint> points, Graphics g, Font font, SolidBrush fontBrush, Pen rectPen, SolidBrush rectBrush)
        {
            int count = points.Count;
            for (int i = 0; i < count; i++)
            {
                RoutePoint point = points[i];
                if (!point.Visible)
                {
                    continue;
                }

                int x = point.ScreenPoint.X;
                int y = point.ScreenPoint.Y;
                PointF textPoint = new PointF(x + 9, y - 6);
                string dateStr = RouteRenderer.FormatDateTime(point.DateTime, false, false, true);
                dateStr = string.Format("{0}\n", dateStr);

                if (dateStr.Length > 0)
                {
                    SizeF size = g.MeasureString(dateStr, font);
                    // The fill, outline and text are drawn in that order so the text ends up on
                    // top of its box.
                    Draw.FillRoundRect(g, rectBrush, new RectangleF(textPoint, size), 3);
                    Draw.DrawRoundRect(g, rectPen, new RectangleF(textPoint, size), 3);
                    g.DrawString(dateStr, font, fontBrush, textPoint);
                }
            }
        }

        /// <summary>
        /// Runs only when the break has more than two points, and then draws a dashed two-segment
        /// line through its first three points only, offset by leftTop.
        /// </summary>
        public static void DrawBreak(RouteBreakPeriod breakPeriod, Graphics graphics, Pen penCurve, Pen penCurve2, int zoom, Point leftTop)
        {
            if (breakPeriod.Points.Count > 2)
            {
                Point fromPoint = GeoHelper.FromLatLngToPixel(breakPeriod.Points[0].Lat, breakPeriod.Points[0].Lon, zoom);
                int fromPointX = fromPoint.X - leftTop.X;
                int fromPointY = fromPoint.Y - leftTop.Y;

                Point toPoint = GeoHelper.FromLatLngToPixel(breakPeriod.Points[1].Lat, breakPeriod.Points[1].Lon, zoom);
                int toPointX = toPoint.X - leftTop.X;
                int toPointY = toPoint.Y - leftTop.Y;

                Point toPoint2 = GeoHelper.FromLatLngToPixel(breakPeriod.Points[2].Lat, breakPeriod.Points[2].Lon, zoom);
                int toPoint2X = toPoint2.X - leftTop.X;
                int toPoint2Y = toPoint2.Y - leftTop.Y;

                penCurve.DashStyle = DashStyle.Dash;
                graphics.DrawLine(penCurve, fromPointX, fromPointY, toPointX, toPointY);
                graphics.DrawLine(penCurve, toPointX, toPointY, toPoint2X, toPoint2Y);

                // The caller's pen is set back to Solid afterwards, because the dash style is
                // changed on the shared pen object itself. Any earlier style is not restored.
                penCurve.DashStyle = DashStyle.Solid;
            }
        }

        /// <summary>
        /// Draws a "P" badge centred on the stop's pixel position. Its font is 16pt regular when a
        /// signature is shown and 11pt bold otherwise. With showSignature, a duration label is
        /// drawn beside the badge.
        /// </summary>
        public static void DrawStopPeriod(RouteStopPeriod stopPeriod, Graphics g, Font font, SolidBrush fontBrush, Pen rectPen, SolidBrush rectBrush, bool showSignature, int zoom, Point leftTop)
        {
            Point clo = GeoHelper.FromLatLngToPixel(stopPeriod.Lat, stopPeriod.Lon, zoom);

            int x = clo.X - leftTop.X;
            int y = clo.Y - leftTop.Y;
            FontFamily family = new FontFamily("Arial");
            Font pFont = null;
            if (showSignature)
            {
                pFont = new Font(family, 16, FontStyle.Regular, GraphicsUnit.Point);
            }
            else
            {
                pFont = new Font(family, 11, FontStyle.Bold, GraphicsUnit.Point);
            }

            PointF point = new PointF(x, y);
            SizeF sizePf = g.MeasureString("P", pFont);
            // The measured box is shifted by half its width and height so the badge is centred on
            // the stop. The text origin is then moved to the box's corner.
            RectangleF sfRectangleF = new RectangleF(point, sizePf);
            sfRectangleF.X -= sfRectangleF.Width / 2;
            sfRectangleF.Y -= sfRectangleF.Height / 2;
            point.X = sfRectangleF.X;
            point.Y = sfRectangleF.Y;
            Draw.FillRoundRect(g, rectBrush, sfRectangleF, 4);
            Draw.DrawRoundRect(g, rectPen, sfRectangleF, 4);
            g.DrawString("P", pFont, fontBrush, point);

            if (showSignature)
            {
                // The label is anchored at the badge's right edge, level with its top.
                PointF point1 = new PointF(x + sfRectangleF.Width / 2, y - sfRectangleF.Height / 2);

                TimeSpan timeSpan = stopPeriod.Duration;

                string pStr = string.Format("№{0} (", stopPeriod.StopNumber);
                // Zero-valued days and hours are left out. When minutes are 0, seconds are shown
                // instead, even if hours are not zero. Example: 1 day, 2 h, 0 min and 30 s for
                // stop 5 give "№5 (1 сут. 2 ч. 30 с.)".
                if (timeSpan.Days > 0)
                {
                    pStr = string.Format("{0}{1} сут. ", pStr, timeSpan.Days);
                }

                if (timeSpan.Hours > 0)
                {
                    pStr = string.Format("{0}{1} ч. ", pStr, timeSpan.Hours);
                }

                pStr = timeSpan.Minutes > 0 ? string.Format("{0}{1} мин.)", pStr, timeSpan.Minutes) : string.Format("{0}{1} с.)", pStr, timeSpan.Seconds);

                SizeF sizePf1 = g.MeasureString(pStr, font);
                Draw.FillRoundRect(g, rectBrush, new RectangleF(point1, sizePf1), 4);
                Draw.DrawRoundRect(g, rectPen, new RectangleF(point1, sizePf1), 4);
                g.DrawString(pStr, font, fontBrush, point1);

            }
        }

        /// <summary>
        /// Draws each move period as a polyline. A linked list is built so each period can reach
        /// its neighbours. When route.Tag is null, the preceding and following stop locations are
        /// added to the ends, so the line meets the stop badges. Every polyline is drawn with pen1
        /// first and then pen2 over it.
        /// </summary>
        public static void DrawCurve(Route route, Graphics g, Pen pen1, Pen pen2, int zoom, Point leftTop)
        {
            LinkedList<RoutePeriodBase> periods = new LinkedList<RoutePeriodBase>(route.Periods);
            foreach (var period in periods)
            {
                // Find returns the first node whose value equals the period, and its Previous and
                // Next give the neighbouring periods.
                var node = periods.Find(period);
                if (node.Value is RouteMovePeriod)
                {
                    List<Point> pts = new List<Point>();

                    if (route.Tag == null && node.Previous != null)
                    {
                        if (node.Previous.Value is RouteStopPeriod)
                        {
                            RouteStopPeriod previousStop = (RouteStopPeriod)node.Previous.Value;
                            Point point = GeoHelper.FromLatLngToPixel(previousStop.Lat, previousStop.Lon, zoom);
                            pts.Add(new Point(point.X - leftTop.X, point.Y - leftTop.Y));
                        }
                    }

                    pts.AddRange(period.Points.Select(point =>
                    {
                        Point screenPoint = GeoHelper.FromLatLngToPixel(point.Lat, point.Lon, zoom);
                        return new Point(screenPoint.X - leftTop.X, screenPoint.Y - leftTop.Y);
                    }));

                    if (route.Tag == null && node.Next != null)
                    {
                        if (node.Next.Value is RouteStopPeriod)
                        {
                            RouteStopPeriod nextStop = (RouteStopPeriod)(node.Next.Value);
                            Point point = GeoHelper.FromLatLngToPixel(nextStop.Lat, nextStop.Lon, zoom);
                            pts.Add(new Point(point.X - leftTop.X, point.Y - leftTop.Y));
                        }
                    }
                    g.DrawLines(pen1, pts.ToArray());
                    g.DrawLines(pen2, pts.ToArray());
                }
            }
        }

        /// <summary>
        /// Projects the vehicle's route point at this zoom, offsets it by the view origin, and
        /// passes the moving or stopped icon type, the course and the icon scale to
        /// DrawVehicleImage.
        /// </summary>
        public static void DrawVehicle(RouteRendererVehicleState state, Graphics graphics, Point teftTop, int zoom)
        {
            RoutePoint point = state.VehicleRoutePoint;
            Vehicle vehicle = state.Vehicle;
            CurrentPositionDrawSettings currentPosSettings = new CurrentPositionDrawSettings();
            Point from = GeoHelper.FromLatLngToPixel(new PointLatLng { Lat = state.VehicleRoutePoint.Lat, Lng = state.VehicleRoutePoint.Lon }, zoom);

            int x = from.X - teftTop.X;
            int y = from.Y - teftTop.Y;

            // HighQuality smoothing is set on the caller's Graphics and stays in effect for
            // anything drawn on it afterwards.
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            currentPosSettings.DrawVehicleImage(graphics, state.IsMove ? VehicleImageType.Moving : VehicleImageType.Stopped, x, y, vehicle, point.Course, state.IconScale);
        }

        /// <summary>
        /// Runs on the first tile-load completion. It snapshots the control's bitmap, raises the
        /// event with that bitmap and the stored vehicle image, and then detaches itself.
        /// </summary>
        private static void MapControlOnTileLoadComplete(long elapsedMilliseconds)
        {
            OnMapPaint(new ImageEventArgs(_mapControl.GetBitmap(), VehicleImage));
            _mapControl.OnTileLoadComplete -= MapControlOnTileLoadComplete;
        }

        private static void OnMapPaint(ImageEventArgs e)
        {
            // The delegate is copied to a local first, so an unsubscribe between the null check
            // and the call cannot leave a null delegate to invoke.
            var handler = MapPaintedEvent;
            if (handler != null)
            {
                handler(null, e);
            }
        }

        #region ZoneSetPointsBuilding


        /// <summary>
        /// Projects the zone's four corners at this scale in the order north-west, north-east,
        /// south-east, south-west. Mercator pixel Y grows southward, so index 0 has the smallest X
        /// and Y and index 2 the largest. Callers rely on 0 as top-left and 2 as bottom-right.
        /// </summary>
        public static List<Point> GetCornerPoints(MapZone zone, int scale)
        {
            List<Point> points = new List<Point>();
            GMap.NET.Point tempPoint = new GMap.NET.Point();

            tempPoint = MercatorProjection.FromLatLngToPixel(zone.NorthLat, zone.WestLon, scale);
            Point northWestPoint = new Point { X = tempPoint.X, Y = tempPoint.Y };

            tempPoint = MercatorProjection.FromLatLngToPixel(zone.NorthLat, zone.EastLon, scale);
            Point northEastPoint = new Point { X = tempPoint.X, Y = tempPoint.Y };

            tempPoint = MercatorProjection.FromLatLngToPixel(zone.SouthLat, zone.EastLon, scale);
            Point southEastPoint = new Point { X = tempPoint.X, Y = tempPoint.Y };

            tempPoint = MercatorProjection.FromLatLngToPixel(zone.SouthLat, zone.WestLon, scale);
            Point southWestPoint = new Point { X = tempPoint.X, Y = tempPoint.Y };

            points.Add(northWestPoint);
            points.Add(northEastPoint);
            points.Add(southEastPoint);
            points.Add(southWestPoint);

            return points;
        }

        #endregion

        #region ImageGeneration

        #region ReadyImagesForStimulSoft

        /// <summary>
        /// Projects the track at this scale and shifts it by the zone's north-west corner. It then
        /// splits the points into runs over which the digital input state stays the same. Those
        /// runs are drawn as a wide path, and the whole track is then drawn as a thin black line.
        /// The caller's bitmap is drawn on and returned.
        /// </summary>
        private static Bitmap GetOtherZoneImage(Bitmap bmp, IList<RoutePoint> trackPoints, MapZone zone, int scale, float meters, int Din, bool inverted, Pen pen)
        {
            var cornerPoints = GetCornerPoints(zone, scale);
            var leftTop = cornerPoints[0];

            List<Point> points = new List<Point>();
            foreach (RoutePoint item in trackPoints)
            {
                double lat = item.Lat;
                double lon = item.Lon;
                // STAT0 bit 16 negates the longitude and bit 8 negates the latitude before
                // projection.
                if ((item.STAT0 & 16) > 0)
                {
                    lon = -(item.Lon);
                }

                if ((item.STAT0 & 8) > 0)
                {
                    lat = -(item.Lat);
                }

                GMap.NET.Point image = MercatorProjection.FromLatLngToPixel(lat, lon, scale);
                points.Add(new Point { X = (int)image.X, Y = (int)image.Y });
            }

            var pointsWithOffset = points.Select(item => new Point { X = item.X - leftTop.X, Y = item.Y - leftTop.Y }).ToList();

            using (var graphics = Graphics.FromImage(bmp))
            {
                // draw background and track
                Point[] pnts = new Point[pointsWithOffset.Count];
                List<List<Point>> forDrawAll = new List<List<Point>>();
                for (int i = 0; i < pnts.Length; i++)
                {
                    pnts[i] = new Point(pointsWithOffset[i].X, pointsWithOffset[i].Y);
                }

                List<Point> forDraw = new List<Point>();

                // The index k trails i by one. When point k's input state differs from point i's,
                // the current run is closed without point k. Otherwise point k is appended.
                // Example: states A,A,B,B give the runs [p0] and [p2,p3], and p1 is dropped. An
                // empty track makes pnts.Last() throw.
                int k = 0;
                for (int i = 1; i < pnts.Length; i++)
                {
                    if (DigitalSensorCollection.DecodeInputState(trackPoints[k].DIG_IO, Din, inverted) !=
                        DigitalSensorCollection.DecodeInputState(trackPoints[i].DIG_IO, Din, inverted))
                    {
                        forDrawAll.Add(forDraw);
                        forDraw = new List<Point>();
                    }
                    else
                    {
                        forDraw.Add(new Point(pointsWithOffset[k].X, pointsWithOffset[k].Y));
                    }

                    k++;
                }
                // The loop only appends points up to the next-to-last index, so the final point is
                // added here to close the last run.
                forDraw.Add(pnts.Last());
                forDrawAll.Add(forDraw);
                // Runs are empty when two state changes come back to back, and they are removed
                // before drawing.
                forDrawAll.RemoveAll(i => i.Count == 0);

                GraphicsPath gp = new GraphicsPath();
                foreach (var item in forDrawAll)
                {
                    var pnts0 = new Point[item.Count];
                    for (int i = 0; i < item.Count; i++)
                    {
                        pnts0[i] = item[i];
                    }

                    gp.AddLines(pnts0);
                }

                // The width and line join are set on the caller's pen and remain changed after the
                // method returns.
                pen.Width = OneMeter * meters;
                pen.LineJoin = LineJoin.Round;
                graphics.DrawPath(pen, gp);

                // This thin line covers every point in order, whatever the sensor state, so the
                // track stays continuous where the wide runs leave gaps.
                graphics.DrawLines(new Pen(Color.Black, OneMeter), pnts);
            }

            return bmp;
        }

        /// <summary>
        /// Builds a bitmap the size of the zone's pixel bounding box at this scale. With
        /// withMapBackground, only a blue outline is drawn. Otherwise invert chooses between
        /// graying the whole box around a white shape and graying only the area outside the shape.
        /// </summary>
        public static Bitmap RenderZone(MapZone zone, int scale, bool invert = true, bool withMapBackground = false)
        {
            switch (zone.ShapeType)
            {
                case MapZoneShapeType.Polygon:
                    var points = zone.Polygon.Coordinates.Select(i => new PointLatLng { Lat = i.Lat, Lng = i.Lon });
                    return RenderPoligoneZone(points, scale, invert, withMapBackground);

                default:
                    return RenderEllipseOrRectangleZone(zone, scale, invert, withMapBackground);
            }
        }

        /// <summary>
        /// Projects each vertex twice, once for X and once for Y, and returns the absolute extent
        /// of the bounding box.
        /// </summary>
        private static Size GetPoligoneZoneSize(IEnumerable<PointLatLng> coordinates, int scale)
        {
            var pointList =
                coordinates.Select(
                    coord => new Point { X = MercatorProjection.FromLatLngToPixel(coord.Lat, coord.Lng, scale).X, Y = MercatorProjection.FromLatLngToPixel(coord.Lat, coord.Lng, scale).Y }).ToList();

            Point leftTop = new Point { X = pointList.Min(i => i.X), Y = pointList.Min(i => i.Y) };
            Point rightBottom = new Point { X = pointList.Max(i => i.X), Y = pointList.Max(i => i.Y) };

            var size = new { X = leftTop.X - rightBottom.X, Y = leftTop.Y - rightBottom.Y };
            return new Size(Convert.ToInt32(Math.Abs(size.X)), Convert.ToInt32(Math.Abs(size.Y)));
        }


        /// <summary>
        /// Shifts the vertices so the bounding box's minimum corner becomes (0,0). This is the same
        /// origin RenderTrackForPoligoneZone uses, so the zone and the track align.
        /// </summary>
        private static Point[] GetPoligoneZonePointsWithOffset(IEnumerable<PointLatLng> coordinates, int scale)
        {
            var pointList =
                coordinates.Select(
                    coord => new Point { X = MercatorProjection.FromLatLngToPixel(coord.Lat, coord.Lng, scale).X, Y = MercatorProjection.FromLatLngToPixel(coord.Lat, coord.Lng, scale).Y })
                    .ToList();
            Point leftTop = new Point { X = pointList.Min(i => i.X), Y = pointList.Min(i => i.Y) };

            var pointsWithOffset = pointList.Select(item => new Point { X = item.X - leftTop.X, Y = item.Y - leftTop.Y }).ToList();
            return pointsWithOffset.Select(i => new Point { X = i.X, Y = i.Y }).ToArray();
        }

        /// <summary>
        /// Returns the arithmetic mean of the shifted vertices using integer division, not the area
        /// centroid. Example: (0,0), (10,0), (10,10) and (0,10) give (5,5).
        /// </summary>
        public static Point GetCenterPoligoneZoneWithOffset(IEnumerable<PointLatLng> coordinates, int scale)
        {
            var points = GetPoligoneZonePointsWithOffset(coordinates, scale);
            return new Point { X = points.Sum(pt => pt.X) / points.Count(), Y = points.Sum(pt => pt.Y) / points.Count() };
        }


        /// <summary>
        /// In the inverted mode the gray is painted on a separate bitmap whose clip excludes the
        /// polygon, and that bitmap is then drawn on. The inside of the polygon is therefore left
        /// as the new bitmap's initial pixels.
        /// </summary>
        private static Bitmap RenderPoligoneZone(IEnumerable<PointLatLng> coordinates, int scale, bool invert = true, bool withMapBackground = false)
        {
            var size = GetPoligoneZoneSize(coordinates, scale);
            var points = GetPoligoneZonePointsWithOffset(coordinates, scale);

            Bitmap poligoneBitmap = new Bitmap(size.Width, size.Height);
            using (Graphics graphicsForPoligon = Graphics.FromImage(poligoneBitmap))
            {
                if (withMapBackground)
                {
                    graphicsForPoligon.DrawPolygon(new Pen(Brushes.Blue, 10f), points);
                }
                else if (!invert)
                {
                    graphicsForPoligon.FillRectangle(Brushes.Gray, new Rectangle(0, 0, poligoneBitmap.Width, poligoneBitmap.Height));
                    graphicsForPoligon.FillPolygon(Brushes.White, points);
                }
                else
                {
                    using (Bitmap zoneBackground = new Bitmap(size.Width, size.Height))
                    using (Graphics graphics = Graphics.FromImage(zoneBackground))
                    {
                        GraphicsPath gp = new GraphicsPath();
                        gp.AddPolygon(points);

                        Region region = new Region(gp);
                        graphics.ExcludeClip(region);
                        graphics.FillRectangle(Brushes.Gray, new Rectangle(0, 0, zoneBackground.Width, zoneBackground.Height));

                        graphicsForPoligon.DrawImage(zoneBackground, new Point(0, 0));
                    }

                }
            }

            return poligoneBitmap;
        }
        #endregion

        #region EllipseOrRectangle
        /// <summary>
        /// For rectangle zones, invert=true returns null instead of a bitmap, so callers must
        /// handle null. Every other case returns a bitmap sized to the zone's corner box.
        /// </summary>
        private static Bitmap RenderEllipseOrRectangleZone(MapZone zone, int scale, bool invert = true, bool withMapBackground = false)
        {
            if (zone.ShapeType == MapZoneShapeType.Rectangle)
            {
                if (invert)
                {
                    return null;
                }
            }
            var cornerPoints = GetCornerPoints(zone, scale);
            Point leftTop = cornerPoints[0];
            Point rightBottom = cornerPoints[2];
            // Top-left minus bottom-right is negative in both axes, which is why the bitmap size
            // takes Math.Abs.
            Point ovalSize = new Point { X = leftTop.X - rightBottom.X, Y = leftTop.Y - rightBottom.Y };

            Point[] points = cornerPoints.Select(item => new Point { X = item.X - leftTop.X, Y = item.Y - leftTop.Y }).ToArray();
            var bitmap = new Bitmap(Math.Abs(ovalSize.X), Math.Abs(ovalSize.Y));
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {

                if (withMapBackground)
                {

                    if (zone.ShapeType == MapZoneShapeType.Rectangle)
                    {
                        graphics.DrawPolygon(new Pen(Brushes.Blue, 10f), points);
                    }
                    else if (zone.ShapeType == MapZoneShapeType.Ellipse)
                    {
                        graphics.DrawEllipse(new Pen(Brushes.Blue, 10f), new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    }
                }
                else if (zone.ShapeType == MapZoneShapeType.Rectangle)
                {
                    // The rectangle fills the whole bitmap, so the white polygon covers the gray.
                    // The 10-pixel gray border is drawn on the bitmap's edges, where part of it is
                    // clipped.
                    graphics.FillRectangle(Brushes.Gray, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    graphics.FillPolygon(Brushes.White, points);
                    graphics.DrawRectangle(new Pen(Brushes.Gray, 10f), new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                }
                else if (zone.ShapeType == MapZoneShapeType.Ellipse)
                {
                    if (!invert)
                    {
                        graphics.FillRectangle(Brushes.Gray, new Rectangle(0, 0, bitmap.Width, bitmap.Height));

                        graphics.FillEllipse(Brushes.White, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                    }
                    else
                    {
                        // This mirrors the inverted polygon case. Gray is painted only outside the
                        // ellipse on a scratch bitmap, which is then drawn onto the result.
                        using (Bitmap zoneBackground = new Bitmap(Convert.ToInt32(Math.Abs(ovalSize.X)), Convert.ToInt32(Math.Abs(ovalSize.Y))))
                        using (Graphics graphics1 = Graphics.FromImage(zoneBackground))
                        {
                            GraphicsPath gp = new GraphicsPath();
                            gp.AddEllipse(new Rectangle(0, 0, bitmap.Width, bitmap.Height));

                            Region region = new Region(gp);
                            graphics1.ExcludeClip(region);
                            graphics1.FillRectangle(Brushes.Gray, new Rectangle(0, 0, zoneBackground.Width, zoneBackground.Height));
                            graphics.DrawImage(zoneBackground, new Point(0, 0));
                        }
                    }
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Does the same projection, STAT0 sign flips, run splitting and drawing as
        /// GetOtherZoneImage. The difference is that the origin here is the minimum of the
        /// polygon's projected vertices, so the track matches bitmaps from RenderPoligoneZone at
        /// the same scale.
        /// </summary>
        private static Bitmap RenderTrackForPoligoneZone(Bitmap bmp, IList<RoutePoint> trackPoints, IEnumerable<PointLatLng> coordinates, int scale, float meters, int Din, bool inverted, Pen pen)
        {
            var coordPoints = coordinates.Select(
                    coord => new Point { X = MercatorProjection.FromLatLngToPixel(coord.Lat, coord.Lng, scale).X, Y = MercatorProjection.FromLatLngToPixel(coord.Lat, coord.Lng, scale).Y })
                    .ToList();

            var leftTop = new Point { X = coordPoints.Min(i => i.X), Y = coordPoints.Min(i => i.Y) };

            List<Point> points = new List<Point>();
            foreach (RoutePoint item in trackPoints)
            {
                double lat = item.Lat;
                double lon = item.Lon;
                if ((item.STAT0 & 16) > 0)
                {
                    lon = -(item.Lon);
                }

                if ((item.STAT0 & 8) > 0)
                {
                    lat = -(item.Lat);
                }

                points.Add(new Point(MercatorProjection.FromLatLngToPixel(lat, lon, scale).X, MercatorProjection.FromLatLngToPixel(lat, lon, scale).Y));
            }

            var pointsWithOffset = points.Select(item => new Point { X = item.X - leftTop.X, Y = item.Y - leftTop.Y }).ToList();
            using (var graphics = Graphics.FromImage(bmp))
            {
                // draw background and track
                Point[] pnts = new Point[pointsWithOffset.Count];
                List<List<Point>> forDrawAll = new List<List<Point>>();
                for (int i = 0; i < pnts.Length; i++)
                {
                    pnts[i] = new Point(pointsWithOffset[i].X, pointsWithOffset[i].Y);
                }

                List<Point> forDraw = new List<Point>();

                int k = 0;
                // This is the same run splitting as in GetOtherZoneImage: the point just before
                // each state change is dropped, and the last point closes the final run.
                for (int i = 1; i < pnts.Length; i++)
                {
                    if (DigitalSensorCollection.DecodeInputState(trackPoints[k].DIG_IO, Din, inverted) !=
                        DigitalSensorCollection.DecodeInputState(trackPoints[i].DIG_IO, Din, inverted))
                    {
                        forDrawAll.Add(forDraw);
                        forDraw = new List<Point>();
                    }
                    else
                    {
                        forDraw.Add(new Point(pointsWithOffset[k].X, pointsWithOffset[k].Y));
                    }

                    k++;
                }
                forDraw.Add(pnts.Last());
                forDrawAll.Add(forDraw);
                forDrawAll.RemoveAll(i => i.Count == 0);

                GraphicsPath gp = new GraphicsPath();
                foreach (var item in forDrawAll)
                {
                    var pnts0 = new Point[item.Count];
                    for (int i = 0; i < item.Count; i++)
                    {
                        pnts0[i] = item[i];
                    }

                    gp.AddLines(pnts0);
                }

                pen.Width = OneMeter * meters;
                pen.LineJoin = LineJoin.Round;
                graphics.DrawPath(pen, gp);

                graphics.DrawLines(new Pen(Color.Black, OneMeter), pnts);
            }

            return bmp;
        }
        #endregion
        #endregion

        /// <summary>
        /// Draws arrowheads like DrawMovePoints but with radius 6.5. Positions come from projecting
        /// Lat and Lon at this scale and subtracting leftTop, not from ScreenPoint. The Select runs
        /// lazily during the loop, so invisible points are still projected.
        /// </summary>
        public static void DrawTriangle(List<RoutePoint> points, Graphics g, Pen pen, Brush solidBrush, int scale, Point leftTop)
        {
            var gpsInfos = points.Select(pt =>
            {
                GMap.NET.Point fromLatLngToPixel = MercatorProjection.FromLatLngToPixel(pt.Lat, pt.Lon, scale);
                return new { ScreenPoint = new Point(fromLatLngToPixel.X, MercatorProjection.FromLatLngToPixel(pt.Lat, pt.Lon, scale).Y), pt.Course, pt.Visible };
            });

            foreach (var info in gpsInfos)
            {
                if (!info.Visible)
                {
                    continue;
                }

                int x = info.ScreenPoint.X - leftTop.X;
                int y = info.ScreenPoint.Y - leftTop.Y;
                GraphicsPath path = new GraphicsPath();
                float course = info.Course;

                // First Point
                const float R = 6.5f;
                float courseRad = course - 90;
                float x1 = (float)(R * Math.Cos(Math.PI * courseRad / 180) + x);
                float y1 = (float)(R * Math.Sin(Math.PI * courseRad / 180) + y);

                // Second Point
                float x2 = (float)(R * Math.Cos(Math.PI * (courseRad + 150) / 180) + x);
                float y2 = (float)(R * Math.Sin(Math.PI * (courseRad + 150) / 180) + y);

                // Third Point
                float x3 = (float)(R * Math.Cos(Math.PI * (courseRad - 150) / 180) + x);
                float y3 = (float)(R * Math.Sin(Math.PI * (courseRad - 150) / 180) + y);

                path.AddLine(x1, y1, x2, y2);
                path.AddLine(x2, y2, x3, y3);
                path.AddLine(x3, y3, x1, y1);

                g.FillPath(solidBrush, path);
                g.DrawPath(pen, path);
            }
        }
    }
}
