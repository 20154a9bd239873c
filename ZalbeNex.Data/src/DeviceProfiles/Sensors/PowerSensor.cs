/*
 * Digital sensor that reports whether the device runs on main or battery power, read from bit 2 of
 * the input word.
 */
using ZalbeNex.Data.Properties;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class PowerSensor : DigitalSensorBase
    {
        private const int Din = 2;

        private readonly string _batteryPower = Resources.PowerSensor_bataryPower_Battery;
        private readonly string _mainPower = Resources.PowerSensor_mainPower_Main;

        public PowerSensor()
        {
            Name = Resources.PowerSensor_PowerSensor;
            Enabled = true;
            ActiveString = _mainPower;
            PassiveString = _batteryPower;
            EnableMessage = true;
            ShowMessageDialog = false;
        }

        public override string GetStateString(bool state)
        {
            if (state)
                return _mainPower;
            return _batteryPower;
        }

        public override bool DecodeState(ushort value)
        {
            // Example: value 4 (only bit 2 set) gives true, shown as main power; Inverted flips
            // the result.
            var state = (((value >> Din) & 1) > 0);
            if (Inverted)
                state = !state;
            return state;
        }
    }
}
