using System;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Тахометр: engine revolutions on the analog channel AnalogChannel.
    /// </summary>
    [Serializable]
    public class TachometerSensor : SensorBase
    {
        public TachometerSensor()
        {
            Name = Properties.Resources.TachometerSensor_Name;
        }

        public int AnalogChannel { get; set; }
    }
}
