/*
 * Holds speed report settings; only Vehicles is XmlIgnore, so the period, two speed thresholds and
 * flags are serialized. Nothing here checks how TopSpeed1 and TopSpeed2 relate.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class SpeedReportParams
    {
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public double TopSpeed1 { get; set; }

        public double TopSpeed2 { get; set; }

        public bool BuildGraph { get; set; }

        public bool BuildBar { get; set; }

        public bool IsSpeedDouble { get; set; }
    }
}
