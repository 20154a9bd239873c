/*
 * Settings kept for each report: its name and whether it is listed.
 */
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.Base
{
    public interface IReportSettings
    {
        string ReportName { get; set; }
        bool ShowInList { get; set; }
    }
}
