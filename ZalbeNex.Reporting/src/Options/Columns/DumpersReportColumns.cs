/*
 * Builds the default column layout of a dumpers report as a single FuelSpent column with five
 * child columns, none of which has a caption. Four of the children are also kept in internal
 * properties, so code in the same assembly can reach them without searching the tree. The fifth,
 * FuelSpentNorms, is reachable only through the tree. Save is overridden to return at once.
 */
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public class DumpersReportColumns : ReportBaseColumns
    {
        /// <summary>
        /// These properties are null until CreateDefaults runs and get new objects on each run, so
        /// references taken earlier no longer point into the current tree.
        /// </summary>
        internal ReportColumn FuelSpentLevel { get; private set; }
        internal ReportColumn FuelSpentCalc { get; private set; }
        internal ReportColumn FuelSpentDifference { get; private set; }
        internal ReportColumn FuelSpentSensorsDifference { get; private set; }
        internal ReportColumn FuelSpent { get; private set; }

        #region protected

        protected override string ColumnsFileName()
        {
            return "\\reports\\DumpersReportColumns.xml";
        }

        /// <summary>
        /// Returns without doing anything, so no column file is written through this override.
        /// </summary>
        protected override void Save(XmlSerializer xs, FileInfo columnsFile)
        {
            return;
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            FuelSpentLevel = new ReportColumn
            {
                Name = "FuelSpentLevel"
            };
            FuelSpentCalc = new ReportColumn
            {
                Name = "FuelSpentCalc"
            };
            FuelSpentDifference = new ReportColumn
            {
                Name = "FuelSpentDifference"
            };
            FuelSpentSensorsDifference = new ReportColumn
            {
                Name = "FuelSpentSensorsDifference"
            };
            // The parent holds the same objects as the four properties, so a change made through a
            // property shows up in the tree.
            FuelSpent = new ReportColumn
            {
                Name = "FuelSpent",
                ChildColumns = new List<ReportColumn>
                {
                    FuelSpentLevel,
                    FuelSpentCalc,
                    FuelSpentDifference,
                    FuelSpentSensorsDifference,
                    new ReportColumn
                    {
                        Name = "FuelSpentNorms"
                    }
                }
            };
            return new List<ReportColumn>
            {
                FuelSpent
            };
        }

        #endregion
    }
}
