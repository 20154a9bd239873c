/*
 * Supplies the default column set of a distance report: seven columns covering move and stop time,
 * average speed, estimated spending, idle time, engine time and auxiliary consumer time, each with
 * a Russian caption. ColumnsFileName gives the relative XML path tied to these columns.
 * CreateDefaults builds a new list on every call, so callers can change the result freely.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public sealed class DistanceReportColumns : ReportBaseColumns
    {
        #region protected

        protected override string ColumnsFileName()
        {
            return "\\reports\\DistanceReportColumns.xml";
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            return new List<ReportColumn>
            {
                new ReportColumn {Name = "MoveTime", Text = "Время в движении"},
                new ReportColumn {Name = "StopTime", Text = "Время на остановках"},
                new ReportColumn {Name = "AvgSpeed", Text = "Средняя скорость"},
                new ReportColumn {Name = "EstimatedSpent", Text = "Расчетный расход"},
                new ReportColumn {Name = "IdleSpentTime", Text = "Время на холостом ходу"},
                new ReportColumn {Name = "WorkEngineTime", Text = "Время работы двигателя"},
                new ReportColumn {Name = "AddUsageTime", Text = "Время доп. потребителя"}
            };
        }

        #endregion
    }
}
