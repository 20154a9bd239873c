using System;

namespace ZalbeNex.Reports.Fuel
{
    /// <summary>
    /// Values are not contiguous, so they cannot be used as dense array indexes.
    /// </summary>
    public enum DataType
    {
        Move = 0,
        Stop = 2,
        Idle = 3,
        Work = 4,
        NoGps = 11,
        /// <summary>
        /// All modes together; past the period types' codes, so no period's type is cast to it.
        /// </summary>
        Total = 15
    }

    /// <summary>
    /// One movement or stop interval; Index1 and Index2 give its sample range, and the dates give
    /// its time span.
    /// </summary>
    public class ViasIntervalFormular
    {
        public bool IsStopInterval { get; set; }
        public int Index1 { get; set; }
        public int Index2 { get; set; }
        public int L { get; set; }
        public double T1 { get; set; }
        public double T2 { get; set; }
        public double Dt { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public TimeSpan TimeSpan { get; set; }
        public double Flag { get; set; }
    }
}
