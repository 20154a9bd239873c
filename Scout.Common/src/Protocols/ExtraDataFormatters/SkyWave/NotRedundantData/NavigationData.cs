/*
 * Holds a latitude and longitude and converts them to and from a 16-character hex string. The
 * string has two 8-character fields, each holding the coordinate times one million as a 32-bit
 * integer.
 */
using System.Globalization;
using Scout.Common.Libraries.Converting.HexStrings;
using Scout.Common.Libraries.Utils;

namespace Scout.Common.Protocols.ExtraDataFormatters.SkyWave.NotRedundantData
{
    public class NavigationData
    {
        /// <summary>
        /// Количество символов в сериализованной строке.
        /// </summary>
        public static readonly int FormattedLength = 16;
        
        private const double Multiplier = 1000000;

        public readonly double Latitude;
        public readonly double Longtitude;

        public NavigationData(double latitude, double longtitude)
        {
            Latitude = latitude;
            Longtitude = longtitude;
        }

        public string Format()
        {
            // The cast truncates toward zero and keeps six decimal places: 55.75 becomes 55750000,
            // which is 0x0352AD70.
            return string.Format("{0}{1}",
                                 HexStringConverter.ToHexString((int) (Multiplier*Latitude), 8),
                                 HexStringConverter.ToHexString((int) (Multiplier*Longtitude), 8));
        }

        public static NavigationData Parse(string str)
        {
            // Any length other than 16 throws ArgumentException; each half is read as a signed
            // 32-bit hex value, so a field with its top bit set becomes a negative coordinate.
            ScoutContract.Requires<System.ArgumentException>(str.Length == 16);

            var lat = int.Parse(str.Substring(0, 8), NumberStyles.HexNumber)/Multiplier;
            var lon = int.Parse(str.Substring(8, 8), NumberStyles.HexNumber)/Multiplier;

            return new NavigationData(lat, lon);
        }

        public override string ToString()
        {
            return string.Format("[lat = {0}; lon = {1}]", Latitude, Longtitude);
        }
    }
}
