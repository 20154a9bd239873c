// Stands in for Ingit's GeoWindow ActiveX control (GWX5Lib and GWX6Lib), a map renderer that no machine here has:
// what both versions' AxGWControl share. A plain control that keeps the state it is given (the map file, scale,
// centre, the objects loaded with Table2Map, routes), converts coordinates through the plain projection, raises
// the control's events through the wrapper's event multicaster, and draws nothing.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MapEngineStandIn;

namespace AxGWXLib
{
    public abstract class GWControl : Control, ISupportInitialize
    {
        /// <summary> The mouse actions (tagGWX_MouseAction) and mouse types (GWX_MouseType) of both versions. </summary>
        protected const int LButtonDown = 1, RButtonDown = 2, LButtonUp = 4, RButtonUp = 8, MouseMove = 16, LButtonDblClk = 32, RButtonDblClk = 64;

        protected const int MouseTypeMove = 1, MouseTypeZoomWindow = 9, MouseTypeSelectWindow = 10;

        /// <summary> Error codes (GWX_Errors) of both versions. </summary>
        protected const int Ok = 0, MapFileMissing = 2, BadLoadStructure = 18;

        /// <summary> Pixels round a point within which GetInfo finds objects. </summary>
        private const int InfoRadius = 8;

        private readonly PlainProjection _projection = new PlainProjection();

        private readonly List<GWObject> _objects = new List<GWObject>();

        private readonly List<string> _maps = new List<string>();

        private string _mapName = "";

        private Point _mouseDown;

        private MouseButtons _buttonDown;

        protected int MouseLeft = MouseTypeMove;

        protected int MouseRight;

