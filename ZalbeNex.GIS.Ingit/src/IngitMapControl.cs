/*
 * Adapts one engine core to IMapControl and the plug-in host: the constructor picks the core by
 * version and hooks its three events, and almost every member then forwards to it. The core's
 * events reach subscribers through this object's own events, with the core still as sender. A few
 * members answer locally: zooming halves or doubles CurScale, ScaleMap fits the view to points,
 * GetMapList and the plug-in properties return fixed values, and Dispose saves the configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS.Ingit.GWX5;
using ZalbeNex.GIS.Ingit.GWX6;
using ZalbeNex.GIS.Interface;
using static ZalbeNex.GIS.Interface.GIS_EventHandlers;

namespace ZalbeNex.GIS.Ingit
{
	public class IngitMapControl : IMapControl, IGisPlugin, IDisposable
	{
		/// <summary>
		/// The single engine core that every forwarding member uses; readonly, so it is chosen once
		/// in the constructor.
		/// </summary>
		private readonly IMapControl _core;
		/// <summary>
		/// Stored only to be returned by Owner.
		/// </summary>
		private readonly object _owner;

		public string DisplayName
		{
			get { return _core.DisplayName; }
		}

		public IMapControlConfig MapControlConfig { get { return _core.MapControlConfig; } set { _core.MapControlConfig = value; } }

		public object Owner { get { return _owner; } }

		public System.Windows.Forms.Control Control { get { return _core.Control; } }

		/// <summary>
		/// The map plug-in that GisPluginManager finds beside the program: the core of the engine's versions 6 to 8.
		/// </summary>
		public IngitMapControl() : this(null, 6)
		{
			// PluginName is set after the chained constructor has already built the version 6 core
			// with no owner.
			PluginName = "Ingit";
		}

		/// <summary>
		/// Version must be 5, 6, 7 or 8: any other value leaves _core null, so the first forwarding
		/// call throws NullReferenceException.
		/// </summary>
		public IngitMapControl(object owner, int version)
		{
            _owner = owner;

            // 5-я версия
		    if (version == 5)
            {
                _core = new ZalbeNex.GIS.Ingit.GWX5.Core();
                _core.MouseAction += CoreMouseAction;
                _core.SelfDraw += CoreMapSelfDraw;
                _core.MouseSelect += CoreMouseSelectEvent;
            }
            // 6-я, 7-я, 8-я версия
            else if (version == 6 || version == 7 || version == 8)
            {
                _core = new ZalbeNex.GIS.Ingit.GWX6.Core();
                _core.MouseAction += CoreMouseAction;
                _core.SelfDraw += CoreMapSelfDraw;
                _core.MouseSelect += CoreMouseSelectEvent;
            }
        }

		/// <summary>
		/// Each handler re-raises the core event with the core as sender and the same arguments;
		/// with no subscriber the event is dropped.
		/// </summary>
		private void CoreMouseAction(object sender, MouseActionEventArgs e)
		{ if (MouseAction != null) MouseAction(sender, e); }

		private void CoreMouseSelectEvent(object sender, MouseSelectEventArgs e)
		{ if (MouseSelect != null) MouseSelect(sender, e); }

		private void CoreMapSelfDraw(object sender, SelfDrawEventArgs e)
		{ if (SelfDraw != null) SelfDraw(sender, e); }

		public event SelfDrawEventHandler SelfDraw;
		public event MouseActionEventHandler MouseAction;
		public event MouseSelectEventHandler MouseSelect;

		public string MapName
		{
			get { return _core.MapName; }
			set { _core.MapName = value; }
		}

		public int MapAttached
		{
			get { return _core.MapAttached; }
		}

		public int Height
		{
			get { return _core.Height; }
			set { _core.Height = value; }
		}

		public int Width
		{
			get { return _core.Width; }
			set { _core.Width = value; }
		}

		public double CurScale
		{
			get { return _core.CurScale; }
			set { _core.CurScale = value; }
		}

		public void Dev2Geo(int x, int y, out double lat, out double lon)
		{
			_core.Dev2Geo(x, y, out lat, out lon);
		}

		public void Geo2Dev(double lat, double lon, out int x, out int y)
		{
			_core.Geo2Dev(lat, lon, out x, out y);
		}

	    /// <summary>
	    /// X is passed as latitude and Y as longitude, widened to double; the output keeps input
	    /// order and length, so an empty list yields an empty list.
	    /// </summary>
	    public List<Point> BatchGeo2Dev(List<PointF> points)
	    {
	        var result = new List<Point>();
	        foreach (var point in points)
	        {
	            int x, y;
	            Geo2Dev(point.X, point.Y, out x, out y);
	            result.Add(new Point(x,y));
	        }
	        return result;
	    }

        public GeoFrame GetGeoFrame()
		{
			return _core.GetGeoFrame();
		}

		public double GetMeasure(double[] dist)
		{
			return _core.GetMeasure(dist);
		}

		public void GetMapInfo(out object typeMap, out int scale, out object paGeoFrame, out object paMetreFrame)
		{
			_core.GetMapInfo(out typeMap, out scale, out paGeoFrame, out paMetreFrame);
		}

		public string FindNearestAddress(double lat, double lon)
		{
			return _core.FindNearestAddress(lat, lon);
		}

		public int SearchAddress(string address, out double lat2, out double lon2)
		{
			return _core.SearchAddress(address, out lat2, out lon2);
		}

		public void Refresh()
		{
			_core.Refresh();
		}

		public DataTable GetInfoRect(
			double southLat, double westLon,
			double northLat, double eastLon
			)
		{
			return _core.GetInfoRect(southLat, westLon, northLat, eastLon);
		}

		public void SelectObject(int code, int param)
		{
            _core.SelectObject(code, param);
		}

        public IGisObject GetObject(int code)
        { return _core.GetObject(code); }

		public void GetBitmap(string fileName,
			double north, double west, double south, double east, int w, int h, int fontSize)
		{
			_core.GetBitmap(fileName, north, west, south, east, w, h, fontSize);
		}
		
		public IGISRoute CreateGWRoute(string mapName)
		{
			return _core.CreateGWRoute(mapName);
		}

		public Size ClientSize { get { return _core.ClientSize; } }

		public DataTable GetInfo(double lat, double lon)
		{
			return _core.GetInfo(lat, lon);
		}

		public Rectangle ClientRectangle
		{ get { return _core.ClientRectangle; } }

		public bool ShowScrollBars
		{ get { return _core.ShowScrollBars; } set { _core.ShowScrollBars = value; } }

        public ZalbeNex.GIS.Interface.GIS_MouseType MouseLeftType
        { get { return _core.MouseLeftType; } set { _core.MouseLeftType = value; } }

        public ZalbeNex.GIS.Interface.GIS_MouseType MouseRightType
        { get { return _core.MouseRightType; } set { _core.MouseRightType = value; } }

		public void Overview()
		{
			_core.Overview();
		}

		/// <summary>
		/// Ignores the core: maplist is always an empty array and the result always -1.
		/// </summary>
		public int GetMapList(out string[] maplist)
		{
			maplist = new string[0];
			return -1;
		}

		/// <summary>
		/// Halves the core's CurScale directly, e.g. 20000 becomes 10000; ZoomOut doubles it, so
		/// one call of each restores the value.
		/// </summary>
		public void ZoomIn()
		{
			_core.CurScale = _core.CurScale / 2;
		}

		public void ZoomOut()
		{
			_core.CurScale = _core.CurScale * 2;
		}

		public void SetGeoCenter(double lat, double lon)
		{
			_core.SetGeoCenter(lat, lon);
		}

		public void AddMap(string path)
		{
			_core.AddMap(path);
		}

		/// <summary>
		/// Sets CurScale and the centre from the bounding box of the listed points that
		/// GisHelper.CheckPointInMap accepts; with an empty list or no accepted point it changes
		/// nothing.
		/// </summary>
		public void ScaleMap(List<GeoPoint> geoPoins)
		{
			if (geoPoins.Count == 0)
				return;

			double tmpLat;
			double tmpLon;
			// The screen extent is read before CurScale changes: pixel (0, Height) gives the
			// lower-left latitude and longitude, pixel (Width, 0) the upper-right; Abs keeps the
			// spans positive whichever way the axes run.
			Dev2Geo(0, Height, out tmpLat, out tmpLon);
			var left = tmpLon;
			var lowLat = tmpLat;
			Dev2Geo(Width, 0, out tmpLat, out tmpLon);
			var right = tmpLon;
			var highLat = tmpLat;
			var curframe = GetGeoFrame();
			double screenLatDiff = Math.Abs(highLat - lowLat);
			double screenLonDiff = Math.Abs(right - left);

			#region Сначала переводим расстояние в географические координаты
			// Starting values for the maximum latitude and longitude are -1000 and for the minimums
			// 1000, beyond any coordinate, so the first point on the map sets all four.
			double tmpResult = -1000;
			double maxLon = -1000;
			double minLat = 1000;
			double minLon = 1000;

			// Only points inside the map widen the box; tmpResult collects the maximum latitude.
			foreach (var item in geoPoins)
			{
				if (GisHelper.CheckPointInMap(this, item.Lat, item.Lon))
				{
					if (item.Lat > tmpResult)
						tmpResult = item.Lat;

					if (item.Lon > maxLon)
						maxLon = item.Lon;

					if (item.Lat < minLat)
						minLat = item.Lat;

					if (item.Lon < minLon)
						minLon = item.Lon;
				}
			}
			#endregion

			#region Ищем соотношение изменения координат с экраном и находим центральную точку относительно пересчета в географический координат

			// minLat still above tmpResult means no point passed CheckPointInMap (1000 > -1000),
			// so the view is left as is.
			if (minLat > tmpResult)
				return;

			double maxPolyLat = tmpResult;
			double maxPolyLon = maxLon;
			double polyLatDiff = maxPolyLat - minLat;
			double polyLonDiff = maxPolyLon - minLon;
			// Each rate is the points' span over the screen span on that axis; e.g. a screen of
			// 0.5° by 1.0° and points spanning 0.2° by 0.6° give rateLat 0.4 and rateLon 0.6.
			double rateLat = polyLatDiff / screenLatDiff;
			double rateLon = polyLonDiff / screenLonDiff;
			// The new centre is the box midpoint: minLat 55.6 with a span of 0.2 gives 55.7.
			double cmbLat = polyLatDiff / 2 + minLat;
			double cmbLon = polyLonDiff / 2 + minLon;
			#endregion

			#region Зумим и устанавливаем центральную точку

			// The larger rate wins and is multiplied by the fixed factor 1.9: with the rates
			// above, CurScale 10000 becomes 10000 × 0.6 × 1.9 = 11400; the scale is set before the
			// centre.
			CurScale = rateLat > rateLon ? CurScale * rateLat * 1.9 : CurScale * rateLon * 1.9;

			SetGeoCenter(cmbLat, cmbLon);
			#endregion
		}

		public DataTable Search(string context)
		{
			return _core.Search(context);
		}

		public DataTable GetAliasCodes()
		{
			return _core.GetAliasCodes();
		}

		public DataTable GetAliasAttributes()
		{
			return _core.GetAliasAttributes();
		}

		/// <summary>
		/// Reports MapType.Ingit whatever version was passed to the constructor.
		/// </summary>
		public MapType MapType
		{
			get { return MapType.Ingit; }
		}

		public bool SupportRstCorrection
		{
			get { return false; }
		}

		public void DoResize()
		{
		}

		public double[] GetObjectMetrics(out object paLen, object obj)
		{
			return _core.GetObjectMetrics(out paLen, obj);
		}

		public void MarkObject(object obj, int value)
		{
			_core.MarkObject(obj, value);
		}

		public void DeletePoints(object obj)
		{
			_core.DeletePoints(obj);
		}

		public void AddPoint(object obj, double lat, double lon, GIS_RoutePointType pointType,
			string name, int index)
		{
			_core.AddPoint(obj, lat, lon, pointType, name, index);
		}

		public int CalculateRoute(object obj)
		{
			return _core.CalculateRoute(obj);
		}

		public DataTable GetRoute(object obj)
		{
			return _core.GetRoute(obj);
		}

		public string GetVehicleType(object obj)
		{
			return _core.GetVehicleType(obj);
		}

		public void SetVehicleType(object obj, string vehicleType)
		{
			_core.SetVehicleType(obj, vehicleType);
		}

		public List<string> GetVehicleTypes(object obj)
		{
			return _core.GetVehicleTypes(obj);
		}

		/// <summary>
		/// Disposing only calls SaveConfig, so the configuration is written each time the wrapper
		/// is disposed.
		/// </summary>
		public void Dispose()
		{
			SaveConfig();
		}

		/// <summary>
		/// Returns the path unchanged as the map name.
		/// </summary>
		public string GetMapName(string path)
		{
			return path;
		}

        public void SaveConfig()
        {
            _core.SaveConfig();
        }

        public void InitMapList()
        {
        }

        /// <summary>
        /// The map is a Windows Forms control, and SettingsView always reads null and ignores
        /// assignments.
        /// </summary>
        public bool IsWpfControl
        {
            get { return false; }
        }

        public UserControl SettingsView
        {
            get { return null; }
            set { }
        }

		#region IGisPlugin

		/// <summary>
		/// Set to "Ingit" only by the parameterless constructor; the two-argument constructor
		/// leaves it null.
		/// </summary>
		public string PluginName { get; set; }

		public IGisPluginHost Host { get; set; }

		/// <summary>
		/// The map registers itself with the host that found it among the plug-ins.
		/// </summary>
		public bool Initialize(IGisPluginHost host)
		{
			// Host is stored before registering, so it stays set even when Register returns false;
			// a null host throws on the Register call.
			Host = host;
			return host.Register(this);
		}

		#endregion
    }
}
