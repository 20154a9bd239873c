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
    using System.Linq;
    using System.Windows.Forms;
    using ZalbeNex.Reporting.Options;

    #endregion

    /// <summary>
    /// Report settings form: the reports that the report list shows (checked), and how the reports show
    /// motor hours; OK keeps them in the reports' settings file and tells ApplyButtonClick.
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
            InitializeComponent();
        }

        /// <summary>
        /// Inicializes a new instance of the <see cref="ReportSettingsForm"/> class.
        /// </summary>
        /// <param name="setReportCollection">The report collection.</param>
        /// <param name="reportManager">The report manager.</param>
        public ReportSettingsForm(List<ReportItem> setReportCollection, IReportManager reportManager)
            : this()
        {
            _reportViews = setReportCollection;
            _reportManager = reportManager;
            foreach (var item in _reportViews)
            {
                reportsCheckedListBox.Items.Add(item.ReportBuilder.Name, item.IsChecked);
            }
            timeFormatType.Items.AddRange(Enum.GetValues(typeof(TimeFormatType)).Cast<object>().ToArray());
            timeFormatType.SelectedItem = _timeFormat = reportManager.ReportsFile.MotoHoursFormat;
        }

        /// <summary>
        /// Applies the checks: each report is listed as it is checked, the motor hours show as chosen, and
        /// the settings file keeps them.
        /// </summary>
        public void ApplyChecks()
        {
            for (int i = 0; i < _reportViews.Count; i++)
            {
                var item = _reportViews[i];
                item.IsChecked = reportsCheckedListBox.GetItemChecked(i);
                var name = item.ReportBuilder.GetType().Name;
                var settings = _reportManager.ReportSettingsCollection.FirstOrDefault(s => s.ReportName == name);
                if (settings == null)
                {
                    _reportManager.ReportSettingsCollection.Add(settings = new ReportSettings { ReportName = name });
                }
                settings.ShowInList = item.IsChecked;
            }
            _reportManager.ReportsFile.MotoHoursFormat = _timeFormat;
            _reportManager.SaveReportsFile();
            if (ApplyButtonClick != null)
            {
                ApplyButtonClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handles the SelectedIndexChanged event of the time format type combo box.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void timeFormatType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (timeFormatType.SelectedItem != null)
            {
                _timeFormat = (TimeFormatType)timeFormatType.SelectedItem;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            ApplyChecks();
            DialogResult = DialogResult.OK;
            Close();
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
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.reportsCheckedListBox = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.timeFormatType = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Text = "Отчеты в списке:";
            // 
            // reportsCheckedListBox
            // 
            this.reportsCheckedListBox.CheckOnClick = true;
            this.reportsCheckedListBox.Location = new System.Drawing.Point(12, 28);
            this.reportsCheckedListBox.Name = "reportsCheckedListBox";
            this.reportsCheckedListBox.Size = new System.Drawing.Size(360, 304);
            this.reportsCheckedListBox.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 345);
            this.label2.Name = "label2";
            this.label2.Text = "Моточасы:";
            // 
            // timeFormatType
            // 
            this.timeFormatType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timeFormatType.Location = new System.Drawing.Point(120, 342);
            this.timeFormatType.Name = "timeFormatType";
            this.timeFormatType.Size = new System.Drawing.Size(252, 21);
            this.timeFormatType.TabIndex = 1;
            this.timeFormatType.SelectedIndexChanged += new System.EventHandler(this.timeFormatType_SelectedIndexChanged);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(216, 378);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(297, 378);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Отмена";
            // 
            // ReportSettingsForm
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(384, 413);
            this.Controls.Add(this.reportsCheckedListBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.timeFormatType);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ReportSettingsForm";
            this.Text = "Настройки отчетов";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion


        /// <summary>
        /// Event ApplyButtonClick
        /// </summary>
        public event ReportParamsEventHandler ApplyButtonClick;
        #endregion
    }

    /// <summary>
    /// Tells that the reports' settings were applied.
    /// </summary>
    public delegate void ReportParamsEventHandler(object sender, EventArgs e);
}
