/*
 * Supplies the columns file name and three default columns for the voyages report, all at
 * ReportColumn's default visibility.
 */
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public class VoyagesReportColumns : ReportBaseColumns
    {
        protected override string ColumnsFileName()
        {
            return @"\reports\VoyagesReportColumns.xml";
        }

        /// <summary>
        /// StageCounter does not set IsVisible here, unlike the hidden StageCounter in
        /// DetailedMovesReportColumns.
        /// </summary>
        protected override List<ReportColumn> CreateDefaults()
        {
            var result = new List<ReportColumn>
                             {
                                 new ReportColumn {Name = "EndDateTime", Text = "Время окончания"},
                                 new ReportColumn {Name = "Duration", Text = "Длительность"},
                                 new ReportColumn {Name = "StageCounter", Text = "Счетчик пробега"},
                             };

            return result;
        }

    }
}
