/*
 * Holds the inputs of a cover opening report: a period that is written to XML and a vehicle list
 * that XmlIgnore keeps out of it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class CoverOpeningReportParams
    {
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
    }
}
