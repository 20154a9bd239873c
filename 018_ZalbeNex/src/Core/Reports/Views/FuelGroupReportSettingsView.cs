using System;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Core.Reports.Columns;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Core.Reports.Views
{
    /// <summary>
    /// Settings panel for the fuel group report: sensor input choice and report columns.
    /// </summary>
    public class FuelGroupReportSettingsView : BaseReportView2
    {
        private readonly FuelGroupReportColumns _reportColumns; 

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button SensorSettingsButton;
        private System.Windows.Forms.Button btnReportColumns;
        
        public FuelGroupReportSettingsView()
        {
            InitializeComponent();
            _reportColumns = new FuelGroupReportColumns(MainForm, this);
        }

        public override ValidationResult ValidateOptions()
        {
            // "-1" on both inputs means no sensor input has been chosen; a report needs at least
            // one.
            if (FuelReport.AinFirst == "-1" && FuelReport.AinNext == "-1")
            {
                var form = (Form)TopLevelControl;
                // Setting DialogResult to None keeps the host dialog open so the user can correct
                // the choice; the cast assumes the top-level control is a Form.
                form.DialogResult = DialogResult.None;

                return new ValidationResult
                {
                    IsValid = false, ErrorMessage = Language.TranslateEqual("Нужно выбрать входы датчиков."),
                    ValidatedObject = FuelReport.AinFirst,
                    Control = SensorSettingsButton
                };
            }
            return new ValidationResult();
        }

        private void SensorSettingsButton_Click(object sender, EventArgs e)
        {
            // Only the vehicles chosen for the report and only single-port channels of the Fuel
            // group are offered.
            SensorSettingsForm.Run(MainForm.Vehicles.Where(c => FuelReport.VehicleIds.Contains(c.ID)).ToList(), FuelReport, MainForm.Source.AinChannelInfo.Where(i => i.GroupName == "Fuel" && i.PortType == "Single").ToList());
        }

        private void btnReportColumns_Click(object sender, EventArgs e)
        {
            var frm = new SelectReportColumnsForm
            {
                ActivableColumns = _reportColumns.GetActivableDefaultReportColumns(),
                NotActivableColumns = _reportColumns.GetNotActivableDefaultReportColumns(),
                NotDefaultColumnsForRemove = _reportColumns.NotDefaultReportColumns
            };
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Same merge as the zones view: a default column stays active only if its name is
                // still in the dialog's active list, and the remaining active columns become the
                // non-default list.
                foreach (var column in _reportColumns.DefaultReportColumns)
                {
                    column.Activated = frm.ActivableColumns.Any(target => target.Name == column.Name);
                }

                _reportColumns.NotDefaultReportColumns.Clear();
                _reportColumns.NotDefaultReportColumns.AddRange(frm.ActivableColumns.Where(column => 
					_reportColumns.DefaultReportColumns.All(target => target.Name != column.Name)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SensorSettingsButton = new System.Windows.Forms.Button();
            this.btnReportColumns = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SensorSettingsButton
            // 
            this.SensorSettingsButton.Location = new System.Drawing.Point(8, 8);
            this.SensorSettingsButton.Name = "SensorSettingsButton";
            this.SensorSettingsButton.Size = new System.Drawing.Size(135, 23);
            this.SensorSettingsButton.TabIndex = 0;
            this.SensorSettingsButton.Text = "Sensors...";
            this.SensorSettingsButton.UseVisualStyleBackColor = true;
            this.SensorSettingsButton.Click += new System.EventHandler(this.SensorSettingsButton_Click);
            // 
            // btnReportColumns
            // 
            this.btnReportColumns.Location = new System.Drawing.Point(149, 8);
            this.btnReportColumns.Name = "btnReportColumns";
            this.btnReportColumns.Size = new System.Drawing.Size(135, 23);
            this.btnReportColumns.TabIndex = 1;
            this.btnReportColumns.Text = "Columns...";
            this.btnReportColumns.UseVisualStyleBackColor = true;
            this.btnReportColumns.Click += new System.EventHandler(this.btnReportColumns_Click);
            // 
            // FuelGroupReportSettingsView
            // 
            this.Controls.Add(this.btnReportColumns);
            this.Controls.Add(this.SensorSettingsButton);
            this.Name = "FuelGroupReportSettingsView";
            this.Size = new System.Drawing.Size(304, 40);
            this.ResumeLayout(false);
        }
    }
}
