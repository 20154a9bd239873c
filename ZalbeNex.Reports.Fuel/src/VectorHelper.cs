/*
 * Static helpers over double arrays and lists: sums, extrema, sub-array copies, scaling, averaging
 * and in-place rewrites. Index ranges are inclusive at both ends throughout, so begin..end covers
 * end - begin + 1 items. The methods share no state. The two ref methods may swap the caller's
 * array for a longer one, while Invert and CopyArray write into the array they are given.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalbeNex.Reports.Fuel
{
    public static class VectorHelper
    {
        /// <summary>
        /// Copies array[start..end] into a new array, e.g. start 3, end 5 gives three items;
        /// returns null, not an empty array, when end &lt; start.
        /// </summary>
        public static double[] GetSubArray(double[] array, int start, int end)
        {
            double[] arr = null;
            int n = end - start + 1;
            if (n > 0)
            {
                arr = new double[n];
                int j = 0;
                for (int i = start; i <= end; i++)
                {
                    arr[j] = array[i];
                    j = j + 1;
                }
            }
            return arr;
        }

        public static double Summ(double[] vector)
        {
            double result = 0;

            for (int i = 0; i < vector.Length; i++)
            {
                result = result + vector[i];
            }

            return result;
        }

        /// <summary>
        /// Seeded with element 0, so an empty input throws instead of returning a default; GetMax
        /// and GetMin work the same way.
        /// </summary>
        public static double Max(double[] vector)
        {
            double result = vector[0];

            for (int i = 1; i < vector.Length; i++)
            {
                if (vector[i] > result)
                {
                    result = vector[i];
                }
            }

            return result;
        }

        public static double GetMax(List<double> vector)
        {
            double result = vector[0];

            for (int i = 1; i < vector.Count; i++)
            {
                if (vector[i] > result)
                {
                    result = vector[i];
                }
            }

            return result;
        }

        public static double GetMin(double[] vector)
        {
            
            double result = vector[0];
            for (int i = 1; i < vector.Length; i++)
            {
                if (vector[i] < result)
                {
                    result = vector[i];
                }
            }

            return result;
        }

        /// <summary>
        /// Dividing a double by the int length is floating-point division, so length 0 gives
        /// Infinity or NaN rather than an exception.
        /// </summary>
        public static List<double> Div(List<double> lmax, int length)
        {
            List<double> result = new List<double>();
            for (int i = 0; i < lmax.Count; i++)
            {
                result.Add(lmax[i] / length);
            }

            return result;
        }

        /// <summary>
        /// Copies pairwise while both ranges still have items, so the shorter range sets the count;
        /// e.g. dest 0..9 with source 2..4 fills only dest[0..2].
        /// </summary>
        public static void CopyArray(double[] dest, int di1, int di2, double[] source, int si1, int si2)
        {
            for (; di1 <= di2 && si1 <= si2; di1++, si1++)
            {
                dest[di1] = source[si1];
            }
        }

        public static double[] Mul(double[] klip, int mul)
        {
            double[] result = new double[klip.Length];

            for (int i = 0; i < klip.Length; i++)
            {
                result[i] = klip[i] * mul;
            }

            return result;
        }

        /// <summary>
        /// Sums vTsr[begin..end] inclusive; begin &gt; end returns 0.
        /// </summary>
        public static double Summ(double[] vTsr, int begin, int end)
        {
            double result = 0;

            for (; begin <= end; begin++)
            {
                result = result + vTsr[begin];
            }

            return result;
        }

        public static double Summ(List<double> m)
        {
            double result = 0;

            for (int i = 0; i < m.Count; i++)
            {
                result = result + m[i];
            }

            return result;
        }

        /// <summary>
        /// Seeded with arrMedF[i1], so i1 &gt; i2 returns that element instead of failing.
        /// </summary>
        public static double Min(double[] arrMedF, int i1, int i2)
        {
            double result = arrMedF[i1];
            i1 = i1 + 1;

            for (; i1 <= i2; i1++)
            {
                if (arrMedF[i1] < result) {
                    result = arrMedF[i1];
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a new array of i2 - i1 + 1 absolute values; i1 == i2 + 1 yields an empty array.
        /// </summary>
        public static double[] Abs(double[] arrMedF, int i1, int i2)
        {
            double[] result = new double[i2-i1+1];

            int i = 0;
            while (i1 <= i2)
            {
                result[i] = Math.Abs(arrMedF[i1]);
                i1++;
                                i++;
            }

            return result;
        }

        /// <summary>
        /// Returns positions, not values, of strictly positive elements, stored as doubles; e.g.
        /// {0, 2, -1, 5} gives {1, 3}.
        /// </summary>
        public static double[] FindIndexesAboveZero(this double[] array)
        {
            List<double> result = new List<double>();

            for (int i = 0; i < array.Length; i++)
            {
                if (array[i] > 0)
                {
                    result.Add(i);
                }
            }

            double[] r = new double[result.Count];
            for (int i = 0; i < result.Count; i++)
            {
                r[i] = result[i];
            }

            return r;
        }

        public static void Invert(double[] adc0)
        {
            // Reflects each value within [min, max] in place, so max becomes min and min becomes
            // max; e.g. {1, 4, 3} becomes {4, 1, 2}.
            double max = adc0.Max();
            double min = adc0.Min();
            for (int i = 0; i < adc0.Length; i++)
            {
                adc0[i] = max - (adc0[i] - min);
            }
        }

        /// <summary>
        /// Averages fuel only at indices where engine is true; engine needs at least fuel.Count
        /// items, and 0 is returned when none qualify.
        /// </summary>
        public static double Average(List<double> fuel, List<bool> engine)
        {
            double summ = 0;
            int count = 0;
            double result = 0;
            for (int i = 0; i < fuel.Count; i++)
            {
                if (engine[i])
                {
                    summ += fuel[i];
                    count++;
                }
            }

            if (count > 0)
            {
                result = summ / count;
            }

            return result;
        }

        /// <summary>
        /// Writes value into array[begin..end], stopping early when value runs out; passed by ref
        /// because array may be replaced by a longer one.
        /// </summary>
        public static void SetArrayToSubArray(ref double[] array, double[] value, int begin, int end)
        {
            int length = end - begin + 1;
            // When end lies past the last index, the old contents go through a temporary into a
            // zero-filled array of length end + 1; the recursive calls use end = Length - 1 and so
            // never reach this branch again.
            if (array.Length < end + 1)
            {
                var arr = new double[array.Length];
                SetArrayToSubArray(ref arr, array, 0, array.Length - 1);
                array = new double[end + 1];
                SetArrayToSubArray(ref array, arr, 0, arr.Length - 1);
            }
            if (length > 0)
            {
                int j = 0;
                for (int i = begin; i <= end; i++)
                {
                    if (j >= value.Length)
                    {
                        break;
                    }
                    array[i] = value[j];
                    j = j + 1;
                }
            }
        }

        /// <summary>
        /// Fills array[begin..end] with value, growing it the same way; e.g. a 3-item array with
        /// begin 2, end 4 becomes 5 items, the first two kept and the last three set to value.
        /// </summary>
        public static void SetValueToSubArray(ref double[] array, double value, int begin, int end)
        {
            int length = end - begin + 1;
            if (array.Length < end + 1)
            {
                var arr = new double[array.Length];
                SetArrayToSubArray(ref arr, array, 0, array.Length - 1);
                array = new double[end + 1];
                SetArrayToSubArray(ref array, arr, 0, arr.Length - 1);
            }
            if (length > 0)
            {
                for (int i = begin; i <= end; i++)
                {
                    array[i] = value;
                }
            }
        }
    }
}
