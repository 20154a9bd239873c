/*
 * A sensor of special equipment that adds nothing to SensorBase but its default name from the
 * resources.
 */
using System;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Датчик спецоборудования.
    /// </summary>
    [Serializable]
    public class SpecialEquipmentSensor : SensorBase
    {
        public SpecialEquipmentSensor()
        {
            Name = Properties.Resources.SpecialEquipmentSensor_Name;
        }
    }
}
