/*
 * Holds voyages report settings. The three zone collections and the flags are serialized as
 * elements, and the two stop thresholds as string attributes, while the period, vehicle groups and
 * columns are XmlIgnore. The constructor fills every collection, the columns and both thresholds.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class VoyagesReportParams
    {
        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        public bool ShowOnlyTotals { get; set; }

        public bool IncludeMap { get; set; }

        public bool SeparatePictures { get; set; }

        public MapZoneCollection BaseZones { get; set; }

        public MapZoneCollection LoadingZones { get; set; }

        public bool UseControlPoints { get; set; }

        public MapZoneCollection ControlPoints { get; set; }

        public bool IncludeMovesAndStops { get; set; }

        public bool IncludeBreaks { get; set; }

        [XmlIgnore]
        public TimeSpan MinStopTime { get; set; }

        /// <summary>
        /// The attribute holds TimeSpan.ToString output, such as 00:20:00 for 20 minutes, and is
        /// read back with TimeSpan.Parse; unlike the XmlConvert surrogates, an empty value makes
        /// Parse throw rather than giving zero.
        /// </summary>
        [XmlAttribute("MinStopTime")]
        public string MinStopTimeXml
        {
            get { return MinStopTime.ToString(); }
            set { MinStopTime = TimeSpan.Parse(value); }
        }

        [XmlIgnore]
        public TimeSpan MinStorageStopTime { get; set; }

        [XmlAttribute("MinStorageStopTime")]
        public string MinStorageStopTimeXml
        {
            get { return MinStorageStopTime.ToString(); }
            set { MinStorageStopTime = TimeSpan.Parse(value); }
        }

        [XmlIgnore]
        public List<VehicleGroup> VehiclesGroups { get; set; }

        [XmlIgnore]
        public VoyagesReportColumns ReportColumns { get; set; }

        /// <summary>
        /// Defaults are 20 minutes for the stop threshold and 10 minutes for the storage stop
        /// threshold; attributes present in the XML overwrite them when it is loaded.
        /// </summary>
        public VoyagesReportParams()
        {
            VehiclesGroups = new List<VehicleGroup>();
            BaseZones = new MapZoneCollection();
            LoadingZones = new MapZoneCollection();
            ControlPoints = new MapZoneCollection();
            MinStopTime = TimeSpan.FromMinutes(20);
            MinStorageStopTime = TimeSpan.FromMinutes(10);
            ReportColumns = new VoyagesReportColumns();
        }
    }
}
