/*
 * Orders strings numerically when both parse as decimal and textually otherwise, with nulls placed
 * first before the direction is applied; the object overload turns both arguments into strings
 * with ToString and passes them to the string overload.
 */
using System.Collections;
using System.Collections.Generic;

namespace Scout.Common.Libraries.Sorting
{
    public class NumericStringSorter : IComparer, IComparer<string>
    {
        public bool AscendingSorting { get; set; } 

        public int Compare(object x, object y)
        {
            var stringX = x.ToString();
            var stringY = y.ToString();
            return Compare(stringX, stringY);
        }

        public int Compare(string x, string y)
        {
            var result = 0;

            if (x == null && y == null) return 0;

            if (x == null)
            {
                result = -1;
            }
            else if (y == null)
            {
                result = 1;
            }

            if (x == null || y == null) return result;
            decimal xv;
            var xvalid = decimal.TryParse(x, out xv);
            decimal yv;
            var yvalid = decimal.TryParse(y, out yv);

            // If only one side parses as a number, both sides fall back to string.Compare.
            if (xvalid && yvalid != false)
            {
                result = decimal.Compare(xv, yv);
            }
            else
            {
                result = string.Compare(x, y);
            }

            // AscendingSorting defaults to false, so an unset sorter sorts descending and nulls
            // come last; for "10" and "9" the decimal compare gives 1, negated to -1, so "10"
            // sorts first.
            if (AscendingSorting)
            {
                return result;
            }
            else
            {
                return -result;
            }
        }
    }
}
