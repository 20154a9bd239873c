/*
 * Settings for an unloading report on a list of vehicles over a time range, with map zone files, a
 * radius, two flags and a filter duration. XmlSerializer runs the constructor first, so its
 * starting values stay wherever the XML has no matching element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class UnloadingTruckReportParams
    {
        /// <summary>
        /// Ignored by XML, so after loading Vehicles is null until a caller assigns it.
        /// </summary>
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public MapZoneFileCollection ZoneFiles { get; set; }

        public bool UnloadingFlag { get; set; }

        public bool SensorFlag { get; set; }

        public double Radius { get; set; }

        [XmlIgnore]
        public TimeSpan FilterTime { get; set; }

        [XmlElement("FilterTime")]
        public string FilterTimeXml
        {
            get { return System.Xml.XmlConvert.ToString(FilterTime); }
            // Empty text maps to TimeSpan.Zero; when the element is absent the setter is not
            // called, and FilterTime keeps its default of zero anyway.
            set { FilterTime = string.IsNullOrEmpty(value) ? TimeSpan.Zero : System.Xml.XmlConvert.ToTimeSpan(value); }
        }

        /// <summary>
        /// Radius defaults to 0.5; ZoneFiles starts empty so it can be filled without a null check.
        /// </summary>
        public UnloadingTruckReportParams()
        {
            ZoneFiles = new MapZoneFileCollection();
            Radius = 0.5;
        }
    }
}
