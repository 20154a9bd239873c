/*
 * Keeps the set of zone files listed in a directory's zones.cfg, an XML list of file paths. Load
 * reads that list and loads each MapZoneFile, Save writes the list back in its current order and
 * then saves every file, and lookups walk the files in list order. FromGeoZones builds a one-file
 * collection from database geo zone groups instead of reading from disk.
 */
using System;
using System.Collections;
using System.IO;

using System.Xml.Serialization;
using System.Collections.Generic;
using ZalbeNex.Data.Routes;
using Scout.Common.Libraries.Helpers;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Database.DAO.Entities;
using System.Linq;
using NLog;

namespace ZalbeNex.Data.MapZones {

    public class MapZoneFileCollection : CollectionBase, IEnumerable<MapZoneFile> {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Directory that holds zones.cfg; Load sets it and Save writes there, so a collection
        /// built another way needs it assigned before saving.
        /// </summary>
        public string Dir = "";

        public MapZoneFileCollection() : base() {

        }

        public MapZoneFile this[int index] {
            get {
                return (MapZoneFile)this.List[index];
            }
        }

        /// <summary>
        /// Files are asked in list order, and the first non-empty name stops the loop; an empty
        /// collection or no match returns an empty string.
        /// </summary>
        public string FindZoneName(RoutePoint point) {

            string zoneName = "";
            for (int i = 0; i < this.Count; i++) {
                zoneName = this[i].FindZoneName(point);
                if (zoneName != "") {
                    break;
                }
            }
            return zoneName;
        }
        public static MapZoneFileCollection Load(string dir) {

            MapZoneFileCollection collection = new MapZoneFileCollection();

            // Any exception ends loading and returns the files added so far, with Dir already set.
            try {
                if (!Directory.Exists(dir)) {
                    Directory.CreateDirectory(dir);
                }
                {
                    collection.Dir = dir;

                    // Paths inside zones.cfg are used as written and are not joined to dir.
                    string pathToCollection = dir + "\\zones.cfg";

                    List<string> files = new List<string>();
                    // Without zones.cfg the list stays empty, and an empty collection with Dir set
                    // comes back.
                    if (File.Exists(pathToCollection)) {
                        using (FileStream file = new FileStream(pathToCollection, FileMode.Open)) {
                            XmlSerializer ser = new XmlSerializer(typeof(List<string>));
                            files = (List<string>)ser.Deserialize(file);
                        }
                    }


                    foreach (string path in files) {
                        // A listed path that no longer exists still adds an empty MapZoneFile at
                        // that path, so the count and the paths match zones.cfg.
                        MapZoneFile zoneFile = MapZoneFile.Load(path);
                        // A file that exists but fails to parse also comes back with an empty
                        // FilePath; File.Exists keeps it from being replaced, so it is added with
                        // no path.
                        if (string.IsNullOrEmpty(zoneFile.FilePath) && !File.Exists(path)) {
                            zoneFile = new MapZoneFile(path);
                        }
                        collection.Add(zoneFile);
                    }
                }

            }
            catch (Exception) {
                return collection;
            }
            return collection;
        }

        public void Save() {
            try {
                // If the directory cannot be created, Save returns without writing or logging
                // anything.
                try {
                    if (!Directory.Exists(this.Dir)) {
                        Directory.CreateDirectory(this.Dir);
                    }
                }
                catch (Exception) {
                    return;
                }

                string pathToCollection = this.Dir + "\\zones.cfg";

                List<string> files = new List<string>();

                foreach (MapZoneFile zone in this) {
                    files.Add(zone.FilePath);
                }


                // zones.cfg is written before the files, so when one file's Save throws, the list
                // is already on disk, the later files are skipped and the error is logged.
                using (FileStream file = new FileStream(pathToCollection, FileMode.Create)) {
                    XmlSerializer ser = new XmlSerializer(typeof(List<string>));
                    ser.Serialize(file, files);
                }
                foreach (MapZoneFile zone in this) {
                    zone.Save();
                }
            }
            catch (Exception ex) {
                _logger.Error(ex);
            }

        }

        public void Add(MapZoneFile zoneFile) {
            this.List.Add(zoneFile);
        }

        /// <summary>
        /// CollectionBase matches by Equals, which MapZoneFile does not override, so this is
        /// reference identity; it throws ArgumentException when the file is not in the list.
        /// </summary>
        public void Remove(MapZoneFile mapZoneFile) {
            this.List.Remove(mapZoneFile);
        }

        /// <summary>
        /// Compares FilePath by exact, case-sensitive string equality, so the full path as stored
        /// must be passed; returns null when nothing matches.
        /// </summary>
        public MapZoneFile GetZoneFile(string fileName) {
            MapZoneFile zoneFile = null;
            for (int i = 0; i < this.List.Count; i++) {
                if (this[i].FilePath == fileName) {
                    zoneFile = this[i];
                    break;
                }
            }
            return zoneFile;
        }

        /// <summary>
        /// Конвертировать список геозон в MapZoneFileCollection.
        /// </summary>
        /// <param name="groups">Список геозон.</param>
        /// <returns></returns>
        public static MapZoneFileCollection FromGeoZones(IList<GeoZoneGroup> groups)
        {
            // The result holds one file at zones.zon in the application base directory, and its
            // Dir stays empty.
            var zones = new MapZoneFileCollection();
            var zoneFile = new MapZoneFile($"{AppDomain.CurrentDomain.BaseDirectory}\\zones.zon");

            foreach (var group in groups)
            {
                // Each geo zone group becomes one group, kept in input order, and its zones are
                // added sorted by name.
                var defaultGroup = group.ToMapZoneGroup();

                var orderedZones = group.GeoZones.OrderBy(n => n.Name);
                foreach (var zone in orderedZones) {
                    defaultGroup.Zones.Add(zone.ToMapZone());
                }

                zoneFile.Groups.Add(defaultGroup);
            }

            zones.Add(zoneFile);

            return zones;
        }

        public void Sort()
        {
            // Orders by Name, the file name without extension, using culture-sensitive CompareTo.
            this.List.Sort<MapZoneFile>((s1, s2) => s1.Name.CompareTo(s2.Name));
        }

        public IEnumerator<MapZoneFile> GetEnumerator()
        {
            // Enumerates the underlying list, so adding or removing files inside a foreach over
            // the collection throws InvalidOperationException.
            foreach (MapZoneFile item in this.List)
                yield return item;
        }
    }

}
