using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Параметры для отчета по топливу (группа ТС)
    /// </summary>
    public class FuelGroupReportParams
    {
        /// <summary>
        /// Начало интервала формирования отчета
        /// </summary>
        public DateTime BeginDateTime { get; set; }
        /// <summary>
        /// Конец интервала формирования отчета
        /// </summary>
        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// Список информации по отдельным ТС
        /// </summary>
        public List<FuelReportParams> Options { get; set; }

        /// <summary>
        /// Column layout for the group report; created eagerly so callers can read it without a
        /// null check.
        /// </summary>
        public FuelGroupReportColumns Columns { get; set; }
        /// <summary>
        /// Options and Columns are never null after construction, even for an empty vehicle group.
        /// </summary>
        public FuelGroupReportParams()
        {
            Options = new List<FuelReportParams>();
            Columns = new FuelGroupReportColumns();
        }
    }
}
