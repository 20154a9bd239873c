/*
 * Shows a dockable window with a map that follows one vehicle and draws its last reported
 * position. The constructor embeds the given map control and hooks its redraw event: the WPF event
 * when the control implements IWpfMapControl, otherwise the GDI SelfDraw event. It then calls
 * RefreshPosition, which centres the map on the vehicle and refreshes it on the window's thread.
 * Each WPF redraw builds a new canvas holding either a framed stop icon or a rotated direction
 * icon, plus a number label, and hands it to the map as its vehicle layer; the GDI path delegates
 * to CurrentPositionDrawSettings. Closing the window raises FormClosing.
 */
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Drawing.WpfDrawing;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS.Interface;
using Telerik.WinControls.UI.Docking;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace ZalbeNex.GIS.Controls.Forms
{
    public partial class AdditionalMonitoringForm : DockWindow
    {
        private readonly CurrentPositionDrawSettings _settings;
        private readonly Vehicle _vehicle;
        private readonly IMapControl _mapControl;

        public AdditionalMonitoringForm(IMapControl mapControl, Vehicle vehicle)
        {
            _settings = RouteRenderer.CurrentPositionDrawSettings;
            InitializeComponent();
            Text = string.Format("Режим слежения: {0}", vehicle.GosNumber);
            _vehicle = vehicle;
            _mapControl = mapControl;
            Controls.Add(_mapControl.Control);


            
            // Only one of the two draw handlers is attached, chosen by the control's runtime type.
            if(_mapControl is IWpfMapControl)
                ((IWpfMapControl)_mapControl).WpfSelfDraw += AdditionalMonitoringForm_WpfSelfDraw;
            else
            {
                _mapControl.SelfDraw += MapControlSelfDraw;
            }
            // Runs after the handler is attached, so the first refresh already draws the vehicle.
            RefreshPosition();
        }

        void AdditionalMonitoringForm_WpfSelfDraw(object sender, SelfDrawWpfEventArgs e)
        {
            DrawCanvasPosition();
        }

        /// <summary>
        /// GDI path: the drawing is left entirely to the static
        /// CurrentPositionDrawSettings.DrawCurrentPosition, using its static Scale.
        /// </summary>
        private void DrawGraphicsPosition(object sender, SelfDrawEventArgs e)
        {
            CurrentPositionDrawSettings.DrawCurrentPosition(_mapControl, e.Graphics, _vehicle, true, CurrentPositionDrawSettings.Scale);
        }


        /// <summary>
        /// Builds a fresh canvas on each WPF redraw and passes it to SetVehicleLayer at the end.
        /// The return on a missing terminal leaves both the try block and the method, so
        /// SetVehicleLayer is not called then. An off-screen point, or an exception swallowed by
        /// the catch, still passes the empty or partly filled canvas.
        /// </summary>
        private void DrawCanvasPosition()
        {
            // Created anew on each call; below, only its font settings and its stop-font, black
            // and white brushes are read.
            var canvasResources = new WpfRouteRendererResources()
            {
            
                CurveBrush = new SolidColorBrush(Color.FromArgb(0xff, 0, 150, 0)),
                CurveInnerBrush = new SolidColorBrush(Color.FromArgb(0xff, 50, 225, 50)),
                ArrowBrush = new SolidColorBrush(Color.FromArgb(0xff, 0, 100, 0)),
                ArrowInnerBrush = new SolidColorBrush(Color.FromArgb(0xff, 50, 225, 50)),
                Font = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.DemiBold, FontStretches.Normal),
                MainFontFamily = new FontFamily("Arial"),
                MainFontStyle = FontStyles.Normal,
                MainFontWeight = FontWeights.DemiBold,
                MainFontSize = 12,
                FontWhiteBrush = new SolidColorBrush(Colors.White),
                FontBlackBrush = new SolidColorBrush(Colors.Black),
                RectangleBrush = new SolidColorBrush(Color.FromArgb(0xff, 0, 128, 0)),
                RectangleInnerBrush = new SolidColorBrush(Color.FromArgb(0xff, 255, 255, 128)),
                StopInnerBrush = new SolidColorBrush(Color.FromArgb(0xff, 0, 112, 224)),
                StopBrush = new SolidColorBrush(Colors.White),
                StopFontBrush = new SolidColorBrush(Colors.White),
                BreakInnerBrush = new SolidColorBrush(Color.FromArgb(0xff, 150, 149, 147))
            };


            var canvas = new Canvas();
            if (canvas == null) throw new ArgumentNullException("canvas");

            try
            {
                if (_vehicle.Terminal == null) return;
                int x, y;
                var lastP = _vehicle.Terminal.LastPoint;

                // tailed becomes false for an all-zero point (course, lat, lon and speed all 0),
                // and then the moving branch picks the second icon.
                var tailed = true;
                var course = lastP.Course;
                var lat = lastP.Lat;
                var lon = lastP.Lon;
                var speed = lastP.Speed;

                var mapcontrol = MapControl;
                if (course == 0 && lat == 0 && lon == 0 && speed == 0)
                {
                    tailed = false;
                }

                // Mask 16 of STAT0 negates the longitude and mask 8 the latitude, the same rule
                // RefreshPosition uses for centring.
                if ((lastP.STAT0 & 16) > 0)
                    lon = -lon;

                if ((lastP.STAT0 & 8) > 0)
                    lat = -lat;

                // Geo2Dev gives the point's pixel position; nothing is added to the canvas when it
                // falls outside the control's client rectangle.
                mapcontrol.Geo2Dev(lat, lon, out x, out y);
                if (mapcontrol.ClientRectangle.Contains(new System.Drawing.Point(x, y)))
                {
                    // The three icons live in static fields shared by all windows and are loaded
                    // on the first on-screen draw; only _stopImage is tested, since all three are
                    // set together.
                    if (_stopImage == null)
                    {
                        var temp = new BitmapImage();
                        temp.BeginInit();
                        CurrentPositionDrawSettings currentPositionDrawSettings = RouteRenderer.CurrentPositionDrawSettings;
                        // The stop icon is saved as PNG into a memory stream and decoded into a
                        // WPF BitmapImage; the stream is rewound before EndInit so decoding reads
                        // from its start.
                        temp.StreamSource = new System.IO.MemoryStream();
                        currentPositionDrawSettings.GetVehicleImage(VehicleImageType.Stopped).Save(temp.StreamSource, ImageFormat.Png);
                        temp.StreamSource.Position = 0;
                        temp.EndInit();
                        _stopImage = temp;
                        _blueImage = currentPositionDrawSettings.GetVehicleBitmap(VehicleImageType.Stopped);
                        _redImage = currentPositionDrawSettings.GetVehicleBitmap(VehicleImageType.StoppedSelected);
                        
                    }

                    // Below the vehicle's MinStopSpeed the point counts as stopped and gets the
                    // framed stop icon; otherwise it gets the rotated direction icon.
                    if (speed < _vehicle.Params.FilterOptions.MinStopSpeed)
                    {
                        var bitmap = new TransformedBitmap();


                        
                        bitmap.BeginInit();
                        bitmap.Source = _stopImage;
                        bitmap.EndInit();

                        var bGrush = new ImageBrush
                                         {
                                             ImageSource = bitmap,
                                             Stretch = Stretch.None
                                         };


                        
                            // Margin places the top-left corner so the icon is centred on (x, y):
                            // a 24-px-wide icon at x = 100 starts at 88.
                            var rect = new Rectangle
                                           {
                                               Width = bitmap.Width,
                                               Height = bitmap.Height,
                                               Fill = bGrush,
                                               SnapsToDevicePixels = true,
                                               Margin =
                                                   new Thickness(x - bitmap.Width/2.0,
                                                                 y - bitmap.Height/2.0,
                                                                 0, 0)
                                           };


                        // Width and height grow by 4 px, twice the 2-px red stroke.
                        rect.Stroke = Brushes.Red;
                        rect.StrokeThickness = 2;
                        rect.Width = bitmap.Width + 4;
                        rect.Height = bitmap.Height + 4;
                        canvas.Children.Add(rect);
                        string textForDisplay = _vehicle.GosNumber;
                        // FormattedText only measures the number in the label font; the visible
                        // text comes from the TextBlock painted through the VisualBrush.
                        FormattedText drawtext = new FormattedText(textForDisplay,
                                                                   new System.Globalization.CultureInfo("ru-ru"),
                                                                   FlowDirection.LeftToRight, canvasResources.Font, canvasResources.MainFontSize,
                                                                   canvasResources.StopFontBrush) ;
                        var brush = new VisualBrush();
                        var tb = new TextBlock
                                     {
                                         FontSize = canvasResources.MainFontSize,
                                         FontWeight = canvasResources.MainFontWeight,
                                         FontFamily = canvasResources.MainFontFamily,
                                         Background = Brushes.Red,
                                         Foreground = Brushes.Yellow,
                                         Padding = new Thickness(2, 0, 2, 0)
                                     };
                        brush.Visual = tb; 
                        // The label is 4 px wider than the measured text, matching the TextBlock's
                        // 2-px left and right padding, and its corners are rounded by 3 px.
                        var backgroundrect = new Rectangle
                                                 {
                                                     
                                                     
                                                     Width = drawtext.Width + 4,
                                                     Height = drawtext.Height,
                                                     RadiusX = 3,
                                                     RadiusY = 3,
                                                     Stroke = Brushes.Yellow,
                                                     StrokeThickness = 1
                                                 };
                        // Sizing the TextBlock to the rectangle lets the VisualBrush fill it
                        // without stretching the text.
                        tb.Width = backgroundrect.Width;
                        tb.Height = backgroundrect.Height;
                        tb.Text = textForDisplay;

                        
                        backgroundrect.Fill = brush;
                        // The label is centred under the icon. Its top is y + 1 (stroke) + half
                        // the icon height + 4, so for y = 100 and a 24-px icon it starts at 117.
                        backgroundrect.Margin = new Thickness(x - backgroundrect.Width / 2.0,
                                                               y + backgroundrect.StrokeThickness + bitmap.Height / 2.0 + 4,
                                                                   0, 0);
                        canvas.Children.Add(backgroundrect);
                    }
                    else
                    {

                        // Moving: the icon is rotated about its centre by the course, taken as
                        // degrees as RotateTransform expects.
                        var image = new Image();
                        image.BeginInit();
                        image.Source = tailed ? _blueImage : _redImage;
                        var transform = new RotateTransform();
                        image.RenderTransform = transform;
                        image.RenderTransformOrigin = new Point(0.5, 0.5);

                        // A zero-length animation sets Angle to the course at once and, with the
                        // default HoldEnd fill, keeps it there.
                        var a = new DoubleAnimation(course, new Duration(TimeSpan.FromMilliseconds(0)));
                        a.RepeatBehavior = new RepeatBehavior(1);

                        transform.BeginAnimation(RotateTransform.AngleProperty, a);
                        
                        // The 16 × 32 icon is centred on the point by shifting it 8 px left and 16
                        // px up.
                        image.Width = 16;
                        image.Height = 32;
                        image.Margin = new Thickness(x - 8, y - 16,0,0);
                        image.EndInit();

                        canvas.Children.Add(image);
                        // A 3 × 40 black bar with a white outline rises from the point: it spans y
                        // − 40 to y, starting one pixel left of x.
                        var rect = new Rectangle();
                        rect.Width = 3;
                        rect.Height = 40;
                        rect.Fill = canvasResources.FontBlackBrush;
                        rect.Stroke = canvasResources.FontWhiteBrush;
                        rect.StrokeThickness = 1;
                        rect.Margin = new Thickness(x-1, y - 40,0,0);
                        canvas.Children.Add(rect);



                        var brush = new VisualBrush();
                        string textForDisplay = _vehicle.GosNumber;
                        FormattedText drawtext = new FormattedText(textForDisplay,
                                                                   new System.Globalization.CultureInfo("ru-ru"),
                                                                   FlowDirection.LeftToRight, canvasResources.Font, canvasResources.MainFontSize,
                                                                   canvasResources.StopFontBrush);
                        var tb = new TextBlock
                                     {
                                         FontSize = canvasResources.MainFontSize,
                                         FontWeight = canvasResources.MainFontWeight,
                                         FontFamily = canvasResources.MainFontFamily,
                                         Background = Brushes.Red,
                                         Foreground = Brushes.Yellow,
                                         Padding = new Thickness(2, 0, 2, 0)
                                     };
                            brush.Visual = tb;
                        var backgroundrect = new Rectangle()
                                                 {
                                                     Width = drawtext.Width + 4,
                                                     Height = drawtext.Height,
                                                     Stroke = Brushes.Yellow,
                                                     StrokeThickness = 1
                                                 };
                        tb.Width = backgroundrect.Width;
                        tb.Height = backgroundrect.Height;
                        tb.Text = textForDisplay;

                        backgroundrect.Fill = brush;
                        // The label's left edge is at x and its top at y + 1 − 3 × 32 / 2 = y −
                        // 47, so for y = 200 it starts at 153, beside the upper part of the bar.
                        backgroundrect.Margin = new Thickness(x, y + backgroundrect.StrokeThickness - 3*image.Height/2, 0, 0);
                        canvas.Children.Add(backgroundrect);
                    }
                }
            }
            catch (Exception)
            {
            }
            ((IWpfMapControl)MapControl).SetVehicleLayer(canvas);
        }

        /// <summary>
        /// Shared by every window of this type and filled once by DrawCanvasPosition.
        /// </summary>
        private static BitmapImage _stopImage;
        private static BitmapSource _blueImage;
        private static BitmapSource _redImage;

        /// <summary>
        /// Handler for the non-WPF SelfDraw event.
        /// </summary>
        private void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            DrawGraphicsPosition(sender, e);
        }

        public IMapControl MapControl
        {
            get { return _mapControl; }
        }

        public Vehicle Vehicle
        {
            get { return _vehicle; }
        }

        /// <summary>
        /// Raised from OnClosed once the dock window has closed, with the window as sender.
        /// </summary>
        public event FormClosingHandler FormClosing;

        #region Событие закрытия окна
        /// <summary>
        /// The handler is copied to a local before the null test, so a subscriber removed in
        /// between cannot cause a call through null.
        /// </summary>
        public void InvokeFormClosing(EventArgs e)
        {
            FormClosingHandler handler = FormClosing;
            if (handler != null) handler(this, e);
        }
        public delegate void FormClosingHandler(object sender, EventArgs e);
        #endregion


        #region Событие перерисовки данных по запросу

        /// <summary>
        /// Matches the map control's Refresh signature so it can be passed to Invoke.
        /// </summary>
        public delegate void RefreshDelegate();

        /// <summary>
        /// Centres the map on the vehicle's last point and redraws it, on the window's thread: the
        /// redraw draws the vehicle there.
        /// </summary>
        public void RefreshPosition()
        {
            if (_vehicle.Terminal != null)
            {
                var lastPoint = _vehicle.Terminal.LastPoint;
                // Same sign rule as the drawing: mask 8 negates the latitude, mask 16 the
                // longitude.
                double lat = (lastPoint.STAT0 & 8) > 0 ? -lastPoint.Lat : lastPoint.Lat;
                double lon = (lastPoint.STAT0 & 16) > 0 ? -lastPoint.Lon : lastPoint.Lon;
                // From another thread, Invoke runs SetGeoCenter on the window's thread and waits
                // until it finishes.
                if (InvokeRequired)
                {
                    Invoke(new SetGeoCenterDelegate(_mapControl.SetGeoCenter), lat, lon);
                }
                else
                {
                    _mapControl.SetGeoCenter(lat, lon);
                }
            }
            // The map is refreshed even when the vehicle has no terminal, just without recentring.
            if (InvokeRequired)
            {
                Invoke(new RefreshDelegate(_mapControl.Refresh));
            }
            else
            {
                _mapControl.Refresh();
            }
        }

        #endregion



        #region Событие установки центра карты
        /// <summary>
        /// Matches SetGeoCenter's (lat, lon) signature for use with Invoke.
        /// </summary>
        public delegate void SetGeoCenterDelegate(double lat, double lon);

        #endregion


        /// <summary>
        /// FormClosing fires before the base close handling runs.
        /// </summary>
        protected override void OnClosed(DockWindowEventArgs e)
        {
            InvokeFormClosing(new EventArgs());
            base.OnClosed(e);
        }

    }
}
