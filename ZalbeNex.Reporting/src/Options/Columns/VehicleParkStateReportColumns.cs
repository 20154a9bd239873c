/*
 * Supplies the columns file name and default columns for the vehicle park state report. The
 * defaults are a two-level tree: three parent columns, each with its own child columns. Child
 * names carry their parent's name as a prefix.
 */
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public class VehicleParkStateReportColumns : ReportBaseColumns
    {
        protected override string ColumnsFileName()
        {
            return @"\reports\VehicleParkStateReportColumns.xml";
        }

        /// <summary>
        /// The three parents have 2, 3 and 3 children, giving eight leaf columns. The object
        /// initializers set only the properties named there; the rest keep ReportColumn's defaults.
        /// </summary>
        protected override List<ReportColumn> CreateDefaults()
        {
            var result = new List<ReportColumn>
                             {
                                 new ReportColumn
                                     {
                                         // The only parent here with IsEnabled set to false;
                                         // LastMove and PreviousStop leave IsEnabled at its
                                         // default.
                                         Name = "CurrentState",
                                         Text = "Текущее состояние",
                                         IsEnabled = false,
                                         ChildColumns = new List<ReportColumn>
                                                            {
                                                                new ReportColumn {Name = "CurrentStateBegin", Text = "Начало"},
                                                                new ReportColumn {Name = "CurrentStateDuration", Text = "Длительность"}
                                                            }
                                     },
                                 new ReportColumn
                                     {
                                         Name = "LastMove",
                                         Text = "Движение от предыдущей стоянки",
                                         ChildColumns = new List<ReportColumn>
                                                            {
                                                                new ReportColumn {Name = "LastMoveStage", Text = "пробег"},
                                                                new ReportColumn {Name = "LastMoveDuration", Text = "Длительность"},
                                                                new ReportColumn {Name = "LastMoveAvgSpeed", Text = "Средняя скорость"}
                                                            }
                                     },
                                 new ReportColumn
                                     {
                                         Name = "PreviousStop",
                                         Text = "Предыдущая стоянка",
                                         ChildColumns = new List<ReportColumn>
                                                            {
                                                                new ReportColumn {Name = "PreviousStopAddress", Text = "Местоположение (адрес)"},
                                                                new ReportColumn {Name = "PreviousStopBegin", Text = "Начало"},
                                                                new ReportColumn {Name = "PreviousStopDuration", Text = "Длительность"}
                                                            }
                                     },

                             };

            return result;
        }

    }
}
