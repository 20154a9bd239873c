/*
 * Supplies the three default columns of an object current state report (terminal number, speed and
 * location), each with a Russian caption, along with the relative path of the XML file tied to
 * them. Each CreateDefaults call returns a new list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public sealed class ObjectCurrentStateReportColumns : ReportBaseColumns
    {
        #region protected

        protected override string ColumnsFileName()
        {
            return "\\reports\\ObjectCurrentStateReportColumns.xml";
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            return new List<ReportColumn>
            {
                new ReportColumn {Name = "TerminalNumber", Text = "№ терминала"},
                new ReportColumn {Name = "Speed", Text = "Скорость"},
                new ReportColumn {Name = "Address", Text = "Местоположение"}
            };
        }

        #endregion
    }
}
