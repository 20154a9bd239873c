using System.Collections.Generic;
using ZalbeNex.Data.MapZones;

namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// State handed between route-check steps: the previous and current step, the zone being
    /// checked, and the planned zones.
    /// </summary>
    public  class   RouteControlParams
    {
        public RouteControlStep PrevStep { get; set; }
        public  RouteControlStep Step { get; set; }
        public bool InFlag { get; set; }
        public  ZoneFormular ControlZoneFormular { get; set; }

        public List<ZoneFormular> PlanZonesList { get; set; }
    }
}
