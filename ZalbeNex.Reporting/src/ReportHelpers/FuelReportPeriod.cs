/*
 * Describes one period of a fuel report: levels, times, name, address and speed. Its PeriodType is
 * classified by the flags below into filling or draining, stop and move periods, and
 * PeriodTypeCode exposes it as an integer.
 */
using System;
using Scout.Interfaces;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public class FuelReportPeriod : IFuelPeriod, IPeriod
    {
        private double _spent;
        public double BeginFuelLevel { get; set; }
        public double EndFuelLevel { get; set; }

        public double FuelSpent
        {
            get { return _spent; }
            // The setter stores the negated value, so reading back gives the opposite sign of what
            // was assigned; setting -5 reads 5.
            set { _spent = -value; }
        }

        public double Stage { get; set; }
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public TimeSpan Duration { get; set; }

        public string PeriodName { get; set; }

        internal PeriodType PeriodType { get; set; }
        public int PeriodTypeCode
        {
            get { return (int) PeriodType; }
        }

        internal bool IsFillingOrDraining
        {
            get
            {
                return (PeriodType == PeriodType.Filling || PeriodType == PeriodType.Draining);
            }
        }

        public bool IsStopPeriod
        {
            get
            {
                // Idle stops and active work also count as stop periods.
                return (PeriodType == PeriodType.Stop
                    || PeriodType == PeriodType.StopIdle
                    || PeriodType == PeriodType.ActiveWork);
            }
        }

        public bool IsMovePeriod
        {
            get { return PeriodType == PeriodType.Move; }
        }

        public string Address { get; set; }

        internal double IdleHours { get; set; }

        public double AverageSpeed { get; set; }
    }
}
