/*
 * Builds WPF Canvas overlays for a vehicle route drawn on a map. Each drawing method converts
 * geographic points to screen pixels through the map control and adds shapes to the canvas:
 * polylines, triangular arrows, and rounded rectangles filled by a VisualBrush of a TextBlock.
 * DrawRoute and DrawPlayerRoute walk route.Periods and act on the period type, so move periods get
 * curves, arrows and point labels, break periods get dashed connectors, arrows and "?" badges, and
 * stop periods get "P" badges with their labels. Every method reads shared static state: the brush
 * set that Style picks from the list filled by InitResources, the label Settings, and the speed
 * thresholds and colours. InitResources must run before any drawing or any assignment to Style.
 * DrawCurrentPosition separately draws a vehicle marker with its plate number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using PointF = System.Drawing.PointF;

using ZalbeNex.GIS.Interface;
using ZalbeNex.Routes;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Drawing.WpfDrawing;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.DeviceProfiles.Sensors;

namespace WpfDrawing
{
    public class CustomCanvasRenderer
    {
        /// <summary>
        /// Brush sets indexed by (int)RouteRendererStyle in the Style setter. The list is empty
        /// until InitResources adds three entries in a fixed order (default, red, zebra), so those
        /// become indices 0, 1 and 2.
        /// </summary>
        private static readonly List<WpfRouteRendererResources> Resources = new List<WpfRouteRendererResources>();
        /// <summary>
        /// Starts as a fresh RouteRendererSettings. Its flags are read each time a label is built,
        /// so a change only affects shapes drawn afterwards; labels already on a canvas keep their
        /// text.
        /// </summary>
        private static IRouteRendererSettings _settings = new RouteRendererSettings();
        /// <summary>
        /// Настройки отрисовки маршрута.
        /// </summary>

        public static IRouteRendererSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        /// <summary>
        /// Выбранный набор ресурсов для рисования
        /// </summary>
        public static WpfRouteRendererResources SelectedResources
        {
            get { return _selectedResources; }
        }

        /// <summary>
        /// Стиль маршрута
        /// </summary>
        public static RouteRendererStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                // The enum value is used directly as a list index. Before InitResources has filled
                // the list, this indexing throws ArgumentOutOfRangeException, and
                // _selectedResources stays null, which every Draw method dereferences.
                _selectedResources = Resources[(int)value];
            }
        }



        /// <summary>
        /// Инициализация ресурсов.
        /// </summary>
        public static void InitResources()
        {
            // The three sets share fonts, label rectangle brushes and the break brush. They differ
            // in the curve and arrow colours and in the stop badge fill and border colours.
            var defResorces = new WpfRouteRendererResources
            {
                CurveBrush = new SolidColorBrush(Color.FromArgb(255, 0, 150, 0)),
                CurveInnerBrush = new SolidColorBrush(Color.FromArgb(255, 50, 225, 50)),
                ArrowBrush = new SolidColorBrush(Color.FromArgb(255, 0, 100, 0)),
                ArrowInnerBrush = new SolidColorBrush(Color.FromArgb(255, 50, 225, 50)),
                Font = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.DemiBold, FontStretches.Normal),
                MainFontFamily = new FontFamily("Arial"),
                MainFontStyle = FontStyles.Normal,
                MainFontWeight = FontWeights.DemiBold,
                MainFontSize = 12,
                FontWhiteBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                FontBlackBrush = new SolidColorBrush(System.Windows.Media.Colors.Black),
                RectangleBrush = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0)),
                RectangleInnerBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 128)),
                StopInnerBrush = new SolidColorBrush(Color.FromArgb(255, 0, 112, 224)),
                StopBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                StopFontBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                BreakInnerBrush = new SolidColorBrush(Color.FromArgb(255, 150, 149, 147))
            };
            var zebraResources = new WpfRouteRendererResources
            {
                CurveBrush = new SolidColorBrush(Color.FromArgb(255, 0, 160, 0)),
                CurveInnerBrush = new SolidColorBrush(Color.FromArgb(255, 190, 228, 190)),
                ArrowBrush = new SolidColorBrush(Color.FromArgb(255, 0, 160, 0)),
                ArrowInnerBrush = new SolidColorBrush(Color.FromArgb(255, 190, 228, 190)),
                Font = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.DemiBold, FontStretches.Normal),
                MainFontFamily = new FontFamily("Arial"),
                MainFontStyle = FontStyles.Normal,
                MainFontWeight = FontWeights.DemiBold,
                MainFontSize = 12,
                FontWhiteBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                FontBlackBrush = new SolidColorBrush(System.Windows.Media.Colors.Black),
                RectangleBrush = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0)),
                RectangleInnerBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 128)),
                StopInnerBrush = new SolidColorBrush(Color.FromArgb(255, 225, 50, 50)),
                StopBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                StopFontBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow),
                BreakInnerBrush = new SolidColorBrush(Color.FromArgb(255, 150, 149, 147))
            };
            var redResorces = new WpfRouteRendererResources
            {
                CurveBrush = new SolidColorBrush(Color.FromArgb(255, 225, 0, 0)),
                CurveInnerBrush = new SolidColorBrush(Color.FromArgb(255, 255, 100, 100)),
                ArrowBrush = new SolidColorBrush(Color.FromArgb(255, 225, 0, 0)),
                ArrowInnerBrush = new SolidColorBrush(Color.FromArgb(255, 255, 100, 100)),
                Font = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.DemiBold, FontStretches.Normal),
                MainFontFamily = new FontFamily("Arial"),
                MainFontStyle = FontStyles.Normal,
                MainFontWeight = FontWeights.DemiBold,
                MainFontSize = 12,
                FontWhiteBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                FontBlackBrush = new SolidColorBrush(System.Windows.Media.Colors.Black),
                RectangleBrush = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0)),
                RectangleInnerBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 128)),
                StopInnerBrush = new SolidColorBrush(Color.FromArgb(255, 225, 50, 50)),
                StopBrush = new SolidColorBrush(System.Windows.Media.Colors.White),
                StopFontBrush = new SolidColorBrush(System.Windows.Media.Colors.Yellow),
                BreakInnerBrush = new SolidColorBrush(Color.FromArgb(255, 150, 149, 147)),
            };
            // The Add order fixes the index mapping used by the Style setter, so reordering these
            // calls changes which colours each style shows. Calling InitResources again appends
            // three more entries, but indices 0 to 2 still hold the first set.
            Resources.Add(defResorces);
            Resources.Add(redResorces);
            Resources.Add(zebraResources);
            // Assigning through the property, not the field, also sets _selectedResources to
            // Resources[(int)RouteRendererStyle.Normal].
            Style = RouteRendererStyle.Normal;
        }

        /// <summary>
        /// Backing field of Style; it is read in DrawRoute to skip stops in Player style.
        /// </summary>
        private static RouteRendererStyle _style;

        /// <summary>
        /// The brush set every Draw method reads. It is null until Style is first assigned, which
        /// InitResources does.
        /// </summary>
        private static WpfRouteRendererResources _selectedResources;

        /// <summary>
        /// Loaded lazily in DrawCurrentPosition. A null here is the only test used, and all three
        /// images are loaded together when it is null.
        /// </summary>
        private static BitmapImage _stopImage;

        private static BitmapImage _blueImage;

        private static BitmapImage _redImage;

        /// <summary>
        /// Нарисовать маршрут.
        /// </summary>
        /// <param name="route">Маршрут для корсовки.</param>
        /// <param name="mapControl">Компонент карты.</param>
        /// <param name="debug">Признак потраковой (отладочной) корсовки.</param>
        /// <param name="isPlayer">Признак отрисовки в сплере.</param>
        public static Canvas DrawRoute(Route route, IWpfMapControl mapControl, bool debug, bool isPlayer)
        {
            // A new canvas per call, with no size set. Shapes are positioned only through their
            // Margin, so the caller decides where the canvas sits over the map.
            var canvas = new Canvas();
            // Normal and WithoutStops draw the route itself. OnlyStops draws only stop badges, and
            // only outside debug mode. Any other mode, or OnlyStops with debug, returns the empty
            // canvas.
            if (Settings.DrawMode == RouteDrawMode.Normal || Settings.DrawMode == RouteDrawMode.WithoutStops)
            {
                // Debug mode treats every period alike, whatever its type. It draws the curve,
                // arrows and labels for all points, ignoring the Visible flag.
                if (debug)
                {
                    for (int i = 0; i < route.Periods.Count; i++)
                    {
                        RoutePeriodBase periodi = route.Periods[i];
                        var points = new List<PointF>();
                        foreach (var point in periodi.Points)
                        {
                            // X carries latitude and Y carries longitude, so BatchGeo2Dev receives
                            // points in (Lat, Lon) order, matching the argument order of Geo2Dev
                            // elsewhere.
                            points.Add(new PointF((float)point.Lat, (float)point.Lon));
                        }
                        List<System.Drawing.Point> devpoints = mapControl.BatchGeo2Dev(points);

                        // Assumes devpoints has one entry per route point in the same order. A
                        // shorter list raises an index exception, which is rethrown with the
                        // original exception text appended to the message.
                        try
                        {
                            for (int j = 0; j < periodi.Points.Count; j++)
                            {
                                periodi.Points[j].ScreenPoint = devpoints[j];
                            }
                        }
                        catch (System.Exception ex)
                        {
                            throw new System.Exception("Ошибка при построении маршрута " + ex);
                        }
                        // DrawCurve reads only RoutePoint.ScreenPoint, so the assignments above
                        // must come first. Otherwise the curve is built from stale or default
                        // screen points.
                        DrawCurve(periodi.Points, canvas, _selectedResources.CurveBrush, _selectedResources.CurveInnerBrush);
                    }

                    // Arrows and labels are added in separate passes after all curves. Canvas
                    // paints children in the order they were added, so they sit above the lines of
                    // every period.
                    for (int i = 0; i < route.Periods.Count; i++)
                        DrawMovePoints(route.Periods[i].Points, mapControl, canvas, false);

                    //Рисуем подпись
                    for (int i = 0; i < route.Periods.Count; i++)
                        DrawSignature(route.Periods[i].Points, mapControl, false, false, 0, canvas, _selectedResources.Font, _selectedResources.FontBlackBrush, _selectedResources.RectangleBrush, _selectedResources.RectangleInnerBrush);
                }
                else
                {
                    //Рисуем кривую
                    DrawCurve(route, mapControl, canvas, _selectedResources.CurveBrush, _selectedResources.CurveInnerBrush);
                    //Рисуем направления на поворотах
                    DrawMovePoints(route, mapControl, canvas);
                    //Рисуем отметки о разворотах
                    DrawBreakPoints(route, mapControl, canvas);
                    //Рисуем подпись
                    DrawSignature(route, mapControl, canvas,
                                  _selectedResources.Font, _selectedResources.FontBlackBrush,
                                  _selectedResources.RectangleBrush, _selectedResources.RectangleInnerBrush);
                    //Рисуем подписи разворотов
                    DrawBreaksSignature(route, mapControl, canvas);

                    // In Player style no stop badges are drawn. Normal mode draws badges with
                    // their text labels. WithoutStops still draws the "P" badges, but without the
                    // duration, time and temperature text.
                    if (Style != RouteRendererStyle.Player)
                    {
                        //Рисуем стоянки
                        if (Settings.DrawMode == RouteDrawMode.Normal)
                        {
                            //рисуем с поуправлением координат подписи
                            DrawStopPoints(route, mapControl, true, canvas);
                        }
                        else if (Settings.DrawMode == RouteDrawMode.WithoutStops)
                        {
                            DrawStopPoints(route, mapControl, false, canvas);
                        }
                    }
                }
            }
            else if ((Settings.DrawMode == RouteDrawMode.OnlyStops) && !debug)
            {
                //Рисуем только стоянки
                DrawStopPoints(route, mapControl, true, canvas);
            }
            return canvas;
        }

        public static void DrawStopPoints(Route route, IWpfMapControl mapControl, bool showSignature, Canvas canvas)
        {
            // Zero selects AnalogValues[0] in DrawStopPeriod. When the route has a terminal, the
            // AIN0 value of its temperature sensor replaces it, and any non-zero value selects
            // AnalogValues[1].
            int sensorId = 0;
            if (route.Terminal != null)
            {
                // Explicit cast of the sensor collection entry. A non-null entry of another type
                // throws InvalidCastException here.
                var temperatureSensor = (TemperatureSensor)route.Terminal.Profile.Sensors["TemperatureSensor"];
                if (temperatureSensor != null)
                    sensorId = temperatureSensor.AIN0;
            }

            foreach (RoutePeriodBase period in route.Periods)
            {
                // Only RouteStopPeriod entries are drawn. Text uses FontWhiteBrush, the badge
                // border uses StopFontBrush, and the badge fill uses StopInnerBrush.
                if (period is RouteStopPeriod)
                    DrawStopPeriod(period as RouteStopPeriod, mapControl, showSignature, sensorId, canvas, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.FontWhiteBrush, _selectedResources.StopFontBrush, _selectedResources.StopInnerBrush);
            }
        }

        public static void DrawStopPeriod(RouteStopPeriod stopPeriod, IWpfMapControl mapControl, bool showSignature, int sensorId, Canvas canvas,
            Typeface font, int fontSize, Brush fontBrush, Brush rectPen, Brush rectBrush)
        {
            //Рассчитываем координаты отрисовки
            mapControl.Geo2Dev(stopPeriod.Lat, stopPeriod.Lon, out int x, out int y);

            //Определяем размер шрифта
            int fSize = showSignature ? 25 : 20;
            //Задник под цифру
            var formattedText = new FormattedText("P", new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, fSize, _selectedResources.FontWhiteBrush);
            var textBlock = new TextBlock();
            // The badge is 1.5 times the letter width, and the padding takes a quarter on each
            // side, so the content area equals the letter width. For example, a letter width of 14
            // gives a badge of 21 with 3.5 padding each side, leaving 14 for the letter.
            textBlock.Width = formattedText.Width * 1.5;
            textBlock.Height = formattedText.Height;
            textBlock.Background = rectBrush;
            //Номер стоянки
            textBlock.Text = "P";
            textBlock.FontFamily = font.FontFamily;
            textBlock.Foreground = fontBrush;
            textBlock.FontSize = fSize;
            textBlock.FontWeight = FontWeights.Normal;
            textBlock.Padding = new Thickness(formattedText.Width / 4, 0, formattedText.Width / 4, 0);

            // The TextBlock is never added to the canvas. It is painted into the rounded Rectangle
            // through this brush, so the border, fill and text form a single shape.
            var textBlockBrush = new VisualBrush();
            textBlockBrush.Visual = textBlock;

            var textBlockRect = new System.Windows.Shapes.Rectangle();
            textBlockRect.Width = formattedText.Width * 1.5;
            textBlockRect.Height = formattedText.Height;
            textBlockRect.Stroke = rectPen;
            textBlockRect.StrokeThickness = 1.0;
            textBlockRect.RadiusX = 4.0;
            textBlockRect.RadiusY = 4.0;
            textBlockRect.Fill = textBlockBrush;
            // A Canvas child with no Left or Top set sits at the canvas origin, so Margin acts as
            // its position. Subtracting half the width and half the height centres the badge on
            // (x, y).
            textBlockRect.Margin = new Thickness(x - textBlock.Width / 2, y - formattedText.Height / 2, 0, 0);

            canvas.Children.Add(textBlockRect);

            if (showSignature)
            {
                // The label's left edge starts at the badge's right edge, level with the badge
                // centre before the vertical adjustment below.
                var lPoint = new System.Windows.Point(x + (textBlock.Width / 2), y);
                var duration = stopPeriod.Duration;
                // Parts are added only when non-zero, and seconds appear only when minutes are
                // zero. Example: 1 day, 2 h, 0 min, 30 s with StopNumber 3 gives "№3 (1 сут. 2 ч.
                // 30 с.)". A duration of 45 min 10 s gives "№3 (45 мин.)".
                string sText = "№" + stopPeriod.StopNumber + " (";
                if (duration.Days > 0)
                    sText += duration.Days + " сут. ";
                if (duration.Hours > 0)
                    sText += duration.Hours + " ч. ";
                if (duration.Minutes > 0)
                    sText += duration.Minutes + " мин.)";
                else
                    sText += duration.Seconds + " с.)";

                // The begin and end times go on a second line when either time or date display is
                // on. FormatDateTime applies the same seconds, date and time flags to both ends.
                if (Settings.ViewTime || Settings.ViewDate)
                    sText += "\nc " + FormatDateTime(stopPeriod.BeginDateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime) + " до " + FormatDateTime(stopPeriod.EndDateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime);


                //Добавляем информацию о температуре

                if (Settings.ViewTemperature)
                {
                    // Seeded with the opposite extremes so the first sample sets both. If Points
                    // is empty, min and max keep these seeds and the average is 0.0/0, which is
                    // NaN.
                    double maxT = Double.MinValue;
                    double minT = Double.MaxValue;
                    double sumT = 0.0;
                    stopPeriod.Points.ForEach(point =>
                    {
                        // Only the zero or non-zero choice of sensorId matters: it picks
                        // AnalogValues[0] or AnalogValues[1]. The AIN0 number itself is never used
                        // as an index.
                        double t = sensorId == 0 ? point.AnalogValues[0] : point.AnalogValues[1];
                        if (maxT < t) maxT = t;
                        if (minT > t) minT = t;
                        sumT += t;
                    });

                    double avgT = sumT / stopPeriod.Points.Count;

                    sText += "\nT мин.   = " + minT.ToString("0.0") + "°C";
                    sText += "\nT макс.  = " + maxT.ToString("0.0") + "°C";
                    sText += "\nT средн. = " + avgT.ToString("0.0") + "°C";
                }


                //Задник под цифру
                var formattedText1 = new FormattedText(sText, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, font, fontSize, _selectedResources.StopFontBrush);
                // Moves the label up by half its height so the multi-line block is centred
                // vertically on the badge.
                lPoint.Y -= formattedText1.Height / 2;
                var textBlock11 = new TextBlock();
                // The extra 4 covers the padding of 2 on each side set below.
                textBlock11.Width = formattedText1.Width + 4;
                textBlock11.Height = formattedText1.Height;
                textBlock11.Background = rectBrush;
                textBlock11.Text = sText;
                textBlock11.FontFamily = font.FontFamily;
                textBlock11.Foreground = fontBrush;
                textBlock11.Padding = new Thickness(2, 0, 2, 0);
                textBlock11.FontSize = fontSize;
                textBlock11.FontWeight = _selectedResources.MainFontWeight;

                var textBlockBrush11 = new VisualBrush();
                textBlockBrush11.Visual = textBlock11;

                var textBlockRect11 = new System.Windows.Shapes.Rectangle();
                textBlockRect11.Width = formattedText1.Width + 4;
                textBlockRect11.Height = formattedText1.Height;
                textBlockRect11.Stroke = rectPen;
                textBlockRect11.StrokeThickness = 1.0;
                textBlockRect11.RadiusX = 4.0;
                textBlockRect11.RadiusY = 4.0;
                textBlockRect11.Fill = textBlockBrush11;
                textBlockRect11.Margin = new Thickness(lPoint.X, lPoint.Y, 0, 0);

                canvas.Children.Add(textBlockRect11);
            }
        }

        public static void DrawStopPoints(Route route, IWpfMapControl mapControl, Typeface font, int fontSize, Brush fontBrush, Brush rectPen, Brush rectBrush, bool showSignature, DateTime currentTime, Canvas canvas)
        {
            // A fixed fill for stops that begin after currentTime. It replaces rectBrush only for
            // those periods.
            var pauseBrush = new SolidColorBrush(Color.FromArgb(255, 148, 182, 239));
            int sensorId = 0;
            if (route.Terminal != null)
            {
                var temperatureSensor = (TemperatureSensor)route.Terminal.Profile.Sensors["TemperatureSensor"];
                if (temperatureSensor != null)
                    sensorId = temperatureSensor.AIN0;
            }
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteStopPeriod)
                    DrawStopPeriod(period as RouteStopPeriod, mapControl, showSignature, sensorId, canvas, font, fontSize, fontBrush, rectPen, period.BeginDateTime <= currentTime ? rectBrush : pauseBrush);
            }
        }

        private static void DrawBreaksSignature(Route route, IMapControl mapControl, Canvas canvas)
        {
            // Only break periods advance the counter, starting at 1. So a route of move, break,
            // stop, break periods labels its breaks №1 and №2.
            int i = 1;
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteBreakPeriod)
                {
                    DrawBreakSignature(period as RouteBreakPeriod, mapControl, canvas, i);
                    i++;
                }
            }
        }


        private static void DrawBreakSignature(RoutePeriodBase period, IMapControl mapControl, Canvas canvas, int index)
        {
            // Uses the middle point Points[1], the same point DrawBreakPoint puts its arrow on.
            // The period must have at least two points.
            mapControl.Geo2Dev(period.Points[1].Lat, period.Points[1].Lon, out int x, out int y);

            var font = _selectedResources.Font;


            //Рисуем подпись
            int fSize = 25;

            //Задник под символ
            var formattedText = new FormattedText("?", new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, fSize, _selectedResources.FontWhiteBrush);
            var textBlock = new TextBlock();
            textBlock.Width = formattedText.Width * 1.5;
            textBlock.Height = formattedText.Height;
            textBlock.Background = _selectedResources.RectangleBrush;
            textBlock.Text = "?";
            textBlock.FontFamily = font.FontFamily;
            textBlock.Foreground = _selectedResources.StopFontBrush;
            textBlock.FontSize = fSize;
            textBlock.FontWeight = FontWeights.Normal;
            textBlock.Padding = new Thickness(formattedText.Width / 4, 0, formattedText.Width / 4, 0);

            var textBlockBrush = new VisualBrush();
            textBlockBrush.Visual = textBlock;

            var textBlockRect = new System.Windows.Shapes.Rectangle();
            textBlockRect.Width = formattedText.Width * 1.5;
            textBlockRect.Height = formattedText.Height;
            textBlockRect.Stroke = _selectedResources.StopFontBrush;
            textBlockRect.StrokeThickness = 1.0;
            textBlockRect.RadiusX = 4.0;
            textBlockRect.RadiusY = 4.0;
            textBlockRect.Fill = textBlockBrush;
            textBlockRect.Margin = new Thickness(x - textBlock.Width / 2, y - formattedText.Height / 2, 0, 0);

            canvas.Children.Add(textBlockRect);

            // The label anchor sits at the badge's right edge, level with the badge centre.
            var point = new PointF(x + (float)(textBlock.Width / 2), y);

            var duration = period.Duration;
            // The same duration format as the stop labels, numbered by the break's position among
            // break periods. Example: 3 h 5 min gives "№2 (3 ч. 5 мин.)".
            string sText = "№" + index + " (";
            if (duration.Days > 0)
                sText = $"{sText}{duration.Days} сут. ";
            if (duration.Hours > 0)
                sText = $"{sText}{duration.Hours} ч. ";
            if (duration.Minutes > 0)
                sText = $"{sText}{duration.Minutes} мин.)";
            else
                sText = $"{sText}{duration.Seconds} с.)";

            if (Settings.ViewTime || Settings.ViewDate)
                sText = $"{sText} \nc {FormatDateTime(period.BeginDateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime)} до {FormatDateTime(period.EndDateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime)}";



            //Задник под цифру
            var formattedText1 = new FormattedText(sText, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);
            point.Y -= (float)(formattedText1.Height / 2);
            var textBlock11 = new TextBlock();
            textBlock11.Width = formattedText1.Width + 4;
            textBlock11.Height = formattedText1.Height;
            textBlock11.Background = _selectedResources.RectangleBrush;
            textBlock11.Text = sText;
            textBlock11.FontFamily = font.FontFamily;
            textBlock11.Foreground = _selectedResources.StopFontBrush;
            textBlock11.Padding = new Thickness(2, 0, 2, 0);
            textBlock11.FontSize = _selectedResources.MainFontSize;
            textBlock11.FontWeight = _selectedResources.MainFontWeight;

            var textBlockBrush11 = new VisualBrush();
            textBlockBrush11.Visual = textBlock11;

            var textBlockRect11 = new System.Windows.Shapes.Rectangle();
            textBlockRect11.Width = formattedText1.Width + 4;
            textBlockRect11.Height = formattedText1.Height;
            textBlockRect11.Stroke = _selectedResources.StopFontBrush;
            textBlockRect11.StrokeThickness = 1.0;
            textBlockRect11.RadiusX = 4.0;
            textBlockRect11.RadiusY = 4.0;
            textBlockRect11.Fill = textBlockBrush11;
            textBlockRect11.Margin = new Thickness(point.X, point.Y, 0, 0);
            canvas.Children.Add(textBlockRect11);
        }

        /// <summary>
        /// Рисовать подпись к маршруту
        /// </summary>
        /// <param name="route">Маршрут, для которого рисуем подпись</param>
        /// <param name="mapControl">Компонент карты</param>
        /// <param name="font">Шрифт подписи</param>
        /// <param name="fontBrush">Цвет шрифта</param>
        /// <param name="rectPen">Перо для подложки</param>
        /// <param name="rectBrush">Кисть для подложки</param>
        public static void DrawSignature(Route route, IMapControl mapControl, Canvas canvas, Typeface font,
            Brush fontBrush, Brush rectPen, Brush rectBrush)
        {
            // The same sensor lookup as in DrawStopPoints. The resulting index applies to every
            // move period's labels.
            int sensorId = 0;
            if (route.Terminal != null)
            {
                var temperatureSensor = (TemperatureSensor)route.Terminal.Profile.Sensors["TemperatureSensor"];
                if (temperatureSensor != null)
                    sensorId = temperatureSensor.AIN0;
            }
            foreach (RoutePeriodBase period in route.Periods)
            {
                // Stop and break periods are skipped; they get their own labels from the stop and
                // break methods.
                if (period is RouteMovePeriod)
                {
                    DrawSignature(period as RouteMovePeriod, mapControl, sensorId, canvas, font, fontBrush, rectPen,
                                  rectBrush);
                }
            }
        }


        public static void DrawSignature(RouteMovePeriod movePeriod, IMapControl mapControl, int sensorId, Canvas canvas,
                                         Typeface font, Brush fontBrush, Brush rectPen, Brush rectBrush)
        {
            // Labels only points whose Visible flag is set. Temperature comes from the sensorId
            // chosen by the caller.
            DrawSignature(movePeriod.Points, mapControl, true, false, sensorId, canvas, font, fontBrush, rectPen, rectBrush);
        }

        /// <summary>
        /// Рисует подпись для маршрута
        /// </summary>
        public static void DrawSignature(List<RoutePoint> points, IMapControl mapControl, bool onlyVisible, bool showTemperature, int sensorId, Canvas canvas, Typeface font,
            Brush fontBrush, Brush rectPen, Brush rectBrush)
        {
            // Points are converted one at a time with Geo2Dev, independently of any ScreenPoint
            // values set during curve drawing.
            int j = points.Count;
            for (int i = 0; i < j; i++)
            {
                RoutePoint point = points[i];
                if (point.Visible || !onlyVisible)
                {
                    mapControl.Geo2Dev(point.Lat, point.Lon, out int x, out int y);
                    // The label's top-left corner is 9 px right of and 6 px above the point, so
                    // the label sits beside the arrow drawn at the same pixel.
                    var p = new PointF(x + 9, y - 6);

                    //Формируем текст подписи
                    string text = "";
                    // Lines are added in a fixed order: date/time, speed, satellites, temperature.
                    // Example: with only time and speed on and no seconds, a point at 14:05 doing
                    // 63.4 gives "14:05\n63 км/ч\n".
                    if (Settings.ViewTime || Settings.ViewDate)
                    {
                        text += FormatDateTime(point.DateTime, Settings.ViewSeconds, Settings.ViewDate, Settings.ViewTime);
                        text += "\n";
                    }
                    if (Settings.ViewSpeed)
                        text += point.Speed.ToString("#0' км/ч'") + "\n";

                    if (Settings.ViewSatteliteCount)
                        text += "sat: " + point.SatelliteCount + "\n";

                    if (Settings.ViewTemperature)
                        text += (sensorId == 0 ? point.AnalogValues[0] : point.AnalogValues[1]).ToString("0.0") + "°C";

                    //Рисуем подпись
                    if (text.Length > 0)
                    {
                        // The measurement sets the rectangle size. Height counts every line,
                        // including one left empty by a trailing newline.
                        var formattedText = new FormattedText(text, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);
                        var textBlockBrush = new VisualBrush();

                        var textBlock = new TextBlock
                        {
                            FontSize = _selectedResources.MainFontSize,
                            FontWeight = _selectedResources.MainFontWeight,
                            FontFamily = _selectedResources.MainFontFamily,
                            Background = rectBrush,
                            Foreground = fontBrush,
                            Padding = new Thickness(2, 0, 2, 0)
                        };
                        textBlockBrush.Visual = textBlock;

                        // The 4 extra units match the TextBlock's padding of 2 on each side.
                        var textBlockRect = new System.Windows.Shapes.Rectangle
                        {
                            Width = formattedText.Width + 4,
                            Height = formattedText.Height,
                            RadiusX = 3.0,
                            RadiusY = 3.0,
                            Stroke = rectPen,
                            StrokeThickness = 1.0
                        };

                        // The TextBlock is given the rectangle's exact size, so the VisualBrush
                        // fills the rectangle without stretching the text.
                        textBlock.Width = textBlockRect.Width;
                        textBlock.Height = textBlockRect.Height;
                        textBlock.Text = text;
                        textBlockRect.Fill = textBlockBrush;
                        textBlockRect.Margin = new Thickness(p.X, p.Y, 0, 0);
                        canvas.Children.Add(textBlockRect);
                    }
                }
            }
        }

        #region "Functions"
        /// <summary>
        /// Форматирует дату в заданный формат
        /// </summary>
        public static string FormatDateTime(DateTime dt, bool bViewSec, bool bViewDate, bool bViewTime)
        {
            // Picks a format from the three flags. Seconds, date and time give "dd.MM.yyyy
            // HH:mm:ss". Seconds and time give "HH:mm:ss". Date and time give "dd.MM.yyyy HH:mm".
            // Time alone gives "HH:mm". Date without time gives "dd.MM.yyyy".
            string fmt = "";
            if (bViewSec)
                if (bViewDate)
                    if (bViewTime)
                        fmt = "dd.MM.yyyy HH:mm:ss";
            if (bViewSec && !bViewDate)
                if (bViewTime)
                    fmt = "HH:mm:ss";
            if (!bViewSec)
                if (bViewDate)
                    if (bViewTime)
                        fmt = "dd.MM.yyyy HH:mm";
            if (!bViewSec && !bViewDate)
                if (bViewTime)
                    fmt = "HH:mm";
            // Runs last, so date without time gives the date-only format whatever the seconds
            // flag. With all flags off, fmt stays empty.
            if (!bViewTime)
                if (bViewDate)
                    fmt = "dd.MM.yyyy";
            return dt.ToString(fmt);
        }
        #endregion

        #region "Break points"
        /// <summary>
        /// Draws one arrow per break period, in period order, matching the numbering used by
        /// DrawBreaksSignature.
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
        /// Рисовать точки разворота для маршрута
        /// </summary>
        public static void DrawBreakPoint(RouteBreakPeriod period, IMapControl gw, Canvas canvas)
        {
            // The middle point of the three break points, so the arrow shares a position with the
            // "?" badge.
            RoutePoint point = period.Points[1];
            gw.Geo2Dev(point.Lat, point.Lon, out int x, out int y);

            var arrow = new Polygon();
            // Subtracting 90 turns a compass course into a screen angle, where 0 points right and
            // y grows downward. Course 0 gives k = -90, tip (x, y-8), back corners (x+4, y+6.9)
            // and (x-4, y+6.9), an arrow pointing up. Course 90 gives a tip at (x+8, y).
            float direction = point.Course;
            float k = direction - 90;
            float x1 = (float)(8 * Math.Cos(Math.PI * k / 180.0) + x);
            float y1 = (float)(8 * Math.Sin(Math.PI * k / 180.0) + y);
            float x2 = (float)(8 * Math.Cos(Math.PI * (k + 150.0) / 180.0) + x);
            float y2 = (float)(8 * Math.Sin(Math.PI * (k + 150.0) / 180.0) + y);
            float x3 = (float)(8 * Math.Cos(Math.PI * (k - 150.0) / 180.0) + x);
            float y3 = (float)(8 * Math.Sin(Math.PI * (k - 150.0) / 180.0) + y);
            arrow.Points.Add(new System.Windows.Point(x1, y1));
            arrow.Points.Add(new System.Windows.Point(x2, y2));
            arrow.Points.Add(new System.Windows.Point(x3, y3));

            arrow.Fill = _selectedResources.ArrowInnerBrush;
            arrow.Stroke = _selectedResources.ArrowBrush;
            arrow.StrokeThickness = 2;
            canvas.Children.Add(arrow);
        }
        #endregion

        #region "Move points"
        /// <summary>
        /// Рисует точки поворотов для маршрута
        /// </summary>
        private static void DrawMovePoints(Route route, IWpfMapControl gw, Canvas canvas)
        {
            // Only move periods get arrows here, and only at their visible points.
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    DrawMovePoints(period.Points, gw, canvas, true);
                }
            }
        }

        /// <summary>
        /// Рисует направления поворотов для списка точек
        /// </summary>                                        
        public static void DrawMovePoints(List<RoutePoint> points, IWpfMapControl mapControl, Canvas canvas, bool onlyVisible)
        {
            // Draws the same 8-pixel triangle as DrawBreakPoint at each selected point, using the
            // resource set's arrow brushes.
            int j = points.Count;
            for (int i = 0; i < j; i++)
            {
                RoutePoint point = points[i];
                if (point.Visible || !onlyVisible)
                {
                    mapControl.Geo2Dev(point.Lat, point.Lon, out int x, out int y);

                    var arrow = new Polygon();
                    float direction = point.Course;
                    float k = direction - 90;
                    float x1 = (float)(8 * Math.Cos(Math.PI * k / 180.0) + x);
                    float y1 = (float)(8 * Math.Sin(Math.PI * k / 180.0) + y);
                    float x2 = (float)(8 * Math.Cos(Math.PI * (k + 150.0) / 180.0) + x);
                    float y2 = (float)(8 * Math.Sin(Math.PI * (k + 150.0) / 180.0) + y);
                    float x3 = (float)(8 * Math.Cos(Math.PI * (k - 150.0) / 180.0) + x);
                    float y3 = (float)(8 * Math.Sin(Math.PI * (k - 150.0) / 180.0) + y);
                    arrow.Points.Add(new System.Windows.Point(x1, y1));
                    arrow.Points.Add(new System.Windows.Point(x2, y2));
                    arrow.Points.Add(new System.Windows.Point(x3, y3));
                    arrow.Fill = _selectedResources.ArrowInnerBrush;
                    arrow.Stroke = _selectedResources.ArrowBrush;
                    arrow.StrokeThickness = 2;
                    canvas.Children.Add(arrow);
                }
            }
        }


        /// <summary>
        /// The inner call always passes true as isPlayer, so points with no fast neighbour fall
        /// back to Top0Color.
        /// </summary>
        private static void DrawCustomMovePoints(Route route, IWpfMapControl mapControl, Canvas canvas, bool isPlayer)
        {
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                    DrawCustomMovePoints(period.Points, mapControl, canvas, true);
            }
        }

        private static void DrawCustomMovePoints(IList<RoutePoint> points, IWpfMapControl mapControl, Canvas canvas, bool isPlayer)
        {
            Color color;
            // size / 2 is integer division, so r is 8, the same arrow radius as the plain arrows.
            // The stroke is 2 wide.
            int size = 16;
            int j = points.Count;
            int width = 2;
            for (int i = 0; i < j; i++)
            {
                // A point takes its own colour if its speed is above a threshold. Otherwise it
                // takes the next point's colour, or the previous point's if it is last, or the
                // fallback. Example with thresholds 70 and 90: speeds 50 then 95 give the first
                // point Top2Color because the next point is fast.
                if (points[i].Speed > _topSpeed2)
                    color = _top2Color;
                else if (points[i].Speed > _topSpeed1)
                    color = _top1Color;
                else if (i + 1 < points.Count)
                {
                    if (points[i + 1].Speed > _topSpeed2)
                        color = _top2Color;
                    else if (points[i + 1].Speed > _topSpeed1)
                        color = _top1Color;
                    else
                    {
                        color = (isPlayer ? Top0Color : _top1Color);
                    }
                }
                else if (i - 1 >= 0)
                {
                    if (points[i - 1].Speed > _topSpeed2)
                        color = _top2Color;
                    else if (points[i - 1].Speed > _topSpeed1)
                        color = _top1Color;
                    else
                    {
                        color = (isPlayer ? Top0Color : _top1Color);
                    }
                }
                else
                {
                    color = (isPlayer ? Top0Color : _top1Color);
                }
                RoutePoint point = points[i];
                // The colour is chosen for every point, but an arrow is added only for points
                // flagged Visible.
                if (point.Visible)
                {
                    mapControl.Geo2Dev(point.Lat, point.Lon, out int x, out int y);
                    var arrow = new Polygon();
                    float r = size / 2;
                    float direction = point.Course;
                    float k = direction - 90;
                    float x1 = (float)(r * Math.Cos(Math.PI * k / 180.0) + x);
                    float y1 = (float)(r * Math.Sin(Math.PI * k / 180.0) + y);
                    float x2 = (float)(r * Math.Cos(Math.PI * (k + 150.0) / 180.0) + x);
                    float y2 = (float)(r * Math.Sin(Math.PI * (k + 150.0) / 180.0) + y);
                    float x3 = (float)(r * Math.Cos(Math.PI * (k - 150.0) / 180.0) + x);
                    float y3 = (float)(r * Math.Sin(Math.PI * (k - 150.0) / 180.0) + y);
                    arrow.Points.Add(new System.Windows.Point(x1, y1));
                    arrow.Points.Add(new System.Windows.Point(x2, y2));
                    arrow.Points.Add(new System.Windows.Point(x3, y3));
                    arrow.Fill = new SolidColorBrush(color);
                    // The border colour follows GetBorderColor, so a fill equal to the current
                    // Top1Color or Top2Color gets a red or dark red outline.
                    arrow.Stroke = new SolidColorBrush(GetBorderColor(color));
                    arrow.StrokeThickness = width;
                    canvas.Children.Add(arrow);
                }
            }
        }
        #endregion

        #region "Curve"
        /// <summary>
        /// Рисует маршрут.
        /// </summary>                

        private static void DrawCurve(Route route, IWpfMapControl mapControl, Canvas canvas,
            Brush curveBrush, Brush curveInnerBrush)
        {
            // Move periods get the solid double polyline. Break periods get a dashed connector in
            // the outer curve brush.
            foreach (RoutePeriodBase period in route.Periods)
            {
                if (period is RouteMovePeriod)
                {
                    var points = new List<PointF>();
                    foreach (var point in period.Points)
                    {
                        points.Add(new PointF((float)point.Lat, (float)point.Lon));
                    }
                    List<System.Drawing.Point> devpoints = mapControl.BatchGeo2Dev(points);
                    // Assumes BatchGeo2Dev returns a point for every route point. A shorter list
                    // fails here and is rethrown with a fixed message, without the original
                    // exception.
                    try
                    {
                        for (int i = 0; i < period.Points.Count; i++)
                        {
                            period.Points[i].ScreenPoint = devpoints[i];
                        }
                    }
                    catch (Exception)
                    {
                        throw new Exception("Ошибка при построении маршрута");
                    }

                    //Рисуем кривую                
                    var movePeriod = period as RouteMovePeriod;
                    DrawCurve(movePeriod.Points, canvas, curveBrush, curveInnerBrush);
                }
                else if (period is RouteBreakPeriod)
                {
                    var breakPeriod = period as RouteBreakPeriod;

                    DrawBreak(breakPeriod, canvas,
                              mapControl, curveBrush);
                }
            }
        }

        /// <summary>
        /// The break period must have at least three points, Points[0] to Points[2]. They are
        /// joined in order as one dashed polyline.
        /// </summary>
        public static void DrawBreak(RouteBreakPeriod breakPeriod, Canvas canvas, IMapControl mapControl, System.Windows.Media.Brush curveBrush)
        {
            mapControl.Geo2Dev(breakPeriod.Points[0].Lat, breakPeriod.Points[0].Lon, out int x0, out int y0);
            mapControl.Geo2Dev(breakPeriod.Points[1].Lat, breakPeriod.Points[1].Lon, out int x1, out int y1);
            mapControl.Geo2Dev(breakPeriod.Points[2].Lat, breakPeriod.Points[2].Lon, out int x2, out int y2);

            var line = new Polyline();
            // WPF scales dash array values by StrokeThickness, so with thickness 4 each dash and
            // each gap is 8 units before the square caps extend the dashes.
            var doubles = new DoubleCollection();
            doubles.Add(2);
            line.StrokeDashArray = doubles;
            line.StrokeDashCap = PenLineCap.Square;
            line.StrokeDashOffset = 0;
            line.Stroke = curveBrush;
            line.StrokeThickness = 4;
            var collection = new PointCollection();
            collection.Add(new System.Windows.Point(x0, y0));
            collection.Add(new System.Windows.Point(x1, y1));
            collection.Add(new System.Windows.Point(x2, y2));
            line.Points = collection;
            canvas.Children.Add(line);
        }

        /// <summary>
        /// Рисует кривую по точкам
        /// </summary>
        private static void DrawCurve(IList<RoutePoint> points, Canvas canvas,
            Brush curveBrush, Brush curveInnerBrush)
        {
            // A curve needs two points. Zero or one point draws nothing.
            if (points.Count <= 1)
                return;

            var ppoints = new System.Windows.Point[points.Count];
            int d = 0;
            RoutePoint r = points[0];
            var t = r.ScreenPoint;
            var x2 = t.X;
            var y2 = t.Y;
            ppoints[d] = new System.Windows.Point(x2, y2);
            d++;
            // Consecutive points that land on the same pixel are dropped, so d counts distinct
            // successive screen positions. Example: screen points (10,10), (10,10), (20,15) give d
            // = 2.
            for (int i = points.Count, j = 1; j < i; j++)
            {
                r = points[j];
                var t2 = r.ScreenPoint;
                x2 = t2.X;
                y2 = r.ScreenPoint.Y;
                if (ppoints[d - 1].X != x2 || ppoints[d - 1].Y != y2)
                {
                    ppoints[d] = new System.Windows.Point(x2, y2);
                    d++;
                }
            }


            var poligon = new PointCollection();
            if (d > 1)
            {
                for (int j = 0; j < d; j++)
                {
                    poligon.Add(ppoints[j]);
                }
            }


            // Three or more distinct positions become two polylines: a 4-wide outer stroke with a
            // 1-wide inner stroke over it. Exactly two become a pair of Line shapes with the same
            // widths. A single position draws nothing.
            if (d >= 3)
            {
                try
                {
                    if (poligon.Count > 0)
                    {
                        var line = new Polyline();
                        line.Stroke = curveBrush;
                        line.StrokeThickness = 4;
                        line.Points = poligon;
                        canvas.Children.Add(line);
                        var line2 = new Polyline();
                        line2.Stroke = curveInnerBrush;
                        line2.StrokeThickness = 1;
                        line2.Points = poligon;
                        canvas.Children.Add(line2);
                    }
                }
                catch (Exception) { }
            }
            else if (d > 1 && poligon.Count == 2)
            {
                var line = new Line();
                line.Stroke = curveBrush;
                line.StrokeThickness = 4;
                line.X1 = poligon[0].X;
                line.Y1 = poligon[0].Y;
                line.X2 = ppoints[1].X;
                line.Y2 = poligon[1].Y;

                canvas.Children.Add(line);
                var line2 = new Line();
                line2.Stroke = curveInnerBrush;
                line2.StrokeThickness = 1;
                line2.X1 = poligon[0].X;
                line2.Y1 = poligon[0].Y;
                line2.X2 = ppoints[1].X;
                line2.Y2 = poligon[1].Y;
                canvas.Children.Add(line2);
            }

            var pointCoords = new List<PointF>();
            foreach (var point in points)
            {
                pointCoords.Add(new PointF((float)point.Lat, (float)point.Lon));
            }
        }

        /// <summary>
        /// Рисует кривую по точкам
        /// </summary><param name="points">Точки, которые нужно соеденить</param>
        /// <param name="mapControl">Компонент карты</param>
        private static void DrawCurve(IList<RoutePoint> points, IWpfMapControl mapControl, Canvas canvas)
        {
            // Builds speed-coloured segments, converting each point with Geo2Dev instead of
            // reading ScreenPoint.
            if (points.Count <= 1)
                return;
            var paintPoints = new List<System.Windows.Point>();
            int lastX = 0;
            int lastY = 0;
            int end = points.Count;
            mapControl.Geo2Dev(points[0].Lat, points[0].Lon, out int newlastX, out int newlastY);
            lastX = newlastX;
            lastY = newlastY;
            paintPoints.Add(new System.Windows.Point(lastX, lastY));
            PointSpeed speedGroup = GetPointSpeed(points[0]);

            Brush redPen = null;
            Brush redBorderPen = null;
            var speddPen = new SolidColorBrush(_top1Color);
            var speddPen2 = new SolidColorBrush(_top2Color);
            var borderPen = new SolidColorBrush(GetBorderColor(_top1Color));
            var borderPen2 = new SolidColorBrush(GetBorderColor(_top2Color));
            for (int i = 1; i < end; i++)
            {
                if (i > 1)
                {
                    lastX = newlastX;
                    lastY = newlastY;
                }
                mapControl.Geo2Dev(points[i].Lat, points[i].Lon, out newlastX, out newlastY);
                // Points that map to the same pixel as the previous raw point are skipped entirely
                // and do not affect the speed grouping.
                if (lastX != newlastX || lastY != newlastY)
                {
                    PointSpeed nextSpeedGroup = GetPointSpeed(points[i]);

                    // A segment is flushed only on a switch between Medium and High. A Normal
                    // point leaves the pens unchanged and joins the current segment. While the
                    // pens are still null, as when the route starts at normal speed,
                    // DrawColorCurve draws nothing.
                    if (speedGroup == PointSpeed.Medium && nextSpeedGroup == PointSpeed.High)
                    {
                        DrawColorCurve(paintPoints, redPen, redBorderPen, canvas);

                        // Removes every entry except the last, so the next segment starts at the
                        // junction point and the colours meet without a gap.
                        for (int w = paintPoints.Count - 2; w >= 0; w--)
                            paintPoints.RemoveAt(w);
                    }
                    else if (speedGroup == PointSpeed.High && nextSpeedGroup == PointSpeed.Medium)
                    {
                        DrawColorCurve(paintPoints, redPen, redBorderPen, canvas);
                        for (int w = paintPoints.Count - 2; w >= 0; w--)
                        {
                            paintPoints.RemoveAt(w);
                        }
                    }

                    if (nextSpeedGroup == PointSpeed.Medium)
                    {
                        redPen = speddPen;
                        redBorderPen = borderPen;
                    }
                    else if (nextSpeedGroup == PointSpeed.High)
                    {
                        redPen = speddPen2;
                        redBorderPen = borderPen2;
                    }

                    paintPoints.Add(new System.Windows.Point(newlastX, newlastY));

                    speedGroup = nextSpeedGroup;
                }
            }

            // Flushes the remaining points with whatever pen the last speed change set.
            if (paintPoints.Count > 0)
                DrawColorCurve(paintPoints, redPen, redBorderPen, canvas);
        }


        private static void DrawColorCurve(List<System.Windows.Point> curve, Brush pen, Brush borderPen, Canvas canvas)
        {
            // A null pen or border pen means no speed colour has been chosen yet, so the segment
            // is not drawn.
            if (pen == null || borderPen == null)
                return;

            // A single point cannot form a line, so such a segment is skipped.
            if (curve.Count > 1)
            {
                try
                {
                    // The 4-wide border is added before the 2-wide colour line, so 1 unit of
                    // border shows on each side of the coloured line.
                    var polyline1 = new Polyline();
                    polyline1.Points = new PointCollection(curve);
                    polyline1.Stroke = borderPen;
                    polyline1.StrokeThickness = 4;
                    var polyline2 = new Polyline();
                    polyline2.Points = new PointCollection(curve);
                    polyline2.Stroke = pen;
                    polyline2.StrokeThickness = 2;
                    canvas.Children.Add(polyline1);
                    canvas.Children.Add(polyline2);
                }
                catch (Exception ex)
                {
                    // Any failure is rethrown with only the original message text appended.
                    throw new Exception("Рисование линии сплайнами: " + ex.Message);
                }
            }
        }
        #endregion


        /// <summary>
        /// Both comparisons are strict. With thresholds 70 and 90: speed 70 is Normal, 70.1 is
        /// Medium, 90 is still Medium, and 90.5 is High.
        /// </summary>
        private static PointSpeed GetPointSpeed(RoutePoint point)
        {
            var result = PointSpeed.Normal;

            if (point.Speed > _topSpeed2)
                result = PointSpeed.High;
            else if (point.Speed > _topSpeed1)
                result = PointSpeed.Medium;
            else
                result = PointSpeed.Normal;

            return result;
        }



        /// <summary>
        /// Speed groups derived from TopSpeed1 and TopSpeed2 by GetPointSpeed.
        /// </summary>
        private enum PointSpeed
        {
            Normal = 0,
            Medium = 1,
            High = 2
        }


        /// <summary>
        /// Цвет отрисовки точек со скоростью выше TopSpeed1
        /// </summary>
        public static System.Windows.Media.Color Top1Color
        {
            // Reads and writes the field that DrawCustomMovePoints, GetBorderColor and the route
            // DrawCurve use at draw time. The static MediumSpeedPen brushes keep the colour
            // captured when the class was initialised.
            get { return _top1Color; }
            set { _top1Color = value; }
        }

        /// <summary>
        /// Цвет отрисовки точек со скоростью выше TopSpeed2
        /// </summary>
        public static System.Windows.Media.Color Top2Color
        {
            get { return _top2Color; }
            set { _top2Color = value; }
        }

        /// <summary>
        /// Скорость выше которой отрисовывается в цвете Top1Color
        /// </summary>
        public static double TopSpeed1
        {
            // Thresholds are read on every call to GetPointSpeed and DrawCustomMovePoints, so new
            // values affect the next drawing. Nothing checks that TopSpeed1 is below TopSpeed2.
            get { return _topSpeed1; }
            set { _topSpeed1 = value; }
        }

        /// <summary>
        /// Скорость выше которой отрисовывается в цвете Top2Color
        /// </summary>
        public static double TopSpeed2
        {
            get { return _topSpeed2; }
            set { _topSpeed2 = value; }
        }

        /// <summary>
        /// Border0Color is the outline colour for Top0Color arrows and normal-speed player curves.
        /// </summary>
        private static readonly Color Border0Color = System.Windows.Media.Color.FromArgb(255, 0, 100, 0);
        private static readonly Color Border1Color = System.Windows.Media.Colors.Red;
        private static readonly Color Border2Color = System.Windows.Media.Colors.DarkRed;
        private static readonly Color Top0Color = System.Windows.Media.Color.FromArgb(255, 33, 200, 33);
        /// <summary>
        /// Defaults: yellow above 70, red above 90. These must stay declared above the static
        /// brushes below, because static initialisers run in textual order and the brushes read
        /// these fields.
        /// </summary>
        private static Color _top1Color = System.Windows.Media.Colors.Yellow;
        private static Color _top2Color = System.Windows.Media.Colors.Red;

        private static double _topSpeed1 = 70;
        private static double _topSpeed2 = 90;

        /// <summary>
        /// Compares against the current Top1Color and Top2Color values. If both are set equal, the
        /// first test wins and the border is Border1Color. Colours matching none of the three get
        /// black.
        /// </summary>
        private static Color GetBorderColor(Color color)
        {
            if (color == _top1Color)
                return Border1Color;
            if (color == _top2Color)
                return Border2Color;
            return color == Top0Color ? Border0Color : System.Windows.Media.Colors.Black;
        }

        /// <summary>
        /// Brushes built once at type initialisation from the colours in effect then. Later changes
        /// to Top1Color or Top2Color do not reach DrawPlayerCurve, which uses only these brushes.
        /// </summary>
        private static readonly Brush MediumSpeedPen = new SolidColorBrush(_top1Color);
        private static readonly Brush HighSpeedPen = new SolidColorBrush(_top2Color);
        private static readonly Brush NormalSpeedPen = new SolidColorBrush(Top0Color);

        private static readonly Brush BorderMediumSpeedPen = new SolidColorBrush(GetBorderColor(_top1Color));
        private static readonly Brush BorderHighSpeedPen = new SolidColorBrush(GetBorderColor(_top2Color));
        private static readonly Brush BorderNormalSpeedPen = new SolidColorBrush(Border0Color);

        /// <summary>
        /// Draws a speed-coloured curve for each period and speed-coloured arrows for move-period
        /// points. Labels are drawn with fixed player brushes rather than the selected resource
        /// set. The isPlayer argument is not read.
        /// </summary>
        public static Canvas DrawPlayerRoute(Route route, IWpfMapControl mapControl, bool isPlayer)
        {
            var canvas = new Canvas();

            // DrawPlayerCurve is called for every period, whatever its type. Stop and break
            // periods with two or more distinct screen points also get a coloured line.
            for (int i = 0; i < route.Periods.Count; i++)
            {
                //FORCE ALWAYS DRAW LINE AS NORMAL REGIME
                DrawPlayerCurve(route.Periods[i].Points, mapControl, canvas);
                //DRAW POINTS ONLY
                DrawCustomMovePoints(route, mapControl, canvas, true);
            }

            //Рисуем подпись
            DrawSignature(route, mapControl, canvas,
                playerFont, playerFontBlackBrush, playerRectPen, playerRectBrush);

            return canvas;
        }

        /// <summary>
        /// Fixed player colours, independent of Style and InitResources.
        /// </summary>
        private static readonly Brush playerArrowPen = new SolidColorBrush(Color.FromArgb(255, 0, 100, 0));
        private static readonly Brush playerArrowBrush = new SolidColorBrush(Color.FromArgb(255, 50, 225, 50));

        private static readonly Typeface playerFont = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.DemiBold, FontStretches.Normal);
        private static readonly Brush playerFontWhiteBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        private static readonly Brush playerFontBlackBrush = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));
        private static readonly Brush playerRectPen = new SolidColorBrush(Color.FromArgb(255, 0, 128, 0));
        private static readonly Brush playerRectBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 128));

        /// <summary>
        /// Splits the path into runs of equal speed group, each drawn in its own colour. Example
        /// with thresholds 70 and 90 and speeds 50, 80, 80, 100: [p0, p1, p2] is drawn yellow, then
        /// [p2, p3] red. Each run takes the colour of the points after its first point.
        /// </summary>
        private static void DrawPlayerCurve(IList<RoutePoint> points, IMapControl gw, Canvas canvas)
        {
            if (points.Count <= 1)
                return;


            var pointCoords = new List<System.Windows.Point>();

            int x = 0, x2 = 0;
            int y = 0, y2 = 0;
            int end = points.Count;

            // x2, y2 hold the previous raw point's pixel. Comparing with it below skips points
            // that map to the same pixel.
            gw.Geo2Dev(points[0].Lat, points[0].Lon, out x2, out y2);

            pointCoords.Add(new System.Windows.Point(x2, y2));

            PointSpeed speedGroup = GetPointSpeed(points[0]);

            Brush redPen = null;
            Brush redBorderPen = null;

            for (int i = 1; i < end; i++)
            {
                if (i > 1)
                {
                    x2 = x;
                    y2 = y;
                }
                gw.Geo2Dev(points[i].Lat, points[i].Lon, out x, out y);
                if (x2 != x || y2 != y)
                {
                    PointSpeed nextSpeedGroup = GetPointSpeed(points[i]);

                    // Any change of speed group flushes the collected run with the current pens.
                    // At the first change after a Normal start the pens are still null, so the
                    // lone start point is dropped without drawing.
                    if (speedGroup != nextSpeedGroup)
                    {
                        DrawColorCurve(pointCoords, redPen, redBorderPen, canvas);

                        // Only the last collected point is kept, so the next run starts where the
                        // previous one ended.
                        for (int w = pointCoords.Count - 2; w >= 0; w--)
                            pointCoords.RemoveAt(w);
                    }

                    // Unlike the route DrawCurve, the Normal group has its own pens here, so
                    // normal-speed stretches are drawn in Top0Color with a Border0Color outline.
                    if (nextSpeedGroup == PointSpeed.Normal)
                    {
                        redPen = NormalSpeedPen;
                        redBorderPen = BorderNormalSpeedPen;
                    }

                    if (nextSpeedGroup == PointSpeed.Medium)
                    {
                        redPen = MediumSpeedPen;
                        redBorderPen = BorderMediumSpeedPen;
                    }
                    else if (nextSpeedGroup == PointSpeed.High)
                    {
                        redPen = HighSpeedPen;
                        redBorderPen = BorderHighSpeedPen;
                    }

                    pointCoords.Add(new System.Windows.Point(x, y));

                    speedGroup = nextSpeedGroup;
                }
            }

            // Draws the last run. It is skipped if it has fewer than two points or if no speed
            // change ever set the pens.
            if (pointCoords.Count > 0)
                DrawColorCurve(pointCoords, redPen, redBorderPen, canvas);
        }



        public static void DrawCurrentPosition(Canvas canvas, Vehicle vehicle, bool isCurrent, IWpfMapControl mapControl)
        {
            // Passing 0 as CurrentLat makes the full overload take position, speed and course from
            // the terminal's last point.
            DrawCurrentPosition(canvas, vehicle, isCurrent, mapControl, 0, 0, 0, 0, 0, 0);
        }
        /// <summary>
        /// Рисует положение автомобиля
        /// </summary>
        public static void DrawCurrentPosition(Canvas canvas, Vehicle vehicle, bool isCurrent, IWpfMapControl mapControl, double CurrentLat, double CurrentLon, double CurrentSpeed, double CurrentCourse, double minStopSpeed, double scale)
        {

            try
            {
                var settings = RouteRenderer.CurrentPositionDrawSettings;
                // A vehicle without a terminal draws nothing.
                if (vehicle.Terminal is null)
                    return;
                var lastPoint = vehicle.Terminal.LastPoint;

                double currentLat, currentLon, currentSpeed, currentCourse;

                // A CurrentLat of exactly 0 is the signal to use the last point. Any other value
                // takes all four supplied values as they are, even if CurrentLon is also 0.
                if (CurrentLat == 0)
                {
                    currentLat = lastPoint.Lat;
                    currentLon = lastPoint.Lon;
                    currentSpeed = lastPoint.Speed;
                    currentCourse = lastPoint.Course;
                }
                else
                {
                    currentLat = CurrentLat;
                    currentLon = CurrentLon;
                    currentSpeed = CurrentSpeed;
                    currentCourse = CurrentCourse;
                }
                //координаты
                if (CurrentLat == 0 && ((lastPoint.STAT0 & 16) > 0))
                    currentLon = -lastPoint.Lon;
                if (CurrentLat == 0 && (lastPoint.STAT0 & 8) > 0)
                    currentLat = -lastPoint.Lat;
                mapControl.Geo2Dev(currentLat, currentLon, out var x0, out var y0);
                //если объект не на экране, то ничего не рисуем

                if (mapControl.ClientRectangle.Contains(new System.Drawing.Point(x0, y0)))
                {

                    //Рисуем положение объекта как прямоугольник с подписью
                    if (_stopImage is null)
                    {
                        //загружаем изображения           
                        var bit1 = new BitmapImage();
                        bit1.BeginInit();
                        bit1.UriSource = new Uri("pack://application:,,/ZalbeNex;component/Resources/autostop.bmp");
                        bit1.EndInit();
                        _stopImage = bit1;
                        var bit2 = new BitmapImage();
                        bit2.BeginInit();
                        bit2.UriSource = new Uri("pack://application:,,/ZalbeNex;component/Resources/car_blue.bmp");
                        bit2.EndInit();
                        _blueImage = bit2;
                        var bit3 = new BitmapImage();
                        bit3.BeginInit();
                        bit3.UriSource = new Uri("pack://application:,,/ZalbeNex;component/Resources/car_red.bmp");
                        bit3.EndInit();
                        _redImage = bit3;
                    }
                    // A speed strictly below the vehicle's MinStopSpeed shows the stop image.
                    // Equal or higher speed shows the car image. The minStopSpeed parameter is not
                    // read.
                    if (currentSpeed < vehicle.Params.FilterOptions.MinStopSpeed)
                    {

                        var bits = new TransformedBitmap();
                        bits.BeginInit();
                        bits.Source = _stopImage;
                        bits.EndInit();

                        var bitb = new ImageBrush();
                        bitb.ImageSource = bits;
                        var stopRect = new System.Windows.Shapes.Rectangle();
                        stopRect.Width = bits.Width;
                        stopRect.Height = bits.Height;
                        stopRect.RadiusX = 3.0;
                        stopRect.RadiusY = 3.0;
                        stopRect.Stroke = _selectedResources.FontBlackBrush;
                        stopRect.StrokeThickness = 1.0;
                        stopRect.Fill = bitb;
                        // The image's left edge sits half an image width right of the point, and
                        // the image is centred vertically on it.
                        stopRect.Margin = new Thickness(x0 + bits.Width / 2, y0 - bits.Height / 2, 0, 0);
                        canvas.Children.Add(stopRect);
                        // Рисуем номер машины
                        var text = vehicle.GosNumber;
                        var formattedText = new FormattedText(text, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);
                        // isCurrent picks the plate colours: red background with yellow text and
                        // border for the current vehicle, white with black for the others.
                        if (!isCurrent)
                        {
                            var textBlockBrush = new VisualBrush();
                            var textBlock = new TextBlock
                            {
                                FontSize = _selectedResources.MainFontSize,
                                FontWeight = _selectedResources.MainFontWeight,
                                FontFamily = _selectedResources.MainFontFamily,
                                Background = _selectedResources.FontWhiteBrush,
                                Foreground = _selectedResources.FontBlackBrush,
                                Padding = new Thickness(2, 0, 2, 0)
                            };
                            textBlockBrush.Visual = textBlock;

                            var textBlockRect = new System.Windows.Shapes.Rectangle();
                            textBlockRect.Width = formattedText.Width + 4;
                            textBlockRect.Height = formattedText.Height;
                            textBlockRect.RadiusX = 3.0;
                            textBlockRect.RadiusY = 3.0;
                            textBlockRect.Stroke = _selectedResources.FontBlackBrush;
                            textBlockRect.StrokeThickness = 1.0;
                            textBlock.Width = textBlockRect.Width;
                            textBlock.Height = textBlockRect.Height;
                            textBlock.Text = text;
                            textBlockRect.Fill = textBlockBrush;
                            // The plate's top edge is 2 units below the bottom of the image, with
                            // its left edge at the point's x.
                            textBlockRect.Margin = new Thickness(x0, y0 + 2 + bits.Height / 2, 0, 0);
                            canvas.Children.Add(textBlockRect);
                        }
                        else
                        {
                            var textBlockBrush = new VisualBrush();
                            var textBlock = new TextBlock
                            {
                                FontSize = _selectedResources.MainFontSize,
                                FontWeight = _selectedResources.MainFontWeight,
                                FontFamily = _selectedResources.MainFontFamily,
                                Background = System.Windows.Media.Brushes.Red,
                                Foreground = System.Windows.Media.Brushes.Yellow,
                                Padding = new Thickness(2, 0, 2, 0)
                            };
                            textBlockBrush.Visual = textBlock;

                            var textBlockRect = new System.Windows.Shapes.Rectangle();
                            textBlockRect.Width = formattedText.Width + 4;
                            textBlockRect.Height = formattedText.Height;
                            textBlockRect.RadiusX = 3.0;
                            textBlockRect.RadiusY = 3.0;
                            textBlockRect.Stroke = System.Windows.Media.Brushes.Yellow;
                            textBlockRect.StrokeThickness = 1.0;
                            textBlock.Width = textBlockRect.Width;
                            textBlock.Height = textBlockRect.Height;
                            textBlock.Text = text;
                            textBlockRect.Fill = textBlockBrush;
                            textBlockRect.Margin = new Thickness(x0, y0 + 2 + bits.Height / 2, 0, 0);
                            canvas.Children.Add(textBlockRect);
                        }
                    }
                    else
                    {
                        // The moving car (red for the current vehicle, blue for the others) is
                        // centred on the point and turned by its course, with the plate below it.
                        var carImage = isCurrent ? _redImage : _blueImage;
                        var carRect = new System.Windows.Shapes.Rectangle();
                        carRect.Width = carImage.Width;
                        carRect.Height = carImage.Height;
                        carRect.Fill = new ImageBrush(carImage);
                        // Rotates around the image centre by the course in degrees; a positive
                        // angle in WPF turns clockwise on screen.
                        carRect.RenderTransform = new RotateTransform(currentCourse, carImage.Width / 2, carImage.Height / 2);
                        carRect.Margin = new Thickness(x0 - carImage.Width / 2, y0 - carImage.Height / 2, 0, 0);
                        canvas.Children.Add(carRect);
                        // Рисуем номер машины
                        var text = vehicle.GosNumber;
                        var formattedText = new FormattedText(text, new CultureInfo("ru-ru"), FlowDirection.LeftToRight, _selectedResources.Font, _selectedResources.MainFontSize, _selectedResources.StopFontBrush);
                        var textBlockBrush = new VisualBrush();
                        var textBlock = new TextBlock
                        {
                            FontSize = _selectedResources.MainFontSize,
                            FontWeight = _selectedResources.MainFontWeight,
                            FontFamily = _selectedResources.MainFontFamily,
                            Background = isCurrent ? System.Windows.Media.Brushes.Red : _selectedResources.FontWhiteBrush,
                            Foreground = isCurrent ? System.Windows.Media.Brushes.Yellow : _selectedResources.FontBlackBrush,
                            Padding = new Thickness(2, 0, 2, 0)
                        };
                        textBlockBrush.Visual = textBlock;

                        var textBlockRect = new System.Windows.Shapes.Rectangle();
                        textBlockRect.Width = formattedText.Width + 4;
                        textBlockRect.Height = formattedText.Height;
                        textBlockRect.RadiusX = 3.0;
                        textBlockRect.RadiusY = 3.0;
                        textBlockRect.Stroke = isCurrent ? System.Windows.Media.Brushes.Yellow : _selectedResources.FontBlackBrush;
                        textBlockRect.StrokeThickness = 1.0;
                        textBlock.Width = textBlockRect.Width;
                        textBlock.Height = textBlockRect.Height;
                        textBlock.Text = text;
                        textBlockRect.Fill = textBlockBrush;
                        textBlockRect.Margin = new Thickness(x0, y0 + 2 + carImage.Height / 2, 0, 0);
                        canvas.Children.Add(textBlockRect);
                    }

                }
            }
            catch { }
           
        }
    }
}
