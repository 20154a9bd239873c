/*
 * Models a fuel tanker report: a list of state entries, each with a name, a terminal number, an
 * optional chart image and grouped periods. Grouped periods carry overall time, distance, speed
 * and fuel shipping summaries plus a list of groups; each group keeps its route periods internally
 * and exposes fuel tanker periods with times, address, distance and shipped fuel. Constructors
 * create the nested lists and the grouped periods object, so a new object can be filled without
 * null checks.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    public class FuelTankerReportObject : ReportBaseObject
    {
        public FuelTankerReportObject()
        {
            ReportData = new List<FuelTankerStateReportObject>();
        }

        public List<FuelTankerStateReportObject> ReportData { get; set; }

        /// <summary>
        /// Flag kept on the report object next to the data list; nothing in this file reads it.
        /// </summary>
        public bool IsSummaryDataEnable { get; set; }
    }

    public class FuelTankerStateReportObject
    {
        public FuelTankerStateReportObject()
        {
            GroupedPeriods = new FuelTankerGroupedPeriods();
        }

        public bool IsFuelCalculateSensorPresent { get; set; }

        public string Name { get; set; }
        public string TerminalNumber { get; set; }

        public FuelTankerGroupedPeriods GroupedPeriods { get; set; }

        public System.Drawing.Image GraphImage { get; set; }
    }

    public class FuelTankerGroupedPeriods
    {
        public FuelTankerGroupedPeriods()
        {
            GroupList = new List<FuelTankerPeriodGroup>();
        }

        public TimeSpan OverallTime { get; set; }

        public TimeSpan StopTime { get; set; }

        public TimeSpan MoveTime { get; set; }

        public double Distance { get; set; }

        public double AvgSpeed { get; set; }

        public double MaxSpeed { get; set; }

        public double FuelShippingSummary { get; set; }

        public int FuelShippingCount { get; set; }

        public int FuelPeriodCount { get; set; }

        /// <summary>
        /// Internal summed duration of fuel shippings, kept out of the public shape beside the
        /// public summary values.
        /// </summary>
        internal TimeSpan FuelShippingsSummaryDuration { get; set; }

        public int ShippingSpeed { get; set; }

        public double MinShipping { get; set; }

        public double MaxShipping { get; set; }

        public List<FuelTankerPeriodGroup> GroupList { get; set; }
    }

    public class FuelTankerPeriodGroup
    {

        public FuelTankerPeriodGroup()
        {
            FuelTankerPeriods = new List<FuelTankerPeriod>();
            Periods = new List<RoutePeriodBase>();
        }
        public DateTime Date { get; set; }

        public DateTime BeginMovesDateTime { get; set; }

        public DateTime EndMovesDateTime { get; set; }

        public TimeSpan Duration { get; set; }

        public double SumDistance { get; set; }

        public TimeSpan MoveTime { get; set; }

        public double AvgSpeed { get; set; }

        public double FuelShippingSummary { get; set; }

        /// <summary>
        /// Internal list of raw route periods, created empty; of the two lists only
        /// FuelTankerPeriods is public.
        /// </summary>
        internal List<RoutePeriodBase> Periods { get; set; }

        public List<FuelTankerPeriod> FuelTankerPeriods { get; set; }
    }

    public class FuelTankerPeriod
    {
        public override string ToString()
        {
            // Formats as "с {begin} до {end}" ("from … to …"), with both times in the current
            // culture's default DateTime format.
            return String.Format( "с {0} до {1}", FuelTankerPeriodBegin, FuelTankerPeriodEnd );
        }

        public int PeriodType { get; set; }

        public string Address { get; set; }

        public double Distance { get; set; }

        public double AvgSpeed { get; set; }

        public DateTime FuelTankerPeriodBegin { get; set; }

        public DateTime FuelTankerPeriodEnd { get; set; }

        public int EventNumber { get; set; }

        public TimeSpan Duration { get; set; }

        public double FuelShippingSummary { get; set; }

        /// <summary>
        /// Running number kept beside EventNumber; both are plain integers set by the code that
        /// fills this object.
        /// </summary>
        public int NumerationThrough { get; set; }

        public bool IsOdd { get; set; }

        public bool IsHaveShipping { get; set; }
    }
}
