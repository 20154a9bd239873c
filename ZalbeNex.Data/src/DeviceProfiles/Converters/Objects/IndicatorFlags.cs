using System;

namespace ZalbeNex.Data.DeviceProfiles.Converters.Objects
{
    /// <summary>
    /// The flags of one indicator's value: above its upper or below its lower limit.
    /// </summary>
    [Flags]
    public enum ParamFlags : byte
    {
        HighFlag = 1,
        LowFlag = 2
    }

    /// <summary>
    /// The warnings of a point's indicators, two bits an indicator (high, low): the temperature in bits 2-3,
    /// the fuel level in 6-7, the oil level in 10-11, the oil pressure in 12-13 and the battery in 16-17.
    /// </summary>
    [Flags]
    public enum SensorFlags : uint
    {
        TempHigh = 1 << 2,
        TempLow = 1 << 3,
        Fuel = 1 << 6,
        FuelLow = 1 << 7,
        Oil = 1 << 10,
        OilLow = 1 << 11,
        OilPressureHigh = 1 << 12,
        OilPressureLow = 1 << 13,
        Battery = 1 << 16,
        BatteryLow = 1 << 17
    }
}
