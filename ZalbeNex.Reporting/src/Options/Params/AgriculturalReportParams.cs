/*
 * Holds the inputs of an agricultural report; the vehicle list is excluded from XML, and the
 * filter time is written through a string property.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class AgriculturalReportParams
    {
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }
        [XmlIgnore]
        public TimeSpan FilterTime { get; set; }

        /// <summary>
        /// XmlConvert writes the span as an ISO 8601 duration, so 90 minutes is stored as PT1H30M.
        /// An empty or missing element reads back as zero, and a malformed one makes ToTimeSpan
        /// throw.
        /// </summary>
        [XmlElement("FilterTime")]
        public string FilterTimeXml
        {
            get { return System.Xml.XmlConvert.ToString(FilterTime); }
            set { FilterTime = string.IsNullOrEmpty(value) ? TimeSpan.Zero : System.Xml.XmlConvert.ToTimeSpan(value); }
        }
    }
}
