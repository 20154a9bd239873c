/*
 * Wraps one ActiveX map control (AxGWX5Lib.AxGWControl) behind the IMapControl interface. The
 * constructor loads the configuration from an XML file in the application's base directory,
 * creates the control and hooks three of its events, which are re-raised as interface events with
 * converted arguments. Most members pass straight through to the control. Query methods copy the
 * control's IGWTable cursors into DataTables with MoveFirst/MoveNext loops. Route and object
 * methods take untyped objects and cast them to IGWRoute or IGWObject, and GetGeoFrame and
 * ScaleMap turn the control's coordinates into a normalised frame and a new zoom and center.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using NLog;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.GIS.Ingit.GWX5
{
    /// <summary>
    /// Owns the single map control created in the constructor; every map operation goes through
    /// that instance, and Control hands the same instance to the host.
    /// </summary>
    internal class Core : IMapControl
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so event subscriptions made there
        /// stay valid for the life of this object.
        /// </summary>
        private readonly AxGWX5Lib.AxGWControl _map;
        /// <summary>
        /// Replaced through the MapControlConfig setter and saved by SaveConfig, so a save writes
        /// whichever configuration was assigned last.
        /// </summary>
        private IngitMapControlConfig _config;

        public string DisplayName
        {
            get { return Properties.Resources.Core5_DisplayName; }
        }

        public Core()
        {
            // The configuration is loaded before the control is created, so if Load throws the
            // constructor fails and no control exists.
            _config =
                IngitMapControlConfig.Load(string.Format("{0}\\IngitMapControlConfig.xml",
                    AppDomain.CurrentDomain.BaseDirectory));
            // With Dock set to Fill, the control takes its parent's client area once it is placed
            // in one, so the fixed Location and Size only apply until docking layout runs.
            _map = new AxGWX5Lib.AxGWControl
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Enabled = true,
                Location = new Point(0, 31),
                Name = "_map",
                Size = new Size(702, 346),
                TabIndex = 9
            };

            // Each handler forwards only when something has subscribed to the matching interface
            // event, so unsubscribed events are dropped.
            _map.MouseAction += MapMouseAction;
            _map.SelfDraw += MapSelfDraw;
            _map.SelectEvent += MapSelectEvent;
        }

        /// <summary>
        /// Passes the selection rectangle on in south, west, north, east order, the order the
        /// control's event arguments are read in here.
        /// </summary>
        private void MapSelectEvent(object sender, AxGWX5Lib._IGWControlEvents_SelectEvent e)
        {
            if (MouseSelect != null)
            {
                var args = new MouseSelectEventArgs(e.south, e.west, e.north, e.east);
                MouseSelect(this, args);
            }
        }

        /// <summary>
        /// Wraps the device context the control supplies in a Graphics for the subscribers' calls
        /// and disposes it right after they return, so subscribers must not keep the Graphics or
        /// use it later.
        /// </summary>
        private void MapSelfDraw(object sender, AxGWX5Lib._IGWControlEvents_SelfDrawEvent e)
        {
            if (SelfDraw != null)
            {
                Graphics graphics = Graphics.FromHdc((IntPtr) e.hDC);
                var args = new SelfDrawEventArgs(graphics, e.left, e.top, e.right, e.bottom);
                SelfDraw(this, args);
                graphics.Dispose();
            }
        }

        /// <summary>
        /// The control's action code is cast straight to GIS_MouseAction, so the numeric values of
        /// the two enumerations must line up.
        /// </summary>
        private void MapMouseAction(object sender, AxGWX5Lib._IGWControlEvents_MouseActionEvent e)
        {
            if (MouseAction != null)
            {
                var args = new MouseActionEventArgs((GIS_MouseAction)e.action, e.x, e.y);
                MouseAction(this, args);
            }
        }

        public event GIS_EventHandlers.SelfDrawEventHandler SelfDraw;

        public event GIS_EventHandlers.MouseActionEventHandler MouseAction;

        public event GIS_EventHandlers.MouseSelectEventHandler MouseSelect;

        public string MapName
        {
            get { return _map.MapName; }
            set { _map.MapName = value; }
        }

        /// <summary>
        /// FindNearestAddress treats any value above zero as "a map is loaded".
        /// </summary>
        public int MapAttached
        {
            get { return _map.MapAttached; }
        }

        public int Height
        {
            get { return _map.Height; }
            set { _map.Height = value; }
        }

        public int Width
        {
            get { return _map.Width; }
            set { _map.Width = value; }
        }

        /// <summary>
        /// ZoomIn and ZoomOut halve and double this value, and ScaleMap sets it directly.
        /// </summary>
        public double CurScale
        {
            get { return _map.CurScale; }
            set { _map.CurScale = value; }
        }

        public void Dev2Geo(int x, int y, out double lat, out double lon)
        {
            _map.Dev2Geo(x, y, out lat, out lon);
        }

        public void Geo2Dev(double lat, double lon, out int x, out int y)
        {
            _map.Geo2Dev(lat, lon, out x, out y);
        }

        /// <summary>
        /// Converts each point with Geo2Dev, reading PointF.X as latitude and Y as longitude; the
        /// result keeps the input order and count, e.g. PointF(55.75f, 37.6f) goes in as lat 55.75,
        /// lon 37.6.
        /// </summary>
        public List<Point> BatchGeo2Dev(List<PointF> points)
        {
            var devPoints = new List<Point>();

            foreach (PointF p in points)
            {
                int x = 0, y = 0;
                Geo2Dev(p.X, p.Y, out x, out y);

                devPoints.Add(new Point(x, y));
            }
            return devPoints;
        }

        /// <summary>
        /// Reads the map's geographic frame from getMapInfo, normalises it so west &lt;= east and
        /// south &lt;= north, and fills dot-decimal string forms of the four edges.
        /// </summary>
        public GeoFrame GetGeoFrame()
        {
            tagGWX_MapType typeMap;
            int scale;
            object paGeoFrame;
            object paMetreFrame;

            var result = new GeoFrame();

            _map.getMapInfo(out typeMap, out scale, out paGeoFrame, out paMetreFrame);
            // The geo frame array is read as west longitude, north latitude, east longitude and
            // south latitude; the cast throws if the control returns something other than a double
            // array.
            result.WestLon = ((double[]) paGeoFrame)[0];
            result.NorthLat = ((double[]) paGeoFrame)[1];
            result.EastLon = ((double[]) paGeoFrame)[2];
            result.SouthLat = ((double[]) paGeoFrame)[3];

            // The frame keeps the control's signed degrees, which the points tested against it
            // have. Only an east edge past the 180th meridian, negative and so west of the west
            // edge, is shifted into 180..360; e.g. an east edge of -170 becomes 190.
            if (result.EastLon < result.WestLon)
            {
                result.EastLon = ConvertLon(result.EastLon);
            }

            // Corners that still arrive reversed are swapped to keep WestLon <= EastLon for range
            // queries built from them.
            if (result.WestLon > result.EastLon)
            {
                double tmp = result.EastLon;
                result.EastLon = result.WestLon;
                result.WestLon = tmp;
            }

            // Latitudes are ordered the same way, so SouthLat <= NorthLat after this step.
            if (result.SouthLat > result.NorthLat)
            {
                double tmp = result.NorthLat;
                result.NorthLat = result.SouthLat;
                result.SouthLat = tmp;
            }
            // The strings are built after normalisation, so they always match the final numeric
            // edges.
            result.SouthLanString = DoubleToSQLString(result.SouthLat);
            result.NorthLatString = DoubleToSQLString(result.NorthLat);
            result.WestLonString = DoubleToSQLString(result.WestLon);
            result.EastLonString = DoubleToSQLString(result.EastLon);
            return result;
        }

        /// <summary>
        /// Scales the control's measure down by 10000, e.g. a raw value of 25000 becomes 2.5.
        /// </summary>
        public double GetMeasure(double[] dist)
        {
            return (_map.getMeasure(dist))/10000.0d;
        }

        /// <summary>
        /// Makes the same getMapInfo call as GetGeoFrame but returns the raw outputs, with the map
        /// type boxed as object.
        /// </summary>
        public void GetMapInfo(out object typeMap, out int scale, out object paGeoFrame, out object paMetreFrame)
        {
            tagGWX_MapType mapType;
            int sca;
            _map.getMapInfo(out mapType, out sca, out paGeoFrame, out paMetreFrame);

            typeMap = mapType;
            scale = sca;
        }

        /// <summary>
        /// Returns an empty string without calling the control when MapAttached is not above zero.
        /// </summary>
        public string FindNearestAddress(double Lat, double Lon)
        {
            if (_map.MapAttached > 0)
            {
                return _map.FindNearestAddress(Lat, Lon);
            }
            return "";
        }

        public int SearchAddress(string address, out double Lat2, out double Lon2)
        {
            return _map.SearchAddress(address, out Lat2, out Lon2);
        }

        public void Refresh()
        {
            _map.Refresh();
        }

        /// <summary>
        /// Builds an ID/Type/Alias/Text table and adds one row per record of the control's cursor,
        /// taking cursor columns 0 to 3 by position. A null cursor or a negative MoveFirst result
        /// leaves the table empty but with its columns.
        /// </summary>
        public DataTable GetInfoRect(double SouthLat, double WestLon, double NorthLat, double EastLon)
        {
            var result = new DataTable();

            // Create Id column
            var colId = new DataColumn("ID", Type.GetType("System.Int32"));
            var colType = new DataColumn("Type", Type.GetType("System.Int32"));
            var colAlias = new DataColumn("Alias", Type.GetType("System.String"));
            var colText = new DataColumn("Text", Type.GetType("System.String"));
            result.Columns.AddRange(new[] {colId, colType, colAlias, colText});

            var tbl = (IGWTable) _map.GetInfoRect(SouthLat, WestLon, NorthLat, EastLon);
            if (tbl != null)
            {
                if (tbl.MoveFirst() >= 0)
                {
                    // The first record is read only after MoveFirst succeeds, and the loop ends at
                    // the first negative MoveNext result.
                    do
                    {
                        DataRow dataRow = result.NewRow();
                        dataRow.ItemArray = new object[] {tbl.getValue(0), tbl.getValue(1), tbl.getValue(2), tbl.getValue(3)};
                        result.Rows.Add(dataRow);
                    } while (tbl.MoveNext() >= 0);
                }
            }
            return result;
        }

        public void SelectObject(int Code, int Param)
        {
            _map.selectObject(Code, Param);
        }

        /// <summary>
        /// Wraps whatever the control returns for the code in a new GisObject, passing this Core
        /// along with it; a new wrapper is created on each call.
        /// </summary>
        public IGisObject GetObject(int code)
        {
            object owner = _map.getObject(code);
            var result = new GisObject(owner, this);
            return result;
        }

        public void GetBitmap(String fileName, double north, double west, double south, double east, int w, int h,
            int fontSize)
        {
            _map.getBitmap(fileName, north, west, south, east, w, h, fontSize);
        }

        /// <summary>
        /// Returns null when the control yields no route, otherwise a GISRoute wrapping it together
        /// with this Core.
        /// </summary>
        public IGISRoute CreateGWRoute(string mapName)
        {
            var route = (IGWRoute) _map.CreateGWRoute("");
            if (route != null)
            {
                var result = new GISRoute(this, route);
                return result;
            }
            return null;
        }

        public Size ClientSize
        {
            get { return _map.ClientSize; }
        }

        /// <summary>
        /// Same table layout and cursor copy as GetInfoRect, but for the objects at a single point.
        /// </summary>
        public DataTable GetInfo(double Lat, double Lon)
        {
            var result = new DataTable();

            // Create Id column
            var colId = new DataColumn("ID", Type.GetType("System.Int32"));
            var colType = new DataColumn("Type", Type.GetType("System.Int32"));
            var colAlias = new DataColumn("Alias", Type.GetType("System.String"));
            var colText = new DataColumn("Text", Type.GetType("System.String"));
            result.Columns.AddRange(new[] {colId, colType, colAlias, colText});

            var tbl = (IGWTable) _map.GetInfo(Lat, Lon);
            if (tbl != null)
            {
                if (tbl.MoveFirst() >= 0)
                {
                    do
                    {
                        DataRow dataRow = result.NewRow();
                        dataRow.ItemArray = new object[] {tbl.getValue(0), tbl.getValue(1), tbl.getValue(2), tbl.getValue(3)};
                        result.Rows.Add(dataRow);
                    } while (tbl.MoveNext() >= 0);
                }
            }
            return result;
        }

        public Rectangle ClientRectangle
        {
            get { return _map.ClientRectangle; }
        }

        /// <summary>
        /// Any positive ScrollBars value counts as shown, and setting the property writes only 1 or
        /// 0.
        /// </summary>
        public bool ShowScrollBars
        {
            get { return (_map.ScrollBars > 0); }
            set { _map.ScrollBars = (value ? 1 : 0); }
        }

        /// <summary>
        /// Both mouse-type properties convert between GIS_MouseType and GWX_MouseType by numeric
        /// value in each direction.
        /// </summary>
        public GIS_MouseType MouseLeftType
        {
            get { return (GIS_MouseType)_map.mouseLeftType; }
            set { _map.mouseLeftType = (GWX_MouseType)value; }
        }

        public GIS_MouseType MouseRightType
        {
            get { return (GIS_MouseType)_map.mouseRightType; }
            set { _map.mouseRightType = (GWX_MouseType)value; }
        }

        public void Overview()
        {
            _map.Overview();
        }

        public int GetMapList(out string[] maplist)
        {
            maplist = new string[0];
            return -1;
        }

        /// <summary>
        /// Halves the scale value, e.g. 20000 becomes 10000; ZoomOut doubles it. Neither applies
        /// any bound.
        /// </summary>
        public void ZoomIn()
        {
            _map.CurScale = _map.CurScale/2;
        }

        public void ZoomOut()
        {
            _map.CurScale = _map.CurScale*2;
        }

        public void SetGeoCenter(double lat, double lon)
        {
            _map.SetGeoCenter(lat, lon);
        }

        public void AddMap(string path)
        {
            _map.AddMap(path, "");
        }

        /// <summary>
        /// Fits the view to the points inside the map. It measures the visible spans from two
        /// opposite screen corners, takes the bounding box of the qualifying points, scales so the
        /// box fits with a 10% margin and a floor of 10000, then centers on the box.
        /// </summary>
        public void ScaleMap(List<GeoPoint> geoPoins)
        {
            if (geoPoins.Count == 0)
            {
                return;
            }
            double NorthLat, WestLon;

            // Device points (0, Height) and (Width, 0) are opposite corners, and the spans below
            // use Math.Abs, so they do not depend on which corner gives the larger value.
            Dev2Geo(0, Height, out NorthLat, out WestLon);

            double SouthLat, EastLon;
            Dev2Geo(Width, 0, out SouthLat, out EastLon);
            GetGeoFrame();
            double visibleLatSpan = Math.Abs(SouthLat - NorthLat);
            double visibleLonSpan = Math.Abs(EastLon - WestLon);

            // Minimums start at 1000 and maximums at -1000, beyond any coordinate, so the first
            // point inside the map sets all four. If no point passes the map check, the view is
            // left as it is.
            double MaxLat = -1000, MaxLon = -1000, MinLat = 1000, MinLon = 1000;
            foreach (GeoPoint geoPoint in geoPoins)
            {
                if (GisHelper.CheckPointInMap(this, geoPoint.Lat, geoPoint.Lon))
                {
                    if (geoPoint.Lat > MaxLat)
                    {
                        MaxLat = geoPoint.Lat;
                    }

                    if (geoPoint.Lon > MaxLon)
                    {
                        MaxLon = geoPoint.Lon;
                    }

                    if (geoPoint.Lat < MinLat)
                    {
                        MinLat = geoPoint.Lat;
                    }

                    if (geoPoint.Lon < MinLon)
                    {
                        MinLon = geoPoint.Lon;
                    }
                }
            }
            // The minimums can still exceed the maximums only when no point passed the map check,
            // since the first passing point sets min equal to max.
            if (MinLat > MaxLat)
            {
                return;
            }
            double latSpread = (MaxLat - MinLat);
            double lonSpread = (MaxLon - MinLon);

            // Each ratio compares the needed span with the visible span, and the larger one is
            // used so both directions fit. Example: visible spans of 0.2 lat and 0.4 lon with
            // point spreads of 0.1 and 0.3 give k1 0.5 and k2 0.75; at CurScale 50000 the new
            // scale is 50000 * 0.75 * 1.1 = 41250.
            double k1 = latSpread/visibleLatSpan;
            double k2 = lonSpread/visibleLonSpan;

            // The new center is the midpoint of the points' bounding box.
            double newGeoLat = latSpread/2 + MinLat;
            double newGeoLon = lonSpread/2 + MinLon;

            double s;
            if (k1 > k2)
            {
                s = CurScale*k1*1.1;
            }
            else
            {
                s = CurScale*k2*1.1;
            }

            // A single point or identical points give zero spread and a scale of 0, which this
            // floor raises to 10000.
            if (s < 10000)
            {
                s = 10000;
            }
            CurScale = s;

            SetGeoCenter(newGeoLat, newGeoLon);
        }

        /// <summary>
        /// Same table layout and cursor copy as GetInfoRect, for the control's search results on
        /// the given text.
        /// </summary>
        public DataTable Search(string context)
        {
            var result = new DataTable();

            // Create Id column
            var colId = new DataColumn("ID", Type.GetType("System.Int32"));
            var colType = new DataColumn("Type", Type.GetType("System.Int32"));
            var colAlias = new DataColumn("Alias", Type.GetType("System.String"));
            var colText = new DataColumn("Text", Type.GetType("System.String"));
            result.Columns.AddRange(new[] {colId, colType, colAlias, colText});

            var tbl = (IGWTable) _map.Search(context);
            if (tbl.MoveFirst() >= 0)
            {
                do
                {
                    DataRow dataRow = result.NewRow();
                    dataRow.ItemArray = new object[] {tbl.getValue(0), tbl.getValue(1), tbl.getValue(2), tbl.getValue(3)};
                    result.Rows.Add(dataRow);
                } while (tbl.MoveNext() >= 0);
            }
            return result;
        }

        /// <summary>
        /// Walks the top-level records and flattens the nested table in column 2 of each through
        /// AddDataRow; the top-level records themselves add no rows.
        /// </summary>
        public DataTable GetAliasCodes()
        {
            var result = new DataTable();

            var colName = new DataColumn("Name", Type.GetType("System.String"));
            var colCode = new DataColumn("Code", Type.GetType("System.String"));
            result.Columns.AddRange(new[] {colName, colCode});

            var root = (IGWTable) _map.getAliasCodes();
            if (root.MoveFirst() >= 0)
            {
                do
                {
                    var chilren = (IGWTable) root.getTable(2);
                    AddDataRow(result, chilren);
                } while (root.MoveNext() >= 0);
            }
            return result;
        }

        /// <summary>
        /// Reads a flat list, taking text column 0 as Name and column 1 as Code.
        /// </summary>
        public DataTable GetAliasAttributes()
        {
            var result = new DataTable();

            var colName = new DataColumn("Name", Type.GetType("System.String"));
            var colCode = new DataColumn("Code", Type.GetType("System.String"));
            result.Columns.AddRange(new[] {colName, colCode});

            var tbl = (IGWTable) _map.getAliasAttributes();
            if (tbl.MoveFirst() >= 0)
            {
                do
                {
                    string name = tbl.getText(0);
                    string code = tbl.getText(1);
                    DataRow dataRow = result.NewRow();
                    dataRow.ItemArray = new object[] {name, code};
                    result.Rows.Add(dataRow);
                } while (tbl.MoveNext() >= 0);
            }
            return result;
        }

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

        #region GWObject

        /// <summary>
        /// Casts obj to IGWObject and returns its metrics as a double array, with the lengths in
        /// paLen; a different object type throws InvalidCastException.
        /// </summary>
        public double[] GetObjectMetrics(out object paLen, object obj)
        {
            var item_obj = (IGWObject) obj;
            var result = (double[]) item_obj.get_Metrics(out paLen);
            return result;
        }

        /// <summary>
        /// Writes the value straight to the object's Marked property.
        /// </summary>
        public void MarkObject(object obj, int value)
        {
            var item_obj = (IGWObject) obj;
            item_obj.Marked = value;
        }

        #endregion GWObject

        #region GWRoute

        /// <summary>
        /// Each route method takes an untyped object and casts it to IGWRoute, so passing any other
        /// type throws InvalidCastException.
        /// </summary>
        public void DeletePoints(object obj)
        {
            var owner = (IGWRoute) obj;
            owner.DeletePoints();
        }

        public void AddPoint(object obj, double Lat, double Lon, GIS_RoutePointType PointType, string Name, int Index)
        {
            var owner = (IGWRoute) obj;
            owner.AddPoint(Lat, Lon, (GWX_RoutePointType)PointType, Name, Index);
        }

        public int CalculateRoute(object obj)
        {
            var owner = (IGWRoute) obj;
            return owner.CalculateRoute();
        }

        /// <summary>
        /// Copies the route's nine cursor columns into a row by position. The Path column, typed
        /// Object so it can hold a table, is then replaced by a Lat/Lon/Name DataTable built from
        /// the nested table at cursor column 7.
        /// </summary>
        public DataTable GetRoute(object obj)
        {
            var owner = (IGWRoute) obj;
            var result = new DataTable();

            var colType = new DataColumn("Type", Type.GetType("System.Int32"));
            var colLat = new DataColumn("Lat", Type.GetType("System.Double"));
            var colLon = new DataColumn("Lon", Type.GetType("System.Double"));
            var colIndex = new DataColumn("Index", Type.GetType("System.Int32"));
            var colName = new DataColumn("Name", Type.GetType("System.String"));
            var colLength = new DataColumn("Length", Type.GetType("System.Int32"));
            var colDuration = new DataColumn("Duration", Type.GetType("System.Int32"));
            var colPath = new DataColumn("Path", Type.GetType("System.Object"));
            var colMetrics = new DataColumn("Metrics", Type.GetType("System.String"));
            result.Columns.AddRange(new[]
            {
                colType, colLat, colLon, colIndex, colName, colLength, colDuration, colPath, colMetrics
            });

            // Lay ra danh sach diem tren duong di
            var pts = (IGWTable) owner.GetRoute();
            if (pts.MoveFirst() >= 0)
            {
                do
                {
                    // them gia tri diem do vao Result
                    DataRow dataRow = result.NewRow();
                    dataRow.ItemArray = new object[]
                    {
                        pts.getValue(0), pts.getValue(1), pts.getValue(2),
                        pts.getValue(3), pts.getValue(4), pts.getValue(5),
                        pts.getValue(6), pts.getValue(7), pts.getValue(8)
                    };

                    // Lay ra danh sach cac diem tren duong di giua 2 diem
                    var details = (IGWTable) pts.getTable(7);
                    var subResult = new DataTable();
                    var col1 = new DataColumn("Lat", Type.GetType("System.Double"));
                    var col2 = new DataColumn("Lon", Type.GetType("System.Double"));
                    var col3 = new DataColumn("Name", Type.GetType("System.String"));
                    subResult.Columns.AddRange(new[] {col1, col2, col3});
                    if (details.MoveFirst() >= 0)
                    {
                        do
                        {
                            DataRow subRow = subResult.NewRow();
                            subRow.ItemArray = new object[] {details.getValue(0), details.getValue(1), details.getValue(2)};
                            subResult.Rows.Add(subRow);
                        } while (details.MoveNext() >= 0);
                    }

                    // Overwrites the raw value that ItemArray placed in column 7 with the
                    // sub-table built above.
                    dataRow[7] = subResult;
                    result.Rows.Add(dataRow);
                } while (pts.MoveNext() >= 0);
            }
            return result;
        }

        public string GetVehicleType(object obj)
        {
            var owner = (IGWRoute) obj;
            return owner.VehicleType;
        }

        public void SetVehicleType(object obj, string vehicleType)
        {
            var owner = (IGWRoute) obj;
            owner.VehicleType = vehicleType;
        }

        public List<string> GetVehicleTypes(object obj)
        {
            var result = new List<string>();
            try
            {
                var owner = (IGWRoute) obj;
                var strings = (IGWStringList) owner.VehicleTypes;
                strings.MoveFirst();
                if (strings.MoveFirst() > 0)
                {
                    do
                    {
                    } while (strings.MoveNext() > 0);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
            return result;
        }

        #endregion GWRoute

        /// <summary>
        /// double.ToString() follows the current culture, so a comma decimal separator is turned
        /// into a dot, e.g. "55,75" becomes "55.75"; the general format adds no group separators.
        /// </summary>
        private static string DoubleToSQLString(double aVal)
        {
            return aVal.ToString().Replace(",", ".");
        }

        private static double ConvertLat(double value)
        {
            if (value < 0)
            {
                return (90 + (90 + value));
            }
            return value;
        }

        /// <summary>
        /// Maps a negative longitude to 360 plus the value, e.g. -1 becomes 359; zero and positive
        /// values are returned unchanged.
        /// </summary>
        private static double ConvertLon(double value)
        {
            if (value < 0)
            {
                return (180 + (180 + value));
            }
            return value;
        }

        /// <summary>
        /// Adds rows depth-first: each record's Name/Code row goes in before the rows of its nested
        /// table in column 2, which is processed by recursion, so nesting depth sets the recursion
        /// depth.
        /// </summary>
        private static void AddDataRow(DataTable dataTable, IGWTable tbl)
        {
            if (tbl.MoveFirst() >= 0)
            {
                do
                {
                    string name = tbl.getText(0);
                    string code = tbl.getText(1);
                    var children = (IGWTable) tbl.getTable(2);

                    DataRow dataRow = dataTable.NewRow();
                    dataRow.ItemArray = new object[] {name, code};
                    dataTable.Rows.Add(dataRow);
                    AddDataRow(dataTable, children);
                } while (tbl.MoveNext() >= 0);
            }
        }

        /// <summary>
        /// Used by GetVehicleTypes to log any exception it catches.
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        public void Dispose()
        {
        }


        /// <summary>
        /// Returns the path unchanged as the map name.
        /// </summary>
        public string GetMapName(string path)
        {
            return path;
        }

        /// <summary>
        /// Saves whichever configuration object _config holds at the time, including one assigned
        /// through MapControlConfig.
        /// </summary>
        public void SaveConfig()
        {
            _config.Save();
        }

        public IMapControlConfig MapControlConfig
        {
            get { return _config; }
            // The cast throws InvalidCastException for any IMapControlConfig that is not an
            // IngitMapControlConfig.
            set { _config = (IngitMapControlConfig) value; }
        }

        public System.Windows.Forms.UserControl SettingsView
        {
            get { return null; }
            set { }
        }

        public void InitMapList()
        {
        }

        public bool IsWpfControl
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the same ActiveX control that the constructor created, for the host to place in
        /// its form.
        /// </summary>
        public System.Windows.Forms.Control Control
        {
            get { return _map; }
        }
    }
}
