/*
 * Contract of an analog channel: its name, unit, input number, calibration points and filter
 * length, with methods that turn a raw ADC reading into a value and check bounds.
 */
namespace ZalbeNex.Data.DeviceProfiles.Sensors.Analog
{
    public interface IAnalogChannel
    {
        string Name { get; set; }
        string UnitText { get; set; }
        bool Enabled { get; set; }
        int AIN { get; set; }
        CalibrationPointCollection CalibrationPoints { get; set; }
        int DI_Number { get; set; }
        int FilterLength { get; set; }
        bool IsValueInBounds(double value);
        double GetValue(double adc);
    }
}
