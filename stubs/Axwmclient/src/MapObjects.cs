// Stands in for the map objects of Resident's WMClientX map client (wmclient's Map, Layer, DbTable, DbCursor,
// DbCollection and the point objects): the open map's one layer, whose coordinates are degrees (x the longitude,
// y the latitude) and convert to the window's pixels through the plain projection; its table holds no records,
// since the map's data lives on a map server that is not here, so searches find nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MapEngineStandIn;
using wmclient;

namespace Axwmclient
{
    /// <summary>
    /// The control's map: the layers of the open map (none when no map is open) and the view's projection.
    /// </summary>
    internal class MapObject : Map
    {
        private readonly AxWMClientX _control;

        private readonly List<LayerObject> _layers = new List<LayerObject>();

        public readonly PlainProjection Projection = new PlainProjection();

        public MapObject(AxWMClientX control)
        {
            _control = control;
        }

        /// <summary>
        /// Opens a map file that exists (its one layer named as the file), or closes the map.
        /// </summary>
        public void Open(string mpr)
        {
            _layers.Clear();
            if (mpr != null && File.Exists(mpr))
            {
                _layers.Add(new LayerObject(Path.GetFileNameWithoutExtension(mpr), this));
            }
        }

        public int LayersCount
        {
            get { return _layers.Count; }
        }

        /// <summary> The layers by number, or by name (an unknown name finds none). </summary>
        public IndexedProperty<Layer> Layers
        {
            get { return new Indexed<Layer>(index => index is string ? _layers.FirstOrDefault(l => l.Name == (string)index) : _layers[Convert.ToInt32(index)]); }
        }

        public int Height
        {
            get { return _control.ClientSize.Height; }
        }

        public ScreenPoint MapToScreen(RealPoint apoi)
        {
            int x, y;
            _control.Projection.ToScreen(apoi.y, apoi.x, out x, out y);
            return new ScreenPointClass { x = x, y = y };
        }

        public RealPoint ScreenToMap(ScreenPoint apoi)
        {
            double lat, lon;
            _control.Projection.ToGeo(apoi.x, apoi.y, out lat, out lon);
            return new RealPointClass { x = lon, y = lat };
        }

        /// <summary> The view's extent in map units. </summary>
        public RealBound View
        {
            get
            {
                RealPoint min = ScreenToMap(new ScreenPointClass { x = 0, y = Height }), max = ScreenToMap(new ScreenPointClass { x = _control.ClientSize.Width, y = 0 });
                return new RealBoundClass { minx = min.x, miny = min.y, maxx = max.x, maxy = max.y };
            }
        }

        public void RecenterByScreen(int x, int y)
        {
            _control.Projection.Recenter(x, y);
            _control.OnViewChanged();
        }

        public void ClearSelection()
        {
            _layers.ForEach(l => l.ClearSelection());
        }

        /// <summary> Shows the selection (the flags and transparency aside: nothing is drawn here). </summary>
        public void ShowSelection(int flags, int tr)
        {
            _control.InvalidateMap(0);
        }

        // Not used by the map plug-in, and not done here
        Layer IMap.AddLayer(string atable, string aalias, string adbfile) { throw new NotSupportedException(); }
        void IMap.DeleteLayer(object index) { throw new NotSupportedException(); }
        void IMap.MoveLayer(int old_pos, int new_pos) { throw new NotSupportedException(); }
        Layer IMap.AddMemLayer(string aalias) { throw new NotSupportedException(); }
        Layer IMap.CreateMemLayerBy(object atemplate, string aalias) { throw new NotSupportedException(); }
        void IMap.SaveGeoset(string fpth) { throw new NotSupportedException(); }
        void IMap.ShowFound(int flags, int tr) { throw new NotSupportedException(); }
        Layer IMap.CloneLayer(Layer atemplate, string aname) { throw new NotSupportedException(); }
        string IMap.GetCustomParam(string aname) { throw new NotSupportedException(); }
        void IMap.SetCustomParam(string aname, string avalue) { throw new NotSupportedException(); }
        bool IMap.LayerExists(string aname) { throw new NotSupportedException(); }
        int IMap.get_SelectionCount(bool astrict) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A layer of the map: its name, its table, the selected record, and the (identical) conversions between
    /// map, geodetic and WGS 84 coordinates.
    /// </summary>
    internal class LayerObject : Layer
    {
        private readonly TableObject _table;

        public LayerObject(string name, MapObject map)
        {
            Name = name;
            _table = new TableObject(map);
        }

        public string Name { get; private set; }

