/*
 * Settings for a report on one vehicle over a time range, with two speed thresholds, message
 * filters, a satellite count, a break length and the report's columns. The vehicle is left out of
 * XML, and BreakTime is written only through BreakTimeXml.
 */
using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Nothing here is initialised, so ReportColumns stays null and SatellitesCount is 0 until set.
    /// </summary>
    public class ObjectReportParams
    {
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public double TopSpeed1 { get; set; }

        public double TopSpeed2 { get; set; }

        public bool BuildGraph { get; set; }

        public bool ShowAllMessages { get; set; }

        public bool ShowMessagesWithReserve { get; set; }

        public bool ShowMessagesWithSatellites { get; set; }

        public bool ShowBreaks { get; set; }

        public int SatellitesCount { get; set; }

        [XmlIgnore]
        public TimeSpan BreakTime { get; set; }

        /// <summary>
        /// Carries BreakTime as xsd:duration text; for example, 90 seconds is written as PT1M30S.
        /// </summary>
        [XmlElement("BreakTime")]
        public string BreakTimeXml
        {
            get { return System.Xml.XmlConvert.ToString(BreakTime); }
            // An empty or missing value gives TimeSpan.Zero instead of a parse error.
            set { BreakTime = string.IsNullOrEmpty(value) ? TimeSpan.Zero : System.Xml.XmlConvert.ToTimeSpan(value); }
        }

        public ObjectReportColumns ReportColumns { get; set; }
    }
}
