/*
 * Holds zone visit report settings and can copy itself. The vehicles, zones, period and column
 * sets are XmlIgnore; the zone settings list, grouping and filter flags and TimeBetweenVisits
 * persist.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class ZonesReportParams : ICloneable
    {
        public ZonesReportParams()
        {
            // The default gap is 5*60 = 300, kept in an int.
            TimeBetweenVisits = 5*60;
        }

        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        [XmlIgnore]
        public List<IMapZone> ReportZones { get; set; }

        public List<ZonesReportParamsZone> ReportZonesSettings { get; set; }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        public bool GroupByVehicles { get; set; }

        public bool GroupByZones { get; set; }

        public bool ShowUnvisited { get; set; }

        public bool IsNeedStopFiltration { get; set; }

        public bool OnlyResults { get; set; }

        public int TimeBetweenVisits { get; set; }

        [XmlIgnore]
        public ZonesGroupedByZoneReportColumns ZonesColumns { get; set; }

        [XmlIgnore]
        public ZonesGroupedByVehicleReportColumns VehiclesColumns { get; set; }

        /// <summary>
        /// MemberwiseClone makes a shallow copy: the clone shares the same lists and column
        /// objects, so adding a zone to one list shows up in the other.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
