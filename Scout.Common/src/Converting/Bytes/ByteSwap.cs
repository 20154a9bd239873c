/*
 * Reverses the byte order of integer and floating-point values, and splits or swaps the halves of
 * a byte. The integer overloads use masks and shifts, while the float, double, long and ulong
 * overloads reverse the bytes from BitConverter.GetBytes. Each swap is therefore its own inverse
 * and does not depend on host byte order. The byte overload swaps nibbles rather than bytes.
 * LoByte and HiByte are extension methods that ByteArrayConverter uses to build little-endian
 * arrays.
 */
using System;

namespace Scout.Common.Converting.Bytes
{
    public static class ByteSwap
    {
        public static ushort Swap(ushort input)
        {
            // 0x1234 becomes 0x3412.
            return (ushort)
                   (((0xff00 & input) >> 8) |
                    ((0x00ff & input) << 8));
        }

        public static short Swap(short input)
        {
            // input is widened to int before masking, so the masks still pick single bytes of a
            // negative short; -2 (0xFFFE) becomes 0xFEFF, which is -257.
            return
                (short)
                (((0xff00 & input) >> 8) |
                 ((0x00ff & input) << 8));
        }

        public static uint Swap(uint input)
        {
            // 0x11223344 becomes 0x44332211.
            return
                ((0xFF000000 & input) >> 24) |
                ((0x00FF0000 & input) >> 8) |
                ((0x0000FF00 & input) << 8) |
                ((0x000000FF & input) << 24);
        }

        public static int Swap(int input1)
        {
            // Casting to uint first lets the uint masks apply, and makes the right shift bring in
            // zeros instead of sign bits.
            uint input = (uint)input1;
            return
                (int)((((0xFF000000 & input) >> 24) | ((0x00FF0000 & input) >> 8)) | ((0x0000FF00 & input) << 8) | ((0x000000FF & input) << 24));
        }

        public static float Swap(float input)
        {
            byte[] f = BitConverter.GetBytes(input);
            // Reverses the four bytes BitConverter produces, so swapping twice restores the
            // original value on any host.
            var d = new byte[4] { f[3], f[2], f[1], f[0] };
            return
                BitConverter.ToSingle(d, 0);
        }

        public static double Swap(double input)
        {
            byte[] f = BitConverter.GetBytes(input);
            var d = new byte[8] { f[7], f[6], f[5], f[4], f[3], f[2], f[1], f[0] };
            return
                BitConverter.ToDouble(d, 0);
        }

        public static long Swap(long input)
        {
            byte[] f = BitConverter.GetBytes(input);
            var d = new byte[8] { f[7], f[6], f[5], f[4], f[3], f[2], f[1], f[0] };
            return
                BitConverter.ToInt64(d, 0);
        }

        public static ulong Swap(ulong input)
        {
            byte[] f = BitConverter.GetBytes(input);
            var d = new byte[8] { f[7], f[6], f[5], f[4], f[3], f[2], f[1], f[0] };
            return
                BitConverter.ToUInt64(d, 0);
        }

        public static byte GetFirstHalf(byte input)
        {
            // 0xAB gives 0x0A here; GetSecondHalf gives 0x0B.
            return (byte)((0xF0 & input) >> 4);
        }

        public static byte GetSecondHalf(byte input)
        {
            return (byte)(0x0F & input);
        }

        public static byte Swap(byte input)
        {
            // Swaps the two nibbles, so 0xAB becomes 0xBA. The sum cannot carry because the
            // shifted halves do not overlap.
            return
                (byte)
                (((0xF0 & input) >> 4) + ((0x0F & input) << 4));
        }

        /// <summary>
        /// Возвращает младший байт значения типа ushort.
        /// </summary>
        /// <param name="value">Значение</param>
        /// <returns>Младший байт значения типа ushort.</returns>
        public static byte LoByte(this ushort value)
        {
            return System.Convert.ToByte(value & 255);
        }

        /// <summary>
        /// Возвращает старший байт значения типа ushort.
        /// </summary>
        /// <param name="value">Значение</param>
        /// <returns>Старший байт значения типа ushort.</returns>
        public static byte HiByte(this ushort value)
        {
            return System.Convert.ToByte((value >> 8) & 255);
        }

        /// <summary>
        /// Возвращает младший байт значения типа short.
        /// </summary>
        /// <param name="value">Значение</param>
        /// <returns>Младший байт значения типа short.</returns>
        public static byte LoByte(this short value)
        {
            // value & 255 is an int in 0..255 even for negative values, so Convert.ToByte cannot
            // overflow; -128 (0xFF80) gives 0x80.
            return System.Convert.ToByte(value & 255);
        }

        /// <summary>
        /// Возвращает старший байт значения типа short.
        /// </summary>
        /// <param name="value">Значение</param>
        /// <returns>Старший байт значения типа short.</returns>
        public static byte HiByte(this short value)
        {
            // The arithmetic shift copies the sign bit down and the mask trims it, so -128 gives
            // 0xFF.
            return System.Convert.ToByte((value >> 8) & 255);
        }
    }
}
