/*
 * Draws vehicle routes and live vehicle positions onto WPF Canvas layers of a map control, all
 * through static methods and shared static state. InitResources fills the style palette list,
 * Style picks one palette, and Settings decides which labels and stops are shown. DrawRoute
 * projects route periods to screen pixels, adds curves, direction arrows, break markers, labels
 * and stop markers to a new Canvas in that order, and hands it to the map as the track layer.
 * DrawPlayerRoute colours route segments by speed against TopSpeed1/TopSpeed2. DrawVehicles and
 * DrawCurrentPosition place stop icons, rotated vehicle images and number plates for vehicles.
 */
namespace ZalbeNex.Data.Drawing.WpfDrawing
{
    using ZalbeNex;
    using ZalbeNex.Data.DeviceProfiles;
    using ZalbeNex.Data.DeviceProfiles.Sensors;
    using ZalbeNex.Data.Interfaces;
    using ZalbeNex.Data.Routes;
    using ZalbeNex.Data.Vehicles;
    using ZalbeNex.GIS.Interface;
    using ZalbeNex.Routes;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;

    /// <summary>
    /// Stateless apart from its static fields, so every caller shares one palette, one settings
    /// object and one pair of speed thresholds; each drawing call builds fresh WPF shapes and never
    /// removes children from a canvas it is given. WPF elements are bound to the thread that
    /// creates them, so canvases built here belong to the calling thread.
    /// </summary>
    public class WpfRouteRenderer
    {
        /// <summary>
        /// Palettes indexed by (int)RouteRendererStyle through the Style setter; filled only by
        /// InitResources, which appends normal, central and player palettes in that order.
        /// </summary>
        private static readonly List<WpfRouteRendererResources> Resources = new List<WpfRouteRendererResources>();
        /// <summary>
        /// Palette read by almost every draw method; it stays null until Style is first set, so any
        /// drawing before InitResources runs fails with a NullReferenceException.
        /// </summary>
        private static WpfRouteRendererResources _selectedResources;
        /// <summary>
        /// Starts as a default RouteRendererSettings; its DrawMode and View* flags steer DrawRoute,
        /// the caption builders and FormatDateTime callers.
        /// </summary>
        private static IRouteRendererSettings _settings = new RouteRendererSettings();
        private static RouteRendererStyle _style;

