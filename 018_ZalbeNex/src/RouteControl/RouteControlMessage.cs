using System;
using ZalbeNex.Data.MapZones;

namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// One message per route-check result, tying a vehicle and zone formular to a step and its time
    /// deviation.
    /// </summary>
    public    class    RouteControlMessage
    {
        public VehicleControlFormular VehicleFormular { get; set; }
        public  ZoneFormular ZoneFormular { get; set; }
        public string Message { get; set; }
        public TimeSpan Delta { get; set; }
        public RouteControlStep Step { get; set; }
    }
}
