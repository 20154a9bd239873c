/*
 * Adapts an ActiveX map control to the application's map interface. The constructor loads settings
 * from an XML file beside the executable, creates the docked control and forwards its draw, mouse
 * and selection events as this class's own events. Most members pass straight through to the
 * control. Queries that return the control's table cursors are copied into DataTables with fixed
 * columns. Route and object members take plain objects and cast them back to the control's route
 * or object interfaces, so callers must pass values that came from this control. The configuration
 * is saved by Dispose or SaveConfig.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS.Ingit.GWX6.AxGWX6Lib;
using ZalbeNex.GIS.Interface;

namespace ZalbeNex.GIS.Ingit.GWX6
{
    class Core : IMapControl, IDisposable
    {
        private readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        
        
        /// <summary>
        /// Replaced through the MapControlConfig setter and written back by Dispose and SaveConfig.
        /// </summary>
        private IngitMapControlConfig _config;

        /// <summary>
        /// Created once in the constructor and handed to the host through the Control property, so
        /// the host can place it on a form.
        /// </summary>
        private readonly AxGWControl _map;



        #region Constructor
        public Core()
        {
            // The file name is joined to the application base directory with a backslash.
            _config = IngitMapControlConfig.Load(string.Format(@"{0}\IngitMapControlConfig.xml", AppDomain.CurrentDomain.BaseDirectory));

            // With Dock set to Fill, the parent container decides the real size, so Location and
            // Size only matter until the control is docked.
            _map = new AxGWControl
                       {
                           Dock = DockStyle.Fill,
                           Enabled = true,
                           Location = new Point(0, 31),
                           Name = @"gwx6Map",
                           Size = new Size(702, 346),
                           TabIndex = 9
                       };

            // The three handlers are attached before any map is loaded, so events from the first
            // map are already forwarded.
            _map.MouseAction += MapMouseAction;
            _map.SelfDraw += MapSelfDraw;
            _map.SelectEvent += MapSelectEvent;
            
        }

        private void MapSelectEvent(object sender, _IGWControlEvents_SelectEvent e)
        {
            // The event args are built only when someone has subscribed.
            if (MouseSelect != null)
            {
                // The rectangle is passed on in the control's order: south, west, north, east.
                var eventArgs = new MouseSelectEventArgs(e.south, e.west, e.north, e.east);
                MouseSelect(this, eventArgs);
            }
        }

        private void MapSelfDraw(object sender, _IGWControlEvents_SelfDrawEvent e)
        {
            if (SelfDraw != null)
            {
                // The control supplies a raw device context, which is wrapped in a Graphics. That
                // Graphics is disposed once every handler returns, so handlers must not keep a
                // reference to it.
                var drawing = Graphics.FromHdc((IntPtr)e.hDC);
                var eventArgs = new SelfDrawEventArgs(drawing, e.left, e.top, e.right, e.bottom);

                SelfDraw(this, eventArgs);

                drawing.Dispose();
            }
        }

        private void MapMouseAction(object sender, _IGWControlEvents_MouseActionEvent e)
        {
            if (MouseAction != null)
            {
                // The action code is cast by its numeric value, so it relies on both enums using
                // the same numbers.
                var eventArgs = new MouseActionEventArgs((GIS_MouseAction)e.action, e.x, e.y);
                MouseAction(this, eventArgs);
            }
        }


        #endregion

        #region Evens

        public event GIS_EventHandlers.SelfDrawEventHandler SelfDraw;
        public event GIS_EventHandlers.MouseActionEventHandler MouseAction;
        public event GIS_EventHandlers.MouseSelectEventHandler MouseSelect;

        #endregion

        #region Properties

        public string DisplayName
        {
            get { return ZalbeNex.GIS.Ingit.Properties.Resources.Core6_DisplayName; }
        }

        public MapType MapType
        {
            get { return MapType.Ingit; }
        }

        public IMapControlConfig MapControlConfig
        {
            get { return _config; }
            // Any config that is not an IngitMapControlConfig throws InvalidCastException here.
            set { _config = (IngitMapControlConfig) value; }
        }

        public Control Control
        {
            get { return _map; }
        }

        public string MapName
        {
            get { return _map.MapName; }
            set { _map.MapName = value; }
        }

        /// <summary>
        /// FindNearestAddress treats a value greater than zero as a loaded map.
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
        /// Each point's X is passed as latitude and Y as longitude. The result keeps the input's
        /// count and order, and an empty input gives an empty list.
        /// </summary>
        public List<Point> BatchGeo2Dev(List<PointF> points)
        {
            List<Point> wellPoints = new List<Point>();
            foreach (var point in points)
            {
                var xp = 0;
                var yp = 0;
                Geo2Dev(point.X, point.Y, out xp, out yp);
                wellPoints.Add(new Point(xp, yp));
            }
            return wellPoints;
        }

        /// <summary>
        /// The control returns the frame as {west, north, east, south}, kept in its signed degrees;
        /// only an east edge past the 180th meridian (negative, west of the west edge) is shifted
        /// into 180..360. Each pair is then ordered so that West &lt;= East and South &lt;= North.
        /// </summary>
        public GeoFrame GetGeoFrame()
        {
            tagGWX_MapType typeMap;
            int scale;
            object paGeoFrame, paMetreFrame;

            var geoFrame = new GeoFrame();

            _map.getMapInfo(out typeMap, out scale, out paGeoFrame, out paMetreFrame);

            // The frame comes back boxed. It is unboxed as a double array of four values.
            double[] arrGeoF = (double[])paGeoFrame;
            geoFrame.WestLon = arrGeoF[0];
            geoFrame.NorthLat = arrGeoF[1];
            geoFrame.EastLon = arrGeoF[2];
            geoFrame.SouthLat = arrGeoF[3];

            // For example, West 170 and East -170 make East 190, so the frame spans 170..190 and
            // is not swapped below.
            if (geoFrame.EastLon < geoFrame.WestLon)
            {
                geoFrame.EastLon = ConvertLon(geoFrame.EastLon);
            }

            // Corners that still come out reversed are swapped to keep min before max.
            if (geoFrame.WestLon > geoFrame.EastLon)
            {
                double tmp = geoFrame.EastLon;
                geoFrame.EastLon = geoFrame.WestLon;
                geoFrame.WestLon = tmp;
            }

            if (geoFrame.SouthLat > geoFrame.NorthLat)
            {
                double tmp = geoFrame.NorthLat;
                geoFrame.NorthLat = geoFrame.SouthLat;
                geoFrame.SouthLat = tmp;
            }

            // The text forms are made culture-independent, so a value printed as 55,75 under a
            // comma-decimal culture becomes 55.75.
            geoFrame.SouthLanString = DoubleToSQLString(geoFrame.SouthLat);
            geoFrame.NorthLatString = DoubleToSQLString(geoFrame.NorthLat);
            geoFrame.WestLonString = DoubleToSQLString(geoFrame.WestLon);
            geoFrame.EastLonString = DoubleToSQLString(geoFrame.EastLon);

            return geoFrame;
        }

        public double GetMeasure(double[] dist)
        {
            return _map.getMeasure(dist)/10000;
        }

        /// <summary>
        /// The control's map-type enum is boxed to object so the interface does not depend on the
        /// control's types.
        /// </summary>
        public void GetMapInfo(out object typeMap, out int scale, out object paGeoFrame, out object paMetreFrame)
        {
            tagGWX_MapType type;
            _map.getMapInfo(out type, out scale, out paGeoFrame, out paMetreFrame);
            typeMap = type;
        }

        public string FindNearestAddress(double Lat, double Lon)
        {
            // When no map is attached (zero or less), the control is not asked and an empty string
            // is returned.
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
        /// Builds an ID, Type, Alias, Text table from the objects the control reports inside the
        /// given rectangle. A null or empty cursor yields the table with columns only.
        /// </summary>
        public DataTable GetInfoRect(double SouthLat, double WestLon, double NorthLat, double EastLon)
        {
            var dataTable = new DataTable();
            var idColumn = new DataColumn("ID", Type.GetType("System.Int32"));
            var typeColumn = new DataColumn("Type", Type.GetType("System.Int32"));
            var aliasColumn = new DataColumn("Alias", Type.GetType("System.String"));
            var textColumn = new DataColumn("Text", Type.GetType("System.String"));

            dataTable.Columns.AddRange(new[] { idColumn, typeColumn, aliasColumn, textColumn });

            var tbl = (IGWTable)_map.GetInfoRect(SouthLat, WestLon, NorthLat, EastLon);
            // The cursor moves are read as success when non-negative: MoveFirst positions on the
            // first row, and the loop ends when MoveNext returns a negative value.
            if (tbl != null && tbl.MoveFirst() >= 0)
            {
                do
                {
                    var dataRow = dataTable.NewRow();
                    // The first four cursor columns are copied by position, so their values must
                    // convert to Int32, Int32, String and String.
                    dataRow.ItemArray = new[] { tbl.getValue(0), tbl.getValue(1), tbl.getValue(2), tbl.getValue(3) };
                    dataTable.Rows.Add(dataRow);

                } while (tbl.MoveNext() >= 0);
            }

            return dataTable;
        }

        public void SelectObject(int Code, int Param)
        {
            _map.selectObject(Code, Param);
        }

        public IGisObject GetObject(int code)
        {
            var currObject = _map.getObject(code);
            var obj = new GisObject(currObject, this);

            return obj;
        }

        public void GetBitmap(string fileName, double north, double west, double south, double east, int w, int h, int fontSize)
        {
            _map.getBitmap(fileName, north, west, south, east, w, h, fontSize);
        }

        public IGISRoute CreateGWRoute(string mapName)
        {
            // Returns null when the control gives no route. Otherwise the control route is wrapped
            // together with this instance.
            var gwRoute = (IGWRoute) _map.CreateGWRoute("");
            if (gwRoute != null)
            {
                var route = new GISRoute(this, gwRoute);
                return route;
            }
            return null;
        }

        public Size ClientSize
        {
            get { return _map.ClientSize; }
        }

        /// <summary>
        /// Same copy as GetInfoRect, but for the objects at a single geographic point.
        /// </summary>
        public DataTable GetInfo(double Lat, double Lon)
        {
            var dataTable = new DataTable();
            var idColumn = new DataColumn("ID", Type.GetType("System.Int32"));
            var typeColumn = new DataColumn("Type", Type.GetType("System.Int32"));
            var aliasColumn = new DataColumn("Alias", Type.GetType("System.String"));
            var textColumn = new DataColumn("Text", Type.GetType("System.String"));

            dataTable.Columns.AddRange(new[] { idColumn, typeColumn, aliasColumn, textColumn });

            var tbl = (IGWTable)_map.GetInfo(Lat, Lon);
            if (tbl != null && tbl.MoveFirst() >= 0)
            {
                do
                {
                    var dataRow = dataTable.NewRow();
                    dataRow.ItemArray = new[] { tbl.getValue(0), tbl.getValue(1), tbl.getValue(2), tbl.getValue(3) };
                    dataTable.Rows.Add(dataRow);

                } while (tbl.MoveNext() >= 0);
            }

            return dataTable;
        }

        public Rectangle ClientRectangle
        {
            get { return _map.ClientRectangle; }
        }

        public bool ShowScrollBars
        {
            // Any positive control value reads as true. Writing stores exactly 1 or 0.
            get { return _map.ScrollBars > 0; }
            set { _map.ScrollBars = value ? 1 : 0; }
        }

        public GIS_MouseType MouseLeftType
        {
            // Both mouse-type properties convert between the two enums by numeric value.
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

        /// <summary>
        /// Answers -1 with an empty array and does not query the control.
        /// </summary>
        public int GetMapList(out string[] maplist)
        {
            maplist = new string[0];
            return -1;
        }

        public void ZoomIn()
        {
            // The scale value halves, for example 20000 becomes 10000. ZoomOut doubles it the same
            // way.
            _map.CurScale /= 2;
        }

        public void ZoomOut()
        {
            _map.CurScale *= 2;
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
        /// Fits the view around the given points that lie inside the map. It compares the points'
        /// span with the current view's span in degrees, scales the current scale by the larger
        /// ratio plus a 10% margin, and then centres on the middle of the points.
        /// </summary>
        public void ScaleMap(List<GeoPoint> geoPoins)
        {
            if (geoPoins.Count == 0)
            {
                return;
            }

            double tmpLeftLat;
            double tmpLeftLon;
            //Top
            Dev2Geo(0, Height, out tmpLeftLat, out tmpLeftLon);
            //Right
            double tmpRightLat;
            double tmpRightLon;
            // The two screen corners, bottom-left and top-right, give the extent of the visible
            // view in degrees.
            Dev2Geo(Width, 0, out tmpRightLat, out tmpRightLon);

            var geoFrame = GetGeoFrame();

            var latLenPx = Math.Abs(tmpRightLat - tmpLeftLat);
            var lonLenPx = Math.Abs(tmpRightLon - tmpLeftLon);

            var maxLatMap = -1000.0;
            var maxLonMap = -1000.0;

            // The minimum starts at 1000 and the maximum at -1000, so the first point inside the
            // map overwrites both.
            var minLatMap = 1000.0;
            var minLonMap = 1000.0;


            foreach (var geoPoin in geoPoins)
            {
                // Points outside the map are ignored. If none remain, the view is left as it is.
                if (GisHelper.CheckPointInMap(this, geoPoin.Lat, geoPoin.Lon))
                {
                    if (geoPoin.Lat > maxLatMap) maxLatMap = geoPoin.Lat;
                    if (geoPoin.Lon > maxLonMap) maxLonMap = geoPoin.Lon;

                    if (geoPoin.Lat < minLatMap) minLatMap = geoPoin.Lat;
                    if (geoPoin.Lon < minLonMap) minLonMap = geoPoin.Lon;

                }
            }


            if (minLatMap > maxLatMap)
            {
                return;
            }

            var fullLenLatMap = maxLatMap - minLatMap;
            var fullLenLonMap = maxLonMap - minLonMap;


            // Each ratio is the share of the current view the points cover on one axis. For
            // example, points spanning 1 degree of latitude in a view spanning 2 degrees give 0.5.
            var startScale = fullLenLatMap / latLenPx;
            var middleScale = fullLenLonMap / lonLenPx;

            var middleLat = fullLenLatMap / 2 + minLatMap;
            var middleLon = fullLenLonMap / 2 + minLonMap;

            double scale;

            // The larger ratio is used so both axes fit. With ratios of 0.5 and 0.3 and a CurScale
            // of 50000, the new scale is 50000 * 0.5 * 1.1 = 27500.
            if (startScale > middleScale)
            {
                scale = CurScale * startScale * 1.1;
            }
            else
            {
                scale = CurScale * middleScale * 1.1;
            }

            // ограничение на максимум
            if (scale < 10000)
            {
                // A single point has zero span and gives a scale of 0, which is raised to this
                // floor.
                scale = 10000;
            }

            // The scale is applied before centring, so the centre is set at the new scale.
            CurScale = scale;
            SetGeoCenter(middleLat, middleLon);
        }

        /// <summary>
        /// Same four-column copy as GetInfo for a text search. The cursor returned by the control
        /// is used without a null check.
        /// </summary>
        public DataTable Search(string context)
        {
            var dataTable = new DataTable();
            var idColumn = new DataColumn("ID", Type.GetType("System.Int32"));
            var typeColumn = new DataColumn("Type", Type.GetType("System.Int32"));
            var aliasColumn = new DataColumn("Alias", Type.GetType("System.String"));
            var textColumn = new DataColumn("Text", Type.GetType("System.String"));

            dataTable.Columns.AddRange(new[] { idColumn, typeColumn, aliasColumn, textColumn });

            var tbl = (IGWTable)_map.Search(context);
            if (tbl.MoveFirst() >= 0)
            {
                do
                {
                    var dataRow = dataTable.NewRow();
                    dataRow.ItemArray = new[] { tbl.getValue(0), tbl.getValue(1), tbl.getValue(2), tbl.getValue(3) };
                    dataTable.Rows.Add(dataRow);

                } while (tbl.MoveNext() >= 0);
            }

            return dataTable;
        }


        /// <summary>
        /// Each row of the outer cursor carries a nested table in column 2. Only those nested
        /// tables are flattened into Name and Code rows; the outer rows' own texts are not added.
        /// </summary>
        public DataTable GetAliasCodes()
        {
            var dataTable = new DataTable();
            var nameColumn = new DataColumn("Name", Type.GetType("System.String"));
            var codeColumn = new DataColumn("Code", Type.GetType("System.String"));

            dataTable.Columns.AddRange(new[] { nameColumn, codeColumn });

            var tbl = (IGWTable)_map.getAliasCodes();
            if (tbl.MoveFirst() >= 0)
            {
                do
                {
                    var tbl2 = (IGWTable)tbl.getTable(2);

                    AddDataRow(dataTable, tbl2);
                } while (tbl.MoveNext() >= 0);
            }
            return dataTable;
        }

        /// <summary>
        /// Unlike GetAliasCodes, this reads one flat level: the text of columns 0 and 1 of each
        /// row.
        /// </summary>
        public DataTable GetAliasAttributes()
        {
            var dataTable = new DataTable();
            var nameColumn = new DataColumn("Name", Type.GetType("System.String"));
            var codeColumn = new DataColumn("Code", Type.GetType("System.String"));

            dataTable.Columns.AddRange(new[] { nameColumn, codeColumn });

            var tbl = (IGWTable)_map.getAliasAttributes();
            if (tbl.MoveFirst() >= 0)
            {
                do
                {
                    var name = tbl.getText(0);
                    var code = tbl.getText(1);

                    var dataRow = dataTable.NewRow();
                    dataRow.ItemArray = new[] { name, code };
                    dataTable.Rows.Add(dataRow);


                } while (tbl.MoveNext() >= 0);
            }
            return dataTable;
        }

        /// <summary>
        /// Always false for this control.
        /// </summary>
        public bool SupportRstCorrection {
            get { return false; }
        }

        public void DoResize()
        {
            
        }

        /// <summary>
        /// The object must be a control object. Anything else throws InvalidCastException.
        /// GisObject.GetMetrics reaches the control through this method.
        /// </summary>
        public double[] GetObjectMetrics(out object paLen, object obj)
        {
            var pObj = (IGWObject)obj;
            return (double[])pObj.get_Metrics(out paLen);
        }

        public void MarkObject(object obj, int value)
        {
            var pObj = (IGWObject)obj;
            pObj.Marked = value;
        }

        public void DeletePoints(object obj)
        {
            var pObj = (IGWRoute)obj;
            pObj.DeletePoints();
        }

        public void AddPoint(object obj, double Lat, double Lon, GIS_RoutePointType PointType, string Name, int Index)
        {
            var pObj = (IGWRoute)obj;
            pObj.AddPoint(Lat, Lon, (GWX_RoutePointType)PointType, Name, Index);
        }

        public int CalculateRoute(object obj)
        {
            var pObj = (IGWRoute)obj;
            return pObj.CalculateRoute();
        }

        /// <summary>
        /// Builds a nine-column table of route points. The Path column of each row ends up holding
        /// a nested DataTable of Lat, Lon and Name built from that row's sub-table.
        /// </summary>
        public DataTable GetRoute(object obj)
        {
            var pObj = (IGWRoute)obj;
            var points = new DataTable();

            var typeColumn = new DataColumn("Type", Type.GetType("System.Int32"));
            var latColumn = new DataColumn("Lat", Type.GetType("System.Double"));
            var lonColumn = new DataColumn("Lon", Type.GetType("System.Double"));
            var indexColumn = new DataColumn("Index", Type.GetType("System.Int32"));
            var nameColumn = new DataColumn("Name", Type.GetType("System.String"));
            var lengthColumn = new DataColumn("Length", Type.GetType("System.Int32"));
            var durationColumn = new DataColumn("Duration", Type.GetType("System.Int32"));
            var pathColumn = new DataColumn("Path", Type.GetType("System.Object"));
            var metricsColumn = new DataColumn("Metrics", Type.GetType("System.String"));

            points.Columns.AddRange(new[] { typeColumn, latColumn, lonColumn, indexColumn, nameColumn, lengthColumn, durationColumn, pathColumn, metricsColumn });



            var tbl = (IGWTable)pObj.GetRoute();
            if (tbl.MoveFirst() >= 0)
            {
                do
                {
                    var dataRow = points.NewRow();
                    // Column 7 first receives the raw cursor value and is overwritten with the
                    // nested table before the row is added.
                    dataRow.ItemArray = new[] { tbl.getValue(0), tbl.getValue(1), tbl.getValue(2), tbl.getValue(3), tbl.getValue(4), tbl.getValue(5), tbl.getValue(6), tbl.getValue(7), tbl.getValue(8) };

                    IGWTable tbl2 = (IGWTable)tbl.getTable(7);
                    DataTable innerTable = new DataTable();
                    DataColumn innerLatColumn = new DataColumn("Lat", Type.GetType("System.Double"));
                    DataColumn innerLonColumn = new DataColumn("Lon", Type.GetType("System.Double"));
                    DataColumn innerNameColumn = new DataColumn("Name", Type.GetType("System.String"));
                    innerTable.Columns.AddRange(new[] { innerLatColumn, innerLonColumn, innerNameColumn });

                    // A point whose sub-table has no rows still gets an empty nested table with
                    // its three columns.
                    if (tbl2.MoveFirst() >= 0)
                    {
                        do
                        {
                            var innerDataRow = innerTable.NewRow();
                            innerDataRow.ItemArray = new[] { tbl2.getValue(0), tbl2.getValue(1), tbl2.getValue(2)};
                            innerTable.Rows.Add(innerDataRow);
                        } while (tbl2.MoveNext() >= 0);
                    }
                    dataRow[7] = innerTable;
                    points.Rows.Add(dataRow);


                } while (tbl.MoveNext() >= 0);
            }
            return points;
        }
        
        
        public string GetVehicleType(object obj)
        {
            var pObj = (IGWRoute)obj;
            return pObj.VehicleType;
        }


        public void SetVehicleType(object obj, string vehicleType)
        {
            var pObj = (IGWRoute)obj;
            pObj.VehicleType = vehicleType;
        }


        /// <summary>
        /// Failures while reading the control's vehicle list are logged instead of thrown, and the
        /// list is returned either way.
        /// </summary>
        public List<string> GetVehicleTypes(object obj)
        {
            var list = new List<String>();
            try
            {
                var pObj = (IGWRoute)obj;
                var tbl = (IGWStringList)pObj.VehicleTypes;
                tbl.MoveFirst();

                var elCount = tbl.MoveFirst();
                if (elCount > 0)
                {
                    do
                    {

                    } while (tbl.MoveNext() > 0);
                }
            }
            catch(Exception e)
            {
                _logger.Error(e);
            }

            return list;
        }


        #region PRIVATE
        /// <summary>
        /// double.ToString follows the current culture. Replacing the comma keeps a dot as the
        /// decimal separator.
        /// </summary>
        private static string DoubleToSQLString(double aVal)
        {
            return aVal.ToString().Replace(",", ".");
        }

        /// <summary>
        /// Maps a negative value into 90..180, for example -10 becomes 170. Values of zero or more
        /// are returned unchanged.
        /// </summary>
        private static double ConvertLat(double value)
        {
            if (value < 0)
            {
                return 90 + (90 + value);
            }
            return value;
        }

        /// <summary>
        /// Maps a negative longitude into 180..360, for example -170 becomes 190. Values of zero or
        /// more are returned unchanged.
        /// </summary>
        private static double ConvertLon(double value)
        {
            if (value < 0)
            {
                return 180 + (180 + value);
            }
            return value;
        }

        /// <summary>
        /// Walks a tree of cursors depth first. Each row adds its Name and Code and then recurses
        /// into its column-2 table, so a parent's row always comes before its children's rows.
        /// </summary>
        private static void AddDataRow(DataTable dataTable, IGWTable tbl)
        {
            if (tbl.MoveFirst() >= 0)
            {
                do
                {
                    var name = tbl.getText(0);
                    var code = tbl.getText(1);

                    var tbl2 = (IGWTable)tbl.getTable(2);

                    var dataRow = dataTable.NewRow();
                    dataRow.ItemArray = new[] { name, code };
                    dataTable.Rows.Add(dataRow);

                    AddDataRow(dataTable, tbl2);

                } while (tbl.MoveNext() >= 0);
            }
        }

        #endregion


        #region IDisposable implementation

        /// <summary>
        /// Saves the configuration when one is set.
        /// </summary>
        public void Dispose()
        {
            if (_config != null)
            {
                _config.Save();
            }
        }

        #endregion

        #region MapList

        /// <summary>
        /// Returns the path unchanged as the display name.
        /// </summary>
        public string GetMapName(string path)
        {
            return path;
        }
        public void SaveConfig()
        {
            _config.Save();
        }
        public void InitMapList()
        {
        }
        #endregion

        #region WPF_BRIDGE

        public bool IsWpfControl { get { return false; } }
        /// <summary>
        /// Reading gives null and setting throws NotSupportedException, because this control is not
        /// a WPF control.
        /// </summary>
        public UserControl SettingsView { get { return null; } set { throw new NotSupportedException(); } }
        
        #endregion

        #endregion
    }
}
