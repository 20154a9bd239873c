using System;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Датчик температуры on the analog input AIN0.
    /// </summary>
    [Serializable]
    public class TemperatureSensor : SensorBase
    {
        public TemperatureSensor()
        {
            Name = Properties.Resources.TemperatureSensor_Name;
        }

        public int AIN0 { get; set; }
    }
}
