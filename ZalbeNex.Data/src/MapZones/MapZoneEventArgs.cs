/*
 * Event data pairing a MapZone with a MapZoneGroup, both set once by the constructor.
 */
using System;

namespace ZalbeNex.Data.MapZones
{
    public class MapZoneEventArgs : EventArgs
    {
        public MapZone Zone { get; private set; }

        public MapZoneGroup Group { get; private set; }

        public MapZoneEventArgs(MapZone zone, MapZoneGroup group)
        {
            Zone = zone;
            Group = group;
        }
    }
}
