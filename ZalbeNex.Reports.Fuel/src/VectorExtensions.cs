/*
 * Small numeric helpers for arrays and lists. Mul and Divide change the given collection in place
 * and return that same instance, so the caller's reference sees the new values.
 */
using System.Collections.Generic;

namespace ZalbeNex.Reports.Fuel
{
    public static class VectorExtensions
    {
        public static double[] Mul(this double[] array, double value)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] *= value;
            }
            return array;
        }

        public static List<double> Mul(this List<double> array, double value)
        {
            for (int i = 0; i < array.Count; i++)
            {
                array[i] *= value;
            }
            return array;
        }

        /// <summary>
        /// Division by zero is skipped, and the values come back unchanged.
        /// </summary>
        public static List<double> Divide(this List<double> array, double value)
        {
            if (value != 0)
            {
                for (int i = 0; i < array.Count; i++)
                {
                    array[i] /= value;
                }
                return array;
            }
            return array;
        }

        /// <summary>
        /// Copies the inclusive range from begin to end, so begin 2 and end 4 give three values. An
        /// end before begin returns null rather than an empty array, and indices outside the source
        /// throw.
        /// </summary>
        public static double[] SubArray(this double[] array, int begin, int end)
        {
            double[] returnedArray = null;
            int len = end - begin + 1;
            if (len > 0)
            {
                returnedArray = new double[len];
                for (int i = 0, j = begin; j <= end; i++, j++)
                {
                    if (i < len)
                    {
                        returnedArray[i] = array[j];
                    }
                }
            }
            return returnedArray;
        }
    }
}
