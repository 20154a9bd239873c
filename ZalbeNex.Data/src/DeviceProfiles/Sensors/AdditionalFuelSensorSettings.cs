/*
 * A settings panel that lets the user pick which digital input an AdditionalFuelSensor watches,
 * writing the combo box index straight into its DIN0.
 */
using System;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public partial class AdditionalFuelSensorSettings : SensorSettingsBase
    {
        private readonly AdditionalFuelSensor _sensor;

        public AdditionalFuelSensorSettings(AdditionalFuelSensor setSensor, DigitalSensorCollection digitalSensors)
        {
            InitializeComponent();
            _sensor = setSensor;
            // The designer's items are replaced by the digital sensor names in collection order,
            // so a combo index equals the DIN0 index.
            this.comboBoxDIN0.Items.Clear();
            foreach (DigitalSensor item in digitalSensors)
            {
                this.comboBoxDIN0.Items.Add(item.Name);
            }
            // _sensor must be set first, because selecting an index raises SelectedIndexChanged,
            // whose handler writes to _sensor and announces a vehicle change.
            SetSettings(_sensor);
        }

        private void SetSettings(AdditionalFuelSensor s)
        {
            this.comboBoxDIN0.SelectedIndex = s.DIN0;
        }

        #region Events

        private void ComboBoxDin0SelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.DIN0 = this.comboBoxDIN0.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        #endregion
    }
}
