/*
 * A typed list of map zone groups, with sorting by name and a flattened, ordered view of all zones
 * across the groups.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZalbeNex.Data.Routes;
using Scout.Common.Libraries.Helpers;
using System.Linq;
using ZalbeNex.Data.MapZones;
namespace ZalbeNex.Data.MapZones {
    public class MapZoneGroupCollection : CollectionBase, IEnumerable<MapZoneGroup> {
        /// <summary>
        /// The zones of no group that go with these groups.
        /// </summary>
        public MapZoneCollection OtherZones { get; set; } = new MapZoneCollection();

        public MapZoneGroup this[int index] {
            get {
                return (MapZoneGroup)this.List[index];
            }
            set {
                this.List[index] = value;
            }
        }

        public void Add(MapZoneGroup zone) {
            this.List.Add(zone);
        }

        public void AddRange(IEnumerable<MapZoneGroup> groups) {
            foreach (MapZoneGroup g in groups) {
                this.List.Add(g);
            }
        }
        public void Remove(MapZoneGroup zone) {
            this.List.Remove(zone);
        }

        public void Sort() {
            // Orders groups by Name using culture-sensitive CompareTo.
            this.List.Sort<MapZoneGroup>((s1, s2) => s1.Name.CompareTo(s2.Name));
        }

        /// <summary>
        /// Возвращает все зоны группы в одном перечислении с итерацией сортированном по имени зоны.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<MapZone> AllZones()
        {
            // The second OrderBy re-sorts by group name, and because LINQ ordering is stable the
            // zone-name order survives inside each group: groups B{x, a} and A{c} yield c, a, x.
            // The sequence is built lazily, so it reflects the groups at the time it is
            // enumerated.
            return this.Cast<MapZoneGroup>()
                .SelectMany(g => g.Zones.Cast<MapZone>(), (g, zone) => new { g, zone })
                .OrderBy(a => a.zone.Name)
                .OrderBy(a => a.g.Name)
                .Select(a => a.zone);
        }

        public IEnumerator<MapZoneGroup> GetEnumerator() {
            foreach (MapZoneGroup item in this.List)
                yield return item;
        }
    }
}
