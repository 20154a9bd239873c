/*
 * Wraps the CityGuide ActiveX map control as an IMapControl: it loads the chart list and start
 * view from an XML config, turns the control's mouse events into drag, zoom-window and
 * select-window actions, and converts between degrees and the control's radians. Mouse events
 * enter through the three Ax*Event handlers, are mapped to WinForms buttons, and go through
 * DocumentMouseDown/Move/Up, which share the button-down flags and the zoom and drag points; the
 * self-draw handler reads the same state to paint the selection rectangle. Addressing and routing
 * calls share _selectedChart, set by GetInfoRect, and the route start and finish indices, set by
 * AddPoint and read back by GetRoute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using AxCityGuideControlLib;
using CityGuidePlugInLib;
using GeoDataServerLib;
using Microsoft.Win32;
using NLog;
using ZalbeNex.GIS.Interface;
using MapInfo = ZalbeNex.GIS.Maps.MapInfo;

namespace ZalbeNex.GIS.CityGuide
{
    /// <summary>
    /// Реализация интерфейса IMapControl для картографической системы CityGuide.
    /// </summary>
    public class CityGuideControl : MapControlBase, IMapControl, ISupportInitialize, IToolbarSupport, IDisposable
    {
        #region Поля

        /// <summary>
        /// Logger named "CityGuideMaps"; COM failures in coordinate conversion, traffic toggling
        /// and address lookup are logged here instead of being thrown.
        /// </summary>
        private readonly NLog.Logger _logger;
        /// <summary>
        /// Set by the KeyDown handler when Ctrl is held and cleared by any KeyUp; the wheel handler
        /// zooms only while it is true.
        /// </summary>
        private bool _isCtrlPressed;
        /// <summary>
        /// True between a left-button press and its release; drag-panning, the zoom and select
        /// rectangles, and the self-draw overlay all test it together with _mouseLeftType.
        /// </summary>
        private bool _leftMouseDown;
        private bool _rightMouseDown;
        /// <summary>
        /// Last mouse position seen during a pan drag; it is moved to the current point after every
        /// shift so each move pans only by the step since the previous event.
        /// </summary>
        private Point _beginDragPoint;
        /// <summary>
        /// Corner where a zoom or select rectangle began; the self-draw handler paints no rectangle
        /// while it still equals Point.Empty, i.e. (0,0).
        /// </summary>
        private Point _beginZoomPoint;
        private Point _curMousePoint;
        /// <summary>
        /// Opposite corner of the zoom or select rectangle, clamped to the control bounds while the
        /// mouse moves.
        /// </summary>
        private Point _endZoomPoint;
        /// <summary>
        /// Screen point of the latest button press; GetMapList uses it to find the chart under the
        /// last click, and the double-click event reports it because that event carries no
        /// coordinates.
        /// </summary>
        private Point _lastClickPoint;
        private Point _beginDragCenterPoint;
        private double _beginDragPointLat;
        private double _beginDragPointLon;
        private readonly Color _frameColor;
        private readonly Pen _framePen;
        private readonly Brush _selectionBrush;
        private readonly Color _selectionColor;
        private readonly ToolStripButton _jamsToolStripButton;
        /// <summary>
        /// Caller-supplied indices of the route's start and finish points, remembered by AddPoint
        /// and written into the Index and Name columns by GetRoute.
        /// </summary>
        private int _indexstart;
        private int _indexfinish;
        /// <summary>
        /// Chart number chosen by GetInfoRect and reused by SearchAddress and MarkObject, so
        /// GetInfoRect has to run before those two.
        /// </summary>
        private uint _selectedChart;
        /// <summary>
        /// Map settings loaded in the constructor; SaveConfig writes the current center and scale
        /// back into it.
        /// </summary>
        private CityGuideMapsConfig _config;
        private IContainer components;

        #endregion

        #region Свойства

        public string DisplayName
        {
            get { return "MIT CityGuide"; }
        }

        public IMapControlConfig MapControlConfig
        {
            get { return _config; }
            // The cast throws InvalidCastException if a config of another implementation is
            // assigned.
            set { _config = (CityGuideMapsConfig)value; }
        }
        
        /// <summary>
        /// Default button roles: left drag pans, right drag selects a rectangle to zoom into.
        /// </summary>
        GIS_MouseType _mouseLeftType = GIS_MouseType.GIS_MouseTypeMove;
        GIS_MouseType _mouseRightType = GIS_MouseType.GIS_MouseTypeZoomWindow;
        /// <summary>
        /// Toolbar items this map exposes through IToolbarSupport; it holds only the traffic toggle
        /// button.
        /// </summary>
        readonly List<ToolStripItem> _mapControls = new List<ToolStripItem>();
        
        #endregion

        /// <summary>
        /// Builds the drawing tools and the traffic button, then, only if the component's type
        /// library is registered, creates the ActiveX control, wires its events, inserts every
        /// configured chart and restores the saved center and scale. If the registry key is missing
        /// it logs and throws, so the object cannot be built without the component installed.
        /// </summary>
        public CityGuideControl()
        {
            PluginName = "CityGuide";
            _logger = LogManager.GetLogger("CityGuideMaps");
            // The config path is the application base directory joined with the file name.
            _config = CityGuideMapsConfig.Load(AppDomain.CurrentDomain.BaseDirectory +
                                               "\\CityGuideControl.xml");

            // Semi-transparent fill (alpha 70) for the selection rectangle, so the map stays
            // visible under it; the opaque frame pen outlines it.
            _selectionColor = Color.FromArgb(70, 41, 105, 171);
            _selectionBrush = new SolidBrush(_selectionColor);
            _frameColor = Color.FromArgb(51, 151, 255);
            _framePen = new Pen(_frameColor);

            // The button toggles itself through CheckOnClick, and the click handler then sets
            // Checked again to match the actual traffic state.
            _jamsToolStripButton = new ToolStripButton
            {
                Image = Properties.Resources.Cars_24,
                Tag = MapName,
                ToolTipText = Properties.Resources.CityGuideControl_CityGuideControl_ShowTraffic,
                CheckOnClick = true,
                Checked = true
            };
            _jamsToolStripButton.Click += JamsToolStripButtonClick;
            _mapControls.Add(_jamsToolStripButton);

            RegistryKey classesRoot = Registry.ClassesRoot;
            // Opened read-only; a null result means the type library is not registered.
            RegistryKey myKey = classesRoot.OpenSubKey("TypeLib\\{758B9B4B-4175-489D-B550-602C9E2EB658}", false);

            if (myKey != null)
            {
                // Required for Windows Form Designer support
                InitializeComponent();
                // Event handlers are attached here, right after the control is created, so no
                // mouse or paint event can arrive before the state fields are ready.
                axCityGuideControl.EnableMouseWheel(true);
                axCityGuideControl.EnableLazyRedraw(true);
                axCityGuideControl.MouseDownEvent += AxCityGuideControlMouseDownEvent;
                axCityGuideControl.MouseUpEvent += AxCityGuideControlMouseUpEvent;
                axCityGuideControl.MouseMoveEvent += AxCityGuideControlMouseMoveEvent;
                axCityGuideControl.SelfDraw += AxCityGuideControlSelfDraw;
                axCityGuideControl.DblClick += AxCityGuideControlDblClick;
                axCityGuideControl.EnableDoubleBufferRedraw(true);
                axCityGuideControl.SetMouseButtonAction(1, -1);
                axCityGuideControl.SetMouseButtonAction(4, -1);
                axCityGuideControl.SetMouseButtonAction(3, -1);
                axCityGuideControl.SetMouseButtonAction(8, 2);
                // Traffic settings are applied in their own try block, so a failure there is only
                // logged and the charts are still loaded.
                try
                {
                    var ocxSettings = (IContextSettings)axCityGuideControl.GetContextSettings();
                    ocxSettings.ShowJamsMode = 3;
                    ocxSettings.IsJamsOnlyOnActiveChart = false;
                    var jams = (IJams)axCityGuideControl.GetIJams();
                    jams.AutoApplying = true;
                    Refresh();
                }
                catch (Exception ex)
                {
                    _logger.ErrorException(ex.Message, ex);
                }
                foreach (MapInfo mapInfo in _config.Maps)
                {
                    axCityGuideControl.InsertChart(mapInfo.Path);
                }
                // The saved center is passed without degree conversion because SaveConfig stores
                // the raw ScreenToGeo output, so both sides use the control's own units.
                axCityGuideControl.CenterGeoPoint(_config.CenterLat, _config.CenterLon);
                // Scale is applied about the middle of the control so the restored center stays in
                // place.
                axCityGuideControl.SetScale(_config.Zoom, axCityGuideControl.Width / 2, axCityGuideControl.Height / 2);
            }
            else
            {
                _logger.Info("Не установлен CituGuide ActiveX компонент.");
                throw new ArgumentNullException("Не установлен CituGuide ActiveX компонент.");
            }
        }
        /// <summary>
        /// Inserts the chart at path into the control as a side effect and queries the active
        /// chart; the returned name is always an empty string.
        /// </summary>
        public string GetMapName(string path)
        {
            axCityGuideControl.InsertChart(path);
            var ocxCatalog = (ICatalog)axCityGuideControl.GetIChartsCatalog();
            ocxCatalog.GetActiveChartInfo();

            return "";
        }
        /// <summary>
        /// Сохранение конфигурации карт.
        /// </summary>
        public void SaveConfig()
        {
            if (_config != null)
            {
                double latitude = 0;
                double longitude = 0;
                axCityGuideControl.ScreenToGeo(axCityGuideControl.Width / 2, axCityGuideControl.Height / 2, ref latitude, ref longitude);
                _config.CenterLat = latitude;
                _config.CenterLon = longitude;
                _config.Zoom = axCityGuideControl.GetScale();
                _config.Save();    
            }
        }
        /// <summary>
        /// Rebuilds the control's chart list from the config: all charts are removed first so
        /// repeated calls do not insert duplicates, then the configured paths are inserted in order
        /// and the view is redrawn.
        /// </summary>
        public void InitMapList()
        {
            if (axCityGuideControl != null)
            {
                var ocxCatalog = (ICatalog)axCityGuideControl.GetIChartsCatalog();
                ocxCatalog.RemoveAllCharts();
                foreach (MapInfo mapInfo in _config.Maps)
                {
                    axCityGuideControl.InsertChart(mapInfo.Path);
                }
                axCityGuideControl.ForceRedraw();
                Refresh();
            }
        }

        /// <summary>
        /// Fills chartlist with the local title of every loaded chart and returns the index of the
        /// chart under the last clicked point. Returns -1 with an empty array when no chart is
        /// loaded, and 0 when no chart lies under the click.
        /// </summary>
        public int GetMapList(out string[] chartlist)
        {
            var ocxCatalog = (ICatalog)axCityGuideControl.GetIChartsCatalog();
            int nCount = Convert.ToInt32(axCityGuideControl.GetNumberOfCharts());
            chartlist = new string[nCount];
            if (nCount == 0) 
                return -1;
            double lat, lon;
            // Dev2Geo yields degrees, so the position is converted back to radians for the catalog
            // lookup; for example 45° becomes 0.7854 rad.
            Dev2Geo(_lastClickPoint.X, _lastClickPoint.Y, out lat, out lon);
            var currentChart = ((IChart) ocxCatalog.GetChartInfoByPosition(lat* (Math.PI/180), lon* (Math.PI/180)));
            int currentChartIndex = 0;
            for (int i = 0; i < nCount; i++)
            {
                IChart iChart = (IChart)ocxCatalog.GetChartInfoByNumber(Convert.ToUInt32(i));
                // Charts are matched by file path because the catalog returns separate wrapper
                // objects for the same chart.
                if (currentChart != null && (iChart.Path == currentChart.Path))
                {
                    currentChartIndex = i;
                }
                chartlist[i] = iChart.LocalTitle;
            }
            return currentChartIndex;
        }

        #region Методы           

        /// <summary>
        /// Hides the base Refresh so every refresh also repaints the ActiveX control and clears any
        /// highlight it shows, including one set by MarkObject.
        /// </summary>
        public new void Refresh()
        {
            base.Refresh();
            if (axCityGuideControl != null)
            {
                axCityGuideControl.Refresh();
                axCityGuideControl.DropHighlight();
            }
        }

        private void SettingsToolStripButton_Click(object sender, EventArgs e)
        {
            MessageBox.Show(Properties.Resources.CityGuideControl_SettingsToolStripButton_Click_NoSettings);
        }

        /// <summary>
        /// Toggles traffic display: if jams are being applied they are dropped and the button is
        /// unchecked, otherwise auto-applying is turned back on and the button is checked. The
        /// control is refreshed and redrawn in both cases so the change shows at once; errors are
        /// only logged.
        /// </summary>
        private void JamsToolStripButtonClick(object sender, EventArgs e)
        {
            try
            {
                var mapJams = (IJams)axCityGuideControl.GetIJams();

                if (mapJams.AutoApplying)
                {
                    mapJams.Drop();
                    axCityGuideControl.Refresh();
                    axCityGuideControl.ForceRedraw();
                    _jamsToolStripButton.Checked = false;
                }
                else if (!mapJams.AutoApplying)
                {
                    mapJams.AutoApplying = true;
                    axCityGuideControl.Refresh();
                    axCityGuideControl.ForceRedraw();
                    _jamsToolStripButton.Checked = true;
                }
                Refresh();
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Clears both button-down flags so a double-click does not leave a drag or rectangle in
        /// progress, then reports a left double-click at the point of the last press.
        /// </summary>
        private void AxCityGuideControlDblClick(object sender, EventArgs e)
        {
            if (MouseAction != null)
            {
                _leftMouseDown = false;
                _rightMouseDown = false;
                var eventArgs = new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonDblClk,
                                                         _lastClickPoint.X, _lastClickPoint.Y);
                MouseAction(this, eventArgs);
            }
        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// Finalizer path: disposing is false, so only the base cleanup runs and the ActiveX
        /// control and components are not touched.
        /// </summary>
        ~CityGuideControl()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs on every repaint of the ActiveX control: it wraps the control's device context in a
        /// Graphics, lets subscribers of SelfDraw draw first, then paints the rubber-band rectangle
        /// on top. The Graphics is disposed in finally; only the message of a drawing exception is
        /// passed on in the new exception.
        /// </summary>
        void AxCityGuideControlSelfDraw(object sender, _DCityGuideControlEvents_SelfDrawEvent e)
        {
            Graphics g = Graphics.FromHdc((IntPtr) e.hDc);
            try
            {
                DrawMap(g);
                if (_beginZoomPoint != Point.Empty)
                {
                    // Увеличение области по прямоугольному выделению
                    if (_rightMouseDown || (_leftMouseDown && (_mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow || _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow)))
                    {
                        // Uses the live cursor position, not _endZoomPoint, so the rectangle
                        // follows the mouse even outside the control bounds.
                        Point curMousePoint = PointToClient(MousePosition);
                        // Built from the minimum corner and absolute sizes so dragging in any
                        // direction gives a positive rectangle; e.g. begin (200,150) and cursor
                        // (120,180) give x=120, y=150, width 80, height 30.
                        var selectedRect = new Rectangle(
                            Math.Min(_beginZoomPoint.X, curMousePoint.X),
                            Math.Min(_beginZoomPoint.Y, curMousePoint.Y),
                            Math.Abs(curMousePoint.X - _beginZoomPoint.X),
                            Math.Abs(curMousePoint.Y - _beginZoomPoint.Y));

                        g.FillRectangle(_selectionBrush, selectedRect);
                        g.DrawRectangle(_framePen, selectedRect);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                g.Dispose();
            }
        }

        private void DrawMap(Graphics g)
        {
            DoSelfDraw(g);
        }

        /// <summary>
        /// Publishes the control's client area as left, top, right, bottom so subscribers know the
        /// bounds they may draw in.
        /// </summary>
        private void DoSelfDraw(Graphics g)
        {
            if (SelfDraw != null)
            {
                var selfDrawEventArgs = new SelfDrawEventArgs(g, ClientRectangle.Left, ClientRectangle.Top,
                                                              ClientRectangle.Right, ClientRectangle.Bottom);
                SelfDraw(this, selfDrawEventArgs);
            }
        }

        /// <summary>
        /// Converts the control's button code to a WinForms button (1 is Left, 2 is Right, anything
        /// else is treated as Left) and forwards a move with one click.
        /// </summary>
        void AxCityGuideControlMouseMoveEvent(object sender, _DCityGuideControlEvents_MouseMoveEvent e)
        {
            MouseButtons mouseButton;
            switch (e.button)
            {
                case 1:
                    mouseButton = MouseButtons.Left;
                    break;
                case 2:
                    mouseButton = MouseButtons.Right;
                    break;
                default:
                    mouseButton = MouseButtons.Left;
                    break;
            }

            // The shift value from the event is put in the delta slot of MouseEventArgs, where the
            // shared handlers do not read it.
            var args = new MouseEventArgs(mouseButton, 1, e.x, e.y, e.shift);
            DocumentMouseMove(sender, args);
        }

        void AxCityGuideControlMouseUpEvent(object sender, _DCityGuideControlEvents_MouseUpEvent e)
        {
            MouseButtons mouseButton;
            switch (e.button)
            {
                case 1:
                    mouseButton = MouseButtons.Left;
                    break;
                case 2:
                    mouseButton = MouseButtons.Right;
                    break;
                default:
                    mouseButton = MouseButtons.Left;
                    break;
            }
            MouseEventArgs args = new MouseEventArgs(mouseButton, 1, e.x, e.y, e.shift);
            DocumentMouseUp(sender, args);
        }

        /// <summary>
        /// Same button mapping as the move handler; the press point is remembered before forwarding
        /// so GetMapList and the double-click handler can use it.
        /// </summary>
        void AxCityGuideControlMouseDownEvent(object sender, _DCityGuideControlEvents_MouseDownEvent e)
        {
            MouseButtons mouseButton;
            switch (e.button)
            {
                case 1:
                    mouseButton = MouseButtons.Left;
                    break;
                case 2:
                    mouseButton = MouseButtons.Right;
                    break;
                default:
                    mouseButton = MouseButtons.Left;
                    break;
            }
            _lastClickPoint.X = e.x;
            _lastClickPoint.Y = e.y;
            var args = new MouseEventArgs(mouseButton, 1, e.x, e.y, e.shift);
            DocumentMouseDown(sender, args);
        }

        #endregion

        #region IMapControl Members

        /// <summary>
        /// Получает Control.
        /// </summary>
        public Control Control
        {
            get { return this; }
        }

        #region Карта

        /// <summary>
        /// Получает формат карты.
        /// </summary>
        public MapType MapType
        {
            get { return MapType.CityGuide; }
        }

        /// <summary>
        /// Наименование карты в ЛКС.
        /// </summary>
        public String MapName
        {
            get { return "CityGuide"; }
            // The setter discards the value, so the name is always "CityGuide".
            set { return; }
        }

        /// <summary>
        /// Получает состояние загрузки карты.
        /// </summary>
        public int MapAttached
        {
            get { return 1; }
        }

        /// <summary>
        /// Масштаб карты.
        /// </summary>
        public double CurScale
        {
            get { return axCityGuideControl.GetScale(); }
            // Rescales about the middle of the control, keeping the view center fixed.
            set { axCityGuideControl.SetScale(value, Width / 2, Height / 2); }
        }

        /// <summary>
        /// Перевод экранных координат в геодезические
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        public void Dev2Geo(int x, int y, out double lat, out double lon)
        {
            lat = 0;
            lon = 0;
            try
            {
                axCityGuideControl.ScreenToGeo(x, y, ref lat, ref lon);
                lat = lat * 180 / Math.PI;
                lon = lon * 180 / Math.PI;
            }
            catch (COMException e)
            {
                _logger.Error("CityGuide server error: " + e); 
            }
        }

        /// <summary>
        /// Перевод геодезические координат в экранные 
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void Geo2Dev(double lat, double lon, out int x, out int y)
        {
            // Degrees are turned into radians before the control converts them; if the call fails
            // the outputs stay 0 and the error is only logged.
            double latitude = 0;
            double logitue = 0;
            double latitudeRad = lat * (Math.PI / 180);
            double logitudeRad = lon * (Math.PI / 180);
            try
            {
                axCityGuideControl.GeoToScreen(latitudeRad, logitudeRad, ref latitude, ref logitue);
            }
            catch (COMException e)
            {
                _logger.Error("CityGuide server error: " + e);
            }
            x = (int)latitude;
            y = (int)logitue;
        }

        /// <summary>
        /// Перевод массива точек из геодезических координат в экранные  
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public List<Point> BatchGeo2Dev(List<PointF> points)
        {
            var dev = new List<Point>();
            try
            {
                var converter = (ICoordinateConverter) axCityGuideControl.GetCoordinateConverter();
                Array geos = Array.CreateInstance(typeof(double), points.Count * 2);
                for (int i = 0; i < points.Count; i++)
                {
                    geos.SetValue(points[i].X * (Math.PI / 180), i * 2);
                    geos.SetValue(points[i].Y * (Math.PI / 180), i * 2 + 1);
                }
                Array screens = (Array)converter.GeoToScreenArray(geos);
                for (int i = 0; i < points.Count; i++)
                {
                    dev.Add(new Point((int)(double)screens.GetValue(i * 2), (int)(double)screens.GetValue(i * 2 + 1)));
                }
                
            }
            catch (Exception e)
            {
                throw new Exception (e.Message);    
            }
            return dev;
        }

        /// <summary>
        /// Сдвиг карты так, чтобы географические координаты расположились по центру
        /// </summary>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        public void SetGeoCenter(double lat, double lon)
        {
            try
            {
                axCityGuideControl.CenterGeoPoint(lat * (Math.PI / 180), lon * (Math.PI / 180));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Получить граница(степени)
        /// </summary>
        /// <returns></returns>
        public GeoFrame GetGeoFrame()
        {
            // Fixed frame in degrees, the same for every chart loaded.
            return new GeoFrame {NorthLat = 90, SouthLat = 0, WestLon = 0, EastLon = 179.9};
        }

        /// <summary>
        /// Подключить карту.
        /// </summary>
        /// <param name="path"></param>
        public void AddMap(String path)
        {
        }

        /// <summary>
        /// Passes the first four elements of dist, in order, to the shared distance helper, so the
        /// array must hold at least four values.
        /// </summary>
        public double GetMeasure(double[] dist)
        {
            return Scout.Common.Geo.GeoHelper.CalcStage(dist[0], dist[1], dist[2], dist[3]);

        }

        public void GetMapInfo(out Object typeMap, out int scale, out Object paGeoFrame, out Object paMetreFrame)
        {
            // Fixed values; the two frame arrays are returned zero-filled.
            scale = 15;
            typeMap = MapType.CityGuide;
            paGeoFrame = new Double[4];
            paMetreFrame = new Double[4];
        }

        /// <summary>
        /// Looks up the chart covering the point, finds the nearest street and, if there is one,
        /// the nearest house on it, and returns "street, house" or just the street name. Any
        /// failure, or a street index that is not positive, gives an empty string.
        /// </summary>
        public string FindNearestAddress(double lat, double lon)
        {
            try
            {
                var ocxCatalog = (ICatalog)axCityGuideControl.GetIChartsCatalog();
                IChart chart = (IChart)ocxCatalog.GetChartInfoByPosition(lat * (Math.PI / 180), lon * (Math.PI / 180));
                IAddressInfo address = (IAddressInfo)chart.AddressInfo();

                double geoLat = lat * (Math.PI / 180);
                double geoLon = lon * (Math.PI / 180);

                // The street search radius and the later house search radius are both passed as
                // 30000.
                int streetIndex = address.GetNearestStreet(geoLat, geoLon, 30000);
                if (streetIndex > 0)
                {
                    // House index -1 asks for the street's own title rather than a house title.
                    string resultAddress = address.GetTitle(streetIndex, -1);
                    int houseIndex = address.GetNearestHouse(streetIndex, geoLat, geoLon, 30000);
                    string addressPart = "";
                    if (houseIndex != -1)
                    {
                        addressPart = address.GetTitle(streetIndex, houseIndex);
                    }
                    resultAddress = !string.IsNullOrEmpty(addressPart)
                                        ? string.Format("{0}, {1}", resultAddress, addressPart)
                                        : string.Format("{0}", resultAddress);

                    return resultAddress;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            
            return string.Empty;
           
        }

        /// <summary>
        /// Expects address as "streetIndex/houseNumber", e.g. "12/5": it scans the houses of street
        /// 12 in the selected chart for one titled "5" and returns 1 with its position in degrees.
        /// It returns 0 with 0, 0 when nothing matches or when parsing or lookup inside the try
        /// fails.
        /// </summary>
        public int SearchAddress(string address, out double lat2, out double lon2)
        {
            // The chart is fetched before the try block, so errors here reach the caller instead
            // of yielding 0.
            var ocxChart = (IChart)axCityGuideControl.GetChartInfo(_selectedChart);
            var addressInfo = (IAddressInfo)ocxChart.AddressInfo();
            
            string[] houseInfo = address.Split('/');            
            lat2 = 0;
            lon2 = 0;
            try
            {
                if (houseInfo.Length >= 2)
                {
                    int streetIndex = Convert.ToInt32(houseInfo[0]);
                    int houseIndex = Convert.ToInt32(houseInfo[1]);
                    for (int i = 0; i < addressInfo.GetHousesCount(streetIndex); i++)
                    {
                        // The number is parsed and printed back before comparing, so "05" matches
                        // a house titled "5" but a title such as "5A" is never matched.
                        if (addressInfo.GetTitle(streetIndex, i) == houseIndex.ToString())
                        {
                            houseIndex = i;
                            var housepos = (IGeoPoint)addressInfo.GetPosition(streetIndex, houseIndex);
                            if (housepos != null)
                            {
                                lat2 = (housepos.Lat()) * (180 / Math.PI);
                                lon2 = (housepos.Lon()) * (180 / Math.PI);
                                return 1;
                            }
                        }
                    }
                }
            }
            catch
            {
                return 0;
            }
        
            
            
            return 0;
        }

        public DataTable Search(String context)
        {
            var result = new DataTable();
            return result;
        }

        /// <summary>
        /// Fits the view to the union of all loaded charts except those with one fixed local title:
        /// the largest north and east and the smallest south and west over the remaining charts are
        /// passed to ShowGeoArea. If no chart remains the scale is set to 1000000 about the
        /// control's middle.
        /// </summary>
        public void Overview()
        {
            uint nCount = axCityGuideControl.GetNumberOfCharts();
            var listcharts = new List<IChart>();
            for (uint i = 0; i < nCount; i++)
            {
                var chart = (IChart)axCityGuideControl.GetChartInfo(i);
                if (chart.LocalTitle != "Дороги Евразии")
                {
                    listcharts.Add(chart);   
                }
            }
            if (listcharts.Count > 0)
            {
                double north, south, west, east;
                listcharts[0].GetGeoArea(out north, out south, out west, out east);
                if (listcharts.Count > 1)
                {
                    for (int i = 1; i < listcharts.Count; i++)
                    {
                        double n, s, w, e;
                        listcharts[i].GetGeoArea(out n, out s, out w, out e);
                        if (n > north) north = n;
                        if (e > east) east = e;
                        if (w < west) west = w;
                        if (s < south) south = s;
                    }
                }
                var lon2 = ((north - west) / 2) + west;
                var lat2 = ((east - south) / 2) + south;
                axCityGuideControl.CenterGeoPoint(lon2, lat2);
                axCityGuideControl.ShowGeoArea(north, south, west, east);
            }
            else
            {
                axCityGuideControl.SetScale(1000000, Width / 2, Height / 2);
            }
            
        }

        /// <summary>
        /// Доувеличить.
        /// </summary>
        public void ZoomIn()
        {
            double curScale = axCityGuideControl.GetScale();
            // Multiplies the scale by 0.8 about the control's middle; e.g. 10000 becomes 8000.
            // ZoomOut divides by 0.8, so 10000 becomes 12500, and one call of each restores the
            // scale.
            axCityGuideControl.SetScale(curScale * 0.8, Width / 2, Height / 2);
        }

        /// <summary>
        /// Уменьшить.
        /// </summary>
        public void ZoomOut()
        {
            float curScale = (float)axCityGuideControl.GetScale();
            axCityGuideControl.SetScale(curScale / 0.8, Width / 2, Height / 2);
        }

        /// <summary>
        /// Returns a table with one row per street (ID = street index, Text = street title) of the
        /// chart whose number is the first argument converted to an unsigned integer; that number
        /// is also stored in _selectedChart for later address calls. Returns null when the chart
        /// has no address data and an empty table when the chart is null.
        /// </summary>
        public DataTable GetInfoRect(double southLat, double westLon, double northLat, double eastLon)
        {

            var resultsCatalog = new DataTable();
            var idColumn = new DataColumn("ID", Type.GetType("System.Int32"));
            var nameColumn = new DataColumn("Text", Type.GetType("System.String"));
            resultsCatalog.Columns.AddRange(new DataColumn[2] { idColumn, nameColumn });
            _selectedChart = Convert.ToUInt32(southLat); 
            var chart = (IChart)axCityGuideControl.GetChartInfo(_selectedChart);
            if (chart != null)
            {
                var addressInfo = (IAddressInfo)chart.AddressInfo();
                if (addressInfo == null)
                {
                    return null;
                }
                for (int sIndex = 0; sIndex < addressInfo.GetStreetsCount(); sIndex++)
                {
                    string title = addressInfo.GetTitle(sIndex, -1);
                    resultsCatalog.Rows.Add(sIndex, title);
                }
            }

            return resultsCatalog;
        }

        /// <summary>
        /// Выбрать объект на карте.
        /// </summary>
        /// <param name="code"></param>
        /// <param name="param">0- отмена выделения, 1 – выделить, 2 – выделить с центрированием</param>
        public void SelectObject(int code, int param)
        {

        }

        public IGisObject GetObject(int code)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only fileName is used: after a 200 ms pause the on-screen pixels of the ActiveX control
        /// are copied into a BMP, so the control has to be visible and uncovered at that moment.
        /// </summary>
        public void GetBitmap(string fileName, double north, double west, double south, double east, int w, int h, int m)
        {
            Thread.Sleep(200);
            using (var bitmap = new Bitmap(Width, Height))
            {
                var memGraphics = Graphics.FromImage(bitmap);

                memGraphics.CopyFromScreen(PointToScreen(axCityGuideControl.Location),
                    new Point(0, 0), axCityGuideControl.ClientSize);
                bitmap.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
            } 
        }

        public IGISRoute CreateGWRoute(string mapName)
        {
            // Each call wraps a route object fetched from the ActiveX control.
            return new GISRoute(this, axCityGuideControl.GetIRoute());
        }

        public UserControl SettingsView
        {
            get { return null; }
            set { throw new NotImplementedException(); }
        }

        public event ZalbeNex.GIS.Interface.GIS_EventHandlers.SelfDrawEventHandler SelfDraw;
        public event ZalbeNex.GIS.Interface.GIS_EventHandlers.MouseActionEventHandler MouseAction;
        public event ZalbeNex.GIS.Interface.GIS_EventHandlers.MouseSelectEventHandler MouseSelect;

        public DataTable GetInfo(double lat, double lon)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Элементы управления

        public bool ShowScrollBars
        {
            get { return true; }
            set { return; }
        }
        /// <summary>
        /// Тип левой кнопки мышки.
        /// </summary>
        public GIS_MouseType MouseLeftType
        {
            get { return _mouseLeftType; }
            set { _mouseLeftType = value; }
        }

        /// <summary>
        /// Тип правой кнопки мышки.
        /// </summary>
        public GIS_MouseType MouseRightType
        {
            get { return _mouseRightType; }
            set { _mouseRightType = value; }
        }
        #endregion

        #region Интерфейс геокодирования
        public bool SupportRstCorrection
        {
            get { return false; }
        }

        /// <summary>
        /// Получить коды типа объектов.
        /// </summary>
        /// <returns></returns>
        public DataTable GetAliasCodes()
        {
            return new DataTable();
        }

        public DataTable GetAliasAttributes()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Получить метрику объекта.
        /// </summary>
        public double[] GetObjectMetrics(out Object paLen, Object obj)
        {
            throw new NotImplementedException();
        }

        //Маркер по объекту.
        public void MarkObject(Object obj, int value)
        {
            var ocxChart = (IChart)axCityGuideControl.GetChartInfo(_selectedChart);
            var addressInfo = (IAddressInfo)ocxChart.AddressInfo();
            addressInfo.Overview(value, -1);
            addressInfo.Highlight(value, -1);
            axCityGuideControl.ForceRedraw();
            axCityGuideControl.Refresh();
        }
        #endregion

        #region Интерфейс управления маршрутом

        /// <summary>
        /// Удалить точки маршрута.
        /// </summary>
        /// <param name="obj"></param>
        public void DeletePoints(Object obj)
        {
            var route = (IRoute)obj;
            route.Drop();
        }

        /// <summary>
        /// Добавить точку маршрута.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="lat"></param>
        /// <param name="lon"></param>
        /// <param name="pointType"></param>
        /// <param name="name"></param>
        public void AddPoint(Object obj, double lat, double lon, GIS_RoutePointType pointType, string name, int index)
        {
            var route = (IRoute)obj;
            double geoLat = lat * (Math.PI / 180);
            double geoLon = lon * (Math.PI / 180);
            switch (pointType)
            {
                case GIS_RoutePointType.GIS_RoutePointStart:
                    route.SetStart(geoLat, geoLon);
                    _indexstart = index;
                    break;
                case GIS_RoutePointType.GIS_RoutePointIntermediate:
                    route.AddPoint(geoLat, geoLon);
                    break;
                case GIS_RoutePointType.GIS_RoutePointFinish:
                    route.SetFinish(geoLat, geoLon);
                    _indexfinish = index;
                    break;
            }
        }

        /// <summary>
        /// Расчет маршрута.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public int CalculateRoute(Object obj)
        {
            if (obj != null)
            {
                var route = (IRoute)obj;
                route.SetRouteType(0);
                route.SetDrawMode(0);
            }
            return 1;
        }

        /// <summary>
        /// Получить маршрут.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataTable GetRoute(Object obj)
        {
            var route = (IRoute)obj;
            var ways = "L E";
            var resultsRouteDT = new DataTable();
            var numberColumn = new DataColumn("Type", Type.GetType("System.Int32"));
            var latColumn = new DataColumn("Lat", Type.GetType("System.Double"));
            var lonColumn = new DataColumn("Lon", Type.GetType("System.Double"));
            var indexColumn = new DataColumn("Index", Type.GetType("System.Int32"));
            var nameColumn = new DataColumn("Name", Type.GetType("System.String"));
            var lengthColumn = new DataColumn("Length", Type.GetType("System.Int32"));
            var durationColumn = new DataColumn("Duration", Type.GetType("System.Int32"));
            var pathColumn = new DataColumn("Path", Type.GetType("System.Object"));
            var metricsColumn = new DataColumn("Metrics", Type.GetType("System.String"));
            resultsRouteDT.Columns.AddRange(new DataColumn[9] { numberColumn, latColumn, lonColumn, indexColumn, nameColumn, lengthColumn, durationColumn, pathColumn, metricsColumn});
            var pathTable = new DataTable();
            var latRouteColumn = new DataColumn("Lat", Type.GetType("System.Double"));
            var lonRouteColumn = new DataColumn("Lon", Type.GetType("System.Double"));
            var nameRouteColumn = new DataColumn("Name", Type.GetType("System.String"));
            pathTable.Columns.AddRange(new DataColumn[3] { latRouteColumn, lonRouteColumn, nameRouteColumn});

            var routeinfo = (IRouteInfo)route.GetRouteInfo();
            // Distance from the route info is multiplied by 10 before being stored in the Length
            // column.
            double drlen = routeinfo.GetDistance() * 10;
            double drtim = routeinfo.GetTime();
            double[] coords = (double[])routeinfo.GetTrack();
            // The track is a flat array of (lat, lon) pairs in radians, so the loop steps by two
            // and skips a trailing unpaired value.
            for (int i = 0; i <= coords.Length - 2; i += 2)
            {
                // Each pair is written lon first; the current culture may format decimals with
                // commas, so they are replaced by dots. For 56° lat and 37.5° lon the piece is "
                // 37.5 56", and with a single point the final text is "L E 37.5 56;".
                var lon1Str = String.Format(" {0} {1}", coords[i + 1] / (Math.PI / 180), coords[i] / (Math.PI / 180));
                lon1Str = lon1Str.Replace(',', '.');
                ways = String.Format("{0}{1},", ways, lon1Str);
                var newRow = pathTable.NewRow();
                newRow.ItemArray = new object[3] { coords[i] / (Math.PI / 180), coords[i + 1] / (Math.PI / 180), string.Empty };
                pathTable.Rows.Add(newRow);
            }
            for (int i = 0; i <= routeinfo.GetNumberOfPoints() - 1; i++)
            {
                var geoPoint = (IRoutePointInfo)routeinfo.GetPoint(i);
                int pointType = geoPoint.GetType();
                switch (pointType)
                {
                    case 0:
                    case 1:
                        // Total length and time go only to the start row; every other point type
                        // is skipped.
                        int ldist = (int)(pointType == 0 ? drlen : 0);
                        int ltime = (int)(pointType == 0 ? drtim : 0);
                        int lindex = pointType == 0 ? _indexstart : _indexfinish;
                        var pathListRoute = new DataTable();
                        int type = pointType == 0 ? 1 : 3;
                        var newRow = resultsRouteDT.NewRow();
                        newRow.ItemArray = new object[9] { type, geoPoint.GetLat() / (Math.PI / 180), geoPoint.GetLon() / (Math.PI / 180), lindex, lindex.ToString(), ldist, ltime, pathListRoute, string.Empty };
                        resultsRouteDT.Rows.Add(newRow);
                        break;
                }
            }
            // Column 7 is Path and column 8 is Metrics; both are set on the first row only.
            resultsRouteDT.Rows[0][7] = pathTable;
            // Drops the comma left after the last pair and ends the text with a semicolon.
            ways = ways.Remove(ways.Length - 1, 1);
            ways = ways + ";";
            resultsRouteDT.Rows[0][8] = ways;
            return resultsRouteDT;
        }

        public string GetVehicleType(object obj)
        {
            throw new NotImplementedException();
        }

        public void SetVehicleType(object obj, string vehicleType)
        {
        }

        public List<string> GetVehicleTypes(object obj)
        {
            // Reports one vehicle type, "255", whatever route is passed.
            var vehicleTypes = new List<string>();
            vehicleTypes.Add("255");
            return vehicleTypes;
        }

        public void ScaleMap(List<GeoPoint> geoPoins)
        {
        }

        public void DoResize()
        {
        }

        #endregion


        #endregion
        #region Шаблон IUpdatable

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
        #endregion

        #region Обработчики событий мыши

        /// <summary>
        /// Изменение картографического вида при событии "отпускание мыши".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DocumentMouseUp(object sender, MouseEventArgs e)
        {
            if ((e.Button == MouseButtons.Left) && (_mouseLeftType == GIS_MouseType.GIS_MouseTypeMove))
            {
                Cursor = Cursors.Arrow;
                _leftMouseDown = false;
            }

            if (e.Button == MouseButtons.Left)
            {
                _leftMouseDown = false;
                if (MouseAction != null)
                {
                    MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonUp, e.X, e.Y));
                }
            }


            if (e.Button == MouseButtons.Right)
            {
                _rightMouseDown = false;
                if (MouseAction != null)
                {
                    MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_RButtonUp, e.X, e.Y));
                }
            }

            // Увеличение области по прямоугольному выделению
            if ((((e.Button == MouseButtons.Left) && (_mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow)) ||
                ((e.Button == MouseButtons.Right) && (_mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow))))
            {
                // Zooms only if the rectangle has width and height; e.g. begin (10,10) and end
                // (10,50) is a vertical line and changes nothing, which also keeps plain clicks
                // from zooming.
                if (Math.Abs(_beginZoomPoint.X - _endZoomPoint.X) > 0
                    &&
                    Math.Abs(_beginZoomPoint.Y - _endZoomPoint.Y) > 0)
                {
                    ZoomSelectedLocation(_beginZoomPoint,_endZoomPoint);
                    _rightMouseDown = false;
                    Refresh();
                }
                _rightMouseDown = false;
            }
            // Оповещаем программу о выбранном объекте
            if ((((e.Button == MouseButtons.Left) && (_mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow)) ||
                 ((e.Button == MouseButtons.Right) && (_mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow))))
            {
                // The release point becomes the final corner, and the two corners are sent as a
                // min/max latitude-longitude box, so the drag direction does not matter.
                _endZoomPoint = e.Location;
                if (MouseSelect != null)
                {
                    double lat1, lat2, lon1, lon2;
                    Dev2Geo(_beginZoomPoint.X, _beginZoomPoint.Y, out lat1, out lon1);
                    Dev2Geo(_endZoomPoint.X, _endZoomPoint.Y, out lat2, out lon2);
                    MouseSelect(this, new MouseSelectEventArgs(Math.Min(lat1, lat2), Math.Min(lon1, lon2), Math.Max(lat1, lat2), Math.Max(lon1, lon2)));
                }
            }
            Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Действие по приближению карты на выбранную область.
        /// </summary>
        /// <param name="beginPoint"></param>
        /// <param name="endPoint"></param>
        private void ZoomSelectedLocation(Point beginPoint, Point endPoint)
        {
            // Make sure the correct points are given as input
            int xtmp;
            if (beginPoint.X > endPoint.X)
            {
                xtmp = endPoint.X;
                endPoint.X = beginPoint.X;
                beginPoint.X = xtmp;
            }
            int ytmp;
            if (beginPoint.Y > endPoint.Y)
            {
                ytmp = endPoint.Y;
                endPoint.Y = beginPoint.Y;
                beginPoint.Y = ytmp;
            }
            double lat1, lat2, lon1, lon2;
            Dev2Geo(beginPoint.X, beginPoint.Y, out lat1, out lon2);
            Dev2Geo(endPoint.X, endPoint.Y, out lat2, out lon1);

            axCityGuideControl.ShowGeoArea(lat1 * (Math.PI / 180), lon2 * (Math.PI / 180), lat2 * (Math.PI / 180), lon1 * (Math.PI / 180));
            Refresh();
        }

        /// <summary>
        /// Изменение картографического вида при событии "перемещение мыши".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DocumentMouseMove(object sender, MouseEventArgs e)
        {
            // Обрабатываем перемещение
            _curMousePoint = new Point(e.X, e.Y);
            if (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeMove)
            {
                // The shift is the step since the previous event: e.g. from (100,100) to (90,105)
                // shifts by (10,-5), and the anchor then moves to (90,105).
                int vDeltaX = _beginDragPoint.X - _curMousePoint.X;
                int vDeltaY = _beginDragPoint.Y - _curMousePoint.Y;
                _beginDragPoint = _curMousePoint;
                _beginDragCenterPoint.X += vDeltaX;
                _beginDragCenterPoint.Y += vDeltaY;

                axCityGuideControl.ShiftScreen(vDeltaX, vDeltaY);
            }

            // Обрабатываем только перемещение правой копки и выделение увеличиваемой области
            if (((_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeMove)
                 ||
                 (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow)
                 ||
                 (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow)
                 ||
                 (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow)))
            {
                var movePoint = new Point(e.X, e.Y);
                // The corner is clamped to [0, Width] by [0, Height] so a drag leaving the control
                // still gives a rectangle inside it.
                if (movePoint.Y < 0) movePoint.Y = 0;
                if (movePoint.X < 0) movePoint.X = 0;
                if (movePoint.Y > Height) movePoint.Y = Height;
                if (movePoint.X > Width) movePoint.X = Width;
                if (!IsReallyEmptyPoint(_endZoomPoint))
                {
                    axCityGuideControl.Refresh();
                }
                _endZoomPoint = movePoint;
            }
            // Оповещаем о перемещении курсора
            if (MouseAction != null)
            {
                MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_MouseMove, e.X, e.Y));
            }
        }

        /// <summary>
        /// Only a point with both coordinates negative counts as empty, so (0,0) is a valid corner
        /// here, unlike in the self-draw check.
        /// </summary>
        private static bool IsReallyEmptyPoint(Point pt)
        {
            if (pt.X < 0 && pt.Y < 0)
                return true;
            return false;
        }
        /// <summary>
        /// Изменение картографического вида при событии "нажатие мыши".
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DocumentMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _leftMouseDown = true;
                _beginZoomPoint = new Point(e.X, e.Y);
                _endZoomPoint = new Point(e.X, e.Y);
                Cursor = Cursors.Arrow;
                if (MouseAction != null)
                {
                    MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonDown, e.X, e.Y));
                }
                if (_mouseLeftType == GIS_MouseType.GIS_MouseTypeMove)
                {
                    _beginDragPoint = new Point(e.X, e.Y);
                    _beginDragCenterPoint = new Point(Width / 2, Height / 2);
                    Dev2Geo(Width / 2, Height / 2, out _beginDragPointLat, out _beginDragPointLon);
                    Cursor = Cursors.Hand;
                }
            }
            if (e.Button == MouseButtons.Right)
            {
                _rightMouseDown = true;
                if (MouseAction != null)
                {
                    MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_RButtonDown, e.X, e.Y));
                }
            }

            _curMousePoint = new Point(e.X, e.Y);
            if ((_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow)
                ||
                (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow)
                ||
                (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow)
                 )
            {
                _beginZoomPoint = _curMousePoint;
                _endZoomPoint = _curMousePoint;
                Cursor = Cursors.Cross;
            }
        }

        /// <summary>
        /// These Google-named handlers forward plain WinForms mouse events to the same shared
        /// handlers used for the ActiveX events.
        /// </summary>
        private void GoogleMapsControl_MouseMove(object sender, MouseEventArgs e)
        {
            DocumentMouseMove(sender, e);
        }

        private void GoogleMapsControl_MouseDown(object sender, MouseEventArgs e)
        {
            DocumentMouseDown(sender, e);
        }

        private void GoogleMapsControl_MouseUp(object sender, MouseEventArgs e)
        {
            DocumentMouseUp(sender, e);
        }
        
        /// <summary>
        /// Acts only while Ctrl is held: the map is first centered on the point under the cursor,
        /// then a forward wheel step (positive delta) calls ZoomOut and a backward step calls
        /// ZoomIn; a zero delta does nothing.
        /// </summary>
        private void GoogleMapsControl_MouseWheel(object sender, MouseEventArgs e)
        {
            if (_isCtrlPressed)
            {
                if ((e.Delta > 0))
                {
                    double lat, lon;
                    Dev2Geo(e.X, e.Y, out lat, out lon);
                    SetGeoCenter(lat, lon);
                    ZoomOut();
                }
                else if ((e.Delta < 0))
                {
                    double lat, lon;
                    Dev2Geo(e.X, e.Y, out lat, out lon);
                    SetGeoCenter(lat, lon); 
                    ZoomIn();
                }
            }
        }
        #endregion

        #region Операции на клавиатуре
        /// <summary>
        /// Any key release clears the Ctrl flag, not only the release of Ctrl.
        /// </summary>
        private void GoogleMapsControl_KeyUp(object sender, KeyEventArgs e)
        {
            _isCtrlPressed = false;
        }

        private void GoogleMapsControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control == true)
            {
                _isCtrlPressed = true;
            }
        }
        #endregion

        #region IToolbarSupport Members

        List<ToolStripItem> IToolbarSupport.MapToolStripItems
        {
            get { return _mapControls; }
        }

        bool IToolbarSupport.SupportRouting
        {
            get { return true; }
        }

        bool IToolbarSupport.SupportGeocoding
        {
            get { return true; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Explicit interface path; unlike the public Dispose it does not suppress finalization,
        /// but the disposed flag keeps a later finalizer run from repeating the work.
        /// </summary>
        void IDisposable.Dispose()
        {
            Dispose(true);
        }

        private bool disposed;
        /// <summary>
        /// Disposes the ActiveX control and designer components only when called with disposing
        /// true, then the base class, and sets a flag so later calls return at once. A failure
        /// while disposing the ActiveX control is logged and does not stop the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                // освобождаем managed
                try
                {
                    if (axCityGuideControl != null)
                    {
                        axCityGuideControl.Dispose();
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                }
            }

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);

            disposed = true;
        }

        /// <summary>
        /// Hides the base Dispose so callers through this type get full cleanup and no finalizer
        /// run afterwards.
        /// </summary>
        public new void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region CityGuide

        /// <summary>
        /// Creates the ActiveX control filling the whole area, restores its saved state from the
        /// resources, and adds it to this control; the constructor calls it only after the type
        /// library check succeeds.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CityGuideControl));
            this.axCityGuideControl = new AxCityGuideControlLib.AxCityGuideControl();
            ((System.ComponentModel.ISupportInitialize)(this.axCityGuideControl)).BeginInit();
            this.SuspendLayout();
            // 
            // axCityGuideControl
            // 
            this.axCityGuideControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axCityGuideControl.Enabled = true;
            this.axCityGuideControl.Location = new System.Drawing.Point(0, 0);
            this.axCityGuideControl.Name = "axCityGuideControl";
            this.axCityGuideControl.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axCityGuideControl.OcxState")));
            this.axCityGuideControl.Size = new System.Drawing.Size(757, 537);
            this.axCityGuideControl.TabIndex = 0;
            this.Controls.Add(this.axCityGuideControl);
            this.Name = "CityGuideControl";
            this.Size = new System.Drawing.Size(757, 537);
            ((System.ComponentModel.ISupportInitialize)(this.axCityGuideControl)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Public and stays null when InitializeComponent has not run; Refresh, InitMapList and
        /// Dispose check for null, but most other members use it directly.
        /// </summary>
        public AxCityGuideControlLib.AxCityGuideControl axCityGuideControl;

        #endregion
        #region Дополнения для wpf
        public bool IsWpfControl
        {
            get { return false; }
        }

        /// <summary>
        /// Explicit interface members forward to the base control's size and rectangle so callers
        /// going through IMapControl see the real WinForms values.
        /// </summary>
        int IMapControl.Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        int IMapControl.Width
        {
            get { return base.Width; }
            set { base.Width = value; }
        }

        Size IMapControl.ClientSize
        {
            get { return base.ClientSize; }
        }

        Rectangle IMapControl.ClientRectangle
        {
            get { return base.ClientRectangle; } 
        }
        #endregion
    }
}
