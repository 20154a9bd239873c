/*
 * Converts between integers, bytes, hex strings and BitArray values, and copies or slices bit
 * ranges. Bit order differs by method: the int, ushort, hex-string and GetBits(int) paths put the
 * most significant bit at index 0, while ToByte, ToBitArray(byte) and GetBitArrayValueFromBytes
 * put the least significant bit at index 0. ToInt16, ToUInt16 and ToInt32 all go through one
 * private reader that treats index 0 as most significant. To get a value back unchanged, a caller
 * must pair a writer and a reader that use the same order.
 */
using System;
using System.Collections;
using System.Globalization;
using Scout.Common.Libraries.Utils;

namespace Scout.Common.Converting.Bits
{
    public static class BitsConverter
    {
        //Можно копировать как в массив той же длинны, так и в массив идущий без промежутков.
        public static void CopyTo(this BitArray src, int startSrc, BitArray dest, int startDest, int length)
        {
            // The contract checks all run before any bit moves, and a zero length is rejected
            // rather than treated as a no-op.
            ScoutContract.RequiresNotNull(src);
            ScoutContract.RequiresNotNull(dest);
            ScoutContract.Requires<ArgumentException>(startSrc >= 0);
            ScoutContract.Requires<ArgumentException>(startDest >= 0);
            ScoutContract.Requires<ArgumentException>(length > 0);
            ScoutContract.Requires<ArgumentException>(startSrc + length <= src.Length);
            ScoutContract.Requires<ArgumentException>(startDest + length <= dest.Length);
            // Copies one bit at a time in ascending order; e.g. startSrc 2, startDest 0, length 3
            // copies src[2..4] into dest[0..2].
            for (int i = 0; i < length; i++)
            {
                dest[startDest + i] = src[startSrc + i];
            }
        }

        /// <summary>
        /// Возвращает конкретный набор бит входного BitArray. Как обычный массив
        /// </summary>
        /// <param name="bitArray">Инициализированный BitArray</param>
        /// <param name="start">Смещение входного массива в результок</param>
        /// <param name="length">Длинна результирующего массива</param>
        /// <returns></returns>
        public static BitArray GetBits(this BitArray bitArray, int start, int length)
        {
            // The result is a new BitArray of exactly length bits; e.g. start 4, length 4 over 16
            // bits puts source bits 4..7 at indexes 0..3.
            ScoutContract.RequiresNotNull(bitArray);
            ScoutContract.Requires<ArgumentException>(start >= 0);
            ScoutContract.Requires<ArgumentException>(length > 0);
            ScoutContract.Requires<ArgumentException>(start + length <= bitArray.Length);
            BitArray result = new BitArray(length);
            for (int i = 0; i < length; i++)
            {
                result[i] = bitArray[start + i];
            }
            return result;
        }

        /// <summary>
        /// Writes the low lenth bits as text, most significant first: bit i lands at position
        /// lenth-1-i. So 5 with the default 4 gives "0101", 10 with lenth 6 gives "001010", and any
        /// higher bits are dropped.
        /// </summary>
        public static string GetIntBinaryString(int inputValue, int lenth = 4)
        {
            char[] charBinaryString = new char[lenth];
            int id = lenth - 1;
            for (int i = 0; i < lenth; i++)
            {
                if ((inputValue & (1 << i)) != 0)
                    charBinaryString[id] = '1';
                else
                    charBinaryString[id] = '0';
                id--;
            }
            return new string(charBinaryString);
        }

        /// <summary>
        /// Uses the same order as GetIntBinaryString, but fills a BitArray: index 0 holds bit
        /// lenth-1, so 5 gives false, true, false, true.
        /// </summary>
        public static BitArray GetBits(int inputValue, int lenth = 4)
        {
            BitArray result =new BitArray(lenth);
            int id = lenth - 1;
            for (int i = 0; i < lenth; i++)
            {
                if ((inputValue & (1 << i)) != 0)
                    result[id] = true;
                else
                    result[id] = false;
                id--;
            }
            return result;
        }

        /// <summary>
        /// Unpacks each byte least significant bit first, with byte i filling indexes i*8 to i*8+7;
        /// so {0x01, 0x80} sets only indexes 0 and 15.
        /// </summary>
        public static BitArray GetBitArrayValueFromBytes(byte[] flagValues)
        {
            int size = flagValues.Length * 8;
            var bitArray = new BitArray(size);
            for (int i = 0; i < flagValues.Length; ++i)
            {
                for (int j = 0; j < 8; ++j)
                {
                    bitArray[i * 8 + j] = (flagValues[i] & (1 << j)) > 0;
                }
            }
            return bitArray;
        }

        /// <summary>
        /// Uses the same layout as GetBits(int), but stores one byte of 0 or 1 per bit; 6 with
        /// lenth 4 gives {0,1,1,0}.
        /// </summary>
        public static byte[] GetBinary(int inputValue, int lenth = 4)
        {
            byte[] binaryValue = new byte[lenth];
            int id = lenth - 1;
            for (int i = 0; i < lenth; i++)
            {
                if ((inputValue & (1 << i)) != 0)
                    binaryValue[id] = 1;
                else
                    binaryValue[id] = 0;
                id--;
            }
            return binaryValue;
        }

