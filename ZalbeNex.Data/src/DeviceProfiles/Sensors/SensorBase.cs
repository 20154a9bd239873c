using System;
using System.Collections.Generic;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Base of every sensor a device profile holds: its display name, whether it is used, its id
    /// and a free description. Clone is shallow.
    /// </summary>
    [Serializable]
    public abstract class SensorBase : ISensor, ICloneable
    {
        protected SensorBase()
        {
        }

        public string Name { get; set; }

        public bool Enabled { get; set; }

        public int ID { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Whether the route player draws the sensor's values on its graphs.
        /// </summary>
        public bool DisplayOnGraphs { get; set; }

        /// <summary>
        /// Whether the sensor can be drawn on the graphs: when it is used.
        /// </summary>
        public bool DisplayOnGraphsEnabled
        {
            get { return Enabled; }
        }

        /// <summary>
        /// The unit of the sensor's values; none for a sensor that only has states.
        /// </summary>
        public virtual string UnitName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The sensor's values at a route point, by their names; none for a sensor that reads no value of
        /// the point.
        /// </summary>
        public virtual Dictionary<string, object> GetValue(RoutePoint point)
        {
            return new Dictionary<string, object>();
        }

        public object Clone()
        {
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// NoDetermine is the first value, so it is the default.
    /// </summary>
    public enum MotorSensorWorkMode
    {
        NoDetermine,
        TachometerSensor,
        Speed,
        FuelCalculationSensor,
        DigitalSensor
    };

    public enum MotorWorkType
    {
        Engine,
        Idle
    };

    public enum PassengerSensorCountSettings
    {
        All = 0,
        In,
        Out
    }

    public enum PassengerSensorType
    {
        Analog = 0,
        Digital
    };

    /// <summary>
    /// Unknown is first and is the default. The values follow declaration order, so new kinds
    /// belong at the end.
    /// </summary>
    public enum SensorType
    {
        Unknown,
        RevolutionSensor,
        MotorSensor,
        FuelCalculationSesnor,
        AdditionalFuelSensor,
        TruckSensor,
        PassengerSensor,
        TemperatureSensor,
        TachometerSensor,
        CleaningEquipmentSensor,
        SpecialEquipmentSensor
    }
}
