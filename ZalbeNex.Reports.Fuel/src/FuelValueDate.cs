/*
 * A timestamped reading whose ordering compares ControlValue only and ignores Date;
 * FillingVolumeRefiner relies on this in its Min and Max calls.
 */
using System;

namespace ZalbeNex.Reports.Fuel
{
    public class FuelValueDate : IComparable
    {
        public DateTime Date { get; set; }
        public double ControlValue { get; set; }
        public override string ToString()
        {
            return string.Format("{0}; {1}", Date, ControlValue);
        }
        /// <summary>
        /// Anything that is not a FuelValueDate, null included, sorts as smaller (returns -1).
        /// </summary>
        public int CompareTo(object obj)
        {
            var other = obj as FuelValueDate;
            if (other != null)
                return CompareTo(other);
            return -1;
        }
        private int CompareTo(FuelValueDate another)
        {
            return ControlValue.CompareTo(another.ControlValue);
        }
    }
}
