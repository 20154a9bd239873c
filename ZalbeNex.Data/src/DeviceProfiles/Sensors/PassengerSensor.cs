using System;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Датчик пассажиропотока: counts passengers on an analog input or on a digital input (Din),
    /// entering, leaving or both (CountSettings).
    /// </summary>
    [Serializable]
    public class PassengerSensor : SensorBase
    {
        public PassengerSensor()
        {
            Name = Properties.Resources.PassengerSensor_Name;
        }

        public int Din { get; set; }

        public PassengerSensorType SensorType { get; set; }

        public PassengerSensorCountSettings CountSettings { get; set; }
    }
}
