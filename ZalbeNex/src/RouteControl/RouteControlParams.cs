using System.Collections.Generic;
using ZalbeNex.Data.MapZones;

namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// State handed between route-check steps: the previous and current step, the zone being
    /// checked, and the planned zones; MaxDeltaTime: how far ahead the route's first zone may lie
    /// while the vehicle still waits for its departure.
    /// </summary>
    public  class   RouteControlParams
    {
        public System.TimeSpan MaxDeltaTime { get; set; }

        public RouteControlStep PrevStep { get; set; }
        public  RouteControlStep Step { get; set; }
        public bool InFlag { get; set; }
        public  ZoneFormular ControlZoneFormular { get; set; }

        public List<ZoneFormular> PlanZonesList { get; set; }
    }
}
