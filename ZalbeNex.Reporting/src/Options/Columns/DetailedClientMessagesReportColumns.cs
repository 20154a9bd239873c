/*
 * Supplies the default column set of a detailed client messages report: five columns, each a fixed
 * name paired with a Russian display caption, in the order listed. It also gives the relative path
 * of the XML file tied to them, and each CreateDefaults call builds a new list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Options.Columns
{
    public sealed class DetailedClientMessagesReportColumns : ReportBaseColumns
    {
        #region protected

        protected override string ColumnsFileName()
        {
            return "\\reports\\DetailedClientMessagesReportColumns.xml";
        }

        protected override List<ReportColumn> CreateDefaults()
        {
            return new List<ReportColumn>
            {
                new ReportColumn {Name = "CurrentTask", Text = "Текущая задача"},
                new ReportColumn {Name = "InPeriodTime", Text = "Время события"},
                new ReportColumn {Name = "EventType", Text = "Тип события"},
                new ReportColumn {Name = "EventText", Text = "Текст события / сообщения"},
                new ReportColumn {Name = "AddressInfo", Text = "Адрес / место"}
            };
        }

        #endregion
    }
}
