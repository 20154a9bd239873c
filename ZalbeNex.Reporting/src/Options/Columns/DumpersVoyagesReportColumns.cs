/*
 * Supplies the five default columns of a dumpers voyages report: voyage begin, voyage end,
 * duration, stage and body tippings, each with a Russian caption, in that order. CreateDefaults
 * builds a new list on each call, and ColumnsFileName names the relative XML file tied to this
 * layout.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public class DumpersVoyagesReportColumns : ReportBaseColumns
    {
    	#region protected

        protected override string ColumnsFileName()
        {
            return "\\reports\\DumpersVoyagesReportColumns.xml";
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            return new List<ReportColumn>
            {
                new ReportColumn
                {
                    Name = "VoyageBegin",
                    Text = "Время начала"
                },
                new ReportColumn
                {
                    Name = "VoyageEnd",
                    Text = "Время окончания"
                },
                new ReportColumn
                {
                    Name = "VoyageDuration", 
                    Text = "Длительность"
                },
                new ReportColumn
                {
                    Name = "VoyageStage", 
                    Text = "Пробег"
                },
                new ReportColumn
                {
                    Name = "Tippings", 
                    Text = "Подъемы кузова"
                }
            };
        }

        #endregion
    }
}
