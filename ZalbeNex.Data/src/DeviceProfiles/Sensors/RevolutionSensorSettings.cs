/*
 * Settings panel that shows a RevolutionSensor's two port choices and its inverse flag, and writes
 * each edit straight back to that sensor before raising a SensorChanged vehicle event.
 */
#region

using System;
using ZalbeNex.Data.Vehicles;

#endregion

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public partial class RevolutionSensorSettings : SensorSettingsBase
    {
        #region IObjectSettings Members

        private readonly RevolutionSensor _sensor;

        public RevolutionSensorSettings(RevolutionSensor setSensor)
        {
            InitializeComponent();
            // The sensor is stored before SetSettings because setting the controls raises their
            // change handlers, which write into _sensor.
            _sensor = setSensor;
            SetSettings(_sensor);
        }

        private void SetSettings(RevolutionSensor s)
        {
            // Each list holds 16 entries, so DIN values must lie from -1 to 15; changing the index
            // away from its initial -1 also fires the handler below.
            cbxDIN0.SelectedIndex = s.DIN0;
            cbxDIN1.SelectedIndex = s.DIN1;
            chkInverseRevolution.Checked = s.InverseRevolution;
        }

        private void CbxDin0SelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.DIN0 = cbxDIN0.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private void CbxDin1SelectedIndexChanged(object sender, EventArgs e)
        {
            _sensor.DIN1 = cbxDIN1.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        #endregion

        private void ChkInverseRevolutionCheckedChanged(object sender, EventArgs e)
        {
            _sensor.InverseRevolution = chkInverseRevolution.Checked;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }
    }
}
