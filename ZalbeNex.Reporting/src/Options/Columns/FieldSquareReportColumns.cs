/*
 * Builds the default columns of a field square report: three columns without captions,
 * FuelSpentDut, FuelSpentDrt and one named TOColor. Each is also stored in an internal property so
 * code in the assembly can reach it directly. The properties are null before CreateDefaults runs
 * and are replaced on every run.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public sealed class FieldSquareReportColumns : ReportBaseColumns
    {
        internal ReportColumn FuelSpentDrt { get; private set; }
        internal ReportColumn FuelSpentDut { get; private set; }

        /// <summary>
        /// Exposed as Color but holds the column named TOColor, so a lookup by name in the list
        /// must use TOColor.
        /// </summary>
        internal ReportColumn Color { get; private set; }

        #region protected

        protected override string ColumnsFileName()
        {
            return "\\reports\\FieldSquareReportColumns.xml";
        }

        /// <summary>
        /// Returns immediately, so this class writes no column file here.
        /// </summary>
        protected override void Save(XmlSerializer xs, FileInfo columnsFile)
        {
            return;
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            FuelSpentDut = new ReportColumn
            {
                Name = "FuelSpentDut"
            };
            FuelSpentDrt = new ReportColumn
            {
                Name = "FuelSpentDrt"
            };
            Color = new ReportColumn
            {
                Name = "TOColor"
            };
            return new List<ReportColumn>
            {
                FuelSpentDut,
                FuelSpentDrt,
                Color
            };
        }

        #endregion
    }
}
