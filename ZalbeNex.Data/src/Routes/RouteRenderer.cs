using System;
using System.Drawing;
using ZalbeNex.Common;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.Data.Routes
{
    /// <summary>
    /// Draws routes on a map through GDI+ (the WPF maps go through WpfRouteRenderer): the labels of
    /// the move points, and the settings the vehicles' current positions are drawn with.
    /// </summary>
    public static class RouteRenderer
    {
        private static CurrentPositionDrawSettings _currentPositionDrawSettings;
        private static IRouteRendererSettings _settings = new RouteRendererSettings();

        /// <summary>
        /// One set shared by every map, made on first use.
        /// </summary>
        public static CurrentPositionDrawSettings CurrentPositionDrawSettings
        {
            get
            {
                if (_currentPositionDrawSettings == null)
                {
                    _currentPositionDrawSettings = new CurrentPositionDrawSettings();
                }
                return _currentPositionDrawSettings;
            }
        }

        /// <summary>
        /// What a point's label shows: date, time, seconds, speed, satellites, temperature.
        /// </summary>
        public static IRouteRendererSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        /// <summary>
        /// Labels every visible point of the route's move periods in a rounded box, 9 px right of
        /// the point and 6 px up; with every option off no box is drawn.
        /// </summary>
        public static void DrawSignature(Route route, Graphics graphics, IMapControl mapControl, Font font, Brush fontBrush, Pen rectPen, Brush rectBrush)
        {
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (!(period is RouteMovePeriod))
                    continue;

                foreach (RoutePoint point in period.Points)
                {
                    if (!point.Visible)
                        continue;

                    string text = "";
                    if (Settings.ViewTime || Settings.ViewDate)
                        text += FormatDateTime(point.DateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime) + "\n";
                    if (Settings.ViewSpeed)
                        text += point.Speed.ToString("#0' км/ч'") + "\n";
                    if (Settings.ViewSatteliteCount)
                        text += "sat: " + point.SatelliteCount + "\n";
                    if (Settings.ViewTemperature)
                        text += point.AnalogValues[0].ToString("0.0") + "°C";
                    if (text.Length == 0)
                        continue;

                    int x, y;
                    mapControl.Geo2Dev(point.Lat, point.Lon, out x, out y);
                    text = text.TrimEnd('\n');
                    SizeF size = graphics.MeasureString(text, font);
                    var rect = new RectangleF(x + 9, y - 6, size.Width + 4, size.Height);
                    Draw.FillRoundRect(graphics, rectBrush, rect, 3);
                    Draw.DrawRoundRect(graphics, rectPen, rect, 3);
                    graphics.DrawString(text, font, fontBrush, rect.X + 2, rect.Y);
                }
            }
        }

        /// <summary>
        /// Draws the route coloured by its speeds, with the track player's thinner pens when player is set.
        /// </summary>
        public static void DrawRoute(Route route, Graphics graphics, IMapControl mapControl, bool player)
        {
            if (player)
                SpeedRouteRender.DrawPlayerRoute(route, graphics, mapControl);
            else
                SpeedRouteRender.DrawRoute(route, graphics, mapControl);
        }

        /// <summary>
        /// "dd.MM.yyyy", "HH:mm" or "HH:mm:ss", or the date and the time together, as the flags say;
        /// the seconds count only with the time.
        /// </summary>
        public static string FormatDateTime(DateTime dt, bool viewSeconds, bool viewDate, bool viewTime)
        {
            string pattern = viewDate ? "dd.MM.yyyy" : "";
            if (viewTime)
                pattern += (viewDate ? " " : "") + (viewSeconds ? "HH:mm:ss" : "HH:mm");
            return dt.ToString(pattern);
        }
    }
}
