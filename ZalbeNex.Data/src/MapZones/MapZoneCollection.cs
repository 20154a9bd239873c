using System.Collections;
using System.Collections.Generic;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.MapZones
{
    /// <summary>
    /// Typed list of zones. ZoneAdded and ZoneRemoved are raised for each zone added or removed
    /// one by one (Clear raises nothing).
    /// </summary>
    public class MapZoneCollection : CollectionBase, IEnumerable<MapZone>
    {
        public event MapZoneEventHandler ZoneAdded;

        public event MapZoneEventHandler ZoneRemoved;

        public MapZone this[int index]
        {
            get { return (MapZone)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// The first zone that holds the point; null when none does.
        /// </summary>
        public MapZone GetZoneContainsPoint(RoutePoint point)
        {
            foreach (MapZone zone in List)
            {
                if (zone.CheckPointInZone(point))
                    return zone;
            }
            return null;
        }

        /// <summary>
        /// The first zone that holds the place; null when none does.
        /// </summary>
        public MapZone GetZoneContainsPoint(double lat, double lon)
        {
            return GetZoneContainsPoint(new RoutePoint { Lat = lat, Lon = lon });
        }

        public void Add(MapZone zone)
        {
            List.Add(zone);
        }

        public void AddRange(IEnumerable<MapZone> zones)
        {
            foreach (MapZone zone in zones)
                List.Add(zone);
        }

        public void Remove(MapZone zone)
        {
            List.Remove(zone);
        }

        public int IndexOf(MapZone zone)
        {
            return List.IndexOf(zone);
        }

        /// <summary>
        /// Name of the first zone in order that holds the point; an empty string when none does.
        /// </summary>
        public string FindZoneName(RoutePoint point)
        {
            foreach (MapZone zone in this)
            {
                if (zone.CheckPointInZone(point))
                    return zone.Name;
            }
            return "";
        }

        public List<MapZone> GetZonesContaintsPoint(RoutePoint point)
        {
            var zones = new List<MapZone>();
            foreach (MapZone zone in this)
            {
                if (zone.CheckPointInZone(point))
                    zones.Add(zone);
            }
            return zones;
        }

        protected override void OnInsertComplete(int index, object value)
        {
            if (ZoneAdded != null)
                ZoneAdded(this, new MapZoneEventArgs((MapZone)value, null));
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            if (ZoneRemoved != null)
                ZoneRemoved(this, new MapZoneEventArgs((MapZone)value, null));
        }

        public IEnumerator<MapZone> GetEnumerator()
        {
            foreach (MapZone zone in List)
                yield return zone;
        }
    }
}
