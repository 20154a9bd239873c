/*
 * Draws a route point on a GDI+ surface in one of two ways, depending on whether it belongs to a
 * geo zone. A point with no zone gets a round marker at its projected position, marked "S", "P" or
 * "F" according to its PointType, which is a RoutesEditorMode value. A point with a zone fills
 * that zone through GeoZone.Draw, using a colour picked from the same PointType. Each marker
 * measures its letter, sizes a circle around it and centres both on the device coordinates from
 * Geo2Dev. All fonts, brushes and pens are created per call and disposed through using blocks.
 */
using System.Drawing;
using System.Windows.Media;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;

namespace ZalbeNex.Wpf.RouteTaskEditor.Drawing {
    static class DrawGeoPointEx {
        public static void Draw(this GeoPointVm point, Graphics g, IMapControl mapControl) {
            if (point == null) {
                return;
            }
            // With no zone, the marker branch runs and then returns, so the zone colouring below
            // is never reached.
            if (point.GeoZone == null) {
                // A PointType outside these three modes draws nothing for a point with no zone.
                switch (point.PointType) {
                    case RoutesEditorVm.RoutesEditorMode.SetStartMode:
                        DrawStartPoint(g, mapControl, point);
                        break;
                    case RoutesEditorVm.RoutesEditorMode.SetIntermindMode:
                        DrawInterPoint(g, mapControl, point);
                        break;
                    case RoutesEditorVm.RoutesEditorMode.SetFinishMode:
                        DrawFinishPoint(g, mapControl, point);
                        break;
                }
                return;
            }
            // LightGreen stays the colour for any PointType other than the three listed below.
            var brush = new SolidColorBrush(Colors.LightGreen);
            switch (point.PointType)
            {
                case RoutesEditorVm.RoutesEditorMode.SetStartMode:
                    brush = new SolidColorBrush(Colors.Green);
                    break;
                case RoutesEditorVm.RoutesEditorMode.SetIntermindMode:
                    brush = new SolidColorBrush(Colors.LightBlue);
                    break;
                case RoutesEditorVm.RoutesEditorMode.SetFinishMode:
                    brush = new SolidColorBrush(Colors.Red);
                    break;
            }
            // An opacity of 10 becomes an alpha of 10 * 255 / 100 = 25 in GeoZone.Draw, so the
            // zone is drawn as a faint wash.
            point.GeoZone.Zone.Draw(brush, 10, g, mapControl);
        }

        
        private static void DrawStartPoint(Graphics g, IMapControl mapControl, GeoPointVm point) {
            int mx, my;
            mapControl.Geo2Dev(System.Convert.ToDouble(point.LAT), System.Convert.ToDouble(point.LON), out mx, out my);
            using (Font font = new Font(System.Drawing.FontFamily.GenericSerif, 10.0f, System.Drawing.FontStyle.Bold)) {
                using (SolidBrush whiteBrush = new SolidBrush(System.Drawing.Color.White)) {
                    using (SolidBrush greenBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, 255, 127, 127))) {// светло-красный
                        using (var greenPen = new System.Drawing.Pen(System.Drawing.Color.Red, 2)) {
                            // The circle's diameter is the larger side of the letter plus 4. For
                            // example, a 12×15 letter gives max 15 and a 19-pixel square starting
                            // at (mx-9.5, my-9.5), which centres it on (mx, my).
                            var size = g.MeasureString("S", font);
                            var max = (float)System.Math.Max(size.Height, size.Width);
                            var orv = new PointF(mx - 2 - max / 2, my - 2 - max / 2);
                            var rect = new RectangleF(orv, new SizeF(max + 4, max + 4));
                            g.FillEllipse(greenBrush, rect);
                            g.DrawEllipse(greenPen, rect);
                            // The pen is thinned to 1 before the second ellipse, and Inflate(3,3)
                            // grows the box by 3 on every side, so a thin outer ring is drawn 3
                            // pixels outside the thick one.
                            greenPen.Width = 1;
                            rect.Inflate(3, 3);
                            g.DrawEllipse(greenPen, rect);
                            // The letter's own measured size is halved to place its centre on the
                            // same device point as the circle.
                            g.DrawString("S", font, whiteBrush, new PointF(mx - size.Width / 2, my - size.Height / 2));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The intermediate marker uses a smaller 8-point font and has only a single ring, with no
        /// outer ring.
        /// </summary>
        private static void DrawInterPoint(Graphics g, IMapControl mapControl, GeoPointVm point)
        {
            int mx, my;
            mapControl.Geo2Dev(System.Convert.ToDouble(point.LAT), System.Convert.ToDouble(point.LON), out mx, out my);
            using (Font font = new Font(System.Drawing.FontFamily.GenericSerif, 8.0f, System.Drawing.FontStyle.Bold))
            {
                using (SolidBrush whiteBrush = new SolidBrush(System.Drawing.Color.White))
                {
                    using (SolidBrush blueBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, 127, 127, 255)))
                    {// светло-синий
                        using (var bluepen = new System.Drawing.Pen(System.Drawing.Color.Blue, 2))
                        {
                            var size = g.MeasureString("P", font);
                            var max = (float)System.Math.Max(size.Height, size.Width);
                            var orv = new PointF(mx - 2 - max / 2, my - 2 - max / 2);
                            var rect = new RectangleF(orv, new SizeF(max + 4, max + 4));
                            g.FillEllipse(blueBrush, rect);
                            g.DrawEllipse(bluepen, rect);                            
                            g.DrawString("P", font, whiteBrush, new PointF(mx - size.Width / 2, my - size.Height / 2));
                        }
                    }
                }
            }
        }
        private static void DrawFinishPoint(Graphics g, IMapControl mapControl, GeoPointVm point)
        {
            int mx, my;
            mapControl.Geo2Dev(System.Convert.ToDouble(point.LAT), System.Convert.ToDouble(point.LON), out mx, out my);
            using (Font font = new Font(System.Drawing.FontFamily.GenericSerif, 10.0f, System.Drawing.FontStyle.Bold))
            {
                // The "F" letter is drawn with black, although the variable is named whiteBrush.
                using (SolidBrush whiteBrush = new SolidBrush(System.Drawing.Color.Black))
                {
                    using (SolidBrush greenBrush = new SolidBrush(System.Drawing.Color.FromArgb(255, 127, 255, 127)))
                    {// светло-зеленый
                        using (var greenPen = new System.Drawing.Pen(System.Drawing.Color.Green, 2))
                        {
                            var size = g.MeasureString("F", font);
                            var max = (float)System.Math.Max(size.Height, size.Width);
                            var orv = new PointF(mx - 2 - max / 2, my - 2 - max / 2);
                            var rect = new RectangleF(orv, new SizeF(max + 4, max + 4));
                            g.FillEllipse(greenBrush, rect);
                            g.DrawEllipse(greenPen, rect);
                            // The finish marker gets the same thin outer ring as the start marker.
                            greenPen.Width = 1;
                            rect.Inflate(3, 3);
                            g.DrawEllipse(greenPen, rect);
                            g.DrawString("F", font, whiteBrush, new PointF(mx - size.Width / 2, my - size.Height / 2));
                        }
                    }
                }
            }
        }

    }
}
