/*
 * Settings panel for a group fuel report. FillParams builds one fuel-report parameter set for each
 * selected vehicle that has a fuel sensor, copies that sensor's options into it, and attaches the
 * column selection. ValidateOptions reads what FillParams wrote, so FillParams has to run before
 * it. The two buttons open the sensor settings of each selected vehicle and the column chooser.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Core.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Core.Reports.Views
{
    public class FuelGroupReportSettingsView : BaseReportView2
    {
        /// <summary>
        /// Created once in the constructor and passed to both the column chooser and
        /// Options.Columns, so column choices carry over between FillParams calls.
        /// </summary>
        private readonly FuelGroupReportColumns _reportColumns; 

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button SensorSettingsButton;
        private System.Windows.Forms.Button btnReportColumns;
        
        public FuelGroupReportSettingsView()
        {
            InitializeComponent();
            _reportColumns = new FuelGroupReportColumns();
        }

        /// <summary>
        /// The report's parameters, which FillParams writes.
        /// </summary>
        public FuelGroupReportParams Options { get; set; }

        /// <summary>
        /// One fuel report's parameters for each checked vehicle with a fuel sensor, on that sensor's
        /// settings, as the report's drill-down makes them; and the columns.
        /// </summary>
        public override void FillParams()
        {
            // Vehicles whose profile has no FuelSensor are dropped. For example, three selected
            // vehicles, one without a fuel sensor, give two entries.
            Options.Options = SelectedVehicles.Select(vehicle => new { vehicle, sensor = vehicle.Terminal.Profile.Sensors.GetSensor<FuelSensor>() })
                .Where(a => a.sensor != null)
                .Select(a => new FuelReportParams
                    {
                        Vehicle = a.vehicle,
                        BeginDateTime = BeginDateTime,
                        EndDateTime = EndDateTime,
                        ExtraSettings = a.sensor.Options,
                        AinCollection = a.sensor.Options.AinCollection,
                        Shift = a.sensor.Options.FuelDigitalSensorIndex,
                        Inverse = a.sensor.Options.FuelDigitalSensorInverse,
                        UseSensor = a.sensor.Options.UseFuelDigitalSensor,
                        UseDigitalSensors = a.sensor.Options.UseDigitalSensors,
                        UsePowerState = a.sensor.Options.UsePowerStateSignal
                    })
                .ToList();
            // This is the same object that btnReportColumns_Click hands to the column chooser.
            Options.Columns = _reportColumns;
        }

        public override ValidationResult ValidateOptions()
        {
            // No analog input in use by the vehicles' fuel sensors means no sensor input has been
            // chosen; a report needs at least one.
            if (!Options.Options.Any(o => o.AinCollection != null && o.AinCollection.Any(a => a.Ain)))
            {
                // Setting DialogResult to None keeps the hosting form open so the user can choose
                // inputs. The cast expects the top-level control to be a Form.
                var form = (Form)TopLevelControl;
                form.DialogResult = DialogResult.None;

                // Tag carries the sensor button as the control tied to this failure.
                return new ValidationResult
                {
                    IsSuccess = false, Text = "Нужно выбрать входы датчиков.",
                    Tag = SensorSettingsButton
                };
            }
            return new ValidationResult();
        }

        private void SensorSettingsButton_Click(object sender, EventArgs e)
        {
            // Only the vehicles chosen for the report are offered, each with its sensors.
            foreach (var vehicle in SelectedVehicles)
            {
                // One modal dialog per selected vehicle, shown in turn. The dialog result is not
                // checked.
                using (var form = new SensorSettingsForm(vehicle.Terminal))
                {
                    form.ShowDialog();
                }
            }
        }

        private void btnReportColumns_Click(object sender, EventArgs e)
        {
            // Passes the shared column set that FillParams later assigns.
            ReportColumnsSelectionForm.SelectColumns(_reportColumns);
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
