/*
 * Draws routes on a map control's Graphics, coloring each stretch by speed zone and marking moving
 * points with arrows that follow their course. DrawRoute and DrawPlayerRoute walk a route's
 * periods. The curve drawers turn points into device pixels with Geo2Dev, cut them into runs of
 * one zone, and pass each run to DrawColorCurve, which strokes a wide border pen and then the
 * color pen on top. The map path keeps below-threshold parts in DrawRoute's route pen, while the
 * player path gives them a green zone of their own. Colors and thresholds are static, so changing
 * them affects every later draw.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using ZalbeNex.Data.Drawing;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Data.Routes
{
    public static class SpeedRouteRender
    {

        /// <summary>
        /// Medium-zone color, for speeds above TopSpeed1 up to TopSpeed2.
        /// </summary>
        private static Color _top1Color = Color.Yellow;

        private static Color _top2Color = Color.Red;

        private static readonly Color Border0Color = Color.FromArgb(0, 100, 0);

        private static readonly Color Border1Color = Color.Red;

        private static readonly Color Border2Color = Color.DarkRed;

        /// <summary>
        /// Normal-zone color, used only by the player paths and not settable.
        /// </summary>
        private static readonly Color Top0Color = Color.FromArgb(33, 200, 33);

        /// <summary>
        /// Static, so a new color applies to every later draw. Borders do not follow it:
        /// GetBorderColor maps whatever value is current to Border1Color.
        /// </summary>
        public static Color Top1Color
        {
            get { return _top1Color; }
            set
            {
                _top1Color = value;
            }
       }

        public static Color Top2Color
        {
            get { return _top2Color; }
            set{  _top2Color = value; }
        }

        /// <summary>
        /// A speed must exceed this value, not equal it, to leave the normal zone.
        /// </summary>
        private static double _topSpeed1 = 70;

        public static double TopSpeed1
        {
            get { return _topSpeed1; }
            set { _topSpeed1 = value; }
        }

        /// <summary>
        /// GetPointSpeed tests this threshold first, so it decides High even if it is set below
        /// TopSpeed1.
        /// </summary>
        private static double _topSpeed2 = 90;

        public static double TopSpeed2
        {
            get { return _topSpeed2; }
            set { _topSpeed2 = value; }
        }

        /// <summary>
        /// Zone of one point as GetPointSpeed assigns it. Only the curve drawers use it; the arrow
        /// drawers compare speeds directly.
        /// </summary>
        private enum PointSpeed
        {
            Normal,
            Medium,
            High
        }

        /// <summary>
        /// Checks run in the order top1, top2, Top0, so when two colors are equal the first match
        /// wins. With Top2Color set equal to Top1Color, both zones get Border1Color.
        /// System.Drawing.Color equality also compares known-color identity, so an ARGB-equal color
        /// built with FromArgb falls through to black.
        /// </summary>
        private static Color GetBorderColor(Color color)
        {
            if (color == _top1Color)
                return Border1Color;

            if (color == _top2Color)
                return Border2Color;

            if (color == Top0Color)
                return Border0Color;

            return Color.Black;
        }

        /// <summary>
        /// Отрисовка маршрута по зонам скорости
        /// </summary>
        public static void DrawRoute(Route route, Graphics graphics, IMapControl mapControl)
        {
            // Smoothing is raised for the route and set to HighSpeed at the end, not back to the
            // caller's mode.
            graphics.SmoothingMode = SmoothingMode.HighQuality;

            Pen routePen = new Pen(Color.FromArgb(255, 0, 100, 0), 2.0f);
            SolidBrush fillBrush = new SolidBrush(Color.FromArgb(255, 50, 225, 50));
            Font routeNumberFont = new Font(new FontFamily("Arial"), 8.0f, FontStyle.Bold, GraphicsUnit.Point);
            SolidBrush numberFillBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
            SolidBrush numberStringBrush = new SolidBrush(Color.FromArgb(255, 0, 0, 0));
            Pen signaturePen = new Pen(Color.FromArgb(255, 0, 128, 0));
            SolidBrush signatureFillBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 128));

            // Each period is drawn as its own curve, so no line joins the end of one period to the
            // start of the next. The arrows and the signature take the whole route rather than the
            // period.
            for (int i = 0; i < route.Periods.Count; i++)
            {
                DrawCurve(route.Periods[i].Points, graphics, mapControl, routePen);
                DrawMovePoints(route, graphics, mapControl);
                RouteRenderer.DrawSignature(route, graphics, mapControl, routeNumberFont, numberStringBrush, signaturePen, signatureFillBrush);
            }

            routePen.Dispose();
            fillBrush.Dispose();
            routeNumberFont.Dispose();
            numberFillBrush.Dispose();
            numberStringBrush.Dispose();
            signaturePen.Dispose();
            signatureFillBrush.Dispose();

            graphics.SmoothingMode = SmoothingMode.HighSpeed;
        }

        /// <summary>
        /// Отрисовка маршрута по зонам скорости на игроке
        /// </summary>
        public static void DrawPlayerRoute(Route route, Graphics graphics, IMapControl mapControl)
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;

            Pen routePen = new Pen(Color.FromArgb(255, 0, 100, 0), 2.0f);
            SolidBrush fillBrush = new SolidBrush(Color.FromArgb(255, 50, 225, 50));
            Font routeNumberFont = new Font(new FontFamily("Arial"), 8.0f, FontStyle.Bold, GraphicsUnit.Point);
            SolidBrush numberFillBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
            SolidBrush numberStringBrush = new SolidBrush(Color.FromArgb(255, 0, 0, 0));
            Pen signaturePen = new Pen(Color.FromArgb(255, 0, 128, 0));
            SolidBrush signatureFillBrush = new SolidBrush(Color.FromArgb(255, 255, 255, 128));
            SolidBrush routeSeekPointStartPathFillBrush = new SolidBrush(Color.FromArgb(255, 0, 112, 224));

            // Unlike DrawRoute, the player curve picks its own pens per zone, so routePen never
            // colors a run, and the signature is drawn once after all periods.
            for (int i = 0; i < route.Periods.Count; i++)
            {
                DrawPlayerCurve(route.Periods[i].Points, graphics, mapControl);
                DrawPlayerMovePoints(route, graphics, mapControl);
            }
            RouteRenderer.DrawSignature(route, graphics, mapControl, routeNumberFont, numberStringBrush, signaturePen, signatureFillBrush);

            routePen.Dispose();
            fillBrush.Dispose();
            routeNumberFont.Dispose();
            numberFillBrush.Dispose();
            numberStringBrush.Dispose();
            signaturePen.Dispose();
            signatureFillBrush.Dispose();
            routeSeekPointStartPathFillBrush.Dispose();

            graphics.SmoothingMode = SmoothingMode.HighSpeed;
        }

        /// <summary>
        /// Splits the points into runs of one zone and draws each run in that zone's color, the
        /// normal zone included. Any zone change flushes the run so far and keeps its last point,
        /// so the next run joins it without a gap. Pens are chosen after the flush: a flushed run
        /// uses the previous zone's color, and the stretch leading into a point takes that point's
        /// zone. With 70/90 and speeds 50, 80, 80, the run [p0] is flushed at p1 and draws nothing;
        /// then p0-p1-p2 are drawn in Top1Color.
        /// </summary>
        private static void DrawPlayerCurve(IList<RoutePoint> points,
            Graphics graphics,
            IMapControl mapControl
            )
        {
            // Fewer than two points make no line; an empty list returns here too.
            if (points.Count <= 1)
                return;

            List<PointF> segment = new List<PointF>();
            int prevX = 0;
            int prevY = 0;
            int x = 0;
            int y = 0;

            // All comparisons below are on these integer device pixels, not on latitude and
            // longitude.
            mapControl.Geo2Dev(points[0].Lat, points[0].Lon, out prevX, out prevY);

            segment.Add(new PointF(prevX, prevY));

            PointSpeed lastPointSpeed = GetPointSpeed(points[0]);

            // Pens stay null until the first point that moves on screen. A flush before then draws
            // nothing, because DrawColorCurve returns on a null pen.
            Pen colorPen = null;

            Pen colorBorderPen = null;

            Pen top1Pen = new Pen(_top1Color, 2);

            Pen top2Pen = new Pen(_top2Color, 2);

            Pen top0Pen = new Pen(Top0Color, 2);

            Pen top1BorderPen = new Pen(GetBorderColor(_top1Color), 4);

            Pen top2BorderPen = new Pen(GetBorderColor(_top2Color), 4);

            Pen top0BorderPen = new Pen(Border0Color, 4);

            for (int i = 1; i < points.Count; i++)
            {
                // From the second step on, the previous position is the last converted point, even
                // one skipped below for not moving.
                if (i > 1)
                {
                    prevX = x;
                    prevY = y;
                }

                mapControl.Geo2Dev(points[i].Lat, points[i].Lon, out x, out y);

                // A point on the same pixel as the one before adds nothing and cannot start a new
                // zone, which keeps zero-length pieces out of the curve.
                if (prevX != x || prevY != y)
                {
                    PointSpeed pointSpeed = GetPointSpeed(points[i]);

                    if (lastPointSpeed != pointSpeed)
                    {
                        DrawColorCurve(segment, graphics, colorPen, colorBorderPen);

                        // Removing backwards from the second-to-last item leaves only the last
                        // point, the joint shared with the next run.
                        for (int j = segment.Count - 2; j >= 0; j--)
                        {
                            segment.RemoveAt(j);
                        }
                    }

                    // The three tests are exclusive, so exactly one pen pair is chosen for every
                    // moved point.
                    if (pointSpeed == PointSpeed.Normal)
                    {
                        colorPen = top0Pen;
                        colorBorderPen = top0BorderPen;
                    }

                    if (pointSpeed == PointSpeed.Medium)
                    {
                        colorPen = top1Pen;
                        colorBorderPen = top1BorderPen;
                    }
                    else if (pointSpeed == PointSpeed.High)
                    {
                        colorPen = top2Pen;
                        colorBorderPen = top2BorderPen;
                    }

                    segment.Add(new PointF(x, y));
                    lastPointSpeed = pointSpeed;
                }
            }

            // When nothing moved after the last flush, the final run holds only the joint point,
            // and DrawColorCurve draws nothing.
            if (segment.Count > 0)
            {
                DrawColorCurve(segment, graphics, colorPen, colorBorderPen);
            }

            top1Pen.Dispose();
            top2Pen.Dispose();
            top1BorderPen.Dispose();
            top2BorderPen.Dispose();
            top0Pen.Dispose();
            top0BorderPen.Dispose();
    }

        /// <summary>
        /// Thresholds are strict and High is tested first. With 70/90, speed 70 is Normal, 90 is
        /// Medium and 90.5 is High. With TopSpeed1 100 and TopSpeed2 90, speed 95 is High and 85 is
        /// Normal, so Medium never occurs.
        /// </summary>
        private static PointSpeed GetPointSpeed(RoutePoint point)
        {
            PointSpeed pointSpeed = PointSpeed.Normal;

            if (point.Speed > _topSpeed2)
            {
                pointSpeed = PointSpeed.High;
            }
            else if (point.Speed > _topSpeed1)
            {
                pointSpeed = PointSpeed.Medium;
            }
            else
            {
                pointSpeed = PointSpeed.Normal;
            }

            return pointSpeed;
        }

        /// <summary>
        /// Map variant: only the medium/high switch splits segments. Normal points keep the pen of
        /// the last medium/high point, or the route pen in a segment without one.
        /// </summary>
        private static void DrawCurve(List<RoutePoint> points,
                                     Graphics graphics,
                                     IMapControl mapControl,
                                     Pen routePen
                                     )
        {
            if (points.Count <= 1)
                return;

            List<PointF> segment = new List<PointF>();
            int prevX = 0;
            int prevY = 0;
            int x = 0;
            int y = 0;

            mapControl.Geo2Dev(points[0].Lat, points[0].Lon, out prevX, out prevY);

            segment.Add(new PointF(prevX, prevY));

            // This may be Normal, but it later changes only to Medium or High, so a normal start
            // never forces a flush.
            PointSpeed lastPointSpeed = GetPointSpeed(points[0]);

            // Both pens stay routePen until a medium or high point appears, so an all-normal
            // period becomes one plain route-colored line.
            Pen colorPen = routePen;

            Pen colorBorderPen = routePen;

            Pen top1Pen = new Pen(_top1Color, 4);

            Pen top2Pen = new Pen(_top2Color, 4);

            Pen top1BorderPen = new Pen(GetBorderColor(_top1Color), 6);

            Pen top2BorderPen = new Pen(GetBorderColor(_top2Color), 6);

            for (int i = 1; i < points.Count; i++)
            {
                if (i > 1)
                {
                    prevX = x;
                    prevY = y;
                }

                mapControl.Geo2Dev(points[i].Lat, points[i].Lon, out x, out y);

                if (prevX != x || prevY != y)
                {
                    PointSpeed pointSpeed = GetPointSpeed(points[i]);

                    // With 70/90 and speeds 50, 80, 50, 95, nothing flushes until p3. Then
                    // p0-p1-p2 are drawn in Top1Color and p2-p3 in Top2Color, so the normal
                    // stretches take the medium color.
                    if (lastPointSpeed == PointSpeed.Medium && pointSpeed == PointSpeed.High)
                    {
                        DrawColorCurve(segment, graphics, colorPen, colorBorderPen);

                        for (int j = segment.Count - 2; j >= 0; j--)
                        {
                            segment.RemoveAt(j);
                        }
                    }
                    else if (lastPointSpeed == PointSpeed.High && pointSpeed == PointSpeed.Medium)
                    {
                        DrawColorCurve(segment, graphics, colorPen, colorBorderPen);

                        for (int j = segment.Count - 2; j >= 0; j--)
                        {
                            segment.RemoveAt(j);
                        }
                    }

                    if (pointSpeed == PointSpeed.Medium)
                    {
                        colorPen = top1Pen;
                        colorBorderPen = top1BorderPen;
                    }
                    else if (pointSpeed == PointSpeed.High)
                    {
                        colorPen = top2Pen;
                        colorBorderPen = top2BorderPen;
                    }

                    segment.Add(new PointF(x, y));
                    // Normal points leave lastPointSpeed alone, so a normal gap between two high
                    // points keeps them in one run.
                    if (pointSpeed != PointSpeed.Normal)
                        lastPointSpeed = pointSpeed;
                }
            }

            if (segment.Count > 0)
            {
                DrawColorCurve(segment, graphics, colorPen, colorBorderPen);
            }

            top1Pen.Dispose();
            top2Pen.Dispose();
            top1BorderPen.Dispose();
            top2BorderPen.Dispose();
        }

        /// <summary>
        /// Отрисовка маршрутной кривой
        /// </summary>
        private static void DrawColorCurve(List<PointF> curve, System.Drawing.Graphics g, System.Drawing.Pen pen, System.Drawing.Pen borderPen)
        {
            // Without both pens nothing is drawn.
            if (pen == null ||
                borderPen == null)
                return;

            // With tension 0, DrawCurve joins the points with straight segments, and curve.Count -
            // 1 segments from offset 0 cover every point. The border pen is stroked first so the
            // color pen lies on top.
            if (curve.Count >= 3)
            {
                try
                {
                    PointF[] list = new PointF[curve.Count];
                    curve.CopyTo(list);
                    g.DrawCurve(borderPen, list, 0, curve.Count - 1, 0.0f);
                    g.DrawCurve(pen, list, 0, curve.Count - 1, 0.0f);
                }
                catch (Exception ex)
                {
                    // Any drawing error surfaces as a general Exception whose text is a prefix
                    // plus the original message.
                    throw new Exception(String.Format("Рисование линии сплайнами: {0}", ex.Message));
                }
            }
            else if (curve.Count > 1)
            {
                // Two points make one line in the same border-then-color order; one point or none
                // draws nothing.
                g.DrawLine(borderPen, curve[0], curve[1]);
                g.DrawLine(pen, curve[0], curve[1]);
            }
        }

        /// <summary>
        /// Отрисовка точек находящихся в движении
        /// </summary>
        public static void DrawMovePoints(Route route, System.Drawing.Graphics g, IMapControl mapControl)
        {
            // Only RouteMovePeriod periods get arrows; other period kinds are skipped.
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    DrawMovePoints(period.Points, g, mapControl);
                }
            }
        }

        /// <summary>
        /// A point over a threshold takes its own zone color. Otherwise it borrows the zone of the
        /// next point, or the previous one for the last point, and falls back to Top1Color, so no
        /// map arrow uses the normal color. With 70/90, speeds 50, 95, 60 give all three arrows
        /// Top2Color.
        /// </summary>
        public static void DrawMovePoints(List<RoutePoint> points, System.Drawing.Graphics g, IMapControl mapControl)
        {
            int size = 16;

            Color color;
            for (int i = 0, len = points.Count; i < len; i++)
            { 
                if (points[i].Speed > _topSpeed2)
                {
                    color = _top2Color;
                }
                else if (points[i].Speed > _topSpeed1)
                {
                    color = _top1Color;

                }
                else if (i + 1 < points.Count)
                {
                    if (points[i + 1].Speed > _topSpeed2)
                    {
                        color = _top2Color;
                    }
                    else if (points[i + 1].Speed > _topSpeed1)
                    {
                        color = _top1Color;

                    }
                    else
                    {
                        color = _top1Color;
                    }
                }
                else if (i - 1 >= 0)
                {
                    if (points[i - 1].Speed > _topSpeed2)
                    {
                        color = _top2Color;
                    }
                    else if (points[i - 1].Speed > _topSpeed1)
                    {
                        color = _top1Color;

                    }
                    else
                    {
                        color = _top1Color;
                    }
                }
                else
                {
                    color = _top1Color;
                }

                // The pen and brush are made and released for every point, visible or not. The
                // outline uses the border color that matches the fill.
                Pen bolder_pen = new Pen(GetBorderColor(color), 1.0f);
                SolidBrush fill_brush = new SolidBrush(color);

                RoutePoint apoint = points[i];
                // Invisible points are not drawn, but their speeds still color their neighbors.
                if (apoint.Visible)
                {
                    int x;
                    int y;
                    mapControl.Geo2Dev(apoint.Lat, apoint.Lon, out x, out y);

                    GraphicsPath graphics_path = new GraphicsPath();

                    float x1, x2, x3, y1, y2, y3;
                    // The arrow fits a 16 px circle with a radius of 8 around the point's pixel.
                    float radius = size / 2.0f;
                    float angle = (float)apoint.Course;
                    // Device y grows downward, so subtracting 90 makes course 0 point up the
                    // screen. Course 0 puts the tip at (x, y-8), and course 90 puts it at (x+8,
                    // y).
                    float screenAngle = angle - 90;
                    // The two back corners sit 150 degrees either side of the tip. For course 0
                    // they fall near (x+4, y+6.9) and (x-4, y+6.9), a narrow triangle.
                    float cornerAngle = 150;
                    x1 = (float)(radius * Math.Cos(Math.PI * screenAngle / 180.0) + x);
                    y1 = (float)(radius * Math.Sin(Math.PI * screenAngle / 180.0) + y);

                    x2 = (float)(radius * Math.Cos(Math.PI * (screenAngle + cornerAngle) / 180.0) + x);
                    y2 = (float)(radius * Math.Sin(Math.PI * (screenAngle + cornerAngle) / 180.0) + y);

                    x3 = (float)(radius * Math.Cos(Math.PI * (screenAngle - cornerAngle) / 180.0) + x);
                    y3 = (float)(radius * Math.Sin(Math.PI * (screenAngle - cornerAngle) / 180.0) + y);

                    graphics_path.AddLine(x1, y1, x2, y2);
                    graphics_path.AddLine(x2, y2, x3, y3);
                    graphics_path.AddLine(x3, y3, x1, y1);
                    g.FillPath(fill_brush, graphics_path);

                    g.DrawPath(bolder_pen, graphics_path);
                }
                bolder_pen.Dispose();
                fill_brush.Dispose();
            }
        }

        /// <summary>
        /// Отрисовка точек находящихся в движении на игроке
        /// </summary>
        public static void DrawPlayerMovePoints(Route route, System.Drawing.Graphics g, IMapControl mapControl)
        {
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    Player_DrawMovePoints(period.Points, g, mapControl);
                }
            }
        }

        /// <summary>
        /// Отрисовка точек находящихся в движении на игроке
        /// </summary>
        public static void Player_DrawMovePoints(List<RoutePoint> points, System.Drawing.Graphics g, IMapControl mapControl)
        {
            int size = 16;

            Color color;
            for (int i = 0, len = points.Count; i < len; i++)
            {
                if (points[i].Speed > _topSpeed2)
                {
                    color = _top2Color;
                }
                else if (points[i].Speed > _topSpeed1)
                {
                    color = _top1Color;

                }
                else if (i + 1 < points.Count)
                {
                    if (points[i + 1].Speed > _topSpeed2)
                    {
                        color = _top2Color;
                    }
                    else if (points[i + 1].Speed > _topSpeed1)
                    {
                        color = _top1Color;

                    }
                    else
                    {
                        // Here the fallback is Top0Color, unlike the map variant. Speeds 50, 60
                        // give both arrows the normal green with Border0Color.
                        color = Top0Color;
                    }
                }
                else if (i - 1 >= 0)
                {
                    if (points[i - 1].Speed > _topSpeed2)
                    {
                        color = _top2Color;
                    }
                    else if (points[i - 1].Speed > _topSpeed1)
                    {
                        color = _top1Color;

                    }
                    else
                    {
                        color = Top0Color;
                    }
                }
                else
                    color = Top0Color;

                Pen bolder_pen = new Pen(GetBorderColor(color), 1.0f);
                SolidBrush fill_brush = new SolidBrush(color);

                RoutePoint apoint = points[i];
                if (apoint.Visible)
                {
                    int x;
                    int y;
                    mapControl.Geo2Dev(apoint.Lat, apoint.Lon, out x, out y);

                    GraphicsPath graphics_path = new GraphicsPath();

                    float x1, x2, x3, y1, y2, y3;
                    float radius = size / 2.0f;
                    float angle = (float)apoint.Course;
                    float screenAngle = angle - 90;
                    float cornerAngle = 150;
                    x1 = (float)(radius * Math.Cos(Math.PI * screenAngle / 180.0) + x);
                    y1 = (float)(radius * Math.Sin(Math.PI * screenAngle / 180.0) + y);

                    x2 = (float)(radius * Math.Cos(Math.PI * (screenAngle + cornerAngle) / 180.0) + x);
                    y2 = (float)(radius * Math.Sin(Math.PI * (screenAngle + cornerAngle) / 180.0) + y);

                    x3 = (float)(radius * Math.Cos(Math.PI * (screenAngle - cornerAngle) / 180.0) + x);
                    y3 = (float)(radius * Math.Sin(Math.PI * (screenAngle - cornerAngle) / 180.0) + y);

                    graphics_path.AddLine(x1, y1, x2, y2);
                    graphics_path.AddLine(x2, y2, x3, y3);
                    graphics_path.AddLine(x3, y3, x1, y1);
                    g.FillPath(fill_brush, graphics_path);

                    g.DrawPath(bolder_pen, graphics_path);
                }
                bolder_pen.Dispose();
                fill_brush.Dispose();
            }
        }
    }
}
