/*
 * Parses strings of '0' and '1' characters into integers, with the rightmost character as bit 0.
 */
using System;

namespace Scout.Common.Converting.Btd
{
    public static class BinaryToDec
    {
        public static ulong ParseBinaryNumber(string str)
        {
            ulong result = 0;
            int i;
            for (i = str.Length - 1; i >= 0; i--)
            {
                switch (str[i])
                {
                    case '0':
                        break;
                    case '1':
                        // e.g. "101" sets shifts 0 and 2, giving 5; an empty string gives 0.
                        result |= (ulong)1 << (str.Length - 1 - i);
                        break;
                    default:
                        throw new FormatException("Некоректная строка!");
                }
            }
            return result;
        }

        public static int BinToInt(string s)
        {
            // Recurses on the prefix, doubling it and adding the last digit: "110" is 2*(2*1+1)+0
            // = 6. Any character other than '1' counts as 0, and an empty string indexes position
            // -1 and throws.
            int idx = (s[s.Length - 1] == '1') ? 1 : 0;

            if (s.Length > 1)
            {
                return (2 * BinToInt(s.Substring(0, s.Length - 1)) + idx);
            }
            else
            {
                return idx;
            }
        }
    }
}
