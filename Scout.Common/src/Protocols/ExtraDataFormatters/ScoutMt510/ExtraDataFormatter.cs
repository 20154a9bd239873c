/*
 * Builds and parses a compact hexadecimal extra-data packet whose first two characters give the
 * payload length in bytes. Each AddValue call appends a type byte, a size byte of 02 or 04, and
 * the value. ChangeLength then rewrites the leading length characters in place, so the prefix
 * always reflects the bytes appended so far. Parse walks the same layout, reading analog and count
 * items until the stated length is consumed, the string runs out, or an item of another kind
 * appears.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Scout.Common.Libraries.Converting.HexStrings;

namespace Scout.Common.Protocols.ExtraDataFormatters.ScoutMt510
{
    public class ExtraDataFormatter : IExtraDataFormatter
    {
        /// <summary>
        /// Holds the length prefix followed by the appended items; FormattedString returns it as
        /// is.
        /// </summary>
        private readonly StringBuilder _value;
        /// <summary>
        /// Payload length in bytes. Because it is a byte, it wraps after 255.
        /// </summary>
        private byte _length;

        public ExtraDataFormatter()
        {
            // Первые 2 символа — длина пакета в байтах
            _value = new StringBuilder(_length.ToHexString());
        }

        /// <summary>
        /// A short item occupies 4 bytes: type, size and two value bytes.
        /// </summary>
        public void AddValue(short value, ExtraDataItemType type)
        {
            _value.Append(((byte)type).ToHexString());
            // длина
            _value.Append("02");
            // значение
            _value.Append(value.ToHexString());

            // На добавленную длину необходимо увеличить размер пакета
            ChangeLength(4);
        }

        /// <summary>
        /// An int item occupies 6 bytes: type, size and four value bytes.
        /// </summary>
        public void AddValue(int value, ExtraDataItemType type)
        {
            _value.Append(((byte)type).ToHexString());
            // длина
            _value.Append("04");
            // значение
            _value.Append(value.ToHexString());

            // На добавленную длину необходимо увеличить размер пакета
            ChangeLength(6);
        }

        /// <summary>
        /// Увеличение длины пакета
        /// </summary>
        /// <param name="len">Длина</param>
        private void ChangeLength(byte len)
        {
            // Only the first two characters are overwritten, so the prefix must stay two
            // characters wide.
            _length += len;
            string tempStr = _length.ToHexString();
            _value[0] = tempStr[0];
            _value[1] = tempStr[1];
        }

        public string FormattedString
        {
            get
            {
                return _value.ToString();
            }
        }

        public List<ExtraDataItem> Parse(string hexString)
        {
            var result = new List<ExtraDataItem>();

            // An odd-length string gets a leading zero so the hex pairs line up. A string shorter
            // than two characters then yields an empty list.
            if (hexString.Length % 2 != 0)
            {
                hexString = hexString.Insert(0, "0");
            }

            if (hexString.Length < 2)
            {
                return result;
            }

            // Длина пакета (в байтах)
            var packetLength = Convert.ToByte(hexString.Substring(0, 2), 16);

            // Индекс позиции разбора (в байтах)
            int parseIndex = 0;

            // parseIndex counts payload bytes, and (parseIndex + 1) * 2 skips the two-character
            // prefix to reach the item's characters. The loop also stops if the string ends before
            // the next type field.
            while (parseIndex < packetLength)
            {
                // Начало разбора (в символах)
                int startPosition = (parseIndex + 1) * 2;
                if (startPosition + 2 > hexString.Length)
                {
                    break;
                }
                // Первые 2 символа — тип (тип данных)
                var strType = hexString.Substring(startPosition, 2);
                byte typeByte = 0;
                // The type is parsed as hex, as writers append it with ToHexString.
                if (!Byte.TryParse(strType, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture, out typeByte))
                {
                    return result;
                }
                var type = (ExtraDataItemType)typeByte;

                // Вторые 2 символа — длина данных (в байтах)
                var valueLength = Convert.ToByte(hexString.Substring(startPosition + 2, 2));

                // A size of 2 is read as a 4-digit unsigned value, a size of 4 as an 8-digit
                // signed value, and any other size gives 0. An item of any other kind ends parsing
                // and returns the items read so far.
                if (type == ExtraDataItemType.AnalogData || type == ExtraDataItemType.CountData)
                {
                    // Сами данные
                    var value = valueLength switch
                    {
                        2 => Convert.ToUInt16(hexString.Substring(startPosition + 4, 4), 16),
                        4 => Convert.ToInt32(hexString.Substring(startPosition + 4, 8), 16),
                        _ => 0,
                    };

                    result.Add(new ExtraDataItem { Type = type, Value = value });
                }
                else
                {
                    return result;
                }

                // Each item advances the index by its type and size bytes plus its value length.
                // For example, "04" "01" "02" "00FF" yields one AnalogData item of 255, after
                // which parseIndex becomes 4 and the loop ends.
                parseIndex += 2 + valueLength;
            }
            return result;
        }
    }
}
