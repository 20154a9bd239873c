/*
 * Turns numbers into byte arrays lowest byte first, whatever the host byte order, and turns
 * strings into bytes through Encoding.Default.
 */
using System;
using System.Text;

namespace Scout.Common.Converting.Bytes
{
    public static class ByteArrayConverter
    {
        public static byte[] ToByteArray(this ushort value)
        {
            return new[] { value.LoByte(), value.HiByte() };
        }

        public static byte[] ToByteArray(this short value)
        {
            return new[] { value.LoByte(), value.HiByte() };
        }

        public static byte[] ToByteArray(this uint value)
        {
            // Each byte is masked to 0..255 before Convert.ToByte, so it cannot overflow;
            // 0x11223344 gives {0x44, 0x33, 0x22, 0x11}.
            return new[] { System.Convert.ToByte(value & 255), System.Convert.ToByte((value >> 8) & 255), System.Convert.ToByte((value >> 16) & 255), System.Convert.ToByte((value >> 24) & 255) };
        }

        public static byte[] ToByteArray(this int value)
        {
            // For a negative int the arithmetic shift keeps sign bits, but the mask still limits
            // each byte, so -1 gives four 0xFF bytes.
            return new[] { System.Convert.ToByte(value & 255), System.Convert.ToByte((value >> 8) & 255), System.Convert.ToByte((value >> 16) & 255), System.Convert.ToByte((value >> 24) & 255) };
        }

        public static byte[] ToByteArray(this string value)
        {
            // Encoding.Default depends on the runtime: the system ANSI code page on .NET
            // Framework, UTF-8 on .NET Core. StreamExtensions.ToByteArray has the same signature
            // but uses UTF-8, so which one a call binds to depends on the imported namespaces.
            return Encoding.Default.GetBytes(value);
        }

        public static byte[] ToByteArray(this long value)
        {
            return new[] { System.Convert.ToByte(value & 255), System.Convert.ToByte((value >> 8) & 255), System.Convert.ToByte((value >> 16) & 255), System.Convert.ToByte((value >> 24) & 255), System.Convert.ToByte((value >> 32) & 255), System.Convert.ToByte((value >> 40) & 255), System.Convert.ToByte((value >> 48) & 255), System.Convert.ToByte((value >> 56) & 255) };
        }
    }
}
