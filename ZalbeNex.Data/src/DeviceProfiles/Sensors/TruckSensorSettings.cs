/*
 * The same input-picking panel for a TruckSensor: the combo box lists the digital sensors by name,
 * and its selected index is stored as the sensor's DIN0.
 */
using System;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public partial class TruckSensorSettings : SensorSettingsBase
    {
        private readonly TruckSensor _sensor;

        public TruckSensorSettings(TruckSensor sensor, DigitalSensorCollection digitalSensors)
        {
            InitializeComponent();
            _sensor = sensor;
            this.comboBoxDIN0.Items.Clear();
            foreach (DigitalSensor item in digitalSensors)
            {
                this.comboBoxDIN0.Items.Add(item.Name);
            }
            // Runs after _sensor is assigned, since setting SelectedIndex can fire the handler,
            // which writes DIN0 and raises a sensor-changed vehicle event.
            SetSettings(sensor);
        }

        private void SetSettings(TruckSensor s)
        {
            this.comboBoxDIN0.SelectedIndex = s.DIN0;
        }

        private void comboBoxDIN0_SelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.DIN0 = comboBoxDIN0.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }
    }
}