        /// <summary>
        /// Fixed style for the labels that DrawPlayerRoute passes to DrawSignature, independent of
        /// whichever palette Style selects.
        /// </summary>
        private static readonly Brush PlayerArrowPen = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 100, 0));
        private static readonly Brush PlayerArrowBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 50, 225, 50));
        private static readonly Typeface PlayerFont = new Typeface(new FontFamily("Arial"), System.Windows.FontStyles.Normal, FontWeights.DemiBold, System.Windows.FontStretches.Normal);
        private static readonly Brush PlayerFontWhiteBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0xff, 0xff));
        private static readonly Brush PlayerFontBlackBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 0, 0));
        private static readonly Brush PlayerRectPen = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 128, 0));
        private static readonly Brush PlayerRectBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0xff, 0x80));

        /// <summary>
        /// Outline colours that GetBorderColor pairs with the fill colours: dark green for normal
        /// speed, red for the first threshold colour and dark red for the second.
        /// </summary>
        private static readonly System.Windows.Media.Color Border0Color = System.Windows.Media.Color.FromArgb(0xff, 0, 0x64, 0);
        private static readonly System.Windows.Media.Color Border1Color = System.Windows.Media.Colors.Red;
        private static readonly System.Windows.Media.Color Border2Color = System.Windows.Media.Colors.DarkRed;

        /// <summary>
        /// Fill for speeds at or below TopSpeed1; unlike the two colours below it cannot be changed
        /// through a property.
        /// </summary>
        private static readonly System.Windows.Media.Color Top0Color = System.Windows.Media.Color.FromArgb(0xff, 0x21, 0xc8, 0x21);
        /// <summary>
        /// Fill colour for points faster than _topSpeed1 but not faster than _topSpeed2; changeable
        /// through Top1Color.
        /// </summary>
        private static System.Windows.Media.Color _top1Color = System.Windows.Media.Colors.Yellow;
        private static System.Windows.Media.Color _top2Color = System.Windows.Media.Colors.Red;
        /// <summary>
        /// Speed thresholds compared with a strict greater-than in GetPointSpeed and
        /// DrawCustomMovePoints; with 70 and 90, speed 70 counts as normal, 70.5 as medium, 90 as
        /// medium and 90.5 as high.
        /// </summary>
        private static double _topSpeed1 = 70;
        private static double _topSpeed2 = 90;

        /// <summary>
        /// Built once at type initialisation from the colour fields' values at that moment, in
        /// declaration order, so later changes made through Top1Color or Top2Color are not
        /// reflected in these brushes; DrawPlayerCurve uses them.
        /// </summary>
        private static readonly Brush MediumSpeedPen = new SolidColorBrush(_top1Color);
        private static readonly Brush HighSpeedPen = new SolidColorBrush(_top2Color);
        private static readonly Brush NormalSpeedPen = new SolidColorBrush(Top0Color);
        private static readonly Brush BorderMediumSpeedPen = new SolidColorBrush(GetBorderColor(_top1Color));
        private static readonly Brush BorderHighSpeedPen = new SolidColorBrush(GetBorderColor(_top2Color));
        private static readonly Brush BorderNormalSpeedPen = new SolidColorBrush(Border0Color);
        /// <summary>
        /// Filled lazily by DrawCurrentPosition the first time it has a vehicle to draw;
        /// DrawVehicle reads _stopImage without loading it.
        /// </summary>
        private static BitmapImage _stopImage;
        private static BitmapSource _blueImage;
        private static BitmapSource _redImage;

        /// <summary>
        /// Speed class of a point; GetPointSpeed maps a RoutePoint speed onto it using the two
        /// thresholds.
        /// </summary>
        private enum PointSpeed
        {
            Normal = 0,
            Medium = 1,
            High = 2
        }

        /// <summary>
        /// Static and shared, so replacing it changes every later rendering call, including
        /// captions inside DrawStopPeriod and DrawSignature.
        /// </summary>
        public static IRouteRendererSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        public static WpfRouteRendererResources SelectedResources
        {
            get { return _selectedResources; }
        }

        /// <summary>
        /// Setting the style also switches the palette; reading it only returns the last value set.
        /// </summary>
        public static RouteRendererStyle Style
        {
            get { return _style; }
            set
            {
                WpfRouteRenderer._style = value;
                // The enum value is used directly as a list index, so it must be set after
                // InitResources and the enum's numeric values must match the Add order there; an
                // index past the list end throws ArgumentOutOfRangeException.
                _selectedResources = Resources[(int)value];
            }
        }

        /// <summary>
        /// Builds the three palettes and selects the normal one; it has to run once before any
        /// drawing. A second call appends three more entries, while indices 0 to 2 keep pointing at
        /// the first set.
        /// </summary>
        public static void InitResources()
        {
            WpfRouteRendererResources normalResources = new WpfRouteRendererResources
                                   {
                                       CurveBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 150, 0)),
                                       CurveInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 50, 225, 50)),
                                       ArrowBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 100, 0)),
                                       ArrowInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 50, 225, 50)),
                                       Font = new Typeface(new FontFamily("Arial"), System.Windows.FontStyles.Normal, FontWeights.DemiBold, System.Windows.FontStretches.Normal),
                                       MainFontFamily = new FontFamily("Arial"),
                                       MainFontStyle = System.Windows.FontStyles.Normal,
                                       MainFontWeight = FontWeights.DemiBold,
                                       MainFontSize = 12,
                                       FontWhiteBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                                       FontBlackBrush = new SolidColorBrush(System.Windows.Media.Colors.Black),
                                       RectangleBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 128, 0)),
                                       RectangleInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0xff, 0x80)),
                                       StopInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 112, 224)),
                                       StopBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                                       StopFontBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                                       BreakInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0x96, 0x95, 0x93))
                                   };

            WpfRouteRendererResources playerResources = new WpfRouteRendererResources
                                               {
                                                   CurveBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 0xa0, 0)),
                                                   CurveInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 190, 228, 190)),
                                                   ArrowBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 0xa0, 0)),
                                                   ArrowInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 190, 228, 190)),
                                                   Font = new Typeface(new FontFamily("Arial"), System.Windows.FontStyles.Normal, FontWeights.DemiBold, System.Windows.FontStretches.Normal),
                                                   MainFontFamily = new FontFamily("Arial"),
                                                   MainFontStyle = System.Windows.FontStyles.Normal,
                                                   MainFontWeight = FontWeights.DemiBold,
                                                   MainFontSize = 12,
                                                   FontWhiteBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                                                   FontBlackBrush = new SolidColorBrush(System.Windows.Media.Colors.Black),
                                                   RectangleBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 128, 0)),
                                                   RectangleInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0xff, 0x80)),
                                                   StopInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 225, 50, 50)),
                                                   StopBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                                                   StopFontBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow),
                                                   BreakInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0x96, 0x95, 0x93))
                                               };

            WpfRouteRendererResources centralResources = new WpfRouteRendererResources
                                                {
                                                    CurveBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 225, 0, 0)),
                                                    CurveInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 255, 100, 100)),
                                                    ArrowBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 225, 0, 0)),
                                                    ArrowInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 255, 100, 100)),
                                                    Font = new Typeface(new FontFamily("Arial"), System.Windows.FontStyles.Normal, FontWeights.DemiBold, System.Windows.FontStretches.Normal),
                                                    MainFontFamily = new FontFamily("Arial"),
                                                    MainFontStyle = System.Windows.FontStyles.Normal,
                                                    MainFontWeight = FontWeights.DemiBold,
                                                    MainFontSize = 12,
                                                    FontWhiteBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                                                    FontBlackBrush = new SolidColorBrush(System.Windows.Media.Colors.Black),
                                                    RectangleBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0, 128, 0)),
                                                    RectangleInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0xff, 0xff, 0x80)),
                                                    StopInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 225, 50, 50)),
                                                    StopBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                                                    StopFontBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow),
                                                    BreakInnerBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 0x96, 0x95, 0x93))
                                                };

            // The order of these Add calls fixes which index each RouteRendererStyle value reaches
            // in the Style setter: index 0 normal, 1 central, 2 player.
            WpfRouteRenderer.Resources.Add(normalResources);
            WpfRouteRenderer.Resources.Add(centralResources);
            WpfRouteRenderer.Resources.Add(playerResources);
            // Selecting through the property rather than the field also fills _selectedResources.
            Style = RouteRendererStyle.Normal;
        }

        /// <summary>
        /// Builds a whole new track layer for one route and replaces the map's track layer with it;
        /// nothing from earlier calls is kept. Children are added in drawing order, so later ones
        /// (labels, stop markers) paint over curves and arrows. In OnlyStops mode with debug set,
        /// or with any other draw mode, the layer set is an empty canvas.
        /// </summary>
        public static void DrawRoute(Route route, IWpfMapControl mapControl, bool debug, bool isPlayer)
        {
            Canvas routeCanvas = new Canvas();

            if (Settings.DrawMode == RouteDrawMode.Normal ||
                Settings.DrawMode == RouteDrawMode.WithoutStops)
            {
                // Debug mode treats every period alike, whether move, stop or break, and shows
                // every point, visible or not.
                if (debug)
                {
                    for (int periodIndex = 0; periodIndex < route.Periods.Count; periodIndex++)
                    {
                        RoutePeriodBase period = route.Periods[periodIndex];
                        List<System.Drawing.PointF> list = new List<System.Drawing.PointF>();
                        foreach (RoutePoint point in period.Points)
                        {
                            // The PointF carries latitude in X and longitude in Y, the order
                            // BatchGeo2Dev is fed everywhere in this class.
                            list.Add(new System.Drawing.PointF((float)point.Lat, (float)point.Lon));
                        }
                        // The projected list is matched to the period's points by index; a shorter
                        // result makes the indexer throw, which is rethrown with the inner
                        // exception's text appended.
                        List<System.Drawing.Point> baseGeo2Dev = mapControl.BatchGeo2Dev(list);
                        try
                        {
                            for (int i = 0; i < period.Points.Count; i++)
                            {
                                period.Points[i].ScreenPoint = baseGeo2Dev[i];
                            }
                        }
                        catch (Exception exception)
                        {
                            throw new Exception("Ошибка при построении маршрута " + exception);
                        }

                        // DrawCurve reads the ScreenPoint values just stored, so the projection
                        // loop above must run first.
                        DrawCurve(period.Points, routeCanvas, _selectedResources.CurveBrush, _selectedResources.CurveInnerBrush);
                    }

                    // Arrows come after all curves so that every arrow paints above every period's
                    // line; false disables the Visible filter.
                    for (int periodIndex = 0; periodIndex < route.Periods.Count; periodIndex++)
                    {
                        DrawMovePoints(route.Periods[periodIndex].Points, mapControl, routeCanvas, false);
                    }

                    // Labels go last in debug mode; sensorId 0 makes any temperature shown come
                    // from the first analog channel.
                    for (int periodIndex = 0; periodIndex < route.Periods.Count; periodIndex++)
                    {
                        DrawSignature(route.Periods[periodIndex].Points, mapControl, false, false, 0, routeCanvas, _selectedResources.Font, _selectedResources.FontBlackBrush, _selectedResources.RectangleBrush, _selectedResources.RectangleInnerBrush);
                    }
                }
                else
                {
                    // Normal mode order: move curves plus dashed break lines, arrows for visible
                    // move points, arrows at break midpoints, point labels, break captions, and
                    // then, unless the player style is active, stop markers on top.
                    DrawCurve(route, mapControl, routeCanvas, _selectedResources.CurveBrush, _selectedResources.CurveInnerBrush);
                    DrawMovePoints(route, mapControl, routeCanvas);
                    DrawBreakPoints(route, mapControl, routeCanvas);
                    DrawSignature(route, mapControl, routeCanvas, _selectedResources.Font, _selectedResources.FontBlackBrush, _selectedResources.RectangleBrush, _selectedResources.RectangleInnerBrush);
                    DrawBreaksSignature(route, mapControl, routeCanvas);

                    // With the player style no stop markers are drawn even in Normal mode;
                    // WithoutStops still draws the stop markers, only without their captions.
                    if (Style != RouteRendererStyle.Player)
                    {
                        if (Settings.DrawMode == RouteDrawMode.Normal)
                        {
                            DrawStopPoints(route, mapControl, true, routeCanvas);
                        }
                        else if (Settings.DrawMode == RouteDrawMode.WithoutStops)
                        {
                            DrawStopPoints(route, mapControl, false, routeCanvas);
                        }
                    }
                }
            }
            else if (Settings.DrawMode == RouteDrawMode.OnlyStops && !debug)
            {
                // OnlyStops draws stop markers with captions and nothing else.
                DrawStopPoints(route, mapControl, true, routeCanvas);
            }

            // The second track layer is always replaced by an empty canvas, clearing whatever was
            // on it.
            mapControl.SetTrackLayer(routeCanvas);
            mapControl.SetSecondTrackLayer(new Canvas());
        }

        /// <summary>
        /// Adds one marker per stop period of the route, using the selected palette for fonts and
        /// colours; showSignature controls whether the caption box beside each marker is drawn.
        /// </summary>
        public static void DrawStopPoints(Route route, IWpfMapControl mapControl, bool showSignature, Canvas canvas)
        {
            int sensorId = 0;

            if (route.Terminal != null)
            {
                // Sensor lookup decides which analog channel temperature captions read: AIN0 of
                // the terminal's temperature sensor, or 0 when there is no terminal or the cast
                // yields null.
                TemperatureSensor temperatureSensor = (TemperatureSensor)route.Terminal.Profile.Sensors["TemperatureSensor"];

                if (temperatureSensor != null)
                {
                    sensorId = temperatureSensor.AIN0;
                }
            }

            foreach (RoutePeriodBase period in route.Periods)
            {
                // Only stop periods get markers; move and break periods are skipped here.
                if (period is RouteStopPeriod)
                {
                    DrawStopPeriod(period as RouteStopPeriod, mapControl, showSignature, sensorId, canvas, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.FontWhiteBrush, _selectedResources.StopFontBrush, _selectedResources.StopInnerBrush);
                }
            }
        }

        /// <summary>
        /// Draws a rounded square marker with the letter P centred on the stop's coordinates and,
        /// when showSignature is set, a caption box to its right. The caption lists the stop number
        /// and duration, optionally the begin and end times, and optionally minimum, maximum and
        /// average temperature over the stop's points.
        /// </summary>
        public static void DrawStopPeriod(RouteStopPeriod stopPeriod, IWpfMapControl mapControl, bool showSignature, int sensorId, Canvas canvas, Typeface font, int fontSize, Brush fontBrush, Brush rectPen, Brush rectBrush)
        {
            int screenX, screenY;
            mapControl.Geo2Dev(stopPeriod.Lat, stopPeriod.Lon, out screenX, out screenY);

            // Markers are 20 units high without a caption and 25 with one, so stops with captions
            // stand out.
            int fs = 20;
            if (showSignature)
            {
                fs = 25;
            }

            // Only used to measure the glyph; the measurement uses the palette's font, while the
            // text shown uses the font argument's family.
            FormattedText formattedText = new FormattedText("P", new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, fs, _selectedResources.FontWhiteBrush);

            // The TextBlock is never added to the canvas; it is painted into the Rectangle below
            // through a VisualBrush, which lets the rectangle supply rounded corners and an
            // outline. Width is 1.5 times the glyph width with a quarter-width padding on each
            // side.
            TextBlock textBlock = new TextBlock
            {
                Width = formattedText.Width * 1.5,
                Height = formattedText.Height,
                Background = rectBrush,
                Text = "P",
                FontFamily = font.FontFamily,
                Foreground = fontBrush,
                FontSize = fs,
                FontWeight = FontWeights.Normal,
                Padding = new Thickness(formattedText.Width / 4, 0, formattedText.Width / 4, 0)
            };

            VisualBrush brush = new VisualBrush
            {
                Visual = textBlock
            };

            // Shapes on a Canvas without Canvas.Left/Top sit at the origin, so the Margin places
            // them; subtracting half the width and height centres the marker on the stop, e.g. a
            // 15 by 30 box at screen (200, 100) gets its corner at (192.5, 85).
            Rectangle rect = new Rectangle
            {
                Width = formattedText.Width * 1.5,
                Height = formattedText.Height,
                Stroke = rectPen,
                StrokeThickness = 1,
                RadiusX = 4,
                RadiusY = 4,
                Fill = brush,
                Margin = new Thickness(screenX - textBlock.Width / 2, screenY - formattedText.Height / 2, 0, 0)
            };

            canvas.Children.Add(rect);

            if (showSignature)
            {
                // Caption starts at the marker's right edge, vertically at the stop's screen Y
                // before centring below.
                System.Windows.Point point = new System.Windows.Point(screenX + textBlock.Width / 2, screenY);
                TimeSpan span = stopPeriod.Duration;
                // Duration text names days and hours only when non-zero and then either minutes
                // or, when minutes are zero, seconds; 1 day 2 h 0 min 30 s gives "№3 (1 сут. 2 ч.
                // 30 с.)", and 0 h 5 min 40 s gives "№3 (5 мин.)".
                string str = "№" + stopPeriod.StopNumber + " (";
                if (span.Days > 0)
                {
                    str = str + span.Days + " сут. ";
                }
                if (span.Hours > 0)
                {
                    str = str + span.Hours + " ч. ";
                }
                if (span.Minutes > 0)
                {
                    str = str + span.Minutes + " мин.)";
                }
                else
                {
                    str = str + span.Seconds + " с.)";
                }
                // Begin and end times share one line formatted by FormatDateTime with the same
                // flags as point labels.
                if (Settings.ViewTime || Settings.ViewDate)
                {
                    str = str + "\nc " + FormatDateTime(stopPeriod.BeginDateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime) +
                          " до " + FormatDateTime(stopPeriod.EndDateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime);
                }
                if (Settings.ViewTemperature)
                {
                    // Sentinels make the first reading become both minimum and maximum; the loop
                    // touches each point once.
                    double maxT = double.MinValue;
                    double minT = double.MaxValue;
                    double sumT = 0;

                    stopPeriod.Points.ForEach(delegate(RoutePoint routePoint)
                    {
                        // Channel choice: sensorId 0 reads AnalogValues[0], any other value reads
                        // AnalogValues[1].
                        double t = sensorId == 0 ? routePoint.AnalogValues[0] : routePoint.AnalogValues[1];

                        if (maxT < t)
                        {
                            maxT = t;
                        }

                        if (minT > t)
                        {
                            minT = t;
                        }

                        sumT += t;
                    });

                    // For a stop with no points the division is 0/0, giving NaN, and the minimum
                    // and maximum keep their sentinel values.
                    double averageT = sumT / stopPeriod.Points.Count;

                    str = str + "\nT мин.   = " + minT.ToString("0.0") + "°C";
                    str = str + "\nT макс.  = " + maxT.ToString("0.0") + "°C";
                    str = str + "\nT средн. = " + averageT.ToString("0.0") + "°C";
                }

                FormattedText text2 = new FormattedText(str, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, font, fontSize, _selectedResources.StopFontBrush);
                // Moves the caption up by half its measured height so that its middle lines up
                // with the marker's centre.
                point.Y = (float)(point.Y - (text2.Height / 2));

                // Caption box is the measured text width plus 2 units of padding on each side,
                // painted into a rounded rectangle the same way as the marker.
                TextBlock block2 = new TextBlock
                {
                    Width = text2.Width + 4,
                    Height = text2.Height,
                    Background = rectBrush,
                    Text = str,
                    FontFamily = font.FontFamily,
                    Foreground = fontBrush,
                    Padding = new Thickness(2, 0, 2, 0),
                    FontSize = fontSize,
                    FontWeight = _selectedResources.MainFontWeight
                };

                VisualBrush brush2 = new VisualBrush
                {
                    Visual = block2
                };

                Rectangle rectangle2 = new Rectangle
                {
                    Width = text2.Width + 4,
                    Height = text2.Height,
                    Stroke = rectPen,
                    StrokeThickness = 1,
                    RadiusX = 4,
                    RadiusY = 4,
                    Fill = brush2,
                    Margin = new Thickness(point.X, point.Y, 0, 0)
                };

                canvas.Children.Add(rectangle2);
            }
        }

        /// <summary>
        /// Variant for playback: stop periods that began at or before currentTime get rectBrush,
        /// later ones a light blue brush created on each call, so stops not yet reached look
        /// different.
        /// </summary>
        public static void DrawStopPoints(Route route,
                                          IWpfMapControl mapControl,
                                          Typeface font,
                                          int fontSize,
                                          Brush fontBrush,
                                          Brush rectPen,
                                          Brush rectBrush,
                                          bool showSignature,
                                          DateTime currentTime,
                                          Canvas canvas)
        {
            var greyColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(0xff, 148, 182, 239));
            int sensorId = 0;

            if (route.Terminal != null)
            {
                TemperatureSensor temperatureSensor = (TemperatureSensor)route.Terminal.Profile.Sensors["TemperatureSensor"];

                if (temperatureSensor != null)
                {
                    sensorId = temperatureSensor.AIN0;
                }
            }

            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteStopPeriod)
                {
                    // The comparison uses the period's begin time only, so a stop in progress at
                    // currentTime already gets rectBrush.
                    DrawStopPeriod(period as RouteStopPeriod, mapControl, showSignature, sensorId, canvas, font, fontSize, fontBrush, rectPen, period.BeginDateTime <= currentTime? rectBrush: greyColor);
                }
            }
        }

        /// <summary>
        /// Numbers breaks from 1 in route order, counting only break periods, so the numbers skip
        /// nothing when stops and moves come between them.
        /// </summary>
        private static void DrawBreaksSignature(Route route, IMapControl mapControl, Canvas canvas)
        {
            int breakIndex = 1;
            
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteBreakPeriod)
                {
                    DrawBreakSignature(period as RouteBreakPeriod, mapControl, canvas, breakIndex);
                    breakIndex++;
                }
            }
        }

        /// <summary>
        /// Same layout as a stop marker but with a "?" glyph on the palette's break colour, always
        /// at size 25 and always with a caption; anchored at the period's second point, so Points
        /// must hold at least two entries.
        /// </summary>
        private static void DrawBreakSignature(RoutePeriodBase period, IMapControl mapControl, Canvas canvas, int index)
        {
            int screenX, screenY;
            mapControl.Geo2Dev(period.Points[1].Lat, period.Points[1].Lon, out screenX, out screenY);

            int fs = 25;

            FormattedText formattedText = new FormattedText("?", new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, fs, _selectedResources.FontWhiteBrush);

            TextBlock textBlock = new TextBlock
            {
                Width = formattedText.Width * 1.5,
                Height = formattedText.Height,
                Background = _selectedResources.BreakInnerBrush,
                Text = "?",
                FontFamily = _selectedResources.Font.FontFamily,
                Foreground = _selectedResources.StopFontBrush,
                FontSize = fs,
                FontWeight = FontWeights.Normal,
                Padding = new Thickness(formattedText.Width / 4, 0, formattedText.Width / 4, 0)
            };

            VisualBrush brush = new VisualBrush
            {
                Visual = textBlock
            };

            Rectangle rect = new Rectangle
            {
                Width = formattedText.Width * 1.5,
                Height = formattedText.Height,
                Stroke = _selectedResources.StopFontBrush,
                StrokeThickness = 1,
                RadiusX = 4,
                RadiusY = 4,
                Fill = brush,
                Margin = new Thickness(screenX - textBlock.Width / 2, screenY - formattedText.Height / 2, 0, 0)
            };

            canvas.Children.Add(rect);

            System.Drawing.PointF point = new System.Drawing.PointF(screenX + (float)(textBlock.Width / 2), screenY);
            TimeSpan span = period.Duration;
            // Builds the same duration text as DrawStopPeriod, with the break index in place of a
            // stop number.
            string str = "№" + index + " (";
            if (span.Days > 0)
            {
                str = string.Format("{0}{1} сут. ", str, span.Days);
            }
            if (span.Hours > 0)
            {
                str = string.Format("{0}{1} ч. ", str, span.Hours);
            }
            if (span.Minutes > 0)
            {
                str = string.Format("{0}{1} мин.)", str, span.Minutes);
            }
            else
            {
                str = string.Format("{0}{1} с.)", str, span.Seconds);
            }
            if (Settings.ViewTime || Settings.ViewDate)
            {
                str = string.Format("{0} \nc {1} до {2}", str, FormatDateTime(period.BeginDateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime), FormatDateTime(period.EndDateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime));
            }
            // Caption text is measured with the palette's main font size, the same size the
            // TextBlock uses to display it.
            FormattedText text2 = new FormattedText(str, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);
            point.Y = (float)(point.Y - (text2.Height / 2));

            TextBlock block2 = new TextBlock
            {
                Width = text2.Width + 4,
                Height = text2.Height,
                Background = _selectedResources.BreakInnerBrush,
                Text = str,
                FontFamily = _selectedResources.Font.FontFamily,
                Foreground = _selectedResources.StopFontBrush,
                Padding = new Thickness(2, 0, 2, 0),
                FontSize = _selectedResources.MainFontSize,
                FontWeight = _selectedResources.MainFontWeight
            };

            VisualBrush brush2 = new VisualBrush
            {
                Visual = block2
            };

            Rectangle rectangle2 = new Rectangle
            {
                Width = text2.Width + 4,
                Height = text2.Height,
                Stroke = _selectedResources.StopFontBrush,
                StrokeThickness = 1,
                RadiusX = 4,
                RadiusY = 4,
                Fill = brush2,
                Margin = new Thickness(point.X, point.Y, 0, 0)
            };

            canvas.Children.Add(rectangle2);
        }

        /// <summary>
        /// Labels every move period's visible points; stop and break periods get no point labels
        /// here. The sensor lookup is the same as in DrawStopPoints.
        /// </summary>
        public static void DrawSignature(Route route, IMapControl mapControl, Canvas canvas, Typeface font, Brush fontBrush, Brush rectPen, Brush rectBrush)
        {
            int sensorId = 0;
            if (route.Terminal != null)
            {
                TemperatureSensor temperatureSensor = (TemperatureSensor)route.Terminal.Profile.Sensors["TemperatureSensor"];
                if (temperatureSensor != null)
                {
                    sensorId = temperatureSensor.AIN0;
                }
            }

            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    DrawSignature(period as RouteMovePeriod, mapControl, sensorId, canvas, font, fontBrush, rectPen, rectBrush);
                }
            }
        }

        /// <summary>
        /// Restricts labels to points whose Visible flag is set.
        /// </summary>
        public static void DrawSignature(RouteMovePeriod movePeriod, IMapControl mapControl, int sensorId, Canvas canvas, Typeface font, Brush fontBrush, Brush rectPen, Brush rectBrush)
        {
            DrawSignature(movePeriod.Points, mapControl, true, false, sensorId, canvas, font, fontBrush, rectPen, rectBrush);
        }

        /// <summary>
        /// Adds one label per point, or per visible point when onlyVisible is true. Each label
        /// stacks the enabled fields, one per line: time, speed, satellite count, temperature; a
        /// point with no field enabled gets no label.
        /// </summary>
        public static void DrawSignature(List<RoutePoint> points, IMapControl mapControl, bool onlyVisible, bool showTemperature, int sensorId, Canvas canvas, Typeface font, Brush fontBrush, Brush rectPen, Brush rectBrush)
        {
            int pointsCount = points.Count;

            for (int index = 0; index < pointsCount; index++)
            {
                RoutePoint point = points[index];

                if (point.Visible || !onlyVisible)
                {
                    int x, y;
                    mapControl.Geo2Dev(point.Lat, point.Lon, out x, out y);

                    // Label's top-left corner sits 9 units right of and 6 above the point, clear
                    // of the 8-unit arrow drawn there.
                    System.Drawing.PointF location = new System.Drawing.PointF(x + 9, y - 6);
                    string str = "";
                    if (Settings.ViewTime || Settings.ViewDate)
                    {
                        str += FormatDateTime(point.DateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime);
                        str += "\n";
                    }

                    if (Settings.ViewSpeed)
                    {
                        // Custom format rounds to a whole number and appends the quoted unit, e.g.
                        // 63.6 becomes "64 км/ч".
                        str += point.Speed.ToString("#0' км/ч'")+"\n";
                    }

                    if (Settings.ViewSatteliteCount)
                    {
                        str += "sat: " + point.SatelliteCount + "\n";
                    }

                    if (Settings.ViewTemperature)
                    {
                        // Point labels show the channel that sensorId picks, as the stop
                        // captions do.
                        str += (sensorId == 0 ? point.AnalogValues[0] : point.AnalogValues[1]).ToString("0.0") + "°C";
                    }

                    // Measured with the palette font and main size so the rectangle fits the
                    // stacked lines.
                    if (str.Length > 0)
                    {
                        FormattedText formattedText = new FormattedText(str, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);

                        VisualBrush brush = new VisualBrush();

                        TextBlock textBlock = new TextBlock
                        {
                            FontSize = _selectedResources.MainFontSize,
                            FontWeight = _selectedResources.MainFontWeight,
                            FontFamily = _selectedResources.MainFontFamily,
                            Background = rectBrush,
                            Foreground = fontBrush,
                            Padding = new Thickness(2, 0, 2, 0)
                        };
                        brush.Visual = textBlock;

                        Rectangle rect = new Rectangle
                        {
                            Width = formattedText.Width + 4,
                            Height = formattedText.Height,
                            RadiusX = 3,
                            RadiusY = 3,
                            Stroke = rectPen,
                            StrokeThickness = 1
                        };

                        // TextBlock takes the rectangle's size so the VisualBrush fills the
                        // rectangle without stretching the text differently in each direction.
                        textBlock.Width = rect.Width;
                        textBlock.Height = rect.Height;
                        textBlock.Text = str;

                        rect.Fill = brush;
                        rect.Margin = new Thickness(location.X, location.Y, 0, 0);

                        canvas.Children.Add(rect);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a pattern from the three flags: seconds+date+time gives "dd.MM.yyyy HH:mm:ss",
        /// seconds+time "HH:mm:ss", date+time "dd.MM.yyyy HH:mm", time only "HH:mm", and date
        /// without time "dd.MM.yyyy" whatever bViewSec is. The checks are separate ifs, so the
        /// date-only check at the end can override an earlier choice only when time is off.
        /// </summary>
        public static string FormatDateTime(DateTime dt, bool bViewSec, bool bViewDate, bool bViewTime)
        {
            string pattern = "";

            if (bViewSec)
            {
                if (bViewDate)
                {
                    if (bViewTime)
                    {
                        pattern = "dd.MM.yyyy HH:mm:ss";
                    }
                }
            }

            if (bViewSec)
            {
                if (!bViewDate)
                {
                    if (bViewTime)
                    {
                        pattern = "HH:mm:ss";
                    }
                }
            }

            if (!bViewSec)
            {
                if (bViewDate)
                {
                    if (bViewTime)
                    {
                        pattern = "dd.MM.yyyy HH:mm";
                    }
                }
            }

            if (!bViewSec)
            {
                if (!bViewDate)
                {
                    if (bViewTime)
                    {
                        pattern = "HH:mm";
                    }
                }
            }

            // Placed last, this case needs no seconds check: with time off none of the earlier
            // patterns were set.
            if (!bViewTime)
            {
                if (bViewDate)
                {
                    pattern = "dd.MM.yyyy";
                }
            }

            // With both date and time off the pattern stays empty, and DateTime.ToString treats an
            // empty format as the general "G" format of the current culture.
            return dt.ToString(pattern);
        }

        /// <summary>
        /// Adds a direction arrow for each break period, using the same triangle as move points.
        /// </summary>
        public static void DrawBreakPoints(Route route, IMapControl mapControl, Canvas canvas)
        {
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteBreakPeriod)
                {
                    DrawBreakPoint(period as RouteBreakPeriod, mapControl, canvas);
                }
            }
        }

        /// <summary>
        /// Arrow sits on the break's second point and points along that point's course; Points must
        /// have at least two entries.
        /// </summary>
        public static void DrawBreakPoint(RouteBreakPeriod period, IMapControl gw, Canvas canvas)
        {
            int x, y;

            RoutePoint point = period.Points[1];
            gw.Geo2Dev(point.Lat, point.Lon, out x, out y);
            Polygon polygon = new Polygon();
            float course = point.Course;
            // Course is a compass bearing (0 up, clockwise); subtracting 90 turns it into a screen
            // angle where 0 points right and Y grows downward. For course 0 at (100, 100) the tip
            // is (100, 92) and the back corners, 150° to either side, are about (104, 106.9) and
            // (96, 106.9).
            float screenAngle = course - 90f;
            float x1 = (float)(8.0 * Math.Cos((Math.PI * screenAngle) / 180.0) + x);
            float y1 = (float)(8.0 * Math.Sin((Math.PI * screenAngle) / 180.0) + y);
            float x2 = (float)(8.0 * Math.Cos((Math.PI * (screenAngle + 150f)) / 180.0) + x);
            float y2 = (float)(8.0 * Math.Sin((Math.PI * (screenAngle + 150f)) / 180.0) + y);
            float x3 = (float)(8.0 * Math.Cos((Math.PI * (screenAngle - 150f)) / 180.0) + x);
            float y3 = (float)(8.0 * Math.Sin((Math.PI * (screenAngle - 150f)) / 180.0) + y);
            polygon.Points.Add(new System.Windows.Point(x1, y1));
            polygon.Points.Add(new System.Windows.Point(x2, y2));
            polygon.Points.Add(new System.Windows.Point(x3, y3));
            polygon.Fill = _selectedResources.ArrowInnerBrush;
            polygon.Stroke = _selectedResources.ArrowBrush;
            polygon.StrokeThickness = 2.0;
            canvas.Children.Add(polygon);
        }

        /// <summary>
        /// Arrows only for move periods, and only for points marked Visible.
        /// </summary>
        private static void DrawMovePoints(Route route, IWpfMapControl mapControl, Canvas canvas)
        {
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    DrawMovePoints(period.Points, mapControl, canvas, true);
                }
            }
        }

        /// <summary>
        /// Same triangle geometry as DrawBreakPoint: tip 8 units from the point along the course,
        /// back corners 150° either side. All arrows share the palette's two brushes.
        /// </summary>
        public static void DrawMovePoints(List<RoutePoint> points, IWpfMapControl mapControl, Canvas canvas, bool onlyVisible)
        {
            int pointsCount = points.Count;

            for (int index = 0; index < pointsCount; index++)
            {
                RoutePoint point = points[index];
                if (point.Visible || !onlyVisible)
                {
                    int x, y;
                    mapControl.Geo2Dev(point.Lat, point.Lon, out x, out y);

                    Polygon polygon = new Polygon();
                    float course = point.Course;
                    float screenAngle = course - 90f;
                    float x1 = (float)(8.0 * Math.Cos((Math.PI * screenAngle) / 180.0) + x);
                    float y1 = (float)(8.0 * Math.Sin((Math.PI * screenAngle) / 180.0) + y);
                    float x2 = (float)(8.0 * Math.Cos((Math.PI * (screenAngle + 150f)) / 180.0) + x);
                    float y2 = (float)(8.0 * Math.Sin((Math.PI * (screenAngle + 150f)) / 180.0) + y);
                    float x3 = (float)(8.0 * Math.Cos((Math.PI * (screenAngle - 150f)) / 180.0) + x);
                    float y3 = (float)(8.0 * Math.Sin((Math.PI * (screenAngle - 150f)) / 180.0) + y);
                    polygon.Points.Add(new System.Windows.Point(x1, y1));
                    polygon.Points.Add(new System.Windows.Point(x2, y2));
                    polygon.Points.Add(new System.Windows.Point(x3, y3));
                    polygon.Fill = _selectedResources.ArrowInnerBrush;
                    polygon.Stroke = _selectedResources.ArrowBrush;
                    polygon.StrokeThickness = 2.0;

                    canvas.Children.Add(polygon);
                }
            }
        }

        /// <summary>
        /// Speed-coloured arrows for every move period; passes true as the fourth argument, so the
        /// default colour is the normal green.
        /// </summary>
        private static void DrawCustomMovePoints(Route route, IWpfMapControl mapControl, Canvas canvas)
        {
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    DrawCustomMovePoints(period.Points, mapControl, canvas, true);
                }
            }
        }

        /// <summary>
        /// Like DrawMovePoints but with 16-unit arrows and a fill colour chosen per point by speed;
        /// the visibility check happens after the colour is chosen, and only visible points get a
        /// polygon.
        /// </summary>
        private static void DrawCustomMovePoints(IList<RoutePoint> points, IWpfMapControl mapControl, Canvas canvas, bool isPlayer)
        {
            int arrowSize = 16;
            int pointsCount = points.Count;

            for (int index = 0; index < pointsCount; index++)
            {
                System.Windows.Media.Color color;

                // Colour comes from this point's speed, or else from the next point's, or, for the
                // last point only, from the previous one's. With thresholds 70/90 and speeds 50,
                // 80, 95: the first point takes yellow from its neighbour's 80, the second yellow,
                // the third red.
                if (points[index].Speed > _topSpeed2)
                {
                    color = _top2Color;
                }
                else if (points[index].Speed > _topSpeed1)
                {
                    color = _top1Color;
                }
                else if (index + 1 < points.Count)
                {
                    if (points[index + 1].Speed > _topSpeed2)
                    {
                        color = _top2Color;
                    }
                    else if (points[index + 1].Speed > _topSpeed1)
                    {
                        color = _top1Color;
                    }
                    else
                    {
                        color = isPlayer ? Top0Color : _top1Color;
                    }
                }
                else if (index - 1 >= 0)
                {
                    // Reached only for the last point of a list longer than one, since every
                    // earlier index has a next point.
                    if (points[index - 1].Speed > _topSpeed2)
                    {
                        color = _top2Color;
                    }
                    else if (points[index - 1].Speed > _topSpeed1)
                    {
                        color = _top1Color;
                    }
                    else
                    {
                        color = isPlayer ? Top0Color : _top1Color;
                    }
                }
                else
                {
                    // Single-point list: no neighbour to inherit from.
                    color = isPlayer ? Top0Color : _top1Color;
                }

                RoutePoint point = points[index];
                if (point.Visible)
                {
                    int x, y;
                    mapControl.Geo2Dev(point.Lat, point.Lon, out x, out y);

                    Polygon polygon = new Polygon();
                    // Half of arrowSize, so the tip is 8 units from the centre, the same reach as
                    // the plain arrows.
                    float radius = arrowSize / 2f;
                    float course = point.Course;
                    float screenAngle = course - 90f;
                    float x1 = (float)(radius * Math.Cos((Math.PI * screenAngle) / 180.0) + x);
                    float y1 = (float)(radius * Math.Sin((Math.PI * screenAngle) / 180.0) + y);
                    float x2 = (float)(radius * Math.Cos((Math.PI * (screenAngle + 150f)) / 180.0) + x);
                    float y2 = (float)(radius * Math.Sin((Math.PI * (screenAngle + 150f)) / 180.0) + y);
                    float x3 = (float)(radius * Math.Cos((Math.PI * (screenAngle - 150f)) / 180.0) + x);
                    float y3 = (float)(radius * Math.Sin((Math.PI * (screenAngle - 150f)) / 180.0) + y);
                    polygon.Points.Add(new System.Windows.Point(x1, y1));
                    polygon.Points.Add(new System.Windows.Point(x2, y2));
                    polygon.Points.Add(new System.Windows.Point(x3, y3));
                    // Outline colour comes from GetBorderColor, which matches the fill against the
                    // current colour fields and falls back to black.
                    polygon.Fill = new SolidColorBrush(color);
                    polygon.Stroke = new SolidColorBrush(GetBorderColor(color));
                    polygon.StrokeThickness = 2.0;

                    canvas.Children.Add(polygon);
                }
            }
        }

        /// <summary>
        /// Projects each move period's points in one batch, stores the results in ScreenPoint and
        /// draws the period as a double-stroked line; break periods become dashed connectors. Stop
        /// periods draw nothing here.
        /// </summary>
        private static void DrawCurve(Route route, IWpfMapControl mapControl, Canvas canvas, Brush curveBrush, Brush curveInnerBrush)
        {
            List<System.Drawing.PointF> list;
            List<System.Drawing.Point> baseGeo2Dev;
            int num;

            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    list = new List<System.Drawing.PointF>();
                    foreach (RoutePoint point in period.Points)
                    {
                        list.Add(new System.Drawing.PointF((float)point.Lat, (float)point.Lon));
                    }
                    // Projection results are written back into the route's points, so later
                    // readers of ScreenPoint see this map view's pixels.
                    baseGeo2Dev = mapControl.BatchGeo2Dev(list);
                    try
                    {
                        for (num = 0; num < period.Points.Count; num++)
                        {
                            period.Points[num].ScreenPoint = baseGeo2Dev[num];
                        }
                    }
                    catch (Exception)
                    {
                        // An index mismatch between points and projections is rethrown as a plain
                        // Exception without the original as inner exception.
                        throw new Exception("Ошибка при построении маршрута");
                    }

                    RouteMovePeriod period2 = period as RouteMovePeriod;
                    DrawCurve(period2.Points, canvas, curveBrush, curveInnerBrush);
                }
                else if (period is RouteBreakPeriod)
                {
                    RouteBreakPeriod breakPeriod = period as RouteBreakPeriod;
                    // Break lines take the outer curve brush and join to the surrounding move
                    // lines.
                    DrawBreak(breakPeriod, canvas, mapControl, curveBrush);
                }
            }
        }

        /// <summary>
        /// Dashed polyline through the break's first three points, each projected separately;
        /// Points needs at least three entries. The dash array {2} with thickness 4 makes dashes
        /// and gaps each 8 units long.
        /// </summary>
        public static void DrawBreak(RouteBreakPeriod breakPeriod, Canvas canvas, IMapControl mapControl, Brush curveBrush)
        {
            int x1, y1;
            mapControl.Geo2Dev(breakPeriod.Points[0].Lat, breakPeriod.Points[0].Lon, out x1, out y1);

            int x2, y2;
            mapControl.Geo2Dev(breakPeriod.Points[1].Lat, breakPeriod.Points[1].Lon, out x2, out y2);

            int x3, y3;
            mapControl.Geo2Dev(breakPeriod.Points[2].Lat, breakPeriod.Points[2].Lon, out x3, out y3);

            Polyline linePoly = new Polyline
            {
                StrokeDashArray = new DoubleCollection { 2 },
                StrokeDashCap = PenLineCap.Square,
                StrokeDashOffset = 0,
                Stroke = curveBrush,
                StrokeThickness = 4,
                Points = new PointCollection { new System.Windows.Point(x1, y1), new System.Windows.Point(x2, y2), new System.Windows.Point(x3, y3) }
            };

            canvas.Children.Add(linePoly);
        }

        #region DrawCurve

        /// <summary>
        /// Draws a wide outer stroke with a thin inner stroke on top, from ScreenPoint values that
        /// must already be set. Consecutive points landing on the same pixel are collapsed first;
        /// three or more distinct points become two Polylines, exactly two become two Lines, fewer
        /// draw nothing.
        /// </summary>
        private static void DrawCurve(IList<RoutePoint> points, Canvas canvas, Brush curveBrush, Brush curveInnerBrush)
        {
            if (points.Count <= 1)
            {
                return;
            }

            int pointsCount = points.Count;
            System.Windows.Point[] windowsPoint = new System.Windows.Point[pointsCount];

            int k = 0;
            // Deduplicates only against the previous kept point, so a route returning to an
            // earlier pixel later still keeps both visits; k counts the kept points.
            RoutePoint item = points[0];

            int x = item.ScreenPoint.X;
            int y = item.ScreenPoint.Y;

            windowsPoint[k] = new System.Windows.Point(x, y);
            k++;

            for (int i = 1; i < pointsCount; i++)
            {
                RoutePoint rp = points[i];
                x = rp.ScreenPoint.X;
                y = rp.ScreenPoint.Y;
                if (windowsPoint[k - 1].X != x || windowsPoint[k - 1].Y != y)
                {
                    windowsPoint[k] = new System.Windows.Point(x, y);
                    k++;
                }
            }

            PointCollection pc = new PointCollection();

            // The point collection stays empty unless at least two distinct points were kept.
            if (k > 1)
            {
                for (int i = 0; i < k; i++)
                {
                    pc.Add(windowsPoint[i]);
                }
            }

            if (k >= 3)
            {
                try
                {
                    // линия состоит из как минимум 3 точек

                    if (pc.Count > 0)
                    {
                        Polyline polyline = new Polyline
                        {
                            Stroke = curveBrush,
                            StrokeThickness = 4,
                            Points = pc
                        };
                        canvas.Children.Add(polyline);

                        // Both polylines share one PointCollection; the inner stroke is added
                        // second so it paints over the centre of the wider one.
                        Polyline innerPolyline = new Polyline
                        {
                            Stroke = curveInnerBrush,
                            StrokeThickness = 1,
                            Points = pc
                        };
                        canvas.Children.Add(innerPolyline);
                    }
                }
                catch (Exception)
                {
                }
            }
            else if (k > 1 && pc.Count == 2)
            {
                // Two-point case mirrors the polyline case with Line shapes, outer stroke first.
                Line line = new Line
                {
                    Stroke = curveBrush,
                    StrokeThickness = 4,
                    X1 = pc[0].X,
                    Y1 = pc[0].Y,
                    X2 = windowsPoint[1].X,
                    Y2 = pc[1].Y
                };

                canvas.Children.Add(line);

                Line innerLine = new Line
                {
                    Stroke = curveInnerBrush,
                    StrokeThickness = 1,
                    X1 = pc[0].X,
                    Y1 = pc[0].Y,
                    X2 = windowsPoint[1].X,
                    Y2 = pc[1].Y
                };

                canvas.Children.Add(innerLine);
            }
        }

        /// <summary>
        /// Splits a point list into coloured polylines whose colour depends on speed. A segment is
        /// closed only on a Medium-to-High or High-to-Medium change, and normal-speed points do not
        /// change the pen; a list with no medium or high points draws nothing because the pens stay
        /// null.
        /// </summary>
        private static void DrawCurve(IList<RoutePoint> points, IWpfMapControl mapControl, Canvas canvas)
        {
            if (points.Count <= 1)
            {
                return;
            }

            List<System.Windows.Point> curve = new List<System.Windows.Point>();
            int x1 = 0;
            int y1 = 0;
            int x2 = 0;
            int y2 = 0;
            mapControl.Geo2Dev(points[0].Lat, points[0].Lon, out x1, out y1);
            curve.Add(new System.Windows.Point(x1, y1));
            // Speed of the previous kept point; compared with each new point to detect where a
            // colour run ends.
            PointSpeed speed = GetPointSpeed(points[0]);
            SolidColorBrush pen3 = null;
            SolidColorBrush borderPen2 = null;
            // Fresh brushes per call built from the current colour fields, so Top1Color and
            // Top2Color changes take effect here.
            var mediumBrush = new SolidColorBrush(_top1Color);
            var highBrush = new SolidColorBrush(_top2Color);
            var mediumBorderBrush = new SolidColorBrush(GetBorderColor(_top1Color));
            var highBorderBrush = new SolidColorBrush(GetBorderColor(_top2Color));

            for (int i = 1; i < points.Count; i++)
            {
                // From the second pass on, the previous projection becomes the start; it advances
                // even when that point was a duplicate.
                if (i > 1)
                {
                    x1 = x2;
                    y1 = y2;
                }

                mapControl.Geo2Dev(points[i].Lat, points[i].Lon, out x2, out y2);

                // Points projecting to the same pixel as the one before add nothing and do not
                // change the speed state.
                if (x1 != x2 || y1 != y2)
                {
                    PointSpeed speed2 = GetPointSpeed(points[i]);
                    // Trace with speeds M, M, H, M: the second point extends the yellow run; the
                    // third closes [p0, p1] in yellow; the fourth closes [p1, p2] in red; the
                    // final flush draws [p2, p3] in yellow.
                    if (speed == PointSpeed.Medium && speed2 == PointSpeed.High)
                    {
                        DrawColorCurve(curve, pen3, borderPen2, canvas);

                        // Removes all but the last point, so the next run starts where the closed
                        // one ended and the line stays joined.
                        for (int k = curve.Count - 2; k >= 0; k--)
                        {
                            curve.RemoveAt(k);
                        }
                    }
                    else if (speed == PointSpeed.High && speed2 == PointSpeed.Medium)
                    {
                        DrawColorCurve(curve, pen3, borderPen2, canvas);

                        for (int k = curve.Count - 2; k >= 0; k--)
                        {
                            curve.RemoveAt(k);
                        }
                    }

                    // A normal-speed point leaves the pens as they were, so it is drawn in the
                    // colour of the run it joins.
                    if (speed2 == PointSpeed.Medium)
                    {
                        pen3 = mediumBrush;
                        borderPen2 = mediumBorderBrush;
                    }
                    else if (speed2 == PointSpeed.High)
                    {
                        pen3 = highBrush;
                        borderPen2 = highBorderBrush;
                    }

                    curve.Add(new System.Windows.Point(x2, y2));
                    speed = speed2;
                }
            }

            // Draws the run still open after the loop; the list always holds at least the first
            // point here.
            if (curve.Count > 0)
            {
                DrawColorCurve(curve, pen3, borderPen2, canvas);
            }
        }

        /// <summary>
        /// Draws one colour run as a 4-unit outline with a 2-unit line on top; nothing is drawn if
        /// either brush is null or fewer than two points are given. Failures are rethrown with a
        /// message prefix and the inner exception's message.
        /// </summary>
        private static void DrawColorCurve(List<System.Windows.Point> curve, Brush pen, Brush borderPen, Canvas canvas)
        {
            if (pen == null || borderPen == null)
            {
                return;
            }
            if (curve.Count > 1)
            {
                try
                {
                    // Outline goes on first so the narrower coloured line paints over its middle.
                    Polyline boder = new Polyline
                    {
                        Points = new PointCollection(curve),
                        Stroke = borderPen,
                        StrokeThickness = 4
                    };

                    Polyline polyline = new Polyline
                    {
                        Points = new PointCollection(curve),
                        Stroke = pen,
                        StrokeThickness = 2
                    };

                    canvas.Children.Add(boder);
                    canvas.Children.Add(polyline);
                }
                catch (Exception exception)
                {
                    throw new Exception("Рисование линии сплайнами: " + exception.Message);
                }
            }
        }

        #endregion

        /// <summary>
        /// Classifies by strict greater-than against the current thresholds, High checked first;
        /// see the worked values at _topSpeed1.
        /// </summary>
        private static PointSpeed GetPointSpeed(RoutePoint point)
        {
            PointSpeed normal;
            if (point.Speed > _topSpeed2)
            {
                normal = PointSpeed.High;
            }
            else if (point.Speed > _topSpeed1)
            {
                normal = PointSpeed.Medium;
            }
            else
            {
                normal = PointSpeed.Normal;
            }

            return normal;
        }

        /// <summary>
        /// Changing this affects GetPointSpeed users that build brushes per call and GetBorderColor
        /// matching, but not the static pens built at type initialisation.
        /// </summary>
        public static System.Windows.Media.Color Top1Color
        {
            get { return _top1Color; }
            set { _top1Color = value; }
        }

        public static System.Windows.Media.Color Top2Color
        {
            get { return _top2Color; }
            set { _top2Color = value; }
        }

        /// <summary>
        /// Thresholds are read on each call, so a change applies to the next drawing; no check
        /// keeps TopSpeed1 below TopSpeed2.
        /// </summary>
        public static double TopSpeed1
        {
            get { return _topSpeed1; }
            set { _topSpeed1 = value; }
        }

        public static double TopSpeed2
        {
            get { return _topSpeed2; }
            set { _topSpeed2 = value; }
        }

        /// <summary>
        /// Maps a fill colour to its outline by comparing against the current colour fields,
        /// checked in the order first threshold, second threshold, normal; any other colour gets
        /// black. If the two threshold colours are equal, the first match wins.
        /// </summary>
        private static System.Windows.Media.Color GetBorderColor(System.Windows.Media.Color color)
        {
            if (color == _top1Color)
            {
                return Border1Color;
            }
            else if (color == _top2Color)
            {
                return Border2Color;
            }
            else if (color == Top0Color)
            {
                return Border0Color;
            }

            return System.Windows.Media.Colors.Black;
        }

        /// <summary>
        /// Returns a new canvas instead of setting a map layer, leaving placement to the caller;
        /// Style and the palette are not consulted for curve colours.
        /// </summary>
        public static Canvas DrawPlayerRoute(Route route, IWpfMapControl mapControl, bool isPlayer)
        {
            Canvas canvas = new Canvas();

            // Each pass draws one period's speed-coloured curve and then arrows for every move
            // period of the route.
            for (int periodIndex = 0; periodIndex < route.Periods.Count; periodIndex++)
            {
                DrawPlayerCurve(route.Periods[periodIndex].Points, mapControl, canvas);
                DrawCustomMovePoints(route, mapControl, canvas);
            }

            // Labels use the fixed player fonts and brushes rather than the selected palette's,
            // though text size and weight still come from the palette.
            DrawSignature(route, mapControl, canvas, PlayerFont, PlayerFontBlackBrush, PlayerRectPen, PlayerRectBrush);

            return canvas;
        }

        /// <summary>
        /// Like the speed-coloured DrawCurve but closes a run on any speed change and gives normal
        /// speed its own green pens, so every stretch is drawn.
        /// </summary>
        private static void DrawPlayerCurve(IList<RoutePoint> points, IMapControl mapControl, Canvas canvas)
        {
            if (points.Count <= 1)
            {
                return;
            }

            List<System.Windows.Point> curve = new List<System.Windows.Point>();
            int x1 = 0;
            int y1 = 0;
            int x2 = 0;
            int y2 = 0;
            mapControl.Geo2Dev(points[0].Lat, points[0].Lon, out x1, out y1);
            curve.Add(new System.Windows.Point(x1, y1));
            PointSpeed speed = GetPointSpeed(points[0]);
            Brush pen3 = null;
            Brush borderPen2 = null;

            for (int i = 1; i < points.Count; i++)
            {
                if (i > 1)
                {
                    x1 = x2;
                    y1 = y2;
                }

                mapControl.Geo2Dev(points[i].Lat, points[i].Lon, out x2, out y2);

                if (x1 != x2 || y1 != y2)
                {
                    PointSpeed speed2 = GetPointSpeed(points[i]);
                    // Any class change closes the open run; the first run has null pens when it
                    // closes and is skipped by DrawColorCurve.
                    if (speed != speed2)
                    {
                        DrawColorCurve(curve, pen3, borderPen2, canvas);

                        for (int k = curve.Count - 2; k >= 0; k--)
                        {
                            curve.RemoveAt(k);
                        }
                    }

                    // Normal pens are set first; the following if/else replaces them for medium or
                    // high, so exactly one pair ends up chosen.
                    if (speed2 == PointSpeed.Normal)
                    {
                        pen3 = NormalSpeedPen;
                        borderPen2 = BorderNormalSpeedPen;
                    }

                    if (speed2 == PointSpeed.Medium)
                    {
                        pen3 = MediumSpeedPen;
                        borderPen2 = BorderMediumSpeedPen;
                    }
                    else if (speed2 == PointSpeed.High)
                    {
                        pen3 = HighSpeedPen;
                        borderPen2 = BorderHighSpeedPen;
                    }

                    curve.Add(new System.Windows.Point(x2, y2));
                    speed = speed2;
                }
            }

            if (curve.Count > 0)
            {
                DrawColorCurve(curve, pen3, borderPen2, canvas);
            }
        }

        /// <summary>
        /// Replaces the whole vehicle layer with a new canvas on each call, so vehicles missing
        /// from states disappear.
        /// </summary>
        public static void DrawVehicles(RouteRendererVehicleStateCollection states, IWpfMapControl mapControl)
        {
            Canvas routeCanvas = new Canvas();

            foreach (RouteRendererVehicleState state in states)
            {
                DrawVehicle(routeCanvas, state, mapControl);
            }

            mapControl.SetVehicleLayer(routeCanvas);
        }

        /// <summary>
        /// Draws only stopped vehicles: the stop icon centred on the position and the number plate
        /// below it. Any exception ends this vehicle's drawing silently, leaving whatever was
        /// already added; the icon depends on _stopImage, which DrawCurrentPosition loads.
        /// </summary>
        public static void DrawVehicle(Canvas canvas, RouteRendererVehicleState state, IWpfMapControl mapControl)
        {
            try
            {
                int screenX, screenY;
                RoutePoint point = state.VehicleRoutePoint;
                double lat = point.Lat;
                double lon = point.Lon;
                Vehicle vehicle = state.Vehicle;

                // Bit 16 of STAT0 negates the longitude and bit 8 negates the latitude before
                // projection.
                if ((point.STAT0 & 16) > 0)
                {
                    lon = -point.Lon;
                }
                if ((point.STAT0 & 8) > 0)
                {
                    lat = -point.Lat;
                }

                mapControl.Geo2Dev(lat, lon, out screenX, out screenY);

                // Positions outside the control's client rectangle draw nothing.
                if (mapControl.ClientRectangle.Contains(new System.Drawing.Point(screenX, screenY)))
                {
                    if (!state.IsMove)
                    {
                        // TransformedBitmap with no transform wraps the shared stop image, so each
                        // icon keeps its own source object.
                        TransformedBitmap icon2 = new TransformedBitmap();
                        icon2.BeginInit();
                        icon2.Source = _stopImage;
                        icon2.EndInit();

                        ImageBrush imgbrsh = new ImageBrush
                        {
                            ImageSource = icon2,
                            Stretch = Stretch.None
                        };

                        Rectangle rect = new Rectangle
                        {
                            Width = icon2.Width,
                            Height = icon2.Height,
                            Fill = imgbrsh,
                            SnapsToDevicePixels = true,
                            Margin = new Thickness(screenX - icon2.Width / 2, screenY - icon2.Height / 2, 0, 0)
                        };

                        canvas.Children.Add(rect);

                        string vehicleLabel = vehicle.GosNumber;
                        FormattedText formattedText = new FormattedText(vehicleLabel, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);

                        VisualBrush brush = new VisualBrush();

                        TextBlock textBlock = new TextBlock
                        {
                            FontSize = _selectedResources.MainFontSize,
                            FontWeight = _selectedResources.MainFontWeight,
                            FontFamily = _selectedResources.MainFontFamily,
                            Background = _selectedResources.FontWhiteBrush,
                            Foreground = _selectedResources.FontBlackBrush,
                            Padding = new Thickness(2, 0, 2, 0)
                        };
                        brush.Visual = textBlock;

                        Rectangle rect2 = new Rectangle
                        {
                            Width = formattedText.Width + 4,
                            Height = formattedText.Height,
                            RadiusX = 3,
                            RadiusY = 3,
                            Stroke = _selectedResources.FontBlackBrush,
                            StrokeThickness = 1
                        };

                        textBlock.Width = rect2.Width;
                        textBlock.Height = rect2.Height;
                        textBlock.Text = vehicleLabel;

                        rect2.Fill = brush;
                        // Label centred horizontally under the icon: its top sits half an icon
                        // height plus the 1-unit stroke below the position.
                        rect2.Margin = new Thickness(
                            screenX - (rect2.Width) / 2,
                            screenY + rect2.StrokeThickness + icon2.Height / 2,
                            0, 0);

                        canvas.Children.Add(rect2);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Skips the vehicle currently being played back and vehicles without a terminal, then
        /// draws from the terminal's last point.
        /// </summary>
        public static void DrawCurrentPosition(Canvas canvas, Vehicle vehicle, bool isCurrent, IWpfMapControl mapControl, int playingVehicleId)
        {
            if (vehicle.Id == playingVehicleId)
            {
                return;
            }

            if (vehicle.Terminal == null)
            {
                return;
            }

            RoutePoint lastPoint = vehicle.Terminal.LastPoint;
            // Passes 0 for the last two arguments; the caller's values for them have no effect on
            // this path.
            DrawCurrentPosition(canvas, vehicle, isCurrent, mapControl, lastPoint.Lat, lastPoint.Lon, lastPoint.Speed, lastPoint.Course, 0, 0);
        }

        /// <summary>
        /// Draws a vehicle at the given coordinates: below the vehicle's minimum stop speed a stop
        /// icon with a plate underneath, otherwise an image rotated to the course, a vertical pole
        /// and a plate beside it. Only a null canvas throws; every other failure is swallowed,
        /// leaving any shapes already added.
        /// </summary>
        public static void DrawCurrentPosition(Canvas canvas, Vehicle vehicle, bool isCurrent, IWpfMapControl mapControl, double currentLat, double currentLon, double currentSpeed, double currentCourse, double minStopSpeed, double scale)
        {
            if (canvas == null)
            {
                throw new ArgumentNullException("canvas");
            }

            try
            {
                if (vehicle.Terminal == null)
                {
                    return;
                }

                int screenX, screenY;
                RoutePoint lastPoint = vehicle.Terminal.LastPoint;
                bool tr = true;

                // tr becomes false only when course, latitude, longitude and speed are all exactly
                // zero; it only affects which image a moving vehicle gets.
                if (currentCourse == 0 && currentLat == 0 && currentLon == 0 && currentSpeed == 0)
                {
                    tr = false;
                }

                // Sign flips copy the terminal's last point, replacing the passed coordinate with
                // the negated last-point value.
                if ((lastPoint.STAT0 & 16) > 0)
                {
                    currentLon = -lastPoint.Lon;
                }

                if ((lastPoint.STAT0 & 8) > 0)
                {
                    currentLat = -lastPoint.Lat;
                }

                mapControl.Geo2Dev(currentLat, currentLon, out screenX, out screenY);

                if (mapControl.ClientRectangle.Contains(new System.Drawing.Point(screenX, screenY)))
                {
                    // First-call loading of the shared images; the same images are then reused for
                    // every vehicle and by DrawVehicle.
                    if (_stopImage == null)
                    {
                        BitmapImage img = new BitmapImage();
                        img.BeginInit();
                        CurrentPositionDrawSettings settings = RouteRenderer.CurrentPositionDrawSettings;
                        img.StreamSource = new MemoryStream();
                        settings.GetVehicleImage(VehicleImageType.Stopped).Save(img.StreamSource, System.Drawing.Imaging.ImageFormat.Png);
                        // The stream is rewound after Save wrote to it, so BitmapImage decodes
                        // from its start when EndInit runs.
                        img.StreamSource.Position = 0;
                        img.EndInit();
                        _stopImage = img;
                        _blueImage = settings.GetVehicleBitmap(VehicleImageType.Stopped);
                        _redImage = settings.GetVehicleBitmap(VehicleImageType.StoppedSelected);
                    }

                    // Compared against the vehicle's own filter setting, not the minStopSpeed
                    // argument.
                    if (currentSpeed < vehicle.Params.FilterOptions.MinStopSpeed)
                    {
                        TransformedBitmap icon = new TransformedBitmap();
                        icon.BeginInit();
                        icon.Source = _stopImage;
                        icon.EndInit();

                        ImageBrush imgbrsh = new ImageBrush
                        {
                            ImageSource = icon,
                            Stretch = Stretch.None
                        };

                        Rectangle rect = new Rectangle
                        {
                            Width = icon.Width,
                            Height = icon.Height,
                            Fill = imgbrsh,
                            SnapsToDevicePixels = true,
                            Margin = new Thickness(screenX - icon.Width / 2, screenY - icon.Height / 2, 0, 0)
                        };

                        // A current vehicle's icon gets a 2-unit red outline and grows by 4 in
                        // each dimension; its corner stays where it was.
                        if (isCurrent)
                        {
                            rect.Stroke = System.Windows.Media.Brushes.Red;
                            rect.StrokeThickness = 2;
                            rect.Width = icon.Width + 4;
                            rect.Height = icon.Height + 4;
                        }

                        canvas.Children.Add(rect);

                        string vehicleLabel = vehicle.GosNumber;
                        FormattedText formattedText = new FormattedText(vehicleLabel, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);

                        if (!isCurrent)
                        {
                            VisualBrush brush = new VisualBrush();
                            TextBlock textBlock = new TextBlock
                            {
                                FontSize = _selectedResources.MainFontSize,
                                FontWeight = _selectedResources.MainFontWeight,
                                FontFamily = _selectedResources.MainFontFamily,
                                Background = _selectedResources.FontWhiteBrush,
                                Foreground = _selectedResources.FontBlackBrush,
                                Padding = new Thickness(2, 0, 2, 0)
                            };

                            brush.Visual = textBlock;

                            Rectangle rect2 = new Rectangle
                            {
                                Width = formattedText.Width + 4,
                                Height = formattedText.Height,
                                RadiusX = 3,
                                RadiusY = 3,
                                Stroke = _selectedResources.FontBlackBrush,
                                StrokeThickness = 1
                            };

                            textBlock.Width = rect2.Width;
                            textBlock.Height = rect2.Height;
                            textBlock.Text = vehicleLabel;

                            rect2.Fill = brush;
                            rect2.Margin = new Thickness(
                                screenX - (rect2.Width) / 2,
                                screenY + rect2.StrokeThickness + icon.Height / 2,
                                0, 0);

                            canvas.Children.Add(rect2);
                        }
                        else
                        {
                            VisualBrush brush = new VisualBrush();
                            TextBlock textBlock = new TextBlock
                            {
                                FontSize = _selectedResources.MainFontSize,
                                FontWeight = _selectedResources.MainFontWeight,
                                FontFamily = _selectedResources.MainFontFamily,
                                Background = System.Windows.Media.Brushes.Red,
                                Foreground = System.Windows.Media.Brushes.Yellow,
                                Padding = new Thickness(2, 0, 2, 0)
                            };
                            brush.Visual = textBlock;

                            Rectangle rect2 = new Rectangle
                            {
                                Width = formattedText.Width + 4,
                                Height = formattedText.Height,
                                RadiusX = 3,
                                RadiusY = 3,
                                Stroke = System.Windows.Media.Brushes.Yellow,
                                StrokeThickness = 1
                            };

                            textBlock.Width = rect2.Width;
                            textBlock.Height = rect2.Height;
                            textBlock.Text = vehicleLabel;

                            rect2.Fill = brush;
                            // Extra 4 units keep the red plate clear of the enlarged, outlined
                            // icon.
                            rect2.Margin = new Thickness(
                                screenX - (rect2.Width) / 2,
                                screenY + rect2.StrokeThickness + icon.Height / 2 + 4,
                                0, 0);

                            canvas.Children.Add(rect2);
                        }
                    }
                    else
                    {
                        // Moving vehicles are drawn as a 16 by 32 image rotated to the course, a
                        // pole and a plate.
                        System.Windows.Controls.Image image2 = new System.Windows.Controls.Image();
                        image2.BeginInit();
                        // The red image is used only for the current vehicle when tr is false;
                        // every other moving vehicle gets the blue one.
                        image2.Source = isCurrent && !tr ? _redImage : _blueImage;
                        // Zero-duration animation sets the rotation to currentCourse at once,
                        // turning about the image centre given by RenderTransformOrigin.
                        DoubleAnimation animation = new DoubleAnimation(currentCourse, new Duration(TimeSpan.FromMilliseconds(0d)));
                        RotateTransform transform = new RotateTransform(0);
                        image2.RenderTransform = transform;
                        image2.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);
                        animation.RepeatBehavior = new RepeatBehavior(1);
                        transform.BeginAnimation(RotateTransform.AngleProperty, animation);
                        // Margin subtracts half the size, centring the image on the position.
                        image2.Width = 16; image2.Height = 32;
                        image2.Margin = new Thickness(screenX - 8, screenY - 16, 0, 0);
                        image2.EndInit();
                        canvas.Children.Add(image2);

                        // A 3 by 40 bar whose bottom sits at the position, rising above the
                        // vehicle image.
                        Rectangle rect = new Rectangle
                        {
                            Width = 3,
                            Height = 40,
                            Fill = _selectedResources.FontBlackBrush,
                            Stroke = _selectedResources.FontWhiteBrush,
                            StrokeThickness = 1,
                            Margin = new Thickness(screenX - 1, screenY - 40, 0, 0)
                        };

                        canvas.Children.Add(rect);

                        VisualBrush brush = new VisualBrush();
                        string vehicleLabel = vehicle.GosNumber;
                        FormattedText formattedText = new FormattedText(vehicleLabel, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);
                        TextBlock textBlock = new TextBlock
                        {
                            FontSize = _selectedResources.MainFontSize,
                            FontWeight = _selectedResources.MainFontWeight,
                            FontFamily = _selectedResources.MainFontFamily,
                            Background = isCurrent ? System.Windows.Media.Brushes.Red : System.Windows.Media.Brushes.Yellow,
                            Foreground = isCurrent ? System.Windows.Media.Brushes.Yellow : _selectedResources.FontBlackBrush,
                            Padding = new Thickness(2, 0, 2, 0)
                        };
                        brush.Visual = textBlock;

                        Rectangle rect2 = new Rectangle
                        {
                            Width = formattedText.Width + 4,
                            Height = formattedText.Height,
                            Stroke = isCurrent ? System.Windows.Media.Brushes.Yellow : System.Windows.Media.Brushes.White,
                            StrokeThickness = 1
                        };

                        textBlock.Width = rect2.Width;
                        textBlock.Height = rect2.Height;
                        textBlock.Text = vehicleLabel;

                        rect2.Fill = brush;
                        // Plate starts at the position's X and sits above it: with the 32-unit
                        // image and a 1-unit stroke its top is screenY + 1 - 48, i.e. 47 units
                        // above the point.
                        rect2.Margin = new Thickness(screenX, screenY + rect2.StrokeThickness - 3 * (image2.Height / 2), 0, 0);

                        canvas.Children.Add(rect2);
                    }
                }
            }
            catch
            { }
        }
    }
}
