namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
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
