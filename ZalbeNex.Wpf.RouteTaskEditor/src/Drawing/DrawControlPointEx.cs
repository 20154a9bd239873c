/*
 * Draws map overlays with GDI+: a labelling routine that writes text with a light halo, plus a
 * control-point entry point that filters its input. Draw returns without drawing for a null point,
 * a point tied to a zone, or a point missing latitude, longitude or radius. Only points that pass
 * all three checks reach DrawControlPoint. The geo zone drawing also uses
 * DrawControlPointSignature and ControlPointSignatureFont to label zones.
 */
using System;
using System.Drawing;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;

namespace ZalbeNex.Wpf.RouteTaskEditor.Drawing {
    static class DrawControlPointEx {
        /// <summary>
        /// A single static font of 12 pixels, shared by every caller, so callers must not dispose
        /// it.
        /// </summary>
        public static readonly Font ControlPointSignatureFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold, GraphicsUnit.Pixel);

        public static void Draw(this ControlPointVm point, bool isWpf, int pointOpacity, Graphics g, IMapControl mapControl) {
            if (point == null) {
                return;
            }
            // A control point that has a zone returns here without drawing anything.
            if (point.Zone != null)
            {
                return;
            }
            if (point.LAT == null || point.LON == null || point.RADIUS == null) {
                return;
            }
            DrawControlPoint(point, pointOpacity, g, mapControl);
        }
        
        private static void DrawControlPoint(ControlPointVm point, 
            int pointOpacity, Graphics g, IMapControl mapControl)
        {
            if (point.LAT == null || point.LON == null || point.RADIUS == null)
            {
                return;
            }
            int left, top;            
            mapControl.Geo2Dev(Convert.ToDouble(point.LAT), Convert.ToDouble(point.LON), out left, out top);
            var colorOpacity = pointOpacity * 255 / 100;
        }

        /// <summary>
        /// The Point is a struct passed by value, so the centring shift below changes only the
        /// local copy, never the caller's value.
        /// </summary>
        public static void DrawControlPointSignature(string name, Graphics g, Point point, Font font) {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            string text = name;
            var size = g.MeasureString(text, font);
            if (!string.IsNullOrEmpty(text)) // not a null or empty string
            {
                // The cast binds before the division, so a measured width of 37.6 gives 37 / 2 =
                // 18 pixels of shift, centring the text horizontally on the given X.
                point.X = point.X - (int) size.Width/2;
                var loc = new RectangleF(new System.Drawing.PointF(point.X, point.Y), new SizeF(size.Width, size.Height));
                Brush background = Brushes.WhiteSmoke;
                // These four offsets move the box to (-1,-1), (-1,+1), (+1,+1) and (+1,-1) from
                // the start, drawing a WhiteSmoke copy at each corner, and the last offset returns
                // it to (0,0) for the black text, which leaves a light outline around it.
                loc.Offset(-1, -1);
                g.DrawString(text, font, background, loc);
                loc.Offset(0, 2);
                g.DrawString(text, font, background, loc);
                loc.Offset(2, 0);
                g.DrawString(text, font, background, loc);
                loc.Offset(0, -2);
                g.DrawString(text, font, background, loc);
                loc.Offset(-1, 1);
                g.DrawString(text, font, Brushes.Black, loc);
            }
            // The hint is reset to SystemDefault rather than to whatever value the Graphics had
            // before this call.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

        }
    }
}