        public DbTable Table
        {
            get { return _table; }
        }

        public DataRecord Selected { get; private set; }

        public RealPoint GeoToMap(RealPoint LongLat)
        {
            return _table.GeoToMap(LongLat);
        }

        public RealPoint MapToGeo(RealPoint xy)
        {
            return _table.MapToGeo(xy);
        }

        public RealPoint WGSToLocal(RealPoint LongLat)
        {
            return _table.WGSToLocal(LongLat);
        }

        public RealPoint LocalToWGS(RealPoint LongLat)
        {
            return _table.LocalToWGS(LongLat);
        }

        public void Select(DataRecord db_record)
        {
            Selected = db_record;
        }

        public void ClearSelection()
        {
            Selected = null;
        }

        // Not used by the map plug-in, and not done here
        void ILayer.ConvertToMem() { throw new NotSupportedException(); }
        Legend ILayer.AddLegend(int LegendType) { throw new NotSupportedException(); }
        void ILayer.DeleteLegend(object index) { throw new NotSupportedException(); }
        DbCollection ILayer.SearchAtPoint(ScreenPoint scr_poin, bool extended) { throw new NotSupportedException(); }
        DbCollection ILayer.SearchAtPointXY(int scrx, int scry, bool extended) { throw new NotSupportedException(); }
        void ILayer.ShowObject(DataRecord rec, int flag) { throw new NotSupportedException(); }
        bool ILayer.ShowCollection(DbCollection acollect, int flags) { throw new NotSupportedException(); }
        double ILayer.Distance(RealPoint LongLat0, RealPoint LongLat1) { throw new NotSupportedException(); }
        DbCollection ILayer.Selection() { throw new NotSupportedException(); }
        int ILayer.AddToSelection(object db_record, bool shift_mode) { throw new NotSupportedException(); }
        void ILayer.RemoveFromSelection(DataRecord db_record) { throw new NotSupportedException(); }
        bool ILayer.CheckRecordSelected(DataRecord db_record) { throw new NotSupportedException(); }
        int ILayer.CheckSelection() { throw new NotSupportedException(); }
        DbCollection ILayer.Found() { throw new NotSupportedException(); }
        int ILayer.AddToFound(object db_record, bool shift_mode) { throw new NotSupportedException(); }
        void ILayer.RemoveFromFound(DataRecord db_record) { throw new NotSupportedException(); }
        bool ILayer.CheckRecordFound(DataRecord db_record) { throw new NotSupportedException(); }
        void ILayer.ClearFound() { throw new NotSupportedException(); }
        int ILayer.CheckFound() { throw new NotSupportedException(); }
        void ILayer.ReopenTable() { throw new NotSupportedException(); }
        void ILayer.UnRegisterMem() { throw new NotSupportedException(); }
        void ILayer.AddInterval(string afieldname, object aminval, object amaxval, bool includemin, bool includemax, bool bywords) { throw new NotSupportedException(); }
        void ILayer.AddCondition(string afieldname, object aval) { throw new NotSupportedException(); }
        void ILayer.AddLikeCondition(string afieldname, string amask, bool bywords, bool normalize) { throw new NotSupportedException(); }
        void ILayer.ClearConditions() { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A layer's table: no records, its extent the map's view.
    /// </summary>
    internal class TableObject : DbTable
    {
        private readonly MapObject _map;

        public TableObject(MapObject map)
        {
            _map = map;
        }

        public RealBound Bounds
        {
            get { return _map.View; }
        }

        private static RealPoint Copy(RealPoint point)
        {
            return new RealPointClass { x = point.x, y = point.y };
        }

        public RealPoint GeoToMap(RealPoint LongLat)
        {
            return Copy(LongLat);
        }

        public RealPoint MapToGeo(RealPoint xy)
        {
            return Copy(xy);
        }

        public RealPoint WGSToLocal(RealPoint LongLat)
        {
            return Copy(LongLat);
        }

        public RealPoint LocalToWGS(RealPoint LongLat)
        {
            return Copy(LongLat);
        }

        public DbCursor CreateCursor()
        {
            return new CursorObject();
        }

        public DbCollection NearestObjects(RealPoint real_point, int max_objects, double max_dist)
        {
            return new CollectionObject();
        }

        public DbCollection CreateEmptyCollection()
        {
            return new CollectionObject();
        }

        // Not used by the map plug-in, and not done here
        int IDbTable.FieldPosByName(string fld_name) { throw new NotSupportedException(); }
        DataField IDbTable.AddField() { throw new NotSupportedException(); }
        void IDbTable.CreateIndex(string fld_name, bool by_word) { throw new NotSupportedException(); }
        void IDbTable.DropIndex(string fld_name) { throw new NotSupportedException(); }
        DbCursor IDbTable.CreateWinCursor(RealBound rect) { throw new NotSupportedException(); }
        DbCollection IDbTable.SearchByRadius(RealPoint real_point, double r) { throw new NotSupportedException(); }
        DbCollection IDbTable.SearchByRadiusXY(double x, double y, double r) { throw new NotSupportedException(); }
        DataRecord IDbTable.CreateRecord(FeatureType geo_type) { throw new NotSupportedException(); }
        void IDbTable.ExportToFile(string afilepth, string mifcharset) { throw new NotSupportedException(); }
        void IDbTable.LoadToSQL(Database asqldb, string atabname, string ascheme, int index_lev, int aflags, bool aoverride) { throw new NotSupportedException(); }
        bool IDbTable.LoadToSQLDlg() { throw new NotSupportedException(); }
        DbTable IDbTable.Clone(string anewname, bool acopydata) { throw new NotSupportedException(); }
        DbTable IDbTable.CloneDlg(string anewname) { throw new NotSupportedException(); }
        DbTable IDbTable.ModifyDlg() { throw new NotSupportedException(); }
        void IDbTable.Update() { throw new NotSupportedException(); }
        void IDbTable.Drop() { throw new NotSupportedException(); }
        void IDbTable.InsertRecords(object records) { throw new NotSupportedException(); }
        void IDbTable.UpdateRecords(object records) { throw new NotSupportedException(); }
        void IDbTable.DeleteRecords(object records) { throw new NotSupportedException(); }
        void IDbTable.ClearMemData() { throw new NotSupportedException(); }
        void IDbTable.RefreshStatistic() { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A query on a table: it keeps its conditions; the table having no records, its results are empty.
    /// </summary>
    internal class CursorObject : DbCursor
    {
        private readonly List<string> _conditions = new List<string>();

        public string SQLWhere { get; set; }

        public void AddCondition(string afieldname, object aval)
        {
            _conditions.Add(afieldname + " = " + aval);
        }

        public void AddLikeCondition(string afieldname, string amask, bool bywords, bool normalize)
        {
            _conditions.Add(afieldname + " LIKE " + amask);
        }

        public void ClearConditions()
        {
            _conditions.Clear();
        }

        public DbCollection GetResults()
        {
            return new CollectionObject();
        }

        // Not used by the map plug-in, and not done here
        void IDbCursor.Open() { throw new NotSupportedException(); }
        void IDbCursor.Reset() { throw new NotSupportedException(); }
        DataRecord IDbCursor.ReadRecord() { throw new NotSupportedException(); }
        void IDbCursor.AddInterval(string afieldname, object aminval, object amaxval, bool includemin, bool includemax, bool bywords) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Records found: none here.
    /// </summary>
    internal class CollectionObject : DbCollection
    {
        private readonly List<DataRecord> _records = new List<DataRecord>();

        public int Count
        {
            get { return _records.Count; }
        }

        public IndexedProperty<DataRecord> records
        {
            get { return new Indexed<DataRecord>(index => _records[Convert.ToInt32(index)]); }
        }

        // Not used by the map plug-in, and not done here
        void IDbCollection.Add(object arecords) { throw new NotSupportedException(); }
        void IDbCollection.Sort(string afieldname) { throw new NotSupportedException(); }
        void IDbCollection.SortNumeric(string afieldname) { throw new NotSupportedException(); }
        DbCollection IDbCollection.MatchNumeric(string afieldname, string anum, int maxresults) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// A parameterized property read through a function of its index.
    /// </summary>
    internal class Indexed<T> : IndexedProperty<T>
    {
        private readonly Func<object, T> _get;

        public Indexed(Func<object, T> get)
        {
            _get = get;
        }

        public T this[object index]
        {
            get { return _get(index); }
        }
    }
}

namespace wmclient
{
    // The point objects, which the plug-in also creates itself: COM would create them from the control's library,
    // here they are plain objects.

    public class RealPointClass : RealPoint
    {
        public double x { get; set; }

        public double y { get; set; }
    }

    public class ScreenPointClass : ScreenPoint
    {
        public int x { get; set; }

        public int y { get; set; }
    }

    public class RealBoundClass : RealBound
    {
        public double minx { get; set; }

        public double miny { get; set; }

        public double maxx { get; set; }

        public double maxy { get; set; }
    }
}
