using System;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Core.Properties;
using ZalbeNex.Core.Reports.Views;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Reports.Forms
{
    /// <summary>
    /// Мастер отчета: the parameters view of one report (ReportViewFactory), with its saved parameters and
    /// the program's vehicles; OK builds the report through the report manager, and the window stays open
    /// while the parameters are refused.
    /// </summary>
    public class ReportWizardForm : DialogWithButtonsBaseForm
    {
        private readonly ReportManager _reportManager;

        public ReportWizardForm(ReportManager reportManager, IReportBuilder report)
        {
            _reportManager = reportManager;
            View = ReportViewFactory.GetView(report.ReportName);
            View.ReportManager = reportManager;
            View.ReportBuilder = report;
            reportManager.GiveParams(View);
            View.Vehicles = reportManager.Vehicles;
            Text = report.Name;
            Header = report.Description;
            var control = (Control)View;
            control.Dock = DockStyle.Fill;
            BaseRadPanel.Controls.Add(control);
            // a view's own controls, docked beside the period and the vehicles, widen the window by theirs
            ClientSize = new System.Drawing.Size(420 + control.Controls.Cast<Control>().Where(c => c.Dock == DockStyle.Right).Sum(c => c.Width), 560);
        }

        /// <summary>
        /// The report's parameters view.
        /// </summary>
        public IReportParamsView View { get; private set; }

        /// <summary>
        /// The vehicle and the period that the parameters start from.
        /// </summary>
        public void SetParams(Vehicle vehicle, DateTime begin, DateTime end)
        {
            View.SetParams(vehicle, begin, end);
        }

        protected override void OkButtonClick(object sender, EventArgs e)
        {
            Logger.Info(Resources.ReportWizardForm_BuildReportButtonClick_BuildingReport);
            if (_reportManager.BuildReport(View) != null)
            {
                base.OkButtonClick(sender, e);
            }
        }
    }
}
