using System;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using Scout.SystemTables.BusinessLogic.ZoneKit;
using ZalbeNex.Data.Routes;
using GeoPoint = Scout.SystemTables.BusinessObjects.GeoPoint;
using GeoZone = Scout.SystemTables.BusinessObjects.GeoZone;
using GeoZoneShapeType = Scout.SystemTables.Enums.GeoZoneShapeType;

namespace ZalbeNex.Data.MapZones
{
    /// <summary>
    /// A zone of a zone file: a rectangle or ellipse inside its bounds, a polygon (Polygon) or a
    /// tunnel (Tunnel) of the given width along a line. Serialized whole by XmlSerializer; the
    /// color is stored through ArgbColor.
    /// </summary>
    public class MapZone : IMapZone
    {
        public MapZone()
        {
            Name = "";
            GroupName = "";
            Color = Colors.LightGreen;
            IsVisible = true;
            IsAddressSearch = true;
        }

        public MapZone(string name, MapZoneShapeType shapeType, double southLat, double westLon, double northLat, double eastLon,
                       Color color, bool visible, bool addressSearch, int id, int groupId) : this()
        {
            Name = name;
            ShapeType = shapeType;
            SouthLat = southLat;
            WestLon = westLon;
            NorthLat = northLat;
            EastLon = eastLon;
            Color = color;
            IsVisible = visible;
            IsAddressSearch = addressSearch;
            IdZone = id;
            IdGroup = groupId;
        }

        public int IdZone { get; set; }

        public int IdGroup { get; set; }

        public string Name { get; set; }

        public MapZoneShapeType ShapeType { get; set; }

        public double SouthLat { get; set; }

        public double WestLon { get; set; }

        public double NorthLat { get; set; }

        public double EastLon { get; set; }

        public int ArgbColor { get; set; }

        /// <summary>
        /// Not serialized; it is stored through ArgbColor.
        /// </summary>
        [XmlIgnore]
        public Color Color
        {
            get
            {
                var drawingColor = System.Drawing.Color.FromArgb(ArgbColor);
                return Color.FromArgb(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B);
            }
            set { ArgbColor = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B).ToArgb(); }
        }

        public bool IsVisible { get; set; }

        public bool IsAddressSearch { get; set; }

        public PolygonZone Polygon { get; set; }

        public TunnelZone Tunnel { get; set; }

        public string GroupName { get; set; }

        [XmlIgnore]
        public TimeSpan MinimalTimeInZone { get; set; }

        public double Square { get; set; }

        /// <summary>
        /// The size of the zone's name on the map, measured once by the renderer; not stored.
        /// </summary>
        [XmlIgnore]
        public System.Drawing.SizeF SignatureSize { get; set; }

        public string ZoneName
        {
            get { return Name; }
        }

        /// <summary>
        /// A polygon is tested on its own points (longitude as x); the other shapes go through the
        /// system tables' zone test, with the tunnel's line and width.
        /// </summary>
        public bool CheckPointInZone(RoutePoint point)
        {
            if (ShapeType == MapZoneShapeType.Polygon)
                return Polygon != null && Polygon.CheckPointInZone(point.Lon, point.Lat);

            var zone = new GeoZone
                           {
                               Shape = (GeoZoneShapeType)ShapeType,
                               SouthLat = SouthLat,
                               WestLon = WestLon,
                               NorthLat = NorthLat,
                               EastLon = EastLon
                           };
            if (Tunnel != null)
            {
                zone.Width = Tunnel.Width;
                zone.GeoPoints = Tunnel.Coordinates.Select(c => new GeoPoint { Lat = c.Lat, Lon = c.Lon }).ToList();
            }
            return zone.CheckPointInZone(point.Lat, point.Lon);
        }

        public bool Equals(IMapZone other)
        {
            var zone = other as MapZone;
            return zone != null && IdZone == zone.IdZone && IdGroup == zone.IdGroup && Name == zone.Name;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
