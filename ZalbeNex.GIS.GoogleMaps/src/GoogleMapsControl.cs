/*
 * Wraps the GMap.NET Windows Forms map control as a plug-in web tile map for the host's GIS
 * interfaces. The constructor loads an XML config from the application folder, sets up the shared
 * GMaps singleton (language, caches, access mode, tile versions, proxy) and then the control
 * itself, and builds a map-type combo box that the host places on its toolbar. Mouse handlers keep
 * button-down flags and two corner points; these drive dragging, a rubber-band rectangle drawn in
 * OnPaintEtc, and zoom or selection on release, and they raise the host's mouse events. Host scale
 * values are turned into tile zoom levels through two lookup tables. The view position, zoom and
 * chosen map type are written back to the config file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GMap.NET;
using GMap.NET.CacheProviders;
using GMap.NET.WindowsForms;
using NLog;
using CytaNex.ProxyClient;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS.GoogleMaps.Properties;
using ZalbeNex.GIS.Interface;
using static ZalbeNex.GIS.Interface.GIS_EventHandlers;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;

namespace ZalbeNex.GIS.GoogleMaps
{
	using MapType = GMap.NET.MapType;
	/// <summary>
	/// Exposed to COM. Many interface members return fixed values or do nothing, because the web
	/// map has no objects, routing or geocoding of its own.
	/// </summary>
	[ComVisible(true)]
	public class GoogleMapsControl : GMapControl, IMapControl, IToolbarSupport, IGisPlugin, System.ComponentModel.ISupportInitialize
	{
		/// <summary>
		/// All logging from this control goes to the "GoogleMaps" logger.
		/// </summary>
		private readonly Logger _logger = LogManager.GetLogger("GoogleMaps");
		private readonly Color _frameColor;
		private readonly Pen _framePen;
		/// <summary>
		/// Holds the items the host puts on its toolbar through IToolbarSupport.MapToolStripItems;
		/// AddMapControls adds the map-type combo box here.
		/// </summary>
		private readonly List<ToolStripItem> _mapControls = new List<ToolStripItem>();
		/// <summary>
		/// Fill for the rubber-band rectangle, made from _selectionColor, whose alpha of 70 lets
		/// the map show through.
		/// </summary>
		private readonly Brush _selectionBrush;
		private readonly Color _selectionColor;
		/// <summary>
		/// Corner where a rubber-band drag started, in control pixels; set on mouse down.
		/// </summary>
		private Point _beginZoomPoint;
		private ToolStripComboBox _comboBoxMapType;
		private Point _curMousePoint;
		/// <summary>
		/// Moving corner of the rubber band; mouse move keeps it clamped to the control's bounds.
		/// </summary>
		private Point _endZoomPoint;
		/// <summary>
		/// By default the left button drags the map and the right button draws a zoom window; the
		/// host can change both through MouseLeftType and MouseRightType.
		/// </summary>
		private GIS_MouseType _mouseLeftType = GIS_MouseType.GIS_MouseTypeMove;
		private GIS_MouseType _mouseRightType = GIS_MouseType.GIS_MouseTypeZoomWindow;
		/// <summary>
		/// Set on button down and cleared on button up or double-click; mouse move and OnPaintEtc
		/// read them to tell a rectangle drag from a plain move.
		/// </summary>
		private bool _leftMouseDown;
		private bool _rightMouseDown;
		/// <summary>
		/// Loaded in the constructor and saved again when the map type changes, in SaveConfig and
		/// in Dispose.
		/// </summary>
		private GoogleMapsConfig _config;
		private MapSettingsView _settingsView;

		public GoogleMapsControl()
		{
			PluginName = "GoogleMaps";
			// The config file sits in the application base folder. Loading comes first because
			// every step below reads it.
			_config = GoogleMapsConfig.Load(
				string.Format("{0}GoogleMapsConfig.xml", AppDomain.CurrentDomain.BaseDirectory));
			// An empty or missing visibility list is replaced with defaults, which are also
			// written to disk.
			if (_config.MapVisibility == null || _config.MapVisibility.Count == 0)
			{
				CreateDefaultVisibility();
			}

			// An empty culture name is the invariant culture. Only ru-RU switches tiles to
			// Russian; every other culture keeps the GMaps default language.
			if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "")
			{
				//При тестировании через MSTest
				GMaps.Instance.Language = LanguageType.English;
			}
			else if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "ru-RU")
			{
				GMaps.Instance.Language = LanguageType.Russian;
			}

			// Route, geocoder and placemark results are not cached, but tiles are kept in memory.
			// These settings live on the shared GMaps instance, so they affect every map in the
			// process.
			GMaps.Instance.UseRouteCache = false;
			GMaps.Instance.UseGeocoderCache = false;
			GMaps.Instance.UsePlacemarkCache = false;
			GMaps.Instance.UseMemoryCache = true;
			GMaps.Instance.Mode = _config.AccessMode;

			SetMapsVersion();

			SetGmapCacheProvider();

			DragButton = MouseButtons.Left;
			MouseWheelZoomType = MouseWheelZoomType.MousePositionWithoutCenter;
			MapScaleInfoEnabled = false;

			if (_config.UseCustomCacheLocation)
			{
				CacheLocation = _config.CacheLocation;
			}

			// Zoom is limited to levels 2 through 17, even though the scale conversions also yield
			// levels up to 20.
			MinZoom = 2;
			MaxZoom = 17;

			// If the saved map type is hidden, the first visible entry is used instead. At least
			// one entry must be visible here, since First needs a match.
			bool mapVisible = _config.MapVisibility.IsVisible(_config.MapType);
			if (!mapVisible && _config.MapVisibility != null)
			{
				_config.MapType = _config.MapVisibility.Where(o => o.Visible).First().MapType;
			}

			MapType = _config.MapType;
			Zoom = _config.ZoomLevel;
			Position = _config.LastPosition;
			CanDragMap = true;
			Location = new System.Drawing.Point(4, 19);
			Margin = new System.Windows.Forms.Padding(4);
			MarkersEnabled = false;
			Name = "MainMap";
			RoutesEnabled = false;
			Size = new System.Drawing.Size(758, 771);

			TabIndex = 0;

			// Creates and fills the combo box. It must run before GetBitmap or InitMapList use
			// _comboBoxMapType.
			AddMapControls();

			_selectionColor = Color.FromArgb(70, 41, 105, 171);
			_selectionBrush = new SolidBrush(_selectionColor);
			_frameColor = Color.FromArgb(51, 151, 255);
			_framePen = new Pen(_frameColor);
			
			// The proxy is applied last, from the network settings in the loaded config.
			SetProxy();
		}

		private void SetGmapCacheProvider()
		{
			// A blank connection string means no SQL Server cache; tiles then use only the memory
			// cache and the default second-level cache.
			if (string.IsNullOrWhiteSpace(_config.GmapCacheDatabaseConnectionString))
			{
				return;
			}
			try
			{
				var msSQLCache = new MsSQLPureImageCache {ConnectionString = _config.GmapCacheDatabaseConnectionString};
				// If Initialize throws, the cache is not installed; the error is logged and the
				// map keeps working without it.
				msSQLCache.Initialize();
				GMaps.Instance.ImageCacheSecond = msSQLCache;
			}
			catch (Exception ex)
			{
				_logger.Error("Невозможно использовать MS SQL Server для кэширования интернет-карт.", ex);
			}
		}

		/// <summary>
		/// Pins the tile version strings the shared GMaps instance uses when it requests tiles from
		/// each provider.
		/// </summary>
		private static void SetMapsVersion()
		{
			GMaps.Instance.VersionYandexMap = "4.24.2";
			GMaps.Instance.VersionYandexSatellite = "3.198.0";
			GMaps.Instance.VersionGoogleMap = "m@174";
			GMaps.Instance.VersionGoogleSatellite = "143";
			GMaps.Instance.VersionGoogleLabels = "h@142";
			GMaps.Instance.VersionBingMaps = "604";
		}

		private void CreateDefaultVisibility()
		{
			// Default visibility: the Google and Yandex types start hidden, and the OpenStreetMap,
			// Yahoo, Bing and chinese types start shown.
			_config.MapVisibility = new List<MapTypeSettings>
				{
					new MapTypeSettings(MapType.GoogleMap, false),
					new MapTypeSettings(MapType.GoogleSatellite, false),
					new MapTypeSettings(MapType.GoogleLabels, false),
					new MapTypeSettings(MapType.GoogleTerrain, false),
					new MapTypeSettings(MapType.GoogleHybrid, false),
					new MapTypeSettings(MapType.GoogleMapChina, false),
					new MapTypeSettings(MapType.GoogleSatelliteChina, false),
					new MapTypeSettings(MapType.GoogleLabelsChina, false),
					new MapTypeSettings(MapType.GoogleTerrainChina, false),
					new MapTypeSettings(MapType.GoogleHybridChina, false),
					new MapTypeSettings(MapType.OpenStreetMap, true),
					new MapTypeSettings(MapType.YahooMap, true),
					new MapTypeSettings(MapType.YahooSatellite, true),
					new MapTypeSettings(MapType.YahooLabels, true),
					new MapTypeSettings(MapType.YahooHybrid, true),
					new MapTypeSettings(MapType.BingMap, true),
					new MapTypeSettings(MapType.BingMap_New, true),
					new MapTypeSettings(MapType.BingSatellite, true),
					new MapTypeSettings(MapType.BingHybrid, true),
					new MapTypeSettings(MapType.YandexMapRu, false),
					new MapTypeSettings(MapType.YandexMapRuSatellite, false),
					new MapTypeSettings(MapType.YandexMapRuLabels, false),
					new MapTypeSettings(MapType.YandexMapRuHybrid, false),
					new MapTypeSettings(MapType.chinese, true),
				};
			_config.Save();
		}

		/// <summary>
		/// Appearance and docking are set on load, so the map fills its host container.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			BackColor = SystemColors.AppWorkspace;
			Dock = DockStyle.Fill;
			ForeColor = SystemColors.ControlText;
		}

		private void SetProxy()
		{
			// A proxy is set only when the type is not Direct and manual settings are on.
			// Credentials are added only when ProxyAutority is set. In every other case the proxy
			// is cleared.
			if ((_config.NetworkSettings.ProxyType != ProxyType.Direct) && (_config.NetworkSettings.ProxyManual))
			{
				GMaps.Instance.Proxy = new System.Net.WebProxy(_config.NetworkSettings.ProxyHost,
												  _config.NetworkSettings.ProxyPort);
				if (_config.NetworkSettings.ProxyAutority)
				{
					GMaps.Instance.Proxy.Credentials = new System.Net.NetworkCredential(_config.NetworkSettings.ProxyLogin,
																	  _config.NetworkSettings.ProxyPassword);

				}
				if (_config.NetworkSettings.PreAuthenticate)
				{
					// This branch only turns pre-authentication on; the else branch is what turns
					// it off.
					GMaps.Instance.PreAuthenticateProxy = true;
				}
			}
			else
			{
				GMaps.Instance.Proxy = null;
				GMaps.Instance.PreAuthenticateProxy = false;
			}
		}

		public Control Control
		{
			get { return this; }
		}

	    public ZalbeNex.GIS.Interface.IMapControlConfig MapControlConfig 
        {
            get 
            {
                return _config;
            }
            set
            {
                // The setter casts, so any config that is not a GoogleMapsConfig throws
                // InvalidCastException.
                _config = (GoogleMapsConfig)value;
            }
        }

		GIS.MapType IMapControl.MapType
		{
			get { return GIS.MapType.GoogleMaps; }
		}

		public string DisplayName
		{
			get { return Resources.GoogleMapsControl_DisplayName; }
		}

		public string MapName
		{
			get { return "GoogleMaps"; }
			// The name is fixed; assignments are ignored.
			set
			{
			}
		}

		public int MapAttached
		{
			get { return 1; }
		}

		public double CurScale
		{
			// Returns a scale denominator, not a zoom level. For example, zoom 15 reads back as
			// 8000.
			get
			{
				double curScale = ConvertToScoutZoomLevel(Zoom);
				return curScale;
			}

			set
			{
				// The scale is converted to a level first. From a non-UI thread the Zoom
				// assignment is marshalled through Invoke, since the control must be changed on
				// its own thread. Example: 3000 gives level 16, which then reads back as 4000.
				MethodInvoker mi = null;

				var zoom = (int) ConvertToGoogleZoomLevel(value);
				if (InvokeRequired)
				{
					if (mi == null)
					{
						mi = () => Zoom = zoom;
					}
					Invoke(mi);
				}
				else
				{
					Zoom = zoom;
				}
			}
		}

		/// <summary>
		/// Turns control pixel coordinates into latitude and longitude for the current view.
		/// </summary>
		public void Dev2Geo(int x, int y, out double lat, out double lon)
		{
			PointLatLng point = FromLocalToLatLng(x, y);
			lat = point.Lat;
			lon = point.Lng;
		}

		public void Geo2Dev(double lat, double lon, out int x, out int y)
		{
			GMap.NET.Point point = FromLatLngToLocal(new PointLatLng(lat, lon));
			x = point.X;
			y = point.Y;
		}

		/// <summary>
		/// Each PointF carries latitude in X and longitude in Y; the result lists control pixels in
		/// the same order.
		/// </summary>
		public List<System.Drawing.Point> BatchGeo2Dev(List<System.Drawing.PointF> points)
		{
			var result = new List<System.Drawing.Point>();
			foreach (System.Drawing.PointF item in points)
			{
				GMap.NET.Point point = FromLatLngToLocal(new PointLatLng(item.X, item.Y));
				result.Add(new System.Drawing.Point(point.X, point.Y));
			}
			return result;
		}

		public void SetGeoCenter(double lat, double lon)
		{
			try
			{
				// A failure while moving the view is only logged as a warning, so the caller never
				// sees it.
				Position = new GMap.NET.PointLatLng(lat, lon);
			}
			catch (Exception ex)
			{
				_logger.Warn("Ошибка при SetGeoCenter.", ex);
			}
		}

		public GeoFrame GetGeoFrame()
		{
			// Returns a fixed frame and not the area currently shown.
			var geoFrame = new GeoFrame {NorthLat = 90, SouthLat = 0, WestLon = 0, EastLon = 179.9};
			return geoFrame;
		}

		public void AddMap(string path)
		{
		}

		public double GetMeasure(double[] dist)
		{
			// dist must hold at least four values; the first four go to CalcStage in array order.
			return Scout.Common.Geo.GeoHelper.CalcStage(dist[0], dist[1], dist[2], dist[3]);
		}

		public void GetMapInfo(out object typeMap, out int scale, out object paGeoFrame, out object paMetreFrame)
		{
			// Fixed placeholder values; the two frame arrays come back zero-filled.
			scale = 15;
			typeMap = GIS.MapType.GoogleMaps;
			paGeoFrame = new double[4];
			paMetreFrame = new double[4];
		}

		public string FindNearestAddress(double lat, double lon)
		{
			return "";
		}

		public int SearchAddress(string address, out double lat2, out double lon2)
		{
			lat2 = 0;
			lon2 = 0;
			return 0;
		}

		public DataTable Search(string context)
		{
			return new DataTable();
		}

		public void Overview()
		{
			// Zooms out to level 3, centred on 60° N, 30° E.
			Zoom = 3;
			Position = new PointLatLng(60, 30);
		}

		public int GetMapList(out string[] maplist)
		{
			maplist = new string[0];
			// Always reports -1 with an empty list.
			return -1;
		}

		public void ZoomIn()
		{
			Zoom = Zoom + 1;
		}

		public void ZoomOut()
		{
			Zoom = Zoom - 1;
		}

		public DataTable GetInfoRect(double southLat, double westLon, double northLat, double eastLon)
		{
			return null;
		}

		public void SelectObject(int code, int param)
		{
		}

		public void GetBitmap(string fileName, double north, double west, double south, double east, int w, int h, int m)
		{
			// The combo box is hidden so it does not appear in the capture. The image is the whole
			// control at its current pixel size, saved as BMP.
			_comboBoxMapType.Visible = false;
			using (var bmp = new Bitmap(Width, Height))
			{
				DrawToBitmap(bmp, new Rectangle(0, 0, Width, Height));

				bmp.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
			}
			_comboBoxMapType.Visible = true;
		}

		public IGISRoute CreateGWRoute(string mapName)
		{
			return null;
		}

		public UserControl SettingsView
		{
			get
			{
				// A view is created again only when none exists or the old one was disposed;
				// either way it gets the current config.
				if (_settingsView == null || _settingsView.IsDisposed)
				{
					_settingsView = new MapSettingsView();
				}
				_settingsView.Config = _config;
				_settingsView.Validated += SettingsViewValidated;
				return _settingsView;
			}
			set { _settingsView = value as MapSettingsView; }
		}

		/// <summary>
		/// Once the settings view validates, the access mode and cache location it may have changed
		/// in the shared config are applied at once.
		/// </summary>
		private void SettingsViewValidated(object sender, EventArgs e)
		{
			GMaps.Instance.Mode = _config.AccessMode;
			if (_config.UseCustomCacheLocation)
			{
				CacheLocation = _config.CacheLocation;
			}
		}

		public event SelfDrawEventHandler SelfDraw;
		public event MouseActionEventHandler MouseAction;
		public event MouseSelectEventHandler MouseSelect;

		public bool ShowScrollBars
		{
			get { return true; }
			set { }
		}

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

		public DataTable GetAliasCodes()
		{
			return new DataTable();
		}

		public DataTable GetAliasAttributes()
		{
			return new DataTable();
		}

		/// <summary>
		/// The web map has no objects of its own: no information, objects or metrics.
		/// </summary>
		public DataTable GetInfo(double lat, double lon)
		{
			return null;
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

		#region Routing: the web map has none (the route tool draws straight legs on it)

		public void DeletePoints(object obj)
		{
		}

		public void AddPoint(object obj, double lat, double lon, GIS_RoutePointType pointType, string name, int index)
		{
		}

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
		/// название плагина
		/// </summary>
		public string PluginName { get; set; }

		/// <summary>
		/// хост приложения
		/// </summary>
		public IGisPluginHost Host { get; set; }

		/// <summary>
		/// The map registers itself with the host that found it among the plug-ins.
		/// </summary>
		public bool Initialize(IGisPluginHost host)
		{
			// Host is stored before Register is called, and the host's answer is passed back to
			// the caller.
			Host = host;
			return host.Register(this);
		}

		#endregion

		public void ScaleMap(List<GeoPoint> geoPoins)
		{
			// Вычисление оптимального масштаба карты с учетом положения тегов.
			if (geoPoins.Count > 1)
			{
				double minLat = geoPoins.Min(o => o.Lat);
				double minLon = geoPoins.Min(o => o.Lon);
				double maxLat = geoPoins.Max(o => o.Lat);
				double maxLon = geoPoins.Max(o => o.Lon);
				double width = Math.Abs((maxLon - minLon));
				double height = Math.Abs((maxLat - minLat));
				var rect = new RectLatLng(maxLat, minLon, width, height);
				if (rect != RectLatLng.Empty)
				{
					SetZoomToFitRect(rect);
				}
			}
			else if (geoPoins.Count == 1)
			{
				// A single point is centred at three levels below the GMaps maximum zoom.
				Position = new PointLatLng(geoPoins[0].Lat, geoPoins[0].Lon);
				Zoom = GMaps.Instance.MaxZoom - 3;
			}
		}

		public string GetMapName(string path)
		{
			return path;
		}

		public void SaveConfig()
		{
			// Reading SettingsView creates the view if needed, so the network settings always come
			// from a view. The proxy is applied again after saving.
			if (SettingsView != null)
			{
				var view = (MapSettingsView)SettingsView;
				_config.NetworkSettings = view.NetworkSettings;
			}
			_config.Save();
			SetProxy();
		}

		public void InitMapList()
		{
			// The ToolStripComboBox's hosted ComboBox is needed for layout suspension and the
			// drop-down event.
			if (_comboBoxMapType.ComboBox != null)
			{
				_comboBoxMapType.ComboBox.SuspendLayout();
				_comboBoxMapType.Items.Clear();
				Dictionary<MapType, string> maps = MapNames.Default;
				ListItem selectItem = null;
				foreach (MapType item in maps.Keys)
				{
					// Map types missing from the visibility list are added as hidden; they are
					// saved only by a later Save.
					if (_config.MapVisibility.GetItem(item) == null)
					{
						_config.MapVisibility.Add(new MapTypeSettings(item, false));
					}

					if (_config.MapVisibility.IsVisible(item))
					{
						var listItem = new ListItem(maps[item], item);
						_comboBoxMapType.Items.Add(listItem);
						if (_config.MapType == item)
						{
							selectItem = listItem;
						}
					}
				}
				// The configured map type is selected if it is visible; otherwise the first entry
				// is, and an empty list selects nothing.
				if (selectItem != null)
				{
					_comboBoxMapType.SelectedItem = selectItem;
				}
				else if (_comboBoxMapType.Items.Count > 0)
				{
					_comboBoxMapType.SelectedIndex = 0;
				}

				_comboBoxMapType.ComboBox.DropDownClosed += ComboBoxMapTypeDropDownClosed;
				_comboBoxMapType.ComboBox.ResumeLayout(false);
			}
		}

		public bool IsWpfControl
		{
			get { return false; }
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>
		/// A double-click ends any drag state before the host gets a left double-click event. If no
		/// handler is attached, nothing happens.
		/// </summary>
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			if (MouseAction != null)
			{
				_leftMouseDown = false;
				_rightMouseDown = false;
				var ev = new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonDblClk, e.X, e.Y);
				MouseAction(this, ev);
			}
		}

		private void DocumentMouseUp(MouseEventArgs e)
		{
			// Releasing the left button in Move mode restores the arrow cursor that mouse down
			// changed to a hand.
			if (e.Button == MouseButtons.Left && (_mouseLeftType == GIS_MouseType.GIS_MouseTypeMove))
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

			// A zoom window applies only when the rectangle has non-zero width and height, so a
			// plain click does not zoom.
			if ((e.Button == MouseButtons.Left && _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow) ||
				(e.Button == MouseButtons.Right && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow))
			{
				if ((Math.Abs(_beginZoomPoint.X - _endZoomPoint.X) > 0) &&
					(Math.Abs(_beginZoomPoint.Y - _endZoomPoint.Y) > 0))
				{
					ZoomSelectedLocation(_beginZoomPoint, _endZoomPoint);
					_rightMouseDown = false;
					Refresh();
				}

				_rightMouseDown = false;
			}
			// Select window: drag is enabled again. The top-left pixel gives northLat and eastLon,
			// and the bottom-right pixel gives westLat and eastLat. The event receives them as
			// south latitude, west longitude, north latitude and east longitude.
			if ((e.Button == MouseButtons.Left && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
				(e.Button == MouseButtons.Right && _mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow))
			{
				CanDragMap = true;
				_endZoomPoint = e.Location;
				if (MouseSelect != null)
				{
					double northLat;
					double southLat;
					double eastLon;
					Dev2Geo(Math.Min(_beginZoomPoint.X, _endZoomPoint.X), Math.Min(_beginZoomPoint.Y, _endZoomPoint.Y),
							out northLat, out eastLon);
					double westLat;
					double eastLat;
					Dev2Geo(Math.Max(_beginZoomPoint.X, _endZoomPoint.X), Math.Max(_beginZoomPoint.Y, _endZoomPoint.Y),
							out westLat, out eastLat);
					MouseSelect(this, new MouseSelectEventArgs(westLat, eastLon, northLat, eastLat));
				}
			}
			Cursor = Cursors.Arrow;
		}

		private void DocumentMouseMove(MouseEventArgs e)
		{
			// The current point is always recorded; the host gets a mouse-move event even when no
			// button is down.
			_curMousePoint = new Point(e.X, e.Y);

			// Проверяем выделить область или переместить карту.
			if ((_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeMove) ||
				((_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) ||
				 (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow) ||
				 (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow)))
			{
				CanDragMap = false;
				var pt = new Point(e.X, e.Y);
				if (pt.Y < 0)
				{
					pt.Y = 0;
				}
				if (pt.X < 0)
				{
					pt.X = 0;
				}
				if (pt.Y > Height)
				{
					pt.Y = Height;
				}
				if (pt.X > Width)
				{
					pt.X = Width;
				}
				// Repaints only when the old end point is not the empty marker, which needs both
				// coordinates below zero.
				if (!IsReallyEmptyPoint(_endZoomPoint))
				{
					Invalidate(false);
				}
				_endZoomPoint = pt;
			}
			if (MouseAction != null)
			{
				MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_MouseMove, e.X, e.Y));
			}

		}

		private void DocumentMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				// A left press resets both corners to the press point, so a later drag starts a
				// new rectangle.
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
					Cursor = Cursors.Hand;
					CanDragMap = true;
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
			// In select or zoom window mode, for either button, dragging is off, both corners
			// start at the press point and the cursor becomes a cross.
			if ((_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow) || (_leftMouseDown && _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow) || 
				((_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeSelectWindow || (_rightMouseDown && _mouseRightType == GIS_MouseType.GIS_MouseTypeZoomWindow))))
			{
				CanDragMap = false;
				_beginZoomPoint = _curMousePoint;
				_endZoomPoint = _curMousePoint;
				Cursor = Cursors.Cross;
			}
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseMove(e);
			DocumentMouseMove(e);
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			// The local handler runs before the base control, so CanDragMap is already set when
			// the base handles the press.
			DocumentMouseDown(e);
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
		{
			DocumentMouseUp(e);
			base.OnMouseUp(e);
		}

		protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseWheel(e);
		}

		/// <summary>
		/// Key overrides do not call the base, so the base control's keyboard handling is skipped.
		/// </summary>
		protected override void OnKeyUp(KeyEventArgs e)
		{
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			// Clicking gives the map focus. The base is not called, so MouseClick handlers are not
			// raised.
			Select();
		}

		protected override void Dispose(bool disposing)
		{
			// Every Dispose call, with or without disposing, saves the view to the config file;
			// the zoom is cast to int, which drops any fraction.
			_config.LastPosition = Position;
			_config.ZoomLevel = (int)Zoom;
			_config.Save();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Maps a scale denominator onto a tile zoom level, where each level doubles the scale:
		/// 3000 gives 16, 100000 gives 11. From level 20 to 11 a level's band ends at the scale
		/// that level reads as. Anything up to 250, including zero and negative values, gives 20.
		/// Values of 32768000 and above give 2, the widest level the map allows.
		/// </summary>
		private static double ConvertToGoogleZoomLevel(double zoom)
		{
			if (zoom <= 250)
			{
				return 20;
			}
			if ((zoom > 250) && (zoom <= 500))
			{
				return 19;
			}
			if ((zoom > 500) && (zoom <= 1000))
			{
				return 18;
			}
			if ((zoom > 1000) && (zoom <= 2500))
			{
				return 17;
			}
			if ((zoom > 2500) && (zoom <= 4000))
			{
				return 16;
			}
			if ((zoom > 4000) && (zoom <= 8000))
			{
				return 15;
			}
			if ((zoom > 8000) && (zoom <= 16000))
			{
				return 14;
			}
			if ((zoom > 16000) && (zoom <= 34000))
			{
				return 13;
			}
			if ((zoom > 34000) && (zoom <= 66000))
			{
				return 12;
			}
			if ((zoom > 66000) && (zoom <= 132000))
			{
				return 11;
			}
			if ((zoom > 132000) && (zoom < 256000))
			{
				return 10;
			}
			// From here on the lower bound is inclusive and the upper bound exclusive, so 256000
			// gives 9, not 10.
			if ((zoom >= 256000) && (zoom < 512000))
			{
				return 9;
			}
			if ((zoom >= 512000) && (zoom < 1240000))
			{
				return 8;
			}
			if ((zoom >= 1240000) && (zoom < 2048000))
			{
				return 7;
			}
			if ((zoom >= 2048000) && (zoom < 4096000))
			{
				return 6;
			}
			if ((zoom >= 4096000) && (zoom < 8192000))
			{
				return 5;
			}
			if ((zoom >= 8192000) && (zoom < 16384000))
			{
				return 4;
			}
			if ((zoom >= 16384000) && (zoom < 32768000))
			{
				return 3;
			}
			return 2;
		}

		/// <summary>
		/// Reverse of ConvertToGoogleZoomLevel, from tile zoom to scale denominator. Only whole
		/// levels 0 to 20 match an entry; any other value gives 1000000. A round trip returns the
		/// same level from 2 to 20: 17 gives 2500, and 2500 maps back to 17.
		/// </summary>
		private static double ConvertToScoutZoomLevel(double zoom)
		{
			if (zoom == 20)
			{
				return 250;
			}
			if (zoom == 19)
			{
				return 500;
			}
			if (zoom == 18)
			{
				return 1000;
			}
			if (zoom == 17)
			{
				return 2500;
			}
			if (zoom == 16)
			{
				return 4000;
			}
			if (zoom == 15)
			{
				return 8000;
			}
			if (zoom == 14)
			{
				return 16000;
			}
			if (zoom == 13)
			{
				return 34000;
			}
			if (zoom == 12)
			{
				return 66000;
			}
			if (zoom == 11)
			{
				return 132000;
			}
			if (zoom == 10)
			{
				return 250000;
			}
			if (zoom == 9)
			{
				return 500000;
			}
			if (zoom == 8)
			{
				return 1000000;
			}
			if (zoom == 7)
			{
				return 2000000;
			}
			if (zoom == 6)
			{
				return 4000000;
			}
			if (zoom == 5)
			{
				return 8000000;
			}
			if (zoom == 4)
			{
				return 16000000;
			}
			if (zoom == 3)
			{
				return 32000000;
			}
			if (zoom == 2)
			{
				return 64000000;
			}
			if (zoom == 1)
			{
				return 128000000;
			}
			if (zoom == 0)
			{
				return 256000000;
			}
			// Only exact whole levels match, so a fractional zoom such as 15.5 falls through to
			// this value.
			return 1000000;
		}

		public void DoResize()
		{
		}

		private void AddMapControls()
		{
			// Drop-down list style, so the user can only pick listed map types. The anchor keeps
			// it at the top right.
			_comboBoxMapType = new ToolStripComboBox
									{
										FlatStyle = FlatStyle.Popup,
										DropDownStyle = ComboBoxStyle.DropDownList,
										Margin = new System.Windows.Forms.Padding(4),
										Name = "_comboBoxMapType",
										Size = new Size(165, 24),
										Anchor = AnchorStyles.Top | AnchorStyles.Right
									};
			_mapControls.Add(_comboBoxMapType);
			
			InitMapList();
		}

		private void ComboBoxMapTypeDropDownClosed(object sender, EventArgs e)
		{
			// Switches only when a different type is picked. The position is saved before
			// ReloadMap and restored after it, and the new type is saved at once.
			if (_comboBoxMapType.ComboBox != null && _comboBoxMapType.SelectedItem != null)
			{
				var selItem = (ListItem)_comboBoxMapType.SelectedItem;
				var selMapType = (MapType)selItem.Data;
				if (MapType != selMapType)
				{
					PointLatLng pos = Position;
					MapType = selMapType;
					ReloadMap();
					Position = pos;
					_config.MapType = MapType;
					_config.Save();
				}
			}
		}

		/// <summary>
		/// Both coordinates must be negative; (0, 0) and points with one negative coordinate do not
		/// count as empty.
		/// </summary>
		private static bool IsReallyEmptyPoint(Point pt)
		{
			if (pt.X < 0 && pt.Y < 0)
			{
				return true;
			}
			return false;
		}

		protected override void OnPaintEtc(Graphics g)
		{
			try
			{
				// The base map draws first, then SelfDraw subscribers, then the rubber band on
				// top. Any exception is logged so that painting does not throw.
				base.OnPaintEtc(g);
				DoSelfDraw(g);

				// Начало обработки рисования прямоугольника в ручную.
				if (_beginZoomPoint != Point.Empty)
				{
					// Drawn while the right button is held, or while the left one is held in
					// select or zoom window mode. The far corner is the live cursor position, not
					// _endZoomPoint.
					if (_rightMouseDown || (_leftMouseDown && (_mouseLeftType == GIS_MouseType.GIS_MouseTypeSelectWindow || _mouseLeftType == GIS_MouseType.GIS_MouseTypeZoomWindow)))
					{
						var destPoint = PointToClient(MousePosition);
						var rect = new Rectangle(Math.Min(_beginZoomPoint.X, destPoint.X),
												 Math.Min(_beginZoomPoint.Y, destPoint.Y),
												 Math.Abs(destPoint.X - _beginZoomPoint.X),
												 Math.Abs(destPoint.Y - _beginZoomPoint.Y));
						g.FillRectangle(_selectionBrush, rect);
						g.DrawRectangle(_framePen, rect);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.ErrorException(ex.Message, ex);
			}
		}

		private void DoSelfDraw(Graphics g)
		{
			if (SelfDraw != null)
			{
				// Handlers get the Graphics object and the client bounds as left, top, right and
				// bottom.
				SelfDraw(this, new SelfDrawEventArgs(g, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right,
													 ClientRectangle.Bottom));
			}
		}

		private void ZoomSelectedLocation(Point beginPoint, Point endPoint)
		{
			// Corners are swapped so beginPoint is top-left. Example: (300, 200) and (100, 50)
			// become (100, 50) and (300, 200).
			if (beginPoint.X > endPoint.X)
			{
				int swap;
				swap = endPoint.X;
				endPoint.X = beginPoint.X;
				beginPoint.X = swap;
			}
			if (beginPoint.Y > endPoint.Y)
			{
				int swap;
				swap = endPoint.Y;
				endPoint.Y = beginPoint.Y;
				beginPoint.Y = swap;
			}

			double northLat;
			double southLat;
			double easLon;
			// easLon receives the left edge's longitude and westLon the right edge's. The rect
			// spans westLon - easLon in longitude and northLat - southLat in latitude.
			Dev2Geo(beginPoint.X, beginPoint.Y, out northLat, out easLon);
			double westLon;
			Dev2Geo(endPoint.X, endPoint.Y, out southLat, out westLon);
			SetZoomToFitRect(new RectLatLng(northLat, easLon, westLon - easLon, northLat - southLat));
		}

		List<ToolStripItem> IToolbarSupport.MapToolStripItems
		{
			get { return _mapControls; }
		}

		bool IToolbarSupport.SupportRouting
		{
			get { return false; }
		}

		bool IToolbarSupport.SupportGeocoding
		{
			get { return false; }
		}

		int IMapControl.Height
		{
			get { return Height; }
			set { Height = value; }
		}

		int IMapControl.Width
		{
			get { return Width; }
			set { Width = value; }
		}

		Size IMapControl.ClientSize
		{
			get { return ClientSize; }
		}

		Rectangle IMapControl.ClientRectangle
		{
			get { return ClientRectangle; }
		}
	}
}