        protected GWControl()
        {
            CurScale = 100000;
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        #region The map and the view

        /// <summary>
        /// The map file shown: setting a file that exists opens it (without the objects of the map before), an
        /// empty name closes the maps, a missing file leaves none open.
        /// </summary>
        public string MapName
        {
            get { return _mapName; }
            set
            {
                _maps.Clear();
                _objects.Clear();
                _mapName = value ?? "";
                if (File.Exists(_mapName))
                {
                    _maps.Add(_mapName);
                }
                Invalidate();
            }
        }

        /// <summary> The number of maps open. </summary>
        public int MapAttached
        {
            get { return _maps.Count; }
        }

        /// <summary>
        /// Opens one more map of an atlas; the name of its lookup table is not used here.
        /// </summary>
        protected int AddMapFile(string mapName)
        {
            if (!File.Exists(mapName))
            {
                return MapFileMissing;
            }
            _maps.Add(mapName);
            if (_mapName == "")
            {
                _mapName = mapName;
            }
            Invalidate();
            return Ok;
        }

        /// <summary> The scale's denominator (1:CurScale), at 96 pixels an inch. </summary>
        public double CurScale
        {
            get { return _projection.MetresPerPixel * 96 / 0.0254; }
            set
            {
                _projection.MetresPerPixel = value * 0.0254 / 96;
                Invalidate();
            }
        }

        public int ScrollBars { get; set; }

        public void SetGeoCenter(double Lat, double Lon)
        {
            _projection.CenterLat = Lat;
            _projection.CenterLon = Lon;
            Invalidate();
        }

        public void GetGeoCenter(out double Lat, out double Lon)
        {
            Lat = _projection.CenterLat;
            Lon = _projection.CenterLon;
        }

        private PlainProjection Projection
        {
            get
            {
                _projection.Width = ClientSize.Width;
                _projection.Height = ClientSize.Height;
                return _projection;
            }
        }

        public void Dev2Geo(int x, int y, out double Lat, out double Lon)
        {
            Projection.ToGeo(x, y, out Lat, out Lon);
        }

        public void Geo2Dev(double Lat, double Lon, out int x, out int y)
        {
            Projection.ToScreen(Lat, Lon, out x, out y);
        }

        /// <summary>
        /// Fits the view to the map's objects (it keeps the view when there are none).
        /// </summary>
        public void Overview()
        {
            if (_objects.Count == 0)
            {
                return;
            }
            double south = _objects.Min(o => o.Lat), north = _objects.Max(o => o.Lat), west = _objects.Min(o => o.Lon), east = _objects.Max(o => o.Lon);
            SetGeoCenter((south + north) / 2, (west + east) / 2);
            double width = PlainProjection.Distance(_projection.CenterLat, west, _projection.CenterLat, east),
                   height = PlainProjection.Distance(south, west, north, west);
            _projection.MetresPerPixel = Math.Max(Math.Max(width / Math.Max(ClientSize.Width, 1), height / Math.Max(ClientSize.Height, 1)) * 1.1, 1);
        }

        /// <summary>
        /// The map's frame {west, north, east, south} in degrees: the extent of its objects, or of the view when
        /// it has none; the view's size in metres; and the scale.
        /// </summary>
        protected void GetMapFrame(out int scale, out object paGeoFrame, out object paMetreFrame)
        {
            double north, west, south, east;
            Dev2Geo(0, 0, out north, out west);
            Dev2Geo(ClientSize.Width, ClientSize.Height, out south, out east);
            if (_objects.Count > 0)
            {
                south = _objects.Min(o => o.Lat);
                north = _objects.Max(o => o.Lat);
                west = _objects.Min(o => o.Lon);
                east = _objects.Max(o => o.Lon);
            }
            scale = (int)Math.Round(CurScale);
            paGeoFrame = new[] { west, north, east, south };
            paMetreFrame = new[] { 0, 0, ClientSize.Width * _projection.MetresPerPixel, ClientSize.Height * _projection.MetresPerPixel };
        }

        /// <summary>
        /// The length of a line given as latitude, longitude pairs, in decimetres.
        /// </summary>
        public int getMeasure(object coord)
        {
            var points = (double[])coord;
            double metres = 0;
            for (int i = 2; i + 1 < points.Length; i += 2)
            {
                metres += PlainProjection.Distance(points[i - 2], points[i - 1], points[i], points[i + 1]);
            }
            return (int)Math.Round(metres * 10);
        }

        /// <summary>
        /// Writes a picture of the area of the given size: a plain background, since nothing is drawn here.
        /// </summary>
        public void getBitmap(string sFileName, double North, double West, double South, double East, int pixWidth, int pixHeight, int nFontSize)
        {
            using (var bitmap = new Bitmap(pixWidth, pixHeight))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(BackColor);
                }
                bitmap.Save(sFileName);
            }
        }

        #endregion

        #region The objects

        /// <summary>
        /// A new empty table, to fill and hand to Table2Map.
        /// </summary>
        public object CreateGWTable()
        {
            return new GWTable();
        }

        /// <summary>
        /// Loads a table's rows as point objects of the open map: columns Lat and Lon (degrees) place each, Text
        /// (or Name) is its text, Address its address (where it has one), Alias its class and ID its number (else the
        /// next free one); the row is kept as its attributes. The load command and style are not used here.
        /// </summary>
        protected int LoadTable(object pTable)
        {
            var table = (GWTable)pTable;
            int lat = table.IndexOf("Lat"), lon = table.IndexOf("Lon"), id = table.IndexOf("ID"), alias = table.IndexOf("Alias"), address = table.IndexOf("Address");
            int text = table.IndexOf("Text") >= 0 ? table.IndexOf("Text") : table.IndexOf("Name");
            if (lat < 0 || lon < 0)
            {
                return BadLoadStructure;
            }
            if (table.MoveFirst() >= 0)
            {
                do
                {
                    var attributes = new GWTable("string Name", "string Value");
                    for (int i = 0; i < table.colCount(); i++)
                    {
                        attributes.AddRow(table.colName(i), table.getText(i));
                    }
                    _objects.Add(new GWObject(id >= 0 ? Convert.ToInt32(table.getValue(id)) : _objects.Select(o => o.ID).DefaultIfEmpty().Max() + 1,
                                              alias >= 0 ? table.getText(alias) : "", text >= 0 ? table.getText(text) : "", address >= 0 ? table.getText(address) : "",
                                              Convert.ToDouble(table.getValue(lat)), Convert.ToDouble(table.getValue(lon)), attributes));
                } while (table.MoveNext() >= 0);
            }
            Invalidate();
            return Ok;
        }

