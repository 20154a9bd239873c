namespace ZalbeNex.Core.Reports.Forms
{
    #region Using Directives

    using NLog;
    using ZalbeNex.Data;
    using ZalbeNex.Data.Routes;
    using ZalbeNex.Reporting.Base;
    using ZalbeNex.UI.Forms;
    using Stimulsoft.Report;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;
    #endregion

    /// <summary>
    /// Represent report form
    /// </summary>
    public class ReportViewForm : ZalbeNex.UI.Forms.BaseForm, IReportView
    {
        #region private fields

        /// <summary>
        /// The report points
        /// </summary>
        public List<RoutePoint> ReportPoints;

        /// <summary>
        /// The report manager
        /// </summary>
        private readonly IReportManager _reportManager;

        /// <summary>
        /// The report builder
        /// </summary>
        private readonly IReportBuilder _reportBuilder;

        /// <summary>
        /// Occurs when [report click].
        /// </summary>
        private EventHandler
            <ReportClickEventArgs> _reportClick;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The moves and stops report
        /// </summary>
        private StiReport MoviesAndStopsReport;

        /// <summary>
        /// The stimulsoft viewer control
        /// </summary>
        private Stimulsoft.Report.Viewer.StiViewerControl stiViewerControl;

        /// <summary>
        /// The report's own buttons (AddCustomButton)
        /// </summary>
        private ToolStrip toolStrip;

        /// <summary>
        /// The log
        /// </summary>
        private readonly Logger _logger;
        #endregion

        #region public Events

        /// <summary>
        /// Occurs when [report click].
        /// </summary>
        public event EventHandler<ReportClickEventArgs> ReportClick
        {
            // Delegate += on a null field yields the new handler, so the first subscriber needs no
            // special case.
            add { this._reportClick += value; }
            // Removing a handler that was never added leaves the list unchanged. Removing the last
            // one sets the field back to null.
            remove { this._reportClick -= value; }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Shows the report document.
        /// </summary>
        public void ShowDocument()
        {
            if (!Visible)
            {
                Show();
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportViewForm"/> class.
        /// </summary>
        /// <param name="reportBuilder">The report builder.</param>
        public ReportViewForm(IReportBuilder reportBuilder)
        {
            _logger = LogManager.GetCurrentClassLogger();
            _reportBuilder = reportBuilder;
            _reportManager = reportBuilder.ReportManager;
            // Each window gets its own id, by which the builder finds it again on a click.
            _viewId = ++_lastViewId;
            _reportRoute = new Route();
            _reportEventPoints = new ReportEventPointCollection();
            ReportPoints = new List<RoutePoint>();
            InitializeComponent();
        }

        /// <summary>
        /// The id of the last window opened.
        /// </summary>
        private static int _lastViewId;
        #region private methods

        /// <summary>
        /// Handles the form closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
        private void ReportViewFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // The window's route and events leave the map with it.
            _reportManager.ReportRoutes.Remove(_reportRoute);
            _reportManager.ReportEvents.Remove(_reportEventPoints);
            _reportBuilder.ReportForms.Remove(this);
        }

        /// <summary>
        /// Regs the report.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <param name="result">The result.</param>
        public void RegReport(StiReport report, ReportBuilderResult result)
        {
            _report = report;
            _reportResult = result;
            stiViewerControl.Report = report;
        }
        #endregion

        /// <summary>
        /// Handles the form load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ReportViewFormLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles the design button click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void DesignButtonClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds the custom button.
        /// </summary>
        /// <param name="button">The button.</param>
        public void AddCustomButton(ToolbarButton button)
        {
            if (button.BeginGroup)
            {
                toolStrip.Items.Add(new ToolStripSeparator());
            }
            button.Result = _reportResult;
            // the builders' handlers take the window from the sender's Tag
            var item = new ToolStripButton(button.Text, button.Image) { CheckOnClick = button.AutoCheckOnClick, Tag = this };
            item.Click += button.OnClick;
            toolStrip.Items.Add(item);
        }
        #region Fields

        /// <summary>
        /// The report event points
        /// </summary>
        private ReportEventPointCollection _reportEventPoints;

        /// <summary>
        /// The report route
        /// </summary>
        private Route _reportRoute;

        /// <summary>
        /// The report result
        /// </summary>
        private ReportBuilderResult _reportResult;

        /// <summary>
        /// The _view id
        /// </summary>
        private int _viewId;

        /// <summary>
        /// The _report
        /// </summary>
        private StiReport _report;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the event points.
        /// </summary>
        /// <value>
        /// The event points.
        /// </value>
        public ReportEventPointCollection EventPoints
        {
            get
            {
                // The collection is returned by reference, so changes made by callers show up in
                // this form.
                return this._reportEventPoints;
            }
            set
            {
                _reportEventPoints = value;
            }
        }

        /// <summary>
        /// Gets or sets the report route.
        /// </summary>
        /// <value>
        /// The report route.
        /// </value>
        public Route ReportRoute { get => _reportRoute; set => _reportRoute = value; }

        /// <summary>
        /// Gets or sets the report result.
        /// </summary>
        /// <value>
        /// The report result.
        /// </value>
        public ReportBuilderResult ReportResult { get => _reportResult; set => _reportResult = value; }

        /// <summary>
        /// Gets or sets the view id.
        /// </summary>
        /// <value>
        /// The view id.
        /// </value>
        public int ViewId { get => _viewId; set => _viewId = value; }

        /// <summary>
        /// Gets or sets the report.
        /// </summary>
        /// <value>
        /// The report.
        /// </value>
        public StiReport Report { get => _report; set => _report = value; }
        #endregion

        /// <summary>
        /// Compileds the report click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CompiledReportClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only when Dispose is called explicitly, not from the
            // finalizer.
            if (disposing)
            {
                // The components container stays null unless designer code has created it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form must still be disposed even when components is null.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.stiViewerControl = new Stimulsoft.Report.Viewer.StiViewerControl();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Name = "toolStrip";
            // 
            // stiViewerControl
            // 
            this.stiViewerControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stiViewerControl.Name = "stiViewerControl";
            // 
            // ReportViewForm
            // 
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.stiViewerControl);
            this.Controls.Add(this.toolStrip);
            this.Name = "ReportViewForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReportViewFormFormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
