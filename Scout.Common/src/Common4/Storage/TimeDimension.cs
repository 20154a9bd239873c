/*
 * Serializable calendar day, with a dimension id, split into year, month and day fields.
 */
using System;

namespace Scout.Common.Common4.Storage
{
    [Serializable]
    public class TimeDimension
    {
        /// <summary>
        /// Leaves every field zero until it is set.
        /// </summary>
        public TimeDimension()
        {
            
        }
        public TimeDimension(short year, byte month, byte day)
        {
            Year = year;
            Month = month;
            Day = day;
        }
        public int DimensionId { get; set; }
        public short Year { get; set; }
        public byte Month { get; set; }
        public byte Day { get; set; }
    }
}
