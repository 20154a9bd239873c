/*
 * Provides a WinForms settings panel for one digital-input sensor of a vehicle. The constructor
 * builds the controls, and SetSettings then copies the sensor's fields into them. After that, each
 * control's change handler writes its value straight back to the same DigitalSensorBase instance.
 * It then raises OnVehicleChanged with DigitalSensorChanged and the sensor's DIN. The message
 * checkbox decides whether the trigger and dialog checkboxes can be used.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class DigitalSensorSettings : SensorSettingsBase
    {
        private readonly DigitalSensorBase _sensor;
        private readonly Vehicle _vehicle;
        private IContainer components;
        private CheckBox chbDinShowMessageDialog;
        private CheckBox chbDinEnableMessage;
        private CheckBox chbDinInverted;
        private TextBox txtDinPassive;
        private Label label14;
        private TextBox txtDinActive;
        private Label label13;
        private TextBox txtDinName;
        private CheckBox chbDinEnabled;
        private Label label11;
        private CheckBox chbDinTriggerOnEnable;
        private CheckBox chbDinTriggerOnDisable;

        /// <summary>
        /// InitializeComponent must run first, because it creates the controls and attaches their
        /// handlers, and SetSettings reads into those controls. _sensor and _vehicle are assigned
        /// before SetSettings because the attached handlers use them. Values that SetSettings
        /// pushes into the controls fire those handlers, which write the same values back and raise
        /// OnVehicleChanged during construction.
        /// </summary>
        public DigitalSensorSettings(DigitalSensorBase setSensor, Vehicle vehicle)
        {
            InitializeComponent();
            _vehicle = vehicle;
            _sensor = setSensor;
            SetSettings(_sensor);
        }

        private void SetSettings(DigitalSensorBase s)
        {
            chbDinEnabled.Checked = s.Enabled;
            chbDinInverted.Checked = s.Inverted;

            chbDinEnableMessage.Checked = s.EnableMessage;
            chbDinShowMessageDialog.Checked = s.ShowMessageDialog;

            // A null name, or the fixed default text, is replaced by the format string filled with
            // the DIN number; for example, DIN 3 gives that text ending in 3. In that case the
            // active and passive strings are also reset to "1" and "0". This must happen before
            // the text boxes are filled below, so that they show the new values.
            if (s.Name == null || s.Name == "Название датчика")
            {
                s.Name = String.Format("Дискретный вход {0}", s.DIN);
                s.ActiveString = "1";
                s.PassiveString = "0";
            }

            txtDinName.Text = s.Name;
            txtDinActive.Text = s.ActiveString;
            txtDinPassive.Text = s.PassiveString;

            // CheckedChanged only fires when the value really changes. When EnableMessage is false
            // the checkbox stays at its default false, so no handler runs. These lines are
            // therefore still needed to grey out the dependent checkboxes.
            chbDinTriggerOnEnable.Enabled = chbDinEnableMessage.Checked;
            chbDinTriggerOnDisable.Enabled = chbDinEnableMessage.Checked;
            chbDinShowMessageDialog.Enabled = chbDinEnableMessage.Checked;

            chbDinTriggerOnEnable.Checked = s.EnableMessageOnEnabled;
            chbDinTriggerOnDisable.Checked = s.EnableMessageOnDisabled;
        }

        /// <summary>
        /// The handlers below all follow one pattern: copy one control's value into the matching
        /// sensor field, then tell listeners that the digital sensor identified by DIN changed.
        /// </summary>
        private void TxtDinNameTextChanged(object sender, EventArgs e)
        {
            _sensor.Name = txtDinName.Text;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

        private void TxtDinActiveTextChanged(object sender, EventArgs e)
        {
            _sensor.ActiveString = txtDinActive.Text;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

        private void TxtDinPassiveTextChanged(object sender, EventArgs e)
        {
            _sensor.PassiveString = txtDinPassive.Text;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

        private void ChbDinEnabledCheckedChanged(object sender, EventArgs e)
        {
            _sensor.Enabled = chbDinEnabled.Checked;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

        private void ChbDinInvertedCheckedChanged(object sender, EventArgs e)
        {
            _sensor.Inverted = chbDinInverted.Checked;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

        /// <summary>
        /// Besides storing the flag, this keeps the trigger and dialog checkboxes usable only while
        /// messages are on. Their own checked states and sensor fields are left unchanged.
        /// </summary>
        private void ChbDinEnableMessageCheckedChanged(object sender, EventArgs e)
        {
            _sensor.EnableMessage = chbDinEnableMessage.Checked;

            chbDinTriggerOnEnable.Enabled = chbDinEnableMessage.Checked;
            chbDinTriggerOnDisable.Enabled = chbDinEnableMessage.Checked;
            chbDinShowMessageDialog.Enabled = chbDinEnableMessage.Checked;

            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

        private void ChbDinShowMessageDialogCheckedChanged(object sender, EventArgs e)
        {
            _sensor.ShowMessageDialog = chbDinShowMessageDialog.Checked;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

        private void ChbDinTriggerOnEnableCheckedChanged(object sender, EventArgs e)
        {
            _sensor.EnableMessageOnEnabled = chbDinTriggerOnEnable.Checked;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

        private void ChbDinTriggerOnDisableCheckedChanged(object sender, EventArgs e)
        {
            _sensor.EnableMessageOnDisabled = chbDinTriggerOnDisable.Checked;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_vehicle, VehicleChangedType.DigitalSensorChanged, _sensor.DIN));
        }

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
            var resources = new ComponentResourceManager(typeof(DigitalSensorSettings));
            chbDinShowMessageDialog = new CheckBox();
            chbDinEnableMessage = new CheckBox();
            chbDinInverted = new CheckBox();
            txtDinPassive = new TextBox();
            label14 = new Label();
            txtDinActive = new TextBox();
            label13 = new Label();
            txtDinName = new TextBox();
            chbDinEnabled = new CheckBox();
            label11 = new Label();
            chbDinTriggerOnEnable = new CheckBox();
            chbDinTriggerOnDisable = new CheckBox();
            SuspendLayout();
            resources.ApplyResources(chbDinShowMessageDialog, "chbDinShowMessageDialog");
            chbDinShowMessageDialog.Name = "chbDinShowMessageDialog";
            chbDinShowMessageDialog.UseVisualStyleBackColor = true;
            chbDinShowMessageDialog.CheckedChanged += ChbDinShowMessageDialogCheckedChanged;
            resources.ApplyResources(chbDinEnableMessage, "chbDinEnableMessage");
            chbDinEnableMessage.Name = "chbDinEnableMessage";
            chbDinEnableMessage.UseVisualStyleBackColor = true;
            chbDinEnableMessage.CheckedChanged += ChbDinEnableMessageCheckedChanged;
            resources.ApplyResources(chbDinInverted, "chbDinInverted");
            chbDinInverted.Name = "chbDinInverted";
            chbDinInverted.UseVisualStyleBackColor = true;
            chbDinInverted.CheckedChanged += ChbDinInvertedCheckedChanged;
            resources.ApplyResources(txtDinPassive, "txtDinPassive");
            txtDinPassive.Name = "txtDinPassive";
            txtDinPassive.TextChanged += TxtDinPassiveTextChanged;
            resources.ApplyResources(label14, "label14");
            label14.Name = "label14";
            resources.ApplyResources(txtDinActive, "txtDinActive");
            txtDinActive.Name = "txtDinActive";
            txtDinActive.TextChanged += TxtDinActiveTextChanged;
            resources.ApplyResources(label13, "label13");
            label13.Name = "label13";
            resources.ApplyResources(txtDinName, "txtDinName");
            txtDinName.Name = "txtDinName";
            txtDinName.TextChanged += TxtDinNameTextChanged;
            resources.ApplyResources(chbDinEnabled, "chbDinEnabled");
            chbDinEnabled.Name = "chbDinEnabled";
            chbDinEnabled.UseVisualStyleBackColor = true;
            chbDinEnabled.CheckedChanged += ChbDinEnabledCheckedChanged;
            resources.ApplyResources(label11, "label11");
            label11.Name = "label11";
            resources.ApplyResources(chbDinTriggerOnEnable, "chbDinTriggerOnEnable");
            chbDinTriggerOnEnable.Name = "chbDinTriggerOnEnable";
            chbDinTriggerOnEnable.UseVisualStyleBackColor = true;
            chbDinTriggerOnEnable.CheckedChanged += ChbDinTriggerOnEnableCheckedChanged;
            resources.ApplyResources(chbDinTriggerOnDisable, "chbDinTriggerOnDisable");
            chbDinTriggerOnDisable.Name = "chbDinTriggerOnDisable";
            chbDinTriggerOnDisable.UseVisualStyleBackColor = true;
            chbDinTriggerOnDisable.CheckedChanged += ChbDinTriggerOnDisableCheckedChanged;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(chbDinTriggerOnDisable);
            Controls.Add(chbDinTriggerOnEnable);
            Controls.Add(chbDinShowMessageDialog);
            Controls.Add(chbDinEnableMessage);
            Controls.Add(chbDinInverted);
            Controls.Add(txtDinPassive);
            Controls.Add(label14);
            Controls.Add(txtDinActive);
            Controls.Add(label13);
            Controls.Add(txtDinName);
            Controls.Add(chbDinEnabled);
            Controls.Add(label11);
            Name = "DigitalSensorSettings";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
