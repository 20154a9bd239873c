/*
 * A date-stamped fuel value implementing IFuelInfo, whose ordering looks only at Value and ignores
 * Date.
 */
using System;
using System.Collections.Generic;
using Scout.Interfaces;

namespace ZalbeNex.Reports.Fuel
{
    [Serializable]
    public struct AvgFuelZag1 : IComparable<AvgFuelZag1>, IFuelInfo
    {
        public AvgFuelZag1(DateTime date, double value)
            : this()
        {
            Date = date;
            Value = value;
        }

        public DateTime Date { get; set; }
        public double Value { get; set;  }

        public int CompareTo(AvgFuelZag1 other)
        {
            return Comparer<double>.Default.Compare(Value, other.Value);
        }

        /// <summary>
        /// Returns a new copy of Date and Value, boxed as IFuelInfo.
        /// </summary>
        public IFuelInfo Clone()
        {
            return new AvgFuelZag1 {Date = Date, Value = Value};
        }
    }
}
