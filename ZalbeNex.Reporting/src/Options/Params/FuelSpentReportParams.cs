/*
 * Holds fuel spent report settings; only Vehicles is XmlIgnore, so the period, ResampleFilter and
 * the four display flags are serialized, and Vehicles stays null until set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class FuelSpentReportParams
    {
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public int ResampleFilter { get; set; }

        public bool BuildGraphs { get; set; }

        public bool UseInternalEngineFlag { get; set; }

        public bool IsShowTotalData { get; set; }

        public bool IsShowDailyData { get; set; }
    }
}
