/*
 * Holds temperature report settings; only Vehicle is XmlIgnore, and nothing here checks that
 * MinTemperature is below MaxTemperature.
 */
using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class TemperatureReportParams
    {
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public double MaxTemperature { get; set; }

        public double MinTemperature { get; set; }
    }
}
