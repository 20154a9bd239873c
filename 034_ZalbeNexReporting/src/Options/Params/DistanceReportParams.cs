using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.Reporting.Objects;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// ReportColumns is the only XmlIgnore member here.
    /// </summary>
    public class DistanceReportParams
    {
        public List<Vehicle> Vehicles { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public DateTime BeginTime { get; set; }

        public DateTime EndTime { get; set; }

        public Shift Shift { get; set; }

        [XmlIgnore]
        public DistanceReportColumns ReportColumns { get; set; }
    }
}