        /// <summary> The rows {ID, Type, Alias, Text} of the objects. </summary>
        private static GWTable InfoTable(IEnumerable<GWObject> objects)
        {
            var table = new GWTable("int ID", "int Type", "string Alias", "string Text");
            foreach (var o in objects)
            {
                table.AddRow(o.ID, 0, o.Alias, o.Text);
            }
            return table;
        }

        /// <summary> The objects within a few pixels of the point. </summary>
        public object GetInfo(double Lat, double Lon)
        {
            int x, y;
            Geo2Dev(Lat, Lon, out x, out y);
            return InfoTable(_objects.Where(o =>
            {
                int ox, oy;
                Geo2Dev(o.Lat, o.Lon, out ox, out oy);
                return Math.Abs(ox - x) <= InfoRadius && Math.Abs(oy - y) <= InfoRadius;
            }));
        }

        public object GetInfoRect(double South, double West, double North, double East)
        {
            return InfoTable(_objects.Where(o => o.Lat >= South && o.Lat <= North && o.Lon >= West && o.Lon <= East));
        }

        /// <summary> The objects whose text holds the context, case aside. </summary>
        public object Search(string Context)
        {
            return InfoTable(_objects.Where(o => o.Text.IndexOf(Context, StringComparison.CurrentCultureIgnoreCase) >= 0));
        }

        /// <summary>
        /// The place of the object whose address is the one asked (case and spaces round it aside), else of the first
        /// whose address holds it: 1 when found, else 0.
        /// </summary>
        public int SearchAddress(string Address, out double Lat, out double Lon)
        {
            var address = (Address ?? "").Trim();
            var found = _objects.FirstOrDefault(o => o.Address != "" && string.Equals(o.Address.Trim(), address, StringComparison.CurrentCultureIgnoreCase)) ??
                        _objects.FirstOrDefault(o => o.Address != "" && address != "" && o.Address.IndexOf(address, StringComparison.CurrentCultureIgnoreCase) >= 0);
            Lat = found != null ? found.Lat : 0;
            Lon = found != null ? found.Lon : 0;
            return found != null ? 1 : 0;
        }

        /// <summary> The address nearest to the point, or an empty string when the map has none. </summary>
        public string FindNearestAddress(double Lat, double Lon)
        {
            var nearest = _objects.Where(o => o.Address != "").OrderBy(o => PlainProjection.Distance(Lat, Lon, o.Lat, o.Lon)).FirstOrDefault();
            return nearest != null ? nearest.Address : "";
        }

        public object getObject(int ID)
        {
            return _objects.FirstOrDefault(o => o.ID == ID);
        }

        /// <summary> Marks (Select not 0) or unmarks an object. </summary>
        public void selectObject(int ID, int Select)
        {
            var o = _objects.FirstOrDefault(ob => ob.ID == ID);
            if (o != null)
            {
                o.Marked = Select;
                Invalidate();
            }
        }

        /// <summary> The classes of the objects as rows {Name, Code, sub-classes}. </summary>
        public object getAliasCodes()
        {
            var table = new GWTable("string Name", "string Code", "table Children");
            foreach (var alias in _objects.Select(o => o.Alias).Distinct())
            {
                table.AddRow(alias, alias, new GWTable("string Name", "string Code", "table Children"));
            }
            return table;
        }

        /// <summary> The attributes of the objects as rows {Name, Code}. </summary>
        public object getAliasAttributes()
        {
            var table = new GWTable("string Name", "string Code");
            foreach (var name in _objects.SelectMany(o => Rows((GWTable)o.Attributes)).Distinct())
            {
                table.AddRow(name, name);
            }
            return table;
        }

