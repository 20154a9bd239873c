/*
 * A named, coloured group of map zones that tags each zone added to it with the group's name and
 * clears that tag when the zone is removed. The colour is stored as a packed ARGB integer for XML
 * and exposed as a WPF Color; point queries go to the group's zone collection.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Media;
using System;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.MapZones {
    public class MapZoneGroup {
        public int IdGroup {
            get;
            set;
        }

        public string Name = "";

        /// <summary>
        /// The stored form of Color, with A, R, G and B packed into one int; e.g. opaque LightGreen
        /// (255, 144, 238, 144) becomes 0xFF90EE90, which as a signed int is -7278960.
        /// </summary>
        public int ArgbColor { get; set; }

        /// <summary>
        /// Never serialized; every read rebuilds a WPF Color from ArgbColor, and every write
        /// repacks it into ArgbColor.
        /// </summary>
        [XmlIgnore]
        public Color Color {
            get {
                var drawingColor = System.Drawing.Color.FromArgb(ArgbColor);
                if (drawingColor == System.Drawing.Color.Transparent) {
                    drawingColor = System.Drawing.Color.LightGreen;
                }
                return Color.FromArgb(drawingColor.A, drawingColor.R, drawingColor.G, drawingColor.B);
            }
            set {
                var drawingColor = System.Drawing.Color.FromArgb(value.A, value.R, value.G, value.B);
                ArgbColor = drawingColor.ToArgb();
            }
        }
        /// <summary>
        /// Nullable: the parameterless constructor, which XmlSerializer uses, leaves both flags
        /// null unless the XML sets them.
        /// </summary>
        public bool? IsVisible {
            get;
            set;
        }

        public bool? IsAddressSearch {
            get;
            set;
        }

        public MapZoneCollection Zones;

        /// <summary>
        /// Because the handlers are subscribed here, every constructor, including the ones that
        /// chain to this one, gets the GroupName tagging.
        /// </summary>
        public MapZoneGroup() {
            this.Zones = new MapZoneCollection();
            this.Zones.ZoneAdded += new MapZoneEventHandler(ZoneAdded);
            this.Zones.ZoneRemoved += new MapZoneEventHandler(ZoneRemoved);
        }

        public MapZoneGroup(string name) : this() {
            this.Name = name;
            this.Color = Colors.LightGreen;
            this.IsVisible = true;
            this.IsAddressSearch = true;
        }

        public MapZoneGroup(string name, Color color, bool? visible, bool? adressSearch) : this() {
            this.Name = name;
            this.Color = color;
            this.IsVisible = visible;
            this.IsAddressSearch = adressSearch;
        }

        public MapZoneGroup(string name, int id, Color color, bool? visible, bool? adressSearch) : this() {
            this.Name = name;
            this.IdGroup = id;
            this.Color = color;
            this.IsVisible = visible;
            this.IsAddressSearch = adressSearch;
        }

        /// <summary>
        /// Prefixes the group name, e.g. group Depots and zone North give Depots/North; an empty
        /// result stays empty so callers can still test for no match.
        /// </summary>
        public string FindZoneName(RoutePoint point) {
            string zoneName = this.Zones.FindZoneName(point);
            if (zoneName != "")
                zoneName = String.Format("{0}/{1}", this.Name, zoneName);
            return zoneName;
        }

        /// <summary>
        /// Copies Name at the moment of adding, so renaming the group later does not update zones
        /// already in it.
        /// </summary>
        private void ZoneAdded(object sender, MapZoneEventArgs e) {
            e.Zone.GroupName = this.Name;
        }

        private void ZoneRemoved(object sender, MapZoneEventArgs e) {
            e.Zone.GroupName = String.Empty;
        }
        /// <summary>
        /// Tests every zone in collection order and keeps all that contain the point.
        /// </summary>
        public List<MapZone> GetZonesContaintsPoint(RoutePoint point)
        {
            var zonesContainsPoint = new List<MapZone>();
            foreach(MapZone zone in this.Zones)
            {
                if(zone.CheckPointInZone(point))
                {
                    zonesContainsPoint.Add(zone);
                }
            }
            return zonesContainsPoint;
        }
    }
}
