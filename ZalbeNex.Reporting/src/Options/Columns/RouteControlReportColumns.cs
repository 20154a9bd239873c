/*
 * Supplies the route control report's default columns and the file name they are saved under;
 * ReportBaseColumns does the loading and saving.
 */
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public sealed class RouteControlReportColumns : ReportBaseColumns
    {
        protected override string ColumnsFileName()
        {
            // The name starts with a backslash because the base appends it directly onto
            // Application.StartupPath.
            return "\\reports\\RouteControlReportColumns.xml";
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            // There are six top-level columns and no child columns are set, so the total count is
            // 6, and a saved file is used only if it also holds 6 columns in all.
            return new List<ReportColumn>()
            {
                new ReportColumn()
                {
                    Name = "ZoneName",
                    Text = "Зона"
                },
                new ReportColumn()
                {
                    Name = "PlanTime",
                    Text = "Время по плану"
                },
                new ReportColumn()
                {
                    Name = "InputTime",
                    Text = "Время входа"
                },
                new ReportColumn()
                {
                    Name = "OutputTime",
                    Text = "Время выхода"
                },
                new ReportColumn()
                {
                    Name = "InputSpan",
                    Text = "Отклонение входа"
                },
                new ReportColumn()
                {
                    Name = "OutputSpan",
                    Text = "Отклонение выхода"
                }
            };
        }
    }
}
