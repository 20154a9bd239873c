/*
 * Defines an identifier sensor that keeps one port number and turns that port's extra data bytes
 * into text, together with a WinForms panel for choosing the port. The panel fills a drop-down
 * with the names of the given analog sensors, so a list position is what gets stored as PortNumer.
 * Changing the selection writes it to the sensor and raises OnVehicleChanged with SensorChanged
 * and a null vehicle. GetIdentifikator must be called to refresh the text that GetStateString
 * returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.Routes;
using Scout.Common.Libraries.Converting.HexStrings;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class IdentifikatorSensorSettings : SensorSettingsBase
    {
        private readonly IdentifikatorSensor _sensor;
        private IContainer components;
        private Label label1;
        private ComboBox comboBoxPorts;

        public IdentifikatorSensorSettings(IdentifikatorSensor setSensor, Analog.AnalogSensorCollection analogSensors)
        {
            InitializeComponent();
            _sensor = setSensor;
            comboBoxPorts.Items.Clear();
            foreach (Analog.AnalogSensor analogSensor in analogSensors)
            {
                comboBoxPorts.Items.Add(analogSensor.Name);
            }
            SetSettings(_sensor);
        }

        private void SetSettings(IdentifikatorSensor s)
        {
            // A stored port past the end of the list, for example 5 with three analog sensors,
            // leaves nothing selected instead of throwing. A valid index fires the selection
            // handler, which stores the index back and raises the change event.
            if (s.PortNumer < comboBoxPorts.Items.Count)
                comboBoxPorts.SelectedIndex = s.PortNumer;
        }

        private void ComboBoxDin0SelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.PortNumer = (byte)comboBoxPorts.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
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
            var resources = new ComponentResourceManager(typeof(IdentifikatorSensorSettings));
            label1 = new Label();
            comboBoxPorts = new ComboBox();
            SuspendLayout();
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            comboBoxPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPorts.FormattingEnabled = true;
            resources.ApplyResources(comboBoxPorts, "comboBoxPorts");
            comboBoxPorts.Name = "comboBoxPorts";
            comboBoxPorts.SelectedIndexChanged += ComboBoxDin0SelectedIndexChanged;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(comboBoxPorts);
            Name = "IdentifikatorSensorSettings";
            ResumeLayout(false);
            PerformLayout();
        }
    }

    /// <summary>
    /// Идентификатор
    /// </summary>
    public class IdentifikatorSensor : SensorBase
    {
        public byte PortNumer
        {
            get { return _portNumer; }
            set { _portNumer = value; }
        }

        public IdentifikatorSensor()
        {
            Name = _name;
        }

        /// <summary>
        /// Returns the text from the latest GetIdentifikator call, which is null before the first
        /// call.
        /// </summary>
        public string GetStateString()
        {
            return _textValue;
        }

        public bool GetIdentifikator(DeviceProfile profile, Dictionary<byte, byte[]> portExtraDataValues)
        {
            // A missing port and a null byte array both give an empty string; otherwise the bytes
            // are rendered by HexStringConverter. The method returns true in every case.
            if (portExtraDataValues.ContainsKey(_portNumer))
            {
                var value = portExtraDataValues[_portNumer];
                _textValue = value == null ? "" : HexStringConverter.ToHexString(value);
            }
            else
            {
                _textValue = "";
            }

            return true;
        }

        #region Parameters

        private byte _portNumer;
        private string _textValue;

        #endregion

        #region Names

        private static readonly string _name = ZalbeNex.Data.Properties.Resources.IdentifikatorSensor;

        #endregion
    }
}
