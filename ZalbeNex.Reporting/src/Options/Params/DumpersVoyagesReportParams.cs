/*
 * Holds dumpers voyages report settings. Loading and unloading zones are kept twice: the IMapZone
 * lists are XmlIgnore, while the parallel ZonesReportParamsZone lists are what XmlSerializer
 * persists, and nothing here keeps each pair in step. The period, vehicles, columns and
 * incomplete-voyage flag are not serialized either.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    [Serializable]
    public class DumpersVoyagesReportParams
    {
        /// <summary>
        /// Creates all four zone lists; Vehicles and ReportColumns stay null until set.
        /// </summary>
        public DumpersVoyagesReportParams()
        {
            LoadingZones = new List<IMapZone>();
            LoadingZonesSettings = new List<ZonesReportParamsZone>();
            UnloadingZones = new List<IMapZone>();
            UnloadingZonesSettings = new List<ZonesReportParamsZone>();
        }

        public int ProfileId { get; set; }

        public string ProfileName { get; set; }

        public bool IsOnlyTotalsReport { get; set; }

        public bool IsTallySheetIncluded { get; set; }

        public bool IsTippingsConsidered { get; set; }

        /// <summary>
        /// MinimalTimeBetweenVisits is stored whether or not this flag is set; nothing here links
        /// the two.
        /// </summary>
        public bool UseMinimalTimeBetweenVisits { get; set; }

        public int MinimalTimeBetweenVisits { get; set; }

        [XmlIgnore]
        public List<IMapZone> LoadingZones { get; set; }

        public List<ZonesReportParamsZone> LoadingZonesSettings { get; set; }

        [XmlIgnore]
        public List<IMapZone> UnloadingZones { get; set; }

        public List<ZonesReportParamsZone> UnloadingZonesSettings { get; set; }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        [XmlIgnore]
        public DumpersVoyagesReportColumns ReportColumns { get; set; }

        [XmlIgnore]
        public bool IsIncludeIncomplete { get; set; }
    }
}