        public static byte ToByte(this BitArray ba)
        {
            int temp = 0;
            // Reads only the first eight bits, with index 0 as bit 0, which is the reverse of
            // ToInt32. An array shorter than eight bits yields 0.
            if (ba.Length >= 8)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (ba.Get(i))
                    {
                        temp |= (1 << i);
                    }
                }
            }
            return (byte)temp;
        }

        /// <summary>
        /// Reads at most the first 16 bits with index 0 as most significant, then narrows. A 16-bit
        /// array with only index 0 set gives -32768 here and 32768 from ToUInt16.
        /// </summary>
        public static short ToInt16(this BitArray bitArray)
        {
            return (short)bitArray.ToInt32(0, 16);
        }

        public static ushort ToUInt16(this BitArray bitArray)
        {
            return (ushort)bitArray.ToInt32(0, 16);
        }

        /// <summary>
        /// Reads up to 32 bits with index 0 as most significant. A shorter array is read as a
        /// number of its own length, so bits 1,0,1 give 5.
        /// </summary>
        public static int ToInt32(this BitArray bitArray)
        {
            return bitArray.ToInt32(0, 32);
        }

        private static int ToInt32(this BitArray bitArray, int start, int length)
        {
            ScoutContract.RequiresNotNull(bitArray);
            ScoutContract.Requires<ArgumentException>(start >= 0);
            ScoutContract.Requires<ArgumentException>(length > 0);
            ScoutContract.Requires<ArgumentNullException>(length <= 32);
            // size caps the read at what the array holds, so a short array is not padded on the
            // right. With start 0, which every caller here passes, bit i goes to position
            // size-1-i.
            int size = Math.Min(bitArray.Length - start, length);
            int result = 0;
            for (int i = 0; i < size; i++)
            {
                if (bitArray[i])
                {
                    result |= 1 << (size - start - 1 - i);
                }
            }
            return result;
        }

        ///<summary>
        ///Convert string to BitArray
        ///</summary>
        public static BitArray ToBitArray(this string hexString)
        {
            // Each hex digit becomes four bits, most significant first, so "A3" gives 1010 0011. A
            // non-hex character makes byte.Parse throw a FormatException, and an empty string
            // gives an empty array.
            var result = new BitArray(hexString.Length * 4);
            int shift = 0;

            foreach (char c in hexString)
            {
                var currentByte = byte.Parse(c.ToString(), NumberStyles.HexNumber);
                result[shift + 3] = (currentByte & 0x01) > 0;
                result[shift + 2] = (currentByte & 0x02) > 0;
                result[shift + 1] = (currentByte & 0x04) > 0;
                result[shift + 0] = (currentByte & 0x08) > 0;
                shift += 4;
            }
            return result;
        }

		///<summary>
        ///Convert int to BitArray
        ///</summary>
        public static BitArray ToBitArray(this int value)
        {
            // Index 0 holds bit 31, the sign bit, so 1 sets only index 31 and -1 sets all 32.
            var result = new BitArray(32);
            for (int i = 0; i < 32; ++i)
            {
                int flag = 1 << (31 - i);
                result[i] = (value & flag) == flag;
            }
            return result;
        }

	        ///<summary>
        ///Convert unsigned short to BitArray
        ///</summary>
        public static BitArray ToBitArray(this ushort value)
        {
            // Index 0 holds bit 15, so 0x8001 sets indexes 0 and 15.
            var result = new BitArray(16);
            for (int i = 0; i < 16; ++i)
            {
                int flag = 1 << (15 - i);
                result[i] = (value & flag) == flag;
            }
            return result;
        }

        ///<summary>
        ///Convert byte to BitArray
        ///</summary>
        public static BitArray ToBitArray(this byte value)
        {
            // Unlike the int and ushort overloads, index 0 holds bit 0, matching ToByte; 0x01 sets
            // only index 0.
            var result = new BitArray(8);
            for (int i = 0; i < 8; ++i)
            {
                result[i] = (value & (1 << i)) > 0;
            }
            return result;
        }

        ///<summary>
        ///Convert byte[] to int16
        ///</summary>
        public static short ToInt16(byte[] bytes)
        {
            // Treats bytes[0] as the high byte. On a little-endian host the two bytes are swapped
            // before BitConverter reads them, so {0x01, 0x02} gives 258 on either host. More than
            // two bytes is rejected.
            if (bytes.Length > 2)
            {
                throw new ArgumentOutOfRangeException();
            }
            var littleEndianBytes = BitConverter.IsLittleEndian
                ? new[] { bytes[1], bytes[0] }
                : bytes;
            return BitConverter.ToInt16(littleEndianBytes, 0);
        }
    }
}
