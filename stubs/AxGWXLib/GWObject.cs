// Stands in for the map objects and routes of Ingit's GeoWindow control (IGWObject, IGWRoute of GWX5Lib and
// GWX6Lib): the objects that the control was given with Table2Map, and routes made of straight legs between
// their points.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MapEngineStandIn;
using GWX5 = ZalbeNex.GIS.Ingit.GWX5;
using GWX6 = ZalbeNex.GIS.Ingit.GWX6;

namespace AxGWXLib
{
    /// <summary>
    /// A point object of the map: its number, class (alias), text, address (houses have one) and place, with the
    /// values of the row it was given in as its attributes. Its metrics are its latitude and longitude.
    /// </summary>
    public class GWObject : GWX5.IGWObject, GWX6.IGWObject
    {
        public GWObject(int id, string alias, string text, string address, double lat, double lon, GWTable attributes)
        {
            ID = id;
            Alias = alias;
            Text = text;
            Address = address;
            Lat = lat;
            Lon = lon;
            Attributes = attributes;
            Visible = 1;
        }

        public int ID { get; private set; }

        public string Alias { get; private set; }

        public string Text { get; private set; }

        public string Address { get; private set; }

        public double Lat { get; private set; }

        public double Lon { get; private set; }

        public string Acronym
        {
            get { return Alias; }
        }

        /// <summary> One point: the metrics hold one part of one point. </summary>
        public uint MetricsType
        {
            get { return 1; }
        }

        public object get_Metrics(out object paLen)
        {
            paLen = new[] { 1 };
            return new[] { Lat, Lon };
        }

        public object Attributes { get; private set; }

        public object getLinks(string nameDbf)
        {
            return new GWTable();
        }

        public object Links
        {
            get { return new GWTable(); }
        }

        public int Length
        {
            get { return 0; }
        }

        public int Square
        {
            get { return 0; }
        }

        public int Visible { get; set; }

        public int Marked { get; set; }

        public int Contoured { get; set; }

        public int Twinkling { get; set; }

        GWX5.tagGWX_ObjectType GWX5.IGWObject.Type
        {
            get { return GWX5.tagGWX_ObjectType.GWX_GeoObject; }
        }

        GWX6.tagGWX_ObjectType GWX6.IGWObject.Type
        {
            get { return GWX6.tagGWX_ObjectType.GWX_GeoObject; }
        }
    }

    /// <summary>
    /// A route of the control: its points in order, and, once calculated, one leg to each point after the first,
    /// straight from the point before, at the average speed of its vehicle type.
    /// </summary>
    public class GWRoute : GWX5.IGWRoute, GWX6.IGWRoute
    {
        /// <summary> The vehicle types and their average speeds in km/h. </summary>
        private static readonly Dictionary<string, double> Speeds = new Dictionary<string, double> { { "Car", 60 }, { "Truck", 40 } };

        private readonly GWControl _map;

        private readonly List<object[]> _points = new List<object[]>();

        private GWTable _route;

        public GWRoute(GWControl map)
        {
            _map = map;
            VehicleType = "Car";
            StartTime = DateTime.Now;
        }

        /// <summary>
        /// The address nearest to the point.
        /// </summary>
        public string GetPointName(double Lat, double Lon)
        {
            return _map.FindNearestAddress(Lat, Lon);
        }

        public void DeletePoints()
        {
            _points.Clear();
            _route = null;
            RouteLength = RouteDuration = 0;
        }

        private void AddPoint(double lat, double lon, int pointType, string name, int index)
        {
            _points.Add(new object[] { pointType, lat, lon, index, name });
            _route = null;
        }

        void GWX5.IGWRoute.AddPoint(double Lat, double Lon, GWX5.GWX_RoutePointType PointType, string Name, int Index)
        {
            AddPoint(Lat, Lon, (int)PointType, Name, Index);
        }

        void GWX6.IGWRoute.AddPoint(double Lat, double Lon, GWX6.GWX_RoutePointType PointType, string Name, int Index)
        {
            AddPoint(Lat, Lon, (int)PointType, Name, Index);
        }

        /// <summary>
        /// Builds the legs: a row for each point after the first with its type, place, number and name, the
        /// leg's length in decimetres and duration in seconds, its path (from the point before to this one, each
        /// with its nearest address) and its metrics as text. Returns 0, or -1 for fewer than two points.
        /// </summary>
        public int CalculateRoute()
        {
            if (_points.Count < 2)
            {
                return -1;
            }
            double length = 0, duration = 0;
            _route = new GWTable("int Type", "double Lat", "double Lon", "int Index", "string Name", "int Length", "int Duration",
                                 "table Path", "string Metrics");
            for (int i = 1; i < _points.Count; i++)
            {
                object[] from = _points[i - 1], to = _points[i];
                double lat0 = (double)from[1], lon0 = (double)from[2], lat1 = (double)to[1], lon1 = (double)to[2];
                double metres = PlainProjection.Distance(lat0, lon0, lat1, lon1), seconds = metres / 1000 / Speeds[VehicleType] * 3600;
                var path = new GWTable("double Lat", "double Lon", "string Name");
                path.AddRow(lat0, lon0, GetPointName(lat0, lon0));
                path.AddRow(lat1, lon1, GetPointName(lat1, lon1));
                _route.AddRow(to[0], lat1, lon1, to[3], to[4], (int)Math.Round(metres * 10), (int)Math.Round(seconds), path,
                              string.Format(CultureInfo.InvariantCulture, "{0} {1};{2} {3}", lat0, lon0, lat1, lon1));
                length += metres;
                duration += seconds;
            }
            RouteLength = (int)Math.Round(length);
            RouteDuration = (int)Math.Round(duration);
            return 0;
        }

        /// <summary>
        /// The calculated legs (an empty table before CalculateRoute).
        /// </summary>
        public object GetRoute()
        {
            return _route ?? new GWTable();
        }

        public int RoutePointsCount
        {
            get { return _points.Count; }
        }

        /// <summary> The calculated route's length in metres and duration in seconds. </summary>
        public int RouteLength { get; private set; }

        public int RouteDuration { get; private set; }

        /// <summary> The vehicle type, one of VehicleTypes. </summary>
        public string VehicleType
        {
            get { return _vehicleType; }
            set
            {
                if (!Speeds.ContainsKey(value))
                {
                    throw new ArgumentException("Unknown vehicle type " + value);
                }
                _vehicleType = value;
            }
        }

        private string _vehicleType;

        public object VehicleTypes
        {
            get { return new GWStringList(Speeds.Keys.ToList()); }
        }

        public double OptimizePriorityRatio { get; set; }

        public double OptimizeTimeRatio { get; set; }

        public int Priority { get; set; }

        public int ProgressDelay { get; set; }

        public int ReorderPoints { get; set; }

        public int OptimizeByTime { get; set; }

        public DateTime StartTime { get; set; }

        public double Weight { get; set; }

        public double Height { get; set; }

        public double Width { get; set; }

        /// <summary> The straight route is the only variant. </summary>
        public object GetVariants()
        {
            return GetRoute();
        }

        public object GetVariantsTable()
        {
            return GetRoute();
        }
    }
}
