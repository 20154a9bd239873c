using System;
using ZalbeNex.Data.MapZones;

namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// One message per route-check result, tying a vehicle and zone formular to a step and its time
    /// deviation; the rest is its row of the online table, as text (Index: the row's place in it).
    /// </summary>
    public    class    RouteControlMessage
    {
        public VehicleControlFormular VehicleFormular { get; set; }
        public  ZoneFormular ZoneFormular { get; set; }
        public string Message { get; set; }
        public string Delta { get; set; }
        public RouteControlStep Step { get; set; }

        public int Index { get; set; }
        public string Name { get; set; }
        public string Route { get; set; }
        public string Place { get; set; }
        public string Speed { get; set; }
        public string Status { get; set; }
        public string Issue { get; set; }
        public string Plan { get; set; }
        public string PlanTime { get; set; }
        public string VehicleTime { get; set; }
        public TimeSpan Span { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public short Course { get; set; }
    }
}
