/*
 * Reads bits from single bytes under two numbering schemes: GetBitFromByte counts from the least
 * significant bit, and GetBit counts from the most significant.
 */
using System;
using System.Collections;
using Scout.Common.Converting.Bits;

namespace Scout.Common.Protocols
{
    public static class BitHelper
    {
        public static bool GetBitFromByte(byte byt, int index)//index - индекс бита
        {
            if (index < 0 || index > 7) throw new ArgumentOutOfRangeException();
            byte itemToCheck = (byte)(1 << index);//маска
            var result = (byte)(byt & itemToCheck);//результат: если =0, то бит в искомой позиции = 0

            return result != 0;
        }

        public static bool GetBit(byte byt, int index)
        {
            if (index < 0 || index > 7) throw new ArgumentOutOfRangeException();
            // Mirrors the index: for byte 5 (00000101), GetBit(5, 7) and GetBitFromByte(5, 0) are
            // true, while GetBit(5, 0) is false.
            var indexToCheck = 7 - index;
            byte itemToCheck = (byte)(1 << indexToCheck);//маска
            var result = (byte)(byt & itemToCheck);//результат: если =0, то бит в искомой позиции = 0
            return result != 0;
        }

        public static byte BoolArrayToByte(bool[] bits)
        {
            // Exactly eight values are required; any other length throws with "bits" as the
            // message.
            if (bits.Length!=8)
            {
                throw new ArgumentException("bits");
            }

            var bitArray = new BitArray(bits);
            return BitsConverter.ToByte(bitArray);
        }
    }
}
