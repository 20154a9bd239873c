using System;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Датчик уборочного оборудования of the kind SensorType, on the digital input Din.
    /// </summary>
    [Serializable]
    public class CleaningEquipmentSensor : SensorBase
    {
        public CleaningEquipmentSensor()
        {
            Name = Properties.Resources.CleaningEquipmentSensor_Name;
        }

        public int Din { get; set; }

        public CleaningEquipmentSensorType SensorType { get; set; }
    }
}
