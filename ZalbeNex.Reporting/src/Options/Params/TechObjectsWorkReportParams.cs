/*
 * Holds tech objects work report settings. The zones, vehicle groups and period are XmlIgnore,
 * while the zone settings list, column set, IdelTime, visit gap, display flags and CurrentDate are
 * serialized; Default supplies a fresh instance with all three display flags on.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class TechObjectsWorkReportParams
    {
        public static TechObjectsWorkReportParams Default
        {
            get
            {
                // TimeBetweenVisits is 3,000,000,000 in a long, the same value as the fuel tanker
                // default, while ZonesReportParams stores 300 in an int under the same name, so
                // the two defaults differ by a factor of 10,000,000.
                var report = new TechObjectsWorkReportParams
                                 {
                                     IsShowStatistics = true,
                                     IsShowPeriods = true,
                                     IsShowSummaryData = true,
                                     TimeBetweenVisits = 5*60*10000000L,
                                     IdelTime = 85,
                                 };
                return report;
            }
        }

        public List<ZonesReportParamsZone> ReportZonesSettings { get; set; }

        [XmlIgnore]
        public List<IMapZone> ReportZones { get; set; }

        public TechObjectsWorkReportColumns ReportColumns { get; set; }

        public int IdelTime { get; set; }

        [XmlIgnore]
        public List<VehicleGroup> VehiclesGroups { get; set; }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        public long TimeBetweenVisits { get; set; }

        public bool IsShowStatistics { get; set; }

        public bool IsShowPeriods { get; set; }

        public bool IsShowSummaryData { get; set; }

        public DateTime CurrentDate { get; set; }
    }
}
