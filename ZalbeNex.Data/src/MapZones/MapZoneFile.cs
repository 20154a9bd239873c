/*
 * Holds one zone file: groups of map zones plus zones that belong to no group, written to and read
 * from XML with XmlSerializer at FilePath. Load returns an empty instance instead of throwing when
 * the file is missing or cannot be read, and Save overwrites the whole file. Point queries walk
 * the groups in list order and then the ungrouped zones, so a zone in a group is found before an
 * ungrouped one.
 */
using System;
using System.Collections.Generic;
using System.IO;

using System.Linq;

using System.Xml.Serialization;
using NLog;
using ZalbeNex.Data.Routes;
using Scout.Common.Libraries.Helpers;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Data.MapZones {
    public class MapZoneFile {

        public MapZoneGroupCollection Groups {
            get {
                return this.groups;
            }
            set {
                this.groups = value;
            }
        }
        public MapZoneCollection Zones {
            get {
                return this.zones;
            }
            set {
                this.zones = value;
            }
        }
        /// <summary>
        /// Derived from FilePath on every read, e.g. zones/city.zon gives city; it is empty while
        /// FilePath is empty.
        /// </summary>
        [XmlIgnore]
        public string Name {
            get {
                return Path.GetFileNameWithoutExtension(this.FilePath);
            }

        }
        /// <summary>
        /// Not stored in the XML, so Load sets it from the path it read; an instance built with the
        /// parameterless constructor keeps it empty.
        /// </summary>
        [XmlIgnore]
        public string FilePath = "";

        private MapZoneGroupCollection groups = new MapZoneGroupCollection();
        private MapZoneCollection zones = new MapZoneCollection();



        public MapZoneFile() : base() { }

        public MapZoneFile(string path) : this() {
            this.FilePath = path;
        }

        public void Save() {

            // FileMode.Create truncates an existing file; serializer errors are not caught here
            // and reach the caller.
            using (FileStream file = new FileStream(this.FilePath, FileMode.Create)) {
                XmlSerializer ser = new XmlSerializer(typeof(MapZoneFile));
                ser.Serialize(file, this);
            }
        }

        public static MapZoneFile Load(string zoneFilePath) {

            MapZoneFile mapZone = new MapZoneFile();
            // On a missing file, or on any read or parse error, the result is the untouched empty
            // instance with FilePath still empty, which MapZoneFileCollection.Load checks for.
            try {
                if (File.Exists(zoneFilePath)) {
                    using (FileStream file = new FileStream(zoneFilePath, FileMode.Open)) {
                        XmlSerializer ser = new XmlSerializer(typeof(MapZoneFile));
                        mapZone = (MapZoneFile)ser.Deserialize(file);
                        mapZone.FilePath = zoneFilePath;
                    }
                }
            }
            catch (Exception) {
                return mapZone;
            }

            return mapZone;
        }



        /// <summary>
        /// Returns the first non-empty name, which a group gives in the form Group/Zone; only when
        /// every group returns an empty string do the ungrouped zones decide.
        /// </summary>
        public string FindZoneName(RoutePoint point) {

            for (int i = 0; i < this.Groups.Count; i++) {

                string zoneName = this.Groups[i].FindZoneName(point);
                if (zoneName != "") {
                    return zoneName;
                }

            }
            return this.Zones.FindZoneName(point); ;
        }

        public List<MapZone> GetZonesContainsPoint(double lat, double lon)
        {
            // The coordinates are narrowed to float, so any precision beyond float is lost before
            // the test.
            return this.GetZonesContainsPoint(new RoutePoint() { Lat = (float)lat, Lon = (float)lon });
        }

        /// <summary>
        /// Collects matches from every group in list order, then from the ungrouped zones; nothing
        /// is deduplicated.
        /// </summary>
        public List<MapZone> GetZonesContainsPoint(RoutePoint point) {
            var zonesContainsPoint = new List<MapZone>();

            foreach(MapZoneGroup group in this.Groups)
            {
                zonesContainsPoint.AddRange(group.GetZonesContaintsPoint(point));
            }

            zonesContainsPoint.AddRange(this.Zones.GetZonesContaintsPoint(point));

            return zonesContainsPoint;
        }

        /// <summary>
        /// Only zones inside groups are searched, not the ungrouped Zones; the first group holding
        /// the id wins, and null comes back when none does.
        /// </summary>
        public MapZone GetZoneById(int zoneId)
        {
            return this.groups.Select(group => group.Zones.FirstOrDefault(zone => zone.IdZone == zoneId)).FirstOrDefault(zone => zone != null);
        }
    }
}
