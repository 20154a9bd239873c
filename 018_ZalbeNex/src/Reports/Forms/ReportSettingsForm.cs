namespace ZalbeNex.Reports.Forms
{
    #region Using Directives

    using ZalbeNex.Core.WpfRoutePlayer;
    using ZalbeNex.Reporting.Base;
    using ZalbeNex.Reporting.ReportHelpers;
    using ZalbeNex.UI.Forms;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    #endregion

    /// <summary>
    /// Report settings form.
    /// </summary>
    public partial class ReportSettingsForm : BaseForm
    {
        #region Private fields

        /// <summary>
        /// The report view
        /// </summary>
        private readonly List<ReportItem> _reportViews;

        /// <summary>
        /// Type of the selected items time format
        /// </summary>
        private TimeFormatType _timeFormat;

        /// <summary>
        /// The report manager
        /// </summary>
        private IReportManager _reportManager;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The ok button
        /// </summary>
        private System.Windows.Forms.Button okButton;

        /// <summary>
        /// The reports checked list box
        /// </summary>
        private System.Windows.Forms.CheckedListBox reportsCheckedListBox;

        /// <summary>
        /// The cancel button
        /// </summary>
        private System.Windows.Forms.Button cancelButton;

        /// <summary>
        /// The label1
        /// </summary>
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// The label2
        /// </summary>
        private System.Windows.Forms.Label label2;

        /// <summary>
        /// The time format type combo box
        /// </summary>
        private System.Windows.Forms.ComboBox timeFormatType;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportSettingsForm"/> class.
        /// </summary>
        public ReportSettingsForm()
        {
        }

        /// <summary>
        /// Inicializes a new instance of the <see cref="ReportSettingsForm"/> class.
        /// </summary>
        /// <param name="setReportCollection">The report collection.</param>
        /// <param name="reportManager">The report manager.</param>
        public ReportSettingsForm(List<ReportItem> setReportCollection, IReportManager reportManager)
        {
        }

        /// <summary>
        /// Applies the checks.
        /// </summary>
        public void ApplyChecks()
        {
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the time format type combo box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void timeFormatType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Owned components are released only on an explicit Dispose. On the finalizer path
            // other managed objects may already be finalized and must not be touched.
            if (disposing)
            {
                // The components container is null until designer code creates it, so it is
                // checked before use.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base form is always disposed, whichever path was taken.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion


        /// <summary>
        /// Event ApplyButtonClick
        /// </summary>
        public event ReportParamsEventHandler ApplyButtonClick;
        #endregion
    }
}
