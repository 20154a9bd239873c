using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Globalization;

namespace Scout.Common.Libraries.Converting.HexStrings
{
    /// <summary>
    /// Методы для преобразования строки в HEX и обратно.
    /// </summary>
    public static class HexStringConverter
    {

        /// <summary>
        /// Метод позволяет преобразовать массив байт в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="arr">Массив байт</param>
        /// <returns></returns>
        public static string ToHexString(this byte[] arr)
        {
            // Converts the whole array. A null array throws here.
            return ToHexString(arr, arr.Length);
        }

        /// <summary>
        /// Метод позволяет преобразовать массив байт в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="arr">Массив байт</param>
        /// <returns></returns>
        public static string ToPrintableHexString(this byte[] arr)
        {
            // A space follows every byte, including the last: {0x0A, 0xFF} gives "0A FF ".
            return ToHexString(arr, arr.Length, true);
        }

        /// <summary>
        /// Метод позволяет преобразовать массив байт в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="arr">Массив байт</param>
        /// <param name="length">Размер строки байт</param>
        /// <returns></returns>
        public static string ToHexString(byte[] arr, Int32 length)
        {
            return ToHexString(arr, length, false);
        }


        /// <summary>
        /// Метод позволяет преобразовать массив байт в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="arr">Массив байт.</param>
        /// <param name="length">Размер строки байт.</param>
        /// <param name="insertSpaces">Вставлять пробелы.</param>
        /// <returns></returns>
        public static string ToHexString(byte[] arr, Int32 length, bool insertSpaces)
        {
            var oBuilder = new StringBuilder();
            // length must not exceed arr.Length, or indexing throws. A length of zero gives an
            // empty string.
            for (Int32 i = 0; i < length; i++)
            {
                oBuilder.Append(arr[i].ToString("X2"));
                if (insertSpaces)
                    oBuilder.Append(" ");
            }
            return oBuilder.ToString();
        }

        /// <summary>
        /// Метод позволяет преобразовать массив байт в отображаемое шестнадцатиричное представление строки байт
        /// в которой числа расположены в обратном порядке.
        /// </summary>
        /// <param name="arr">Массив байт.</param>
        /// <param name="length">Размер строки байт.</param>
        /// <param name="insertSpaces">Вставлять пробелы.</param>
        /// <returns></returns>
        public static string ToInvertHexString(byte[] arr, int length, bool insertSpaces)
        {
            StringBuilder oBuilder = new StringBuilder();
            // Bytes are written from length-1 down to 0, and each byte keeps its own digit order:
            // {0x01, 0x02} gives "0201".
            for (int i = length - 1; i >= 0; i--)
            {
                oBuilder.Append(arr[i].ToString("X2"));
                if (insertSpaces)
                    oBuilder.Append(" ");
            }
            return oBuilder.ToString();
        }

        /// <summary>
        /// Метод позволяет преобразовать short в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="value">Входной short</param>
        /// <returns></returns>
        public static string ToHexString(this short value)
        {
            // "X" prints a negative short as its 16-bit pattern (-1 gives "FFFF"). Only small
            // positives need padding: 0x1A gives "001A".
            var result = value.ToString("X");
            while (result.Length < 4)
                result = result.Insert(0, "0");
            return result;
        }

        /// <summary>
        /// Метод позволяет преобразовать ushort в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="value">Входной ushort</param>
        /// <returns></returns>
        public static string ToHexString(this ushort value)
        {
            var result = value.ToString("X");
            while (result.Length < 4)
                result = result.Insert(0, "0");
            return result;
        }

        /// <summary>
        /// Метод позволяет преобразовать byte в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="value">Входной byte</param>
        /// <returns></returns>
        public static string ToHexString(this byte value)
        {
            return value.ToString("X2");
        }

        /// <summary>
        /// Метод позволяет преобразовать sbyte в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="value">Входной sbyte</param>
        /// <returns></returns>
        public static string ToHexString(this sbyte value)
        {
            // Negative values print as their 8-bit pattern: -1 gives "FF".
            return value.ToString("X2");
        }

        /// <summary>
        /// Метод позволяет преобразовать uint в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="value">Входной uint</param>
        /// <returns></returns>
        public static string ToHexString(this uint value)
        {
            return value.ToString("X8");
        }

        /// <summary>
        /// Метод позволяет преобразовать int в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="value">Входной int</param>
        /// <returns></returns>
        public static string ToHexString(this int value)
        {
            // Always eight digits. -1 gives "FFFFFFFF".
            return value.ToString("X8");
        }

