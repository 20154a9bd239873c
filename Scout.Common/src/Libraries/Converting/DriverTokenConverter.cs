/*
 * Turns raw token bytes into text. A 16-byte ASCII value starting with "RUD00" is returned as is;
 * anything else falls back to HexStringConverter.ToInvertHexString over the full array.
 */
using System;
using System.Text;
using Scout.Common.Libraries.Converting.HexStrings;

namespace Scout.Common.Libraries.Converting
{
    public static class DriverTokenConverter
    {
        private const string Rud00FirstChars = "RUD00";

        public static bool TryConvertToRud00Token(byte[] tokenBytes, out string rud00Token)
        {
            rud00Token = string.Empty;
            // Only exactly 16 bytes qualify; null or any other length returns false and leaves
            // rud00Token empty.
            if (tokenBytes == null || tokenBytes.Length != 16)
            {
                return false;
            }

            try
            {
                string str = Encoding.ASCII.GetString(tokenBytes);
                if (string.IsNullOrEmpty(str) || str.Length != 16)
                {
                    return false;
                }

                // The prefix compare is ordinal and case-sensitive, so "rud00..." is rejected.
                if (str.Substring(0, Rud00FirstChars.Length) == Rud00FirstChars)
                {
                    rud00Token = str;
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string ConvertToRud00TokenOrDefault(byte[] tokenBytes)
        {
            string rud00Token;
            if (TryConvertToRud00Token(tokenBytes, out rud00Token))
            {
                return rud00Token;
            }

            // A null array is not handled here: it reaches tokenBytes.Length and throws.
            return HexStringConverter.ToInvertHexString(tokenBytes, tokenBytes.Length, false);
        }
    }
}
