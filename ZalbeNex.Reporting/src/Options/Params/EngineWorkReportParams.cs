/*
 * Holds engine work report settings; vehicle and period are XmlIgnore, so only the interval string
 * and graph flags persist.
 */
using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class EngineWorkReportParams
    {
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        public string Intervals { get; set; }

        public bool BuildGraph { get; set; }

        public bool BuildBars { get; set; }

        public EngineWorkReportParams()
        {
            // Ten semicolon-separated values from 100 to 1000 in steps of 100, kept as one string.
            Intervals = "100;200;300;400;500;600;700;800;900;1000";
        }

    }
}
