/*
 * Settings for a special-equipment report on one vehicle over a time range, with a filter duration
 * and chart choices. FilterTime reaches XML only as duration text through FilterTimeXml.
 */
using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Nothing here is initialised, so Vehicle stays null until a caller sets it.
    /// </summary>
    public class SpecialEquipmentReportParams
    {
        [XmlIgnore]
        public TimeSpan FilterTime { get; set; }

        [XmlElement("FilterTime")]
        public string FilterTimeXml
        {
            get { return System.Xml.XmlConvert.ToString(FilterTime); }
            // Empty text reads as TimeSpan.Zero; other text must be xsd:duration, such as PT5M for
            // five minutes, or ToTimeSpan throws a FormatException.
            set { FilterTime = string.IsNullOrEmpty(value) ? TimeSpan.Zero : System.Xml.XmlConvert.ToTimeSpan(value); }
        }

        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public bool ShowTotalChart { get; set; }

        public bool ShowDailyChart { get; set; }

        public bool ShowOnlyTotals { get; set; }
    }
}
