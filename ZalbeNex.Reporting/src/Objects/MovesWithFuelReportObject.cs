/*
 * Holds the data of a per-vehicle moves and fuel report as a three-level tree. The report object
 * holds a list of vehicle reports, each vehicle report holds a list of days, and each day holds a
 * list of fuel periods. Every constructor creates its child list, so a fresh tree has no null list
 * at any level. Callers set all the values; only Duration is computed here.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    public class MovesWithFuelReportObject : ReportBaseObject
    {
        /// <summary>
        /// Computed on each read from the inherited begin and end times. For a begin of 08:00 and
        /// an end of 17:30 it gives 09:30:00, and an end before the begin gives a negative span.
        /// </summary>
        public TimeSpan Duration { get { return EndDateTime.Subtract(BeginDateTime); } }
        public List<VehicleMovesReport> Reports{ get; set; }
        public bool IsSpeedDataIncluded { get; set; }

        public MovesWithFuelReportObject()
        {
            Reports = new List<VehicleMovesReport>();
        }
    }

    public class VehicleMovesReport
    {
        public VehicleMovesReport()
        {
            Days = new List<VehicleDayPeriods>();
        }
        public string GosNumber { get; set; }
        public int TerminalId { get; set; }
        public List<VehicleDayPeriods> Days { get; set; }
        public string StopTime { get; set; }
        public string MoveTime { get; set; }
        public double TotalStage { get; set; }
        public double AverageSpeed { get; set; }
        public double MaxSpeed { get; set; }
        public string MotoHours { get; set; }
        public string IdleHours { get; set; }
        public bool IsMotorTimeCalculated { get; set; }
        public double FuelSpent { get; set; }
        public double FuelAverageSpent { get; set; }
        public double FuelBegin { get; set; }
        public double FuelEnd { get; set; }
        public int TotalFillings { get; set; }
        public int TotalDrainings { get; set; }
        public double TotalFuelFilled { get; set; }
        public double TotalFuelDrained { get; set; }
        public string EstimatedFuelSpent { get; set; }
    }

    public class VehicleDayPeriods
    {
        public VehicleDayPeriods()
        {
            Periods = new List<ReportHelpers.FuelReportPeriod>();
        }

        /// <summary>
        /// Set by callers and not derived from Periods, so it can disagree with the number of items
        /// in that list.
        /// </summary>
        public bool IsEmptyPeriods { get; set; }
        public List<ZalbeNex.Reporting.ReportHelpers.FuelReportPeriod> Periods { get; set; }
        public DateTime Date { get; set; }
        public string DayBegin { get; set; }
        public string DayEnd { get; set; }
        public string Duration { get; set; }
        public double FuelBegin { get; set; }
        public double FuelEnd { get; set; }
        public string FuelSpent { get; set; }
        public string Stage { get; set; }
    }
}
