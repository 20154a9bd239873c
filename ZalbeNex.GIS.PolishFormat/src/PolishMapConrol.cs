/*
 * Hosts a WPF map view inside a WinForms user control and exposes it through the map-control,
 * toolbar and plug-in interfaces. The constructor loads PolishMapConfig.xml and builds a hidden
 * map combo box, and BeginInit later creates the WPF control for the chosen map, puts it in the
 * ElementHost and fills the combo box. Mouse and self-draw events from the WPF control are
 * subscribed only when it raises StarterComplete. Those mouse events then drive panning,
 * zoom-window and select-window handling through shared press, end and button fields, while
 * OnPaint draws the rubber-band rectangle. Choosing another map in the combo box tears down and
 * rebuilds the WPF control, and many interface members return fixed values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Interop;
using Data;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Interface;
using static ZalbeNex.GIS.Interface.GIS_EventHandlers;
using ZalbeNex.GIS.Maps;
using ZalbeNex.GIS.PolishFormat.Properties;
using Control = System.Windows.Forms.Control;
using Point = System.Drawing.Point;
using UserControl = System.Windows.Forms.UserControl;
using View;
using System.Windows.Forms.Integration;

namespace ZalbeNex.GIS.PolishFormat
{
    public class PolishMapConrol : UserControl, IWpfMapControl, IMapControl, ISupportInitialize, IToolbarSupport, IGisPlugin
    {
        /// <summary>
        /// The hosted WPF control. It is null while a map switch is rebuilding it. CurScale,
        /// Dev2Geo, ZoomIn, Shift and others read its MapController without checking the control
        /// itself, so they need BeginInit to have run first.
        /// </summary>
        private PolishMapWpfControl _polishMapWpfControl;

        /// <summary>
        /// The setter only replaces the field. It does not move event subscriptions or change the
        /// ElementHost child.
        /// </summary>
        public PolishMapWpfControl PolishMapWpfControl
        {
            get => _polishMapWpfControl;
            set => _polishMapWpfControl = value;
        }

        /// <summary>
        /// Set from the config map count in the constructor and in SaveConfig, set by InitMapList,
        /// and cleared while a map switch is in progress.
        /// </summary>
        public bool MapsExist { get; set; }

        /// <summary>
        /// The live list handed to the host through IToolbarSupport.MapToolStripItems. It holds
        /// only the map combo box.
        /// </summary>
        private readonly List<ToolStripItem> _mapControls = new List<ToolStripItem>();
        private ToolStripComboBox _comboBoxMapType;
        /// <summary>
        /// Name of the current map, seeded from config. The drop-down handler compares against it
        /// to detect a real change.
        /// </summary>
        private string _selectedMap;
        /// <summary>
        /// Gate for setup. BeginInit returns at once when it is set, and InitMapList does nothing
        /// until it is set.
        /// </summary>
        private bool _isInitiated;
        /// <summary>
        /// By default the left button drags the map and the right button draws a zoom rectangle.
        /// </summary>
        private GIS_MouseType _mouseLeftType = GIS_MouseType.GIS_MouseTypeMove;
        private GIS_MouseType _mouseRightType = GIS_MouseType.GIS_MouseTypeZoomWindow;
        /// <summary>
        /// Selection fill with alpha 70 of 255, so the map stays visible under it. The frame brush
        /// below is opaque.
        /// </summary>
        private readonly SolidColorBrush _selectionBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(70, 41, 105, 171));
        private readonly SolidColorBrush _frameBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 51, 151, 255));

        /// <summary>
        /// Bridge that shows the WPF control inside this WinForms control. BeginInit adds it to
        /// Controls, and a map switch swaps its Child.
        /// </summary>
        private ElementHost _elementHost = new ElementHost()
        {
            Dock = DockStyle.Fill,
        };

        /// <summary>
        /// The order matters. The config must be loaded before AddMapControls, and the InitMapList
        /// call inside AddMapControls returns early because _isInitiated is still false. The combo
        /// box is therefore filled only later, in BeginInit.
        /// </summary>
        public PolishMapConrol()
        {
            PluginName = "PolishMaps";
            // The config path is built from the application base directory, not the current
            // working directory.
            _config = PolishMapsConfig.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PolishMapConfig.xml"));
            _selectedMap = _config.SelectedMap;
            InitializeComponent();
            AddMapControls();
            MapsExist = _config.Maps.Count() > 0;
        }
        /// <summary>
        /// Does nothing. The real setup happens in BeginInit.
        /// </summary>
        public void InitMap() { }

        /// <summary>
        /// Translates raw WPF mouse events into pan, zoom-window and select-window behaviour. It is
        /// subscribed only after StarterComplete, and it uses _beginZoomPoint, _endZoomPoint and
        /// the two button flags, which persist between calls.
        /// </summary>
        private void PolishMapWpfControlMouseAction(object sender, MouseActionEventArgs e)
        {
            // With no MouseAction subscriber the handler returns here, so panning, zoom-window and
            // select-window all stay inert.
            if (MouseAction == null) return;
            if (e.action == GIS_MouseAction.GIS_MouseMove)
            {
                // A move is raised once here with this control as sender, and again at the end
                // with the original sender and arguments.
                MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_MouseMove, e.x, e.y));
            }
            if (e.action == GIS_MouseAction.GIS_LButtonUp ||
                e.action == GIS_MouseAction.GIS_RButtonUp)
            {
                if (e.action == GIS_MouseAction.GIS_LButtonUp)
                {
                    _leftMouseDown = false;
                    if (_mouseLeftType == GIS_MouseType.GIS_MouseTypeMove)
                    {
                        Cursor = System.Windows.Forms.Cursors.Arrow;
                    }

                    // The release reaches the controller whatever the left-button mode is, not
                    // only in move mode.
                    _polishMapWpfControl.MapController.LeftButtonUpHandler(new System.Windows.Point(e.x, e.y));
                }
                else if (e.action == GIS_MouseAction.GIS_RButtonUp)
                {
                    // A right release always clears the flag and restores the arrow cursor,
                    // whatever the right-button mode.
                    _rightMouseDown = false;
                    Cursor = System.Windows.Forms.Cursors.Arrow;
                }

                if ((e.action == GIS_MouseAction.GIS_LButtonUp && _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow) ||
                    (e.action == GIS_MouseAction.GIS_RButtonUp && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow))
                {
                    // A rectangle with zero width or zero height never zooms, so a plain click
                    // leaves the view unchanged. _endZoomPoint changes only in the move branch
                    // below and in the select-window release. The rectangle therefore runs from
                    // the press point to the last point recorded there.
                    if (Math.Abs(_beginZoomPoint.X - _endZoomPoint.X) > 0 &&
                        Math.Abs(_beginZoomPoint.Y - _endZoomPoint.Y) > 0)
                    {
                        ZoomSelectedLocation(_beginZoomPoint, _endZoomPoint);
                    }

                    // The right-button flag is cleared here as well, also after a left-button
                    // zoom-window release.
                    _rightMouseDown = false;
                }

                if ((e.action == GIS_MouseAction.GIS_LButtonUp && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
                    (e.action == GIS_MouseAction.GIS_RButtonUp && _mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow))
                {
                    // In select-window mode the release point is the far corner, and the press
                    // point is the near one.
                    _endZoomPoint = new Point(e.x, e.y);
                    // Only with a subscriber. Without one, the release still updates _endZoomPoint
                    // but nothing is reported.
                    if (MouseSelect != null)
                    {
                        double lat1, lon1, lat2, lon2;

                        // Without a controller, Dev2Geo yields 0,0 for both corners, so the box
                        // collapses to a single point.
                        Dev2Geo(_beginZoomPoint.X, _beginZoomPoint.Y, out lat1, out lon1);
                        Dev2Geo(_endZoomPoint.X, _endZoomPoint.Y, out lat2, out lon2);

                        // The box is passed as south, west, north, east, whatever the direction
                        // of the drag.
                        MouseSelect(this,
                            new MouseSelectEventArgs(Math.Min(lat1, lat2), Math.Min(lon1, lon2), Math.Max(lat1, lat2), Math.Max(lon1, lon2)));
                    }
                }
            }
            else if (e.action == GIS_MouseAction.GIS_LButtonDown ||
                     e.action == GIS_MouseAction.GIS_RButtonDown)
            {
                // Both points start at the press position, so a later move grows the rectangle
                // from there. The hand cursor appears only in move mode.
                if (e.action == GIS_MouseAction.GIS_LButtonDown)
                {
                    _leftMouseDown = true;
                    _beginZoomPoint = new Point(e.x, e.y);
                    _endZoomPoint = new Point(e.x, e.y);
                    Cursor = System.Windows.Forms.Cursors.Arrow;
                    if (_mouseLeftType == GIS_MouseType.GIS_MouseTypeMove)
                    {
                        Cursor = System.Windows.Forms.Cursors.Hand;
                    }
                }

                // A right press only sets the flag here. Its rectangle start is set below, and
                // only for the zoom-window and select-window modes.
                if (e.action == GIS_MouseAction.GIS_RButtonDown)
                {
                    _rightMouseDown = true;
                }

                _curMousePoint = new Point(e.x, e.y);

                // In the select modes a press restarts the rectangle at the press point and shows
                // the cross cursor. The left button in zoom-window mode keeps the begin and end
                // points set just above.
                if ((_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow)
                    || (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow)
                    || (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow))
                {
                    _beginZoomPoint = _curMousePoint;
                    _endZoomPoint = _curMousePoint;
                    Cursor = System.Windows.Forms.Cursors.Cross;
                }
            }
            else if (e.action == GIS_MouseAction.GIS_MouseMove)
            {
                _curMousePoint = new Point(e.x, e.y);

                // Each move with the left button held in move mode goes to LeftButtonDownHandler
                // with the current point. The panning itself is left to the controller.
                if (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeMove)
                {
                    _polishMapWpfControl.MapController.LeftButtonDownHandler(new System.Windows.Point(e.x, e.y));
                }

                // The end point tracks the cursor in these cases. The right button in move mode
                // also updates it, although nothing else in this handler pans for the right
                // button.
                if ((_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeMove) ||
                    (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
                    (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow) ||
                    (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow))
                {
                    var point = new Point(e.x, e.y);
                    // The point is clamped to the control's bounds. With Width 800, x = -15
                    // becomes 0 and x = 900 becomes 800, so x may equal Width itself.
                    if (point.Y < 0) point.Y = 0;
                    if (point.X < 0) point.X = 0;
                    if (point.Y > Height) point.Y = Height;
                    if (point.X > Width) point.X = Width;

                    // The repaint runs OnPaint, which draws the rectangle from the live cursor
                    // position rather than from _endZoomPoint. It is skipped only while the
                    // previous end point has both coordinates negative.
                    if (!IsReallyEmptyPoint(_endZoomPoint))
                    {
                        Invalidate(false);
                    }

                    _endZoomPoint = point;
                }
            }

            if (MouseAction != null)
            {
                // The original event is forwarded to subscribers after this class has handled it.
                MouseAction(sender, e);
            }

            // Takes keyboard focus back to this control after every mouse event.
            Select();
        }
        /// <summary>
        /// Returns true only when both coordinates are negative. For example (-1,5) and Point.Empty
        /// (0,0) both count as not empty.
        /// </summary>
        private static bool IsReallyEmptyPoint(Point pt)
        {
            bool res = false;

            if (pt.X < 0 && pt.Y < 0)
            {
                return true;
            }

            return res;
        }
        /// <summary>
        /// Normalizes the corners so that begin is top-left and end is bottom-right. For example
        /// (300,50) and (100,200) become (100,50) and (300,200). Point is a struct passed by value,
        /// so the swaps affect only local copies. The method then converts both corners to geo
        /// coordinates and fits the map to them.
        /// </summary>
        private void ZoomSelectedLocation(Point beginPoint, Point endPoint)
        {
            if (beginPoint.X > endPoint.X)
            {
                var temp = endPoint.X;
                endPoint.X = beginPoint.X;
                beginPoint.X = temp;
            }

            if (beginPoint.Y > endPoint.Y)
            {
                var temp = endPoint.Y;
                endPoint.Y = beginPoint.Y;
                beginPoint.Y = temp;
            }

            double latBegin, lonBegin, latEnd, lonEnd;

            Dev2Geo(beginPoint.X, beginPoint.Y, out latBegin, out lonBegin);
            Dev2Geo(endPoint.X, endPoint.Y, out latEnd, out lonEnd);

            var points = new List<GeoPoint>();
            points.Add(new GeoPoint(latBegin, lonBegin));
            points.Add(new GeoPoint(latEnd, lonEnd));

            // ScaleMap takes its own minimum and maximum, so the order of the two geo points does
            // not matter there.
            ScaleMap(points);
            // The redraw happens only if WpfSelfDraw has a subscriber. See Refresh.
            Refresh();
        }
        /// <summary>
        /// Relays the WPF control's self-draw event to this control's WpfSelfDraw subscribers.
        /// </summary>
        private void PolishMapWpfControlWpfSelfDraw(object sender, SelfDrawWpfEventArgs e)
        {
            if (WpfSelfDraw != null)
            {
                WpfSelfDraw(sender, e);
            }
        }
        public new event MouseActionEventHandler MouseAction;
        /// <summary>
        /// Raised by the relay above, by Refresh and by SetGeoCenter.
        /// </summary>
        public new event SelfDrawWpfEventHandler WpfSelfDraw;
        public void RedrawMap()
        {
            if (_polishMapWpfControl != null)
            {
                _polishMapWpfControl.RedrawMap();
            }
        }
        /// <summary>
        /// With no WpfSelfDraw subscriber this does nothing at all, not even RedrawMap.
        /// </summary>
        public void Refresh()
        {
            if (WpfSelfDraw != null)
            {
                WpfSelfDraw(this, new SelfDrawWpfEventArgs());
                RedrawMap();
            }
        }
        /// <summary>
        /// Only Route instances are passed to the controller. Any other object, including null, is
        /// ignored.
        /// </summary>
        public void AddTrack(object route, IWpfMapControl mapControl, bool debug)
        {
            if (route is Route)
            {
                Route rt = route as Route;
                _polishMapWpfControl.MapController.AddTrack(rt, mapControl, debug);
            }
        }
        /// <summary>
        /// This and the other layer setters pass the canvas on only when both the WPF control and
        /// its controller exist. Calls made otherwise are dropped, not queued.
        /// </summary>
        public void SetTrackLayer(System.Windows.Controls.Canvas canvas)
        {
            if (_polishMapWpfControl != null && _polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.SetTrackLayer(canvas);
            }
        }
        public void SetVehicleLayer(System.Windows.Controls.Canvas canvas)
        {
            if (_polishMapWpfControl != null && _polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.SetVehicleLayer(canvas);
            }
        }
        public void SetSecondTrackLayer(System.Windows.Controls.Canvas canvas)
        {
            if (_polishMapWpfControl != null && _polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.SetSecondTrackLayer(canvas);
            }
        }
        public void SetZoneLayer(System.Windows.Controls.Canvas canvas)
        {
            if (_polishMapWpfControl != null && _polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.SetZoneLayer(canvas);
            }
        }
        public void SetMarkLayer(System.Windows.Controls.Canvas canvas)
        {
            if (_polishMapWpfControl != null && _polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.SetMarkLayer(canvas);
            }
        }
        public void SetPlayerLayer(System.Windows.Controls.Canvas canvas)
        {
            if (_polishMapWpfControl != null && _polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.SetPlayerLayer(canvas);
            }
        }
        /// <summary>
        /// When nothing is loaded, a new empty Canvas is returned instead of null. That canvas is
        /// not attached to any map.
        /// </summary>
        public System.Windows.Controls.Canvas GetZoneLayer()
        {
            if (_polishMapWpfControl != null && _polishMapWpfControl.MapController != null)
            {
                return _polishMapWpfControl.MapController.GetZoneLayer();
            }

            return new System.Windows.Controls.Canvas();
        }
        public void ClearUserLayers()
        {
            if (_polishMapWpfControl != null && _polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.ClearUserLayers();
            }
        }
        #region IGIS_MapControl Members
        public IMapControlConfig MapControlConfig
        {
            get { return _config; }
            // Any config that is not a PolishMapsConfig makes this cast throw
            // InvalidCastException.
            set { _config = (PolishMapsConfig)value; }
        }
        public Control Control
        {
            get { return this; }
        }
        public MapType MapType
        {
            get { return MapType.PolishFormat; }
        }
        public string DisplayName
        {
            get { return Resources.PolishMapConrol_DisplayName; }
        }
        public string MapName
        {
            get { return "PolishMaps"; }
            // The setter ignores its value, so MapName always reads "PolishMaps".
            set { }
        }
        public int MapAttached
        {
            // Always reports that a map is present, whatever MapsExist says.
            get { return (int)MapPresent.MAP_PRESENT_HAS_MAP; }
        }
        public double CurScale
        {
            get
            {
                // The getter maps the controller level to a scale value, and the setter maps a
                // scale value back to a level. The round trip is exact. Level 3 gives 800, and 800
                // lies in (400,800], so it maps back to level 3. With no controller the getter
                // returns 0.
                var res = _polishMapWpfControl.MapController != null ? ConvertToScoutZoomLevel(_polishMapWpfControl.MapController.Zoom) : 0;
                return res;
            }
            set
            {
                // The scale is mapped to a level band before it is assigned. For example, 5000
                // becomes level 8. There is no null check on the controller here.
                var zoom = (int)ConvertToGoogleZoomLevel(value);
                _polishMapWpfControl.MapController.Zoom = zoom;
            }
        }
        public void Dev2Geo(int x, int y, out double lat, out double lon)
        {
            // Without a controller, every device point converts to lat 0, lon 0.
            if (_polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.Display2Geo(x, y, out lat, out lon);
            }
            else
            {
                lat = 0;
                lon = 0;
            }
        }
        /// <summary>
        /// Without a controller, every geo point converts to device 0,0.
        /// </summary>
        public void Geo2Dev(double lat, double lon, out int x, out int y)
        {
            if (_polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.Geo2Display(lat, lon, out x, out y);
            }
            else
            {
                x = 0;
                y = 0;
            }
        }
        /// <summary>
        /// Re-centres without changing the zoom. WpfSelfDraw is raised even when there is no
        /// controller, but RedrawMap is not called.
        /// </summary>
        public void SetGeoCenter(double lat, double lon)
        {
            if (_polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.SetGeoSenter(lat, lon);
            }

            if (WpfSelfDraw != null)
            {
                WpfSelfDraw(this, new SelfDrawWpfEventArgs());
            }
        }
        /// <summary>
        /// Returns the same fixed box every time, regardless of the loaded map.
        /// </summary>
        public GeoFrame GetGeoFrame()
        {
            var res = new GeoFrame
            {
                NorthLat = 90,
                SouthLat = 0,
                WestLon = 0,
                EastLon = 179.9,
            };
            return res;
        }
        public void AddMap(string path) { }
        public double GetMeasure(double[] dist)
        {
            // The first four elements are passed in order to GeoHelper.CalcStage. An array with
            // fewer than four elements throws IndexOutOfRangeException.
            return Scout.Common.Geo.GeoHelper.CalcStage(dist[0], dist[1], dist[2], dist[3]);
        }
        public string FindNearestAddress(double lat, double lon) { return ""; }
        public int SearchAddress(string address, out double lat2, out double lon2)
        {
            lat2 = 0;
            lon2 = 0;
            return 0;
        }
        public DataTable Search(string context) { return new DataTable(); }
        public void Overview()
        {
            // Centres on lat 60, lon 30 and keeps the current zoom.
            SetGeoCenter(60, 30);
        }
        public int GetMapList(out string[] maplist)
        {
            // Always reports failure with -1 and an empty list.
            maplist = new string[0];
            return -1;
        }
        /// <summary>
        /// Lower levels mean smaller scale numbers in ConvertToScoutZoomLevel, so ZoomIn decrements
        /// the level. Going from level 10 to 9 moves CurScale from 10000 to 8000. Neither zoom
        /// direction is bounded here.
        /// </summary>
        public void ZoomIn()
        {
            if (_polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.Zoom -= 1;
            }
        }
        public void ZoomOut()
        {
            if (_polishMapWpfControl.MapController != null)
            {
                _polishMapWpfControl.MapController.Zoom += 1;
            }
        }
        public DataTable GetInfoRect(double southLat, double westLon, double northLat, double eastLon)
        {
            return null;
        }
        public void SelectObject(int code, int param) { }
        /// <summary>
        /// The geo bounds, w, h and m are ignored. The control is captured at its current Width and
        /// Height and saved as a BMP, and the bitmap is disposed after the save.
        /// </summary>
        public void GetBitmap(string fileName, double north, double west, double south, double east, int w, int h, int m)
        {
            using (Bitmap bmp = new Bitmap(Width, Height))
            {
                DrawToBitmap(bmp, new System.Drawing.Rectangle(0, 0, Width, Height));
                bmp.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }
        public IGISRoute CreateGWRoute(string mapName) { return null; }
        public UserControl SettingsView
        {
            get { return null; }
            set { }
        }
        public new event SelfDrawEventHandler SelfDraw;
        protected virtual void OnSelfDraw(SelfDrawEventArgs e)
        {
            // Copying to a local means a subscriber removed between the check and the call cannot
            // cause a null invocation.
            var handler = SelfDraw;
            if (handler != null)
            {
                handler(this, e);
            }
        }
        /// <summary>
        /// Raised when a select-window drag is released, with the box ordered south, west, north,
        /// east.
        /// </summary>
        public event MouseSelectEventHandler MouseSelect;
        public DataTable GetInfo(double lat, double lon)
        {
            return null;
        }
        public bool ShowScrollBars
        {
            get { return true; }
            set { }
        }
        /// <summary>
        /// A new mode takes effect from the next mouse event that checks it, including the release
        /// of a drag already under way.
        /// </summary>
        public GIS_MouseType MouseLeftType
        {
            get { return _mouseLeftType; }
            set { _mouseLeftType = value; }
        }
        public GIS_MouseType MouseRightType
        {
            get { return _mouseRightType; }
            set { _mouseRightType = value; }
        }
        public bool SupportRstCorrection
        {
            get { return false; }
        }
        public DataTable GetAliasCodes() { return new DataTable(); }
        /// <summary>
        /// With two or more points, the bounding box's north-west corner (latMax, lonMin) and
        /// south-east corner (latMin, lonMax) go to GetMaxZoomToFitRect. For example, (50,10) and
        /// (52,14) give corners (52,10) and (50,14) and centre (51,12). An empty list does nothing,
        /// and a null list throws.
        /// </summary>
        public void ScaleMap(List<GeoPoint> geoPoins)
        {
            if (geoPoins.Count > 1)
            {
                var latMin = geoPoins.Min(o => o.Lat);
                var lonMin = geoPoins.Min(o => o.Lon);
                var latMax = geoPoins.Max(o => o.Lat);
                var lonMax = geoPoins.Max(o => o.Lon);

                var lonWidth = Math.Abs(lonMax - lonMin);
                var latWidth = Math.Abs(latMax - latMin);

                var zoom = _polishMapWpfControl.MapController.GetMaxZoomToFitRect(new global::Data.Node((Lat)latMax, (Lon)lonMin), new global::Data.Node((Lat)latMin, (Lon)lonMax));

                // A returned zoom of 0 or less leaves both the centre and the zoom unchanged. The
                // centre is set before the zoom, so WpfSelfDraw fires at the old zoom.
                if (zoom > 0)
                {
                    SetGeoCenter(latMin + latWidth / 2, lonMin + lonWidth / 2);
                    _polishMapWpfControl.MapController.Zoom = zoom;
                }
            }
            else if (geoPoins.Count == 1)
            {
                // A single point only re-centres the map and keeps the zoom.
                SetGeoCenter(geoPoins[0].Lat, geoPoins[0].Lon);
            }
        }
        public void DoResize() { }
        /// <summary>
        /// Each PointF is read with X as latitude and Y as longitude. The output keeps the input
        /// order and count, and yields (0,0) for every point when there is no controller.
        /// </summary>
        public List<Point> BatchGeo2Dev(List<PointF> points)
        {
            var res = new List<Point>();

            foreach (var point in points)
            {
                int x, y;
                Geo2Dev(point.X, point.Y, out x, out y);
                res.Add(new Point(x, y));
            }

            return res;
        }
        /// <summary>
        /// The current config is saved and then reloaded from PolishMapConfig.xml, replacing the
        /// object. MapsExist is recomputed, but the combo box is refilled only by InitMapList,
        /// which is not called here.
        /// </summary>
        public void SaveConfig()
        {
            if (_config != null)
                _config.Save();
            _config = PolishMapsConfig.Load(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PolishMapConfig.xml"));
            MapsExist = _config.Maps.Count() > 0;

        }
        #endregion
        // Interface IWpfMapControl
        #region IWpfMapControl implementation
        private void AddMapControls()
        {
            // The combo box starts hidden and becomes visible only when InitMapList finds at least
            // one map. Called from the constructor, InitMapList returns early because _isInitiated
            // is still false.
            _comboBoxMapType = new ToolStripComboBox()
            {
                FlatStyle = FlatStyle.Popup,
                DropDownStyle = ComboBoxStyle.DropDownList,
                Margin = new Padding(4),
                Name = "_comboBoxMapType",
                Size = new System.Drawing.Size(165, 24),
                Anchor = AnchorStyles.Right | AnchorStyles.Top,
            };
            _comboBoxMapType.Visible = false;

            _mapControls.Add(_comboBoxMapType);
            InitMapList();
        }
        /// <summary>
        /// Rebuilds the combo box from the config. It selects the item whose name equals
        /// config.SelectedMap, or the first item when none matches.
        /// </summary>
        public void InitMapList()
        {
            if (!_isInitiated) return;

            if (_comboBoxMapType.ComboBox != null)
            {
                _comboBoxMapType.ComboBox.SuspendLayout();

                // The items are cleared first, so refilling never leaves duplicates.
                _comboBoxMapType.Items.Clear();

                ListItem selectedListItem = null;

                if (_config.Maps.Count > 0)
                {
                    _comboBoxMapType.Visible = true;

                    foreach (var mapInfo in _config.Maps)
                    {
                        // The map path travels in the item's Data. The drop-down handler reads it
                        // back to load the map.
                        var item = new ListItem(mapInfo.Name, mapInfo.Path);

                        _comboBoxMapType.Items.Add(item);

                        if (_config.SelectedMap == mapInfo.Name)
                        {
                            selectedListItem = item;
                        }
                    };

                    if (selectedListItem != null)
                    {
                        _comboBoxMapType.SelectedItem = selectedListItem;
                    }
                    else if (_comboBoxMapType.Items.Count > 0)
                    {
                        _comboBoxMapType.SelectedIndex = 0;
                    }

                    _comboBoxMapType.ComboBox.DropDownClosed += ComboBoxMapTypeDropDownClosed;
                    _comboBoxMapType.ComboBox.ResumeLayout(false);
                    MapsExist = true;
                }
                else
                {
                    // With no maps, the items are left cleared and the combo box visibility is not
                    // changed.
                    MapsExist = false;
                }
            }
        }
        /// <summary>
        /// Acts only when the selected text differs from _selectedMap. It saves the choice,
        /// detaches from and disposes the old control's controller, builds a new WPF control, loads
        /// the map and reattaches it to the host. Mouse and draw events resume only after the new
        /// control raises StarterComplete.
        /// </summary>
        private void ComboBoxMapTypeDropDownClosed(object sender, EventArgs e)
        {
            if (_comboBoxMapType.ComboBox != null)
            {
                if (_comboBoxMapType.SelectedItem != null)
                {
                    var selectedMap = _comboBoxMapType.SelectedItem.ToString();
                    if (_selectedMap != selectedMap)
                    {
                        _selectedMap = selectedMap;
                        string path = (string)((ListItem)_comboBoxMapType.SelectedItem).Data;
                        _config.SelectedMap = selectedMap;
                        _config.Save();

                        // The old control is unsubscribed before disposal, so its events no longer
                        // reach this class.
                        _polishMapWpfControl.MouseAction -= PolishMapWpfControlMouseAction;
                        _polishMapWpfControl.WpfSelfDraw -= PolishMapWpfControlWpfSelfDraw;
                        _polishMapWpfControl.StarterComplete -= StarterCompleteEventHandler;

                        if (_polishMapWpfControl.MapController != null)
                        {
                            _polishMapWpfControl.MapController.Dispose();
                        }

                        _polishMapWpfControl = null;
                        _elementHost.Child = null;
                        // The flag is cleared during the rebuild and set again before InitMapList
                        // below, so that call refills the list.
                        _isInitiated = false;
                        MapsExist = false;
                        SuspendLayout();

                        if (_selectedMap != null)
                        {
                            // Runs a full collection and waits for finalizers, so the old
                            // control's memory can be reclaimed before the new map loads.
                            GC.Collect();
                            GC.WaitForPendingFinalizers();

                            _polishMapWpfControl = new PolishMapWpfControl(path);
                            _polishMapWpfControl.LoadMap(path);
                            _isInitiated = true;

                            InitMapList();
                        }
                        else
                        {
                            // Builds a control with no map loaded.
                            _polishMapWpfControl = new PolishMapWpfControl();
                            _isInitiated = true;
                        }

                        _elementHost.Child = _polishMapWpfControl;

                        ResumeLayout();

                        // Subscribed only after the control is attached to the host. Mouse
                        // handling stays off until this event fires.
                        _polishMapWpfControl.StarterComplete += StarterCompleteEventHandler;
                        Select();
                    }
                }

                // Runs after every close, even when the selection did not change, so closing the
                // list always re-centres the map.
                Overview();
            }
        }

        public bool IsWpfControl
        {
            get { return true; }
        }
        public void Shift() {
            // There is no null check, so this needs a loaded controller.
            _polishMapWpfControl.MapController.Shift();
        }

        #endregion
        #region Dev-Map interaction stubs
        /// <summary>
        /// Skipped when _beginZoomPoint is (0,0), so a press exactly at the top-left corner draws
        /// no rectangle. Begin (100,50) with the cursor at (40,120) gives a margin of (40,50), a
        /// width of 60 and a height of 70.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (_beginZoomPoint != Point.Empty)
            {
                // && binds tighter than ||. The rectangle is drawn while the right button is down
                // in any mode, or while the left button is down in select-window or zoom-window mode.
                if (_rightMouseDown || _leftMouseDown && (_mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow || _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow))
                {

                    var curMousePos = PointToClient(MousePosition);
                    var canvas = new System.Windows.Controls.Canvas();
                    var rect = new System.Windows.Shapes.Rectangle()
                    {
                        Height = Math.Abs(curMousePos.Y - _beginZoomPoint.Y),
                        Width = Math.Abs(curMousePos.X - _beginZoomPoint.X),
                        Stroke = _frameBrush,
                        StrokeThickness = 1,
                        Fill = _selectionBrush,
                        Margin = new System.Windows.Thickness(Math.Min(_beginZoomPoint.X, curMousePos.X), Math.Min(_beginZoomPoint.Y, curMousePos.Y), 0, 0),
                    };
                    canvas.Children.Add(rect);

                    // Each paint builds a new canvas and hands it to SetSelectionLayer, replacing
                    // the previous rectangle.
                    _polishMapWpfControl.MapController.SetSelectionLayer(canvas);
                }
            }
        }
        #endregion
        #region ISupportInitialize Members
        /// <summary>
        /// Does nothing once initialised. It prefers the config map named _selectedMap, falls back
        /// to the first map, and with no maps builds an empty control. The ElementHost joins
        /// Controls here rather than in the constructor.
        /// </summary>
        public new void BeginInit()
        {
            if (_isInitiated) return;

            MapInfo curConfig = null;
            if (_config.Maps.Count > 0)
            {
                var selectedMaps = _config.Maps.Where(m => m.Name == _selectedMap);
                curConfig = selectedMaps.Count() > 0 ? selectedMaps.First() : _config.Maps.First();
            }
            
            SuspendLayout();
            Controls.Add(_elementHost);
            if (curConfig != null)
            {
                _polishMapWpfControl = new PolishMapWpfControl(curConfig.Path);
                _polishMapWpfControl.LoadMap(curConfig.Path);
                // The flag must be set before InitMapList, or that call would return without
                // filling the list.
                _isInitiated = true;
                InitMapList();
            }
            else
            {
                _polishMapWpfControl = new PolishMapWpfControl();
                _isInitiated = true;
            }

            _elementHost.Child = _polishMapWpfControl;
            ResumeLayout();
            // This is subscribed last. Until StarterComplete fires, no mouse or self-draw events
            // are relayed.
            _polishMapWpfControl.StarterComplete += StarterCompleteEventHandler;
            Select();
        }

        /// <summary>
        /// Wires the mouse and self-draw relays only once the WPF control reports it has started.
        /// </summary>
        private void StarterCompleteEventHandler(object sender, IMapController mapcontroller)
        {
            _polishMapWpfControl.WpfSelfDraw += PolishMapWpfControlWpfSelfDraw;
            _polishMapWpfControl.MouseAction += PolishMapWpfControlMouseAction;
        }

        /// <summary>
        /// Does nothing. All setup happens in BeginInit.
        /// </summary>
        public new void EndInit() { }
        #endregion
        #region Static Methods
        /// <summary>
        /// The bands are half-open, (lower, upper], and each ends at the scale its level reads as in
        /// ConvertToScoutZoomLevel. For example, 5000 maps to 8 and 250 maps to 1. Anything up to
        /// 250, including negative values, maps to 1, and anything above 430000 maps to 29. The
        /// final return is reached only by NaN, because every comparison with NaN is false.
        /// </summary>
        private static double ConvertToGoogleZoomLevel(double zoom)
        {
            if (zoom <= 250)
                return 1;
            if (zoom > 250 && zoom <= 400)
                return 2;
            if (zoom > 400 && zoom <= 800)
                return 3;
            if (zoom > 800 && zoom <= 1000)
                return 4;
            if (zoom > 1000 && zoom <= 1800)
                return 5;
            if (zoom > 1800 && zoom <= 2500)
                return 6;
            if (zoom > 2500 && zoom <= 4000)
                return 7;
            if (zoom > 4000 && zoom <= 6000)
                return 8;
            if (zoom > 6000 && zoom <= 8000)
                return 9;
            if (zoom > 8000 && zoom <= 10000)
                return 10;
            if (zoom > 10000 && zoom <= 12000)
                return 11;
            if (zoom > 12000 && zoom <= 16000)
                return 12;
            if (zoom > 16000 && zoom <= 20000)
                return 13;
            if (zoom > 20000 && zoom <= 25000)
                return 14;
            if (zoom > 25000 && zoom <= 30000)
                return 15;
            if (zoom > 30000 && zoom <= 34000)
                return 16;
            if (zoom > 34000 && zoom <= 43000)
                return 17;
            if (zoom > 43000 && zoom <= 55000)
                return 18;
            if (zoom > 55000 && zoom <= 66000)
                return 19;
            if (zoom > 66000 && zoom <= 88000)
                return 20;
            if (zoom > 88000 && zoom <= 110000)
                return 21;
            if (zoom > 110000 && zoom <= 132000)
                return 22;
            if (zoom > 132000 && zoom <= 160000)
                return 23;
            if (zoom > 160000 && zoom <= 200000)
                return 24;
            if (zoom > 200000 && zoom <= 250000)
                return 25;
            if (zoom > 250000 && zoom <= 310000)
                return 26;
            if (zoom > 310000 && zoom <= 375000)
                return 27;
            if (zoom > 375000 && zoom <= 430000)
                return 28;
            if (zoom > 430000)
            {
                return 29;
            }

            return 10;
        }
        /// <summary>
        /// Matches exact levels 1 to 29. Anything else, such as 0 or 7.5, gives 1000000. The round
        /// trip holds at the top: level 29 gives 500000, and 500000 maps back to 29, as does
        /// 1000000.
        /// </summary>
        private static double ConvertToScoutZoomLevel(double zoom)
        {
            if (zoom == 1)
                return 250;
            if (zoom == 2)
                return 400;
            if (zoom == 3)
                return 800;
            if (zoom == 4)
                return 1000;
            if (zoom == 5)
                return 1800;
            if (zoom == 6)
                return 2500;
            if (zoom == 7)
                return 4000;
            if (zoom == 8)
                return 6000;
            if (zoom == 9)
                return 8000;
            if (zoom == 10)
                return 10000;
            if (zoom == 11)
                return 12000;
            if (zoom == 12)
                return 16000;
            if (zoom == 13)
                return 20000;
            if (zoom == 14)
                return 25000;
            if (zoom == 15)
                return 30000;
            if (zoom == 16)
                return 34000;
            if (zoom == 17)
                return 43000;
            if (zoom == 18)
                return 55000;
            if (zoom == 19)
                return 66000;
            if (zoom == 20)
                return 88000;
            if (zoom == 21)
                return 110000;
            if (zoom == 22)
                return 132000;
            if (zoom == 23)
                return 160000;
            if (zoom == 24)
                return 200000;
            if (zoom == 25)
                return 250000;
            if (zoom == 26)
                return 310000;
            if (zoom == 27)
                return 375000;
            if (zoom == 28)
                return 430000;
            if (zoom == 29)
                return 500000;

            return 1000000;
        }
        #endregion
        /// <summary>
        /// The live list is exposed, so the host sees the combo box built in AddMapControls.
        /// </summary>
        List<ToolStripItem> IToolbarSupport.MapToolStripItems { get { return _mapControls; } }
        bool IToolbarSupport.SupportRouting { get { return false; } }
        bool IToolbarSupport.SupportGeocoding { get { return false; } }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose disposes child controls, which include the ElementHost once BeginInit
            // has added it.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "PolishMapConrol";
            ResumeLayout(false);
        }
        #endregion

        #region IMapControl Members

        /// <summary>
        /// Forwards to the WinForms Height. Setting it resizes the control.
        /// </summary>
        int IMapControl.Height
        {
            get
            {
                return Height;
            }
            set
            {
                Height = value;
            }
        }

        int IMapControl.Width
        {
            get
            {
                return Width;
            }
            set
            {
                Width = value;
            }
        }

        System.Drawing.Size IMapControl.ClientSize => ClientSize;

        System.Drawing.Rectangle IMapControl.ClientRectangle => ClientRectangle;

        public void GetMapInfo(out object typeMap, out int scale, out object paGeoFrame, out object paMetreFrame)
        {
            // The frame is the one GetGeoFrame gives, ordered west, north, east, south.
            var frame = GetGeoFrame();
            // CurScale is truncated to an int. For example, level 8 gives 6000. This throws if the
            // WPF control has not been created.
            scale = (int)CurScale;
            typeMap = MapType.PolishFormat;
            paGeoFrame = new[] { frame.WestLon, frame.NorthLat, frame.EastLon, frame.SouthLat };
            // The metre frame is four zeros.
            paMetreFrame = new double[4];
        }

        public string GetMapName(string path)
        {
            // Returns the path unchanged.
            return path;
        }

        /// <summary>
        /// This and the following members return empty tables, null or empty results, or do
        /// nothing.
        /// </summary>
        public DataTable GetAliasAttributes()
        {
            return new DataTable();
        }

        public IGisObject GetObject(int code)
        {
            return null;
        }

        public double[] GetObjectMetrics(out object paLen, object obj)
        {
            paLen = null;
            return new double[0];
        }

        public void MarkObject(object obj, int value)
        {
        }

        #endregion

        #region Routing: the Polish map has none

        public void DeletePoints(object obj)
        {
        }

        public void AddPoint(object obj, double lat, double lon, GIS_RoutePointType pointType, string name, int index)
        {
        }

        /// <summary>
        /// Always returns -1, and GetRoute below always returns null, whatever object is passed.
        /// </summary>
        public int CalculateRoute(object obj)
        {
            return -1;
        }

        public DataTable GetRoute(object obj)
        {
            return null;
        }

        public string GetVehicleType(object obj)
        {
            return "";
        }

        public void SetVehicleType(object obj, string vehicleType)
        {
        }

        public List<string> GetVehicleTypes(object obj)
        {
            return new List<string>();
        }

        #endregion

        #region IGisPlugin

        /// <summary>
        /// Set to "PolishMaps" in the constructor.
        /// </summary>
        public string PluginName { get; set; }

        public IGisPluginHost Host { get; set; }

        /// <summary>
        /// The map registers itself with the host that found it among the plug-ins.
        /// </summary>
        public bool Initialize(IGisPluginHost host)
        {
            // Host is stored before Register, so it stays set even when registration reports
            // false.
            Host = host;
            return host.Register(this);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private PolishMapsConfig _config;
        /// <summary>
        /// True from a left press until its release, as tracked by the mouse handler.
        /// </summary>
        private bool _leftMouseDown;
        /// <summary>
        /// The press position in client coordinates. It is (0,0) until the first press, which
        /// OnPaint treats as no rectangle.
        /// </summary>
        private Point _beginZoomPoint;
        /// <summary>
        /// True from a right press until its release, or until a zoom-window release of either
        /// button.
        /// </summary>
        private bool _rightMouseDown;
        /// <summary>
        /// The last clamped move position, or the select-window release point. It is the far corner
        /// used for zooming and selection.
        /// </summary>
        private Point _endZoomPoint;
        /// <summary>
        /// The last press or move position. The select and zoom modes restart the rectangle from
        /// it.
        /// </summary>
        private Point _curMousePoint;
    }
}
