/*
 * Event data holding an old and a new MapZone and a group name. All three are set once by the
 * constructor.
 */
using System;

namespace ZalbeNex.Data.MapZones
{
    public class MapZoneChangedEventArgs : EventArgs
    {
        public MapZone OldZone { get; private set; }

        public MapZone NewZone { get; private set; }

        public string GroupName { get; private set; }

        public MapZoneChangedEventArgs(MapZone oldZone, MapZone newZone, string groupName)
        {
            OldZone = oldZone;
            NewZone = newZone;
            GroupName = groupName;
        }
    }
}
