/*
 * Binds a cleaning-equipment sensor to an editing control. The constructor fills the input list
 * from the given digital sensors and the type list from fixed entries, then copies the sensor's
 * values into the controls. After that, each control's change handler writes straight back into
 * the same sensor object and raises a SensorChanged vehicle event, so edits take effect without a
 * separate save step.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.Properties;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class CleaningEquipmentSensorSettings : SensorSettingsBase
    {        
        /// <summary>
        /// The sensor object being edited in place; every handler writes into it, so it must be
        /// assigned before any control value is set.
        /// </summary>
        private readonly CleaningEquipmentSensor _sensor;       

        private IContainer components = null;
        private Label label1;
        private ComboBox dinComboBox;
        private Label label2;
        private TextBox descriptionTextBox;
        private ComboBox sensorTypeComboBox;
        private Label label3;        

        public CleaningEquipmentSensorSettings(CleaningEquipmentSensor setSensor, DigitalSensorCollection digitalSensors)
        {
            InitializeComponent();          
            _sensor = setSensor;
            // Replaces the placeholder items that InitializeComponent loads from resources, so
            // item index i is the i-th digital sensor.
            dinComboBox.Items.Clear();
            foreach (DigitalSensor s in digitalSensors)
            {
                dinComboBox.Items.Add(s.Name);
            }
            // The type handler casts the selected index straight to the enum, so these entries
            // must stay in the same order as the enum's numeric values.
            sensorTypeComboBox.Items.Clear();
            sensorTypeComboBox.Items.Add(new ListItem(Resources.CleaningEquipmentSensor_Pcc, CleaningEquipmentSensorType.Pcc));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.CleaningEquipmentSensor_Salt, CleaningEquipmentSensorType.Solt));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.CleaningEquipmentSensor_Brine, CleaningEquipmentSensorType.Brine));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.CleaningEquipmentSensor_Brush, CleaningEquipmentSensorType.Brush));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.CleaningEquipmentSensor_Plough, CleaningEquipmentSensorType.Plough));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.CleaningEquipmentSensor_VacuumCleaner, CleaningEquipmentSensorType.VacuumCleaner));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.CleaningEquipmentSensor_Others, CleaningEquipmentSensorType.Others));
            // Setting SelectedIndex and Text here fires the change handlers, so the constructor
            // already writes the values back and raises SensorChanged once per control that
            // changes.
            SetSettings(_sensor);
        }

        private void SetSettings(CleaningEquipmentSensor s)
        {
            // A Din outside the range of the filled list makes the SelectedIndex setter throw
            // ArgumentOutOfRangeException.
            dinComboBox.SelectedIndex = s.Din;
            sensorTypeComboBox.SelectedIndex = (int) s.SensorType;
            descriptionTextBox.Text = s.Description;
        }

        private void DinComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.Din = dinComboBox.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));            
        }

        private void DescriptionTextBoxTextChanged(object sender, EventArgs e)
        {
            _sensor.Description = descriptionTextBox.Text;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private void SensorTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.SensorType = (CleaningEquipmentSensorType) sensorTypeComboBox.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        #region Component Designer generated code
                
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout; the item lists it loads are discarded by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CleaningEquipmentSensorSettings));
            this.label1 = new System.Windows.Forms.Label();
            this.dinComboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.sensorTypeComboBox = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dinComboBox
            // 
            resources.ApplyResources(this.dinComboBox, "dinComboBox");
            this.dinComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dinComboBox.FormattingEnabled = true;
            this.dinComboBox.Items.AddRange(new object[] {
            resources.GetString("dinComboBox.Items"),
            resources.GetString("dinComboBox.Items1"),
            resources.GetString("dinComboBox.Items2"),
            resources.GetString("dinComboBox.Items3")});
            this.dinComboBox.Name = "dinComboBox";
            this.dinComboBox.SelectedIndexChanged += new System.EventHandler(this.DinComboBoxSelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // descriptionTextBox
            // 
            resources.ApplyResources(this.descriptionTextBox, "descriptionTextBox");
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.TextChanged += new System.EventHandler(this.DescriptionTextBoxTextChanged);
            // 
            // sensorTypeComboBox
            // 
            resources.ApplyResources(this.sensorTypeComboBox, "sensorTypeComboBox");
            this.sensorTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sensorTypeComboBox.FormattingEnabled = true;
            this.sensorTypeComboBox.Items.AddRange(new object[] {
            resources.GetString("sensorTypeComboBox.Items"),
            resources.GetString("sensorTypeComboBox.Items1"),
            resources.GetString("sensorTypeComboBox.Items2"),
            resources.GetString("sensorTypeComboBox.Items3")});
            this.sensorTypeComboBox.Name = "sensorTypeComboBox";
            this.sensorTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.SensorTypeComboBoxSelectedIndexChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // CleaningEquipmentSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.descriptionTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.sensorTypeComboBox);
            this.Controls.Add(this.dinComboBox);
            this.Name = "CleaningEquipmentSensorSettings";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
