/*
 * Provides a WinForms panel that lets the user pick which digital sensor an AlertButtonSensor
 * reads. The combo box lists digital sensor names in collection order, and its selected position
 * is copied directly to and from DIN0, with no offset and no disabled entry; each change raises
 * OnVehicleChanged with SensorChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.Properties;
using Telerik.WinControls.UI;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Represents sensor Settings control
    /// </summary>
    public class AlertButtonSensorSettings : SensorSettingsBase
    {
        private readonly AlertButtonSensor _sensor;

        /// <summary>
        /// Creates and initializes control
        /// </summary>
        public AlertButtonSensorSettings(AlertButtonSensor sensor, DigitalSensorCollection digitalSensors)
            : base()
        {
            InitializeComponent();
            _sensor = sensor;
            comboBoxDIN0.Items.Clear();
            foreach (DigitalSensor sns in digitalSensors)
            {
                comboBoxDIN0.Items.Add(sns.Name);
            }
            SetSettings(_sensor);
        }

        private void SetSettings(AlertButtonSensor sensor)
        {
            // DIN0 must lie between -1 and the number of listed sensors minus one, because
            // ComboBox rejects any other SelectedIndex.
            comboBoxDIN0.SelectedIndex = sensor.DIN0;
        }

        private void ComboBoxDin0SelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.DIN0 = comboBoxDIN0.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private IContainer components;
        private RadLabel radLabel1;
        private ComboBox comboBoxDIN0;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AlertButtonSensorSettings));
            radLabel1 = new RadLabel();
            comboBoxDIN0 = new ComboBox();
            ((ISupportInitialize)radLabel1).BeginInit();
            SuspendLayout();
            // 
            // radLabel1
            // 
            resources.ApplyResources(radLabel1, "radLabel1");
            radLabel1.ImageKey = Resources.OpenCoverSensor_Passive;
            radLabel1.Name = "radLabel1";
            radLabel1.RootElement.AccessibleDescription = resources.GetString("radLabel1.RootElement.AccessibleDescription");
            radLabel1.RootElement.AccessibleName = resources.GetString("radLabel1.RootElement.AccessibleName");
            radLabel1.RootElement.Alignment = (System.Drawing.ContentAlignment)resources.GetObject("radLabel1.RootElement.Alignment");
            radLabel1.RootElement.AngleTransform = (float)resources.GetObject("radLabel1.RootElement.AngleTransform");
            radLabel1.RootElement.FlipText = (bool)resources.GetObject("radLabel1.RootElement.FlipText");
            radLabel1.RootElement.KeyTip = resources.GetString("radLabel1.RootElement.KeyTip");
            radLabel1.RootElement.Margin = (System.Windows.Forms.Padding)resources.GetObject("radLabel1.RootElement.Margin");
            radLabel1.RootElement.Padding = (System.Windows.Forms.Padding)resources.GetObject("radLabel1.RootElement.Padding");
            radLabel1.RootElement.Text = resources.GetString("radLabel1.RootElement.Text");
            radLabel1.RootElement.TextOrientation = (System.Windows.Forms.Orientation)resources.GetObject("radLabel1.RootElement.TextOrientation");
            radLabel1.RootElement.ToolTipText = resources.GetString("radLabel1.RootElement.ToolTipText");
            // 
            // comboBoxDIN0
            // 
            resources.ApplyResources(comboBoxDIN0, "comboBoxDIN0");
            comboBoxDIN0.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDIN0.FormattingEnabled = true;
            comboBoxDIN0.Name = "comboBoxDIN0";
            comboBoxDIN0.SelectedIndexChanged += ComboBoxDin0SelectedIndexChanged;
            // 
            // AlertButtonSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(comboBoxDIN0);
            Controls.Add(radLabel1);
            Name = "AlertButtonSensorSettings";
            ((ISupportInitialize)radLabel1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