        /// <summary>
        /// Метод позволяет преобразовать int в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="value">Входной int</param>
        /// <param name="hexDigits">Размер строки.</param>
        /// <returns></returns>
        public static string ToHexString(this int value, int hexDigits)
        {
            // Lowercase digits, unlike the other overloads. hexDigits is a minimum width and
            // longer values are not cut: 255 with width 1 gives "ff".
            return value.ToString(string.Format("x{0}", hexDigits));
        }

        /// <summary>
        /// Метод позволяет преобразовать bool в отображаемое шестнадцатиричное представление строки байт
        /// </summary>
        /// <param name="value">Входной bool</param>
        /// <returns></returns>
        public static string ToHexString(this bool value)
        {
            // true gives "1" and false gives "0", as one lowercase-format digit.
            return ToHexString(value ? 1 : 0, 1);
        }

        /// <summary>
        /// Метод преобразовывает строку со значением в HEX в int.
        /// </summary>
        /// <param name="asciiString"></param>
        /// <returns></returns>
        public static int ConvertFromHex(this string asciiString)
        {
            // No "0x" prefix or surrounding whitespace is allowed. Eight digits wrap to negative
            // ("FFFFFFFF" gives -1). More than eight digits overflow.
            return int.Parse(asciiString, NumberStyles.AllowHexSpecifier);
        }

        /// <summary>
        /// Возвращает массив байтов из строки в HEX.
        /// </summary>
        /// <param name="hex">Строка в HEX.</param>
        /// <returns></returns>
        public static byte[] FromHexString(this string hex)
        {
            // Only spaces are stripped. Any other separator reaches Convert.ToByte and throws.
            string strClearHex = hex.Replace(" ", "");
            List<byte> byteList = new List<byte>();

            // Odd lengths get a leading zero: "ABC" becomes "0ABC", which gives {0x0A, 0xBC}.
            if (strClearHex.Length % 2 != 0)
                strClearHex = strClearHex.Insert(0, "0");

            for (int i = 0; i < strClearHex.Length; i += 2)
            {
                try
                {
                    byteList.Add(Convert.ToByte(strClearHex.Substring(i, 2), 16));
                }
                catch (Exception e)
                {
                    // The new message carries the cleaned string and the failing pair. The
                    // original exception type is not kept.
                    throw new Exception(e.Message + "\n" + strClearHex + "\n" + strClearHex.Substring(i, 2));
                }

            }

            return byteList.ToArray();
        }

        /// <summary>
        /// Возвращает массив байтов из строки в HEX с обратным порядком чисел.
        /// </summary>
        /// <param name="hex">Строка в HEX.</param>
        /// <returns></returns>
        public static byte[] FromInvertHexString(this string hex)
        {
            string strClearHex = hex.Replace(" ", "");
            StringBuilder invertHex = new StringBuilder();

            if (strClearHex.Length % 2 != 0)
                strClearHex = strClearHex.Insert(0, "0");

            // Pairs are taken from the end, after padding: "0A0B0C" gives {0x0C, 0x0B, 0x0A}, and
            // "ABC" gives {0xBC, 0x0A}.
            for (int i = strClearHex.Length - 1; i >= 0; i -= 2)
            {
                invertHex.Append(strClearHex[i - 1]);
                invertHex.Append(strClearHex[i]);
            }

            return FromHexString(invertHex.ToString());
        }

        /// <summary>
        /// Возвращает первый байт из строки в HEX с обратным порядком чисел.
        /// </summary>
        /// <param name="hexString">Строка в HEX.</param>
        /// <returns></returns>
        public static byte GetFirstByteFromHexString(this string hexString)
        {
            // Odd lengths are padded first, so "A12" reads as 0x0A. An empty or non-hex string
            // returns 0, the same as a real zero byte.
            if (hexString.Length % 2 != 0)
                hexString = hexString.Insert(0, "0");
            try { return Convert.ToByte(hexString.Substring(0, 2), 16); }
            catch { return 0; }
        }

        /// <summary>
        /// Возвращает массив из строк в HEX.
        /// </summary>
        /// <param name="hexStrings">Строки в HEX.</param>
        /// <returns></returns>
        public static byte[] FromHexStrings(string[] hexStrings)
        {
            List<byte> retValue = new List<byte>();
            foreach (string hex in hexStrings)
                retValue.AddRange(FromHexString(hex));
            return retValue.ToArray();
        }

        /// <summary>
        /// Чтение значения типа Byte в HEX виде.
        /// </summary>
        /// <param name="reader">BinaryReader.</param>
        public static byte ReadHexByte(this BinaryReader reader)
        {
            // At the end of the stream one character reads as a padded byte and none reads as 0.
            // How characters are decoded depends on the reader's encoding.
            var points = FromHexString(new string(reader.ReadChars(2)));
            return points.Length > 0 ? points[0] : (byte)0;
        }
    }
}
