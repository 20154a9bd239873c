using System;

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
