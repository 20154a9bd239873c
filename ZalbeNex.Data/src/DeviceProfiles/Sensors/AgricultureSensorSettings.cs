/*
 * Provides a WinForms settings panel that binds an AgricultureSensor's four input selections and
 * two numeric values to combo boxes and text boxes. The constructor fills each combo box with a
 * leading disabled entry followed by sensor names, then selects entries from the sensor's current
 * indices shifted by one, so a stored -1 lands on the disabled entry. Each combo box change and
 * each text box Leave writes the edited value straight back into the shared sensor object and
 * raises OnVehicleChanged with SensorChanged. InitializeComponent must run first, since it creates
 * the controls and attaches the handlers that the constructor's selections trigger.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Represents AgricultureSensorSettings Control
    /// </summary>
    public class AgricultureSensorSettings : SensorSettingsBase
    {
        private readonly AgricultureSensor _sensor;

        /// <summary>
        /// Creates and initializes control
        /// </summary>
        public AgricultureSensorSettings(
            AgricultureSensor sensor, DigitalSensorCollection dSensors, AnalogSensorCollection aSensors)
        {
            InitializeComponent();
            _sensor = sensor;

            // The disabled entry must go in at position 0, before any sensor names, because every
            // position below is the stored value plus one.
            reaperSensor.Items.Add(Properties.Resources.AgricultureSensor_Disabled);
            reaperHeightSensor.Items.Add(Properties.Resources.AgricultureSensor_Disabled);
            unloadingSensor.Items.Add(Properties.Resources.AgricultureSensor_Disabled);
            bunkerFillingSensor.Items.Add(Properties.Resources.AgricultureSensor_Disabled);
            // Digital names go into the three on/off lists only; the height list gets analog names
            // in the next loop, so its positions count analog inputs.
            foreach (DigitalSensor digitalSensor in dSensors)
            {
                // fill in list of discrete sensors
                reaperSensor.Items.Add(digitalSensor.Name);
                unloadingSensor.Items.Add(digitalSensor.Name);
                bunkerFillingSensor.Items.Add(digitalSensor.Name);
            }
            foreach (AnalogSensor analogSensor in aSensors)
            {
                // fill in list of analog sensors
                reaperHeightSensor.Items.Add(analogSensor.Name);
            }
            // Example: Reaper = 2 gives position 3 (disabled, then digital sensors 0, 1 and 2),
            // and Reaper = -1 gives position 0. Since the handlers are already attached, a change
            // from the initial -1 raises SelectedIndexChanged, which writes the same value back
            // and raises OnVehicleChanged.
            reaperSensor.SelectedIndex = sensor.Reaper + 1;
            reaperHeightSensor.SelectedIndex = sensor.ReaperHeight + 1;
            unloadingSensor.SelectedIndex = sensor.Unloading + 1;
            bunkerFillingSensor.SelectedIndex = sensor.BunkerFilling + 1;
            // Values are shown with one decimal in the current culture, so 3 appears as "3.0".
            reaperHeightLimit.Text = sensor.ReaperHeightLimit.ToString("0.0");
            reaperWidth.Text = sensor.ReaperWidth.ToString("0.0");
        }

        private void ReaperSensorSelectedIndexChanged(object sender, EventArgs e)
        {
            // Subtracting one undoes the disabled offset: position 0 stores -1, which
            // AgricultureSensor treats as an unused input.
            _sensor.Reaper = reaperSensor.SelectedIndex - 1;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private void ReaperHeightSensorSelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.ReaperHeight = reaperHeightSensor.SelectedIndex - 1;
            // The height limit only matters when a height input is chosen, so its text box is
            // disabled while the disabled entry is selected.
            reaperHeightLimit.Enabled = _sensor.ReaperHeight > -1;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private void UnloadingSensorSelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.Unloading = unloadingSensor.SelectedIndex - 1;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private void BunkerFillingSensorSelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.BunkerFilling = bunkerFillingSensor.SelectedIndex - 1;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private void TextBoxLeave(object sender, EventArgs e)
        {
            // Both text boxes share this handler; sender decides which field is updated, and the
            // change event is raised either way.
            if (sender == reaperHeightLimit)
            {
                _sensor.ReaperHeightLimit = FromString(reaperHeightLimit.Text);
            }
            else if (sender == reaperWidth)
            {
                _sensor.ReaperWidth = FromString(reaperWidth.Text);
            }
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private static double FromString(string s)
        {
            double res;
            // Text that does not parse under the current culture, including an empty box, is
            // stored as 0 rather than rejected.
            if (!double.TryParse(s, out res))
                res = 0;
            return res;
        }

        private IContainer components;
        private Label label1;
        private ComboBox reaperSensor;
        private Label label2;
        private Label label3;
        private Label label4;
        private ComboBox reaperHeightSensor;
        private ComboBox unloadingSensor;
        private ComboBox bunkerFillingSensor;
        private Label label5;
        private TextBox reaperHeightLimit;
        private Label label6;
        private TextBox reaperWidth;
        private Label label7;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AgricultureSensorSettings));
            label1 = new Label();
            reaperSensor = new ComboBox();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            reaperHeightSensor = new ComboBox();
            unloadingSensor = new ComboBox();
            bunkerFillingSensor = new ComboBox();
            label5 = new Label();
            reaperHeightLimit = new TextBox();
            label6 = new Label();
            reaperWidth = new TextBox();
            label7 = new Label();
            SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // reaperSensor
            // 
            resources.ApplyResources(reaperSensor, "reaperSensor");
            reaperSensor.FormattingEnabled = true;
            reaperSensor.Name = "reaperSensor";
            reaperSensor.SelectedIndexChanged += ReaperSensorSelectedIndexChanged;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(label4, "label4");
            label4.Name = "label4";
            // 
            // reaperHeightSensor
            // 
            resources.ApplyResources(reaperHeightSensor, "reaperHeightSensor");
            reaperHeightSensor.FormattingEnabled = true;
            reaperHeightSensor.Name = "reaperHeightSensor";
            reaperHeightSensor.SelectedIndexChanged += ReaperHeightSensorSelectedIndexChanged;
            // 
            // unloadingSensor
            // 
            resources.ApplyResources(unloadingSensor, "unloadingSensor");
            unloadingSensor.FormattingEnabled = true;
            unloadingSensor.Name = "unloadingSensor";
            unloadingSensor.SelectedIndexChanged += UnloadingSensorSelectedIndexChanged;
            // 
            // bunkerFillingSensor
            // 
            resources.ApplyResources(bunkerFillingSensor, "bunkerFillingSensor");
            bunkerFillingSensor.FormattingEnabled = true;
            bunkerFillingSensor.Name = "bunkerFillingSensor";
            bunkerFillingSensor.SelectedIndexChanged += BunkerFillingSensorSelectedIndexChanged;
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // reaperHeightLimit
            // 
            resources.ApplyResources(reaperHeightLimit, "reaperHeightLimit");
            reaperHeightLimit.Name = "reaperHeightLimit";
            reaperHeightLimit.Leave += TextBoxLeave;
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // reaperWidth
            // 
            resources.ApplyResources(reaperWidth, "reaperWidth");
            reaperWidth.Name = "reaperWidth";
            reaperWidth.Leave += TextBoxLeave;
            // 
            // label7
            // 
            resources.ApplyResources(label7, "label7");
            label7.Name = "label7";
            // 
            // AgricultureSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(reaperWidth);
            Controls.Add(reaperHeightLimit);
            Controls.Add(bunkerFillingSensor);
            Controls.Add(unloadingSensor);
            Controls.Add(reaperHeightSensor);
            Controls.Add(reaperSensor);
            Controls.Add(label7);
            Controls.Add(label4);
            Controls.Add(label3);
            Controls.Add(label5);
            Controls.Add(label2);
            Controls.Add(label6);
            Controls.Add(label1);
            Name = "AgricultureSensorSettings";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
