/*
 * Holds object current state report settings; only ObjectGroups is XmlIgnore, so the period,
 * current date and column set are serialized, and reference properties start null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class ObjectCurrentStateReportParams
    {
        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public DateTime CurrentDate { get; set; }

        [XmlIgnore]
        public List<VehicleGroup> ObjectGroups { get; set; }

        public ObjectCurrentStateReportColumns ReportColumns { get; set; }
    }
}
