/*
 * Holds a tunnel zone's ordered coordinates and its integer width.
 */
using System.Collections.Generic;

namespace ZalbeNex.Data.MapZones
{
    public class TunnelZone
    {
        public List<LatLon> Coordinates { get; set; }
        public int Width { get; set; }
    }
}
