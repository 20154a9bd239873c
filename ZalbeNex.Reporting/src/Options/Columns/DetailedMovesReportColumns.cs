/*
 * Supplies the columns file name and default column set for the detailed movements report. The
 * base class ReportBaseColumns calls these overrides.
 */
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public sealed class DetailedMovesReportColumns : ReportBaseColumns
    {
        
        protected override string ColumnsFileName()
        {
            return @"\reports\DetailedMovesReportColumns.xml";
        }


        /// <summary>
        /// The column Names match DetailedMovesPeriod property names. StageCounter is the only one
        /// set to hidden; the rest keep ReportColumn's default visibility.
        /// </summary>
        protected override List<ReportColumn> CreateDefaults()
        {
            var result = new List<ReportColumn>
                             {
                                 new ReportColumn {Name = "InPeriodTime", Text = "Промежуточное время"},
                                 new ReportColumn {Name = "Duration", Text = "Длительность"},
                                 new ReportColumn {Name = "Stage", Text = "Пробег"},
                                 new ReportColumn {Name = "AvgSpeed", Text = "Средняя скорость"},
                                 new ReportColumn {Name = "AddressInfo", Text = "Адрес / место"},
                                 new ReportColumn {IsVisible = false, Name = "StageCounter", Text = "Счетчик пробега"},
                             };

            return result;
        }
    }
}
