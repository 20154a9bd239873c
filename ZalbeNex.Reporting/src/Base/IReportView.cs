/*
 * Contract for a window that shows a built Stimulsoft report together with its route and event
 * points, raises ReportClick and accepts extra toolbar buttons.
 */
using System;
using Stimulsoft.Report;
using ZalbeNex.Data.Drawing;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data;
namespace ZalbeNex.Reporting.Base
{
    public interface IReportView
    {
        event EventHandler<ReportClickEventArgs> ReportClick;
        void AddCustomButton(ToolbarButton button);

        Route ReportRoute { get; set; }
        ReportEventPointCollection EventPoints { get; set; }

        ReportBuilderResult ReportResult { get; set; }

        void RegReport(StiReport report, ReportBuilderResult result);
        void ShowDocument();
        string Text { get; set; }
        /// <summary>
        /// Integer identifier of the view.
        /// </summary>
        int ViewId { get; set; }
    }
}
