using System;
using System.Globalization;

namespace ZalbeNex.Data.DeviceProfiles.Converters.Objects
{
    /// <summary>
    /// Turns the raw values of a device's dashboard indicators (sent as text) into the values and
    /// captions of the indicator bar's gauges.
    /// </summary>
    public static class IndicatorValueConverter
    {
        /// <summary>
        /// The level of the chemistry tank, in whole units.
        /// </summary>
        public static string GetChemistryLevel(string value)
        {
            return Math.Round(Parse(value)).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The temperature gauge's value.
        /// </summary>
        public static string GetTemperatureValue(string value)
        {
            return Parse(value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The tachometer gauge's value.
        /// </summary>
        public static string GetTachoValue(string value)
        {
            return Parse(value).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number a value's text holds, in the invariant or the current culture; 0 when it holds none.
        /// </summary>
        private static double Parse(string value)
        {
            double result;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ||
                double.TryParse(value, NumberStyles.Float, CultureInfo.CurrentCulture, out result))
            {
                return result;
            }
            return 0;
        }
    }
}
