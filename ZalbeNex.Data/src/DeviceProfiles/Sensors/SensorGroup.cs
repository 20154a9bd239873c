using System;
using System.Collections.Generic;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Analog sensors that the route player draws together, under the group's name. A profile keeps
    /// its groups among its sensors.
    /// </summary>
    [Serializable]
    public class SensorGroup : SensorBase
    {
        public SensorGroup()
        {
            AnalogSensors = new AnalogSensorCollection();
            Enabled = true;
        }

        public AnalogSensorCollection AnalogSensors { get; set; }
    }

    /// <summary>
    /// The sensor groups of a profile.
    /// </summary>
    public class SensorGroupCollection : List<SensorGroup>
    {
    }
}
