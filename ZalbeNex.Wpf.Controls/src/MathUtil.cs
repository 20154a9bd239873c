/*
 * Keeps integers inside an inclusive range and steps them by one within that range, parsing string
 * input first.
 */
using System;

namespace ZalbeNex.Wpf.Controls
{
    public static class MathUtil
    {
        #region Public Methods

        /// <summary>
        /// For example, "9" with range 0 to 9 and increment stays 9, and "3" with range 3 to 9 and
        /// decrement stays 3.
        /// </summary>
        public static int IncrementDecrementNumber(string num, int minValue, int maxVal, bool increment)
        {
            int value = ValidateNumber(num, minValue, maxVal);

            if (increment)
            {
                value = Math.Min(value + 1, maxVal);
            }
            else
            {
                value = Math.Max(value - 1, minValue);
            }

            return value;
        }

        public static int ValidateNumber(string newNum, int minValue, int maxValue)
        {
            // Make sure we have an int
            int intOut;
            // Text that is not an integer returns 0 directly, without being clamped to the range.
            if (!int.TryParse(newNum, out intOut))
            {
                return 0;
            }

            return ValidateNumber(intOut, minValue, maxValue);
        }

        public static int ValidateNumber(int newNum, int minValue, int maxValue)
        {
            // Clamps low first and then high, so if minValue exceeds maxValue the result is
            // maxValue; 15 in 0 to 10 gives 10.
            newNum = Math.Max(newNum, minValue);
            newNum = Math.Min(newNum, maxValue);

            return newNum;
        }

        #endregion Public Methods
    }
}
