/*
 * Holds the inputs of a daily statistics report, including its column layout and its settings for
 * exporting to a file. Every property except the vehicle list takes part in XML serialization,
 * including the DailyStatisticsReportColumns object and the export format, which is a Stimulsoft
 * enum value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class DailyStatisticsReportParams
    {
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public DateTime CurrentDate { get; set; }
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }
        public DailyStatisticsReportColumns ReportColumns { get; set; }
        public bool IsExportInFile { get; set; }
        public string PathExportFile { get; set; }
        public Stimulsoft.Report.StiExportFormat FormatExportFile { get; set; }
        public bool IsExportEvents { get; set; }
    }
}
