/*
 * Holds field area report settings. Only the zone settings list, time between visits and the four
 * display flags are serialized; the zones, vehicle groups and period are XmlIgnore, and with no
 * constructor every list starts null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class FieldSquareReportParams
    {
        public List<ZonesReportParamsZone> ReportZonesSettings { get; set; }

        [XmlIgnore]
        public List<MapZone> ReportZones { get; set; }

        [XmlIgnore]
        public List<VehicleGroup> VehiclesGroups { get; set; }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        public long TimeBetweenVisits { get; set; }

        public bool IsShowField { get; set; }

        public bool IsShowDut { get; set; }

        public bool IsShowDrt { get; set; }

        public bool IsShowSubstrate { get; set; }
    }
}