        private static IEnumerable<string> Rows(GWTable table)
        {
            if (table.MoveFirst() >= 0)
            {
                do
                {
                    yield return table.getText(0);
                } while (table.MoveNext() >= 0);
            }
        }

        /// <summary>
        /// A new route on the map (its map name is not used here).
        /// </summary>
        public object CreateGWRoute(string MapName)
        {
            return new GWRoute(this);
        }

        #endregion

        #region Events

        protected abstract void RaiseMouseAction(int action, int uMsg, int x, int y);

        protected abstract void RaiseSelfDraw(int hDC, int left, int top, int right, int bottom);

        protected abstract void RaiseSelect(double south, double west, double north, double east);

        /// <summary>
        /// Draws the background only, then lets the program draw through SelfDraw. Its device context travels
        /// in a 32-bit field, as in the 32-bit process that hosts the ActiveX control: where the handle does not
        /// fit (a 64-bit process), SelfDraw is not raised.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            var hdc = e.Graphics.GetHdc();
            try
            {
                if (hdc.ToInt64() >= int.MinValue && hdc.ToInt64() <= int.MaxValue)
                {
                    RaiseSelfDraw(hdc.ToInt32(), ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Bottom);
                }
            }
            finally
            {
                e.Graphics.ReleaseHdc(hdc);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _mouseDown = e.Location;
            _buttonDown = e.Button;
            RaiseMouseAction(e.Button == MouseButtons.Right ? RButtonDown : LButtonDown, 0, e.X, e.Y);
        }

        /// <summary>
        /// A drag with a button whose mouse type is Move pans the map.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_buttonDown != MouseButtons.None && TypeOf(_buttonDown) == MouseTypeMove)
            {
                Projection.Recenter(Width / 2 - (e.X - _mouseDown.X), Height / 2 - (e.Y - _mouseDown.Y));
                _mouseDown = e.Location;
                Invalidate();
            }
            RaiseMouseAction(MouseMove, 0, e.X, e.Y);
        }

        /// <summary>
        /// Releasing a button whose mouse type is a zoom or select window zooms to, or selects, the rectangle
        /// dragged.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var type = TypeOf(_buttonDown);
            _buttonDown = MouseButtons.None;
            if ((type == MouseTypeZoomWindow || type == MouseTypeSelectWindow) && e.X != _mouseDown.X && e.Y != _mouseDown.Y)
            {
                double north, west, south, east;
                Dev2Geo(Math.Min(e.X, _mouseDown.X), Math.Min(e.Y, _mouseDown.Y), out north, out west);
                Dev2Geo(Math.Max(e.X, _mouseDown.X), Math.Max(e.Y, _mouseDown.Y), out south, out east);
                if (type == MouseTypeSelectWindow)
                {
                    RaiseSelect(south, west, north, east);
                }
                else
                {
                    Projection.Recenter((e.X + _mouseDown.X) / 2, (e.Y + _mouseDown.Y) / 2);
                    CurScale *= Math.Max((double)Math.Abs(e.X - _mouseDown.X) / Width, (double)Math.Abs(e.Y - _mouseDown.Y) / Height);
                }
            }
            RaiseMouseAction(e.Button == MouseButtons.Right ? RButtonUp : LButtonUp, 0, e.X, e.Y);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            RaiseMouseAction(e.Button == MouseButtons.Right ? RButtonDblClk : LButtonDblClk, 0, e.X, e.Y);
        }

        /// <summary> The wheel zooms in (away from the user) or out by half. </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            CurScale = e.Delta > 0 ? CurScale / 2 : CurScale * 2;
        }

        private int TypeOf(MouseButtons button)
        {
            return button == MouseButtons.Left ? MouseLeft : button == MouseButtons.Right ? MouseRight : 0;
        }

        #endregion
    }
}
