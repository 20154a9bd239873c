/*
 * Defines the column set of the group fuel report by overriding two hooks of ReportBaseColumns:
 * one gives a relative path for a column settings file, the other builds the default column tree.
 */
using ZalbeNex.Reporting.Base;
using System.Collections.Generic;

namespace ZalbeNex.Reporting.Options.Columns
{
    public sealed class FuelGroupReportColumns : ReportBaseColumns
    {
        /// <summary>
        /// Returns the same constant path fragment on every call, written with a leading backslash
        /// and Windows-style separators.
        /// </summary>
        protected override string  ColumnsFileName()
        {
 	        return "\\reports\\FuelGroupReportColumns2.xml";
        }


        /// <summary>
        /// Builds a fresh list on every call, so changes a caller makes to the returned columns
        /// never alter the next set of defaults. The tree has eight top-level columns.
        /// FuelSpentTotals has five leaf children. FuelSpent has four children, three of which
        /// split again into Norm and Fact, giving three header levels. Setting ChildColumns in an
        /// initializer replaces the empty list the ReportColumn constructor made, so HasChildren
        /// becomes true for these parents.
        /// </summary>
        protected override List<ReportColumn> CreateDefaults()
        {
            // Only IsVisible is overridden here, and every column stays enabled.
            // FuelSpentTotalsWork, FuelSpentWork with both of its children, and FuelSpentNoGps
            // start hidden, while FuelSpentTotalsNoGps stays visible.
            return new List<ReportColumn>()
            {
                new ReportColumn() { Name = "Stage", Text = "Пробег" },
                new ReportColumn() { Name = "NumOfFillings", Text = "Количество заправок" },
                new ReportColumn() { Name = "FuelUp", Text = "Заправлено топлива" },
                new ReportColumn() { Name = "NumOfDrainings", Text = "Количество сливов" },
                new ReportColumn() { Name = "FuelDown", Text = "Слито топлива" },
                new ReportColumn() 
                { 
                    Name = "FuelSpentTotals", 
                    Text = "Израсходовано топлива",
                    ChildColumns = new List<ReportColumn>()
                    {
                        new ReportColumn() { Name = "FuelSpentTotalsMove", Text = "В движении" },
                        new ReportColumn() { Name = "FuelSpentTotalsIdle", Text = "На х.х." },
                        new ReportColumn() { Name = "FuelSpentTotalsWork", Text = "Под нагрузкой", IsVisible=false },
                        new ReportColumn() { Name = "FuelSpentTotalsNoGps", Text = "Без GPS" },
                        new ReportColumn() { Name = "FuelSpentTotal", Text = "Всего" },
                    }
                },

                new ReportColumn() 
                { 
                    Name = "FuelSpent", 
                    Text = "Расход (л/100км или л/ч)",
                    ChildColumns = new List<ReportColumn>()
                    {
                        new ReportColumn() {Name="FuelSpentMove", Text="В движении",
                            ChildColumns = new List<ReportColumn>()
                            {
                                new ReportColumn() {Name="FuelSpentMoveNorm", Text="Норма"},
                                new ReportColumn() {Name="FuelSpentMoveFact", Text="Факт"},
                            }
                        },
                        new ReportColumn() {Name="FuelSpentIdle", Text="На х.х.",
                            ChildColumns = new List<ReportColumn>()
                            {
                                new ReportColumn() {Name="FuelSpentIdleNorm", Text="Норма"},
                                new ReportColumn() {Name="FuelSpentIdleFact", Text="Факт"},
                            }
                        },
                        new ReportColumn() {Name="FuelSpentWork", Text="Под нагрузкой", IsVisible=false,
                            ChildColumns = new List<ReportColumn>()
                            {
                                new ReportColumn() {Name="FuelSpentWorkNorm", Text="Норма", IsVisible=false},
                                new ReportColumn() {Name="FuelSpentWorkFact", Text="Факт", IsVisible=false},
                            }
                        },
                        new ReportColumn() {Name="FuelSpentNoGps", Text="Без GPS", IsVisible=false}
                    }
                },
                new ReportColumn() { Name = "NumOfViolations", Text = "Количество нарушений" },
            };
        }
    
    }
}
