/*
 * Data for the special equipment report. Each SpecialVehicleReport holds its days as
 * SpecialVehicleDayPeriods, and each day holds its SpeciaVehiclePeriod rows together with engine
 * time, vehicle time and three FuelInfo spend values. TotalStatistics holds the matching values at
 * report level, along with diagram images, fuel volumes and filling and draining counts.
 * SpecialEquipmentGroupReportObject collects the reports, additional reports, statistics and
 * display switches.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;

using ZalbeNex.Data;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Objects
{
    using System.Drawing;

    public class SpecialVehicleDayPeriods
    {
        public DateTime Date { get; set; }

        public List<SpeciaVehiclePeriod> Period { get; set; }

        public EngineTimeStatistics EngineTimeStatistics { get; set; }

        public VehicleTimeStatistics VehicleTimeStatistics { get; set; }

        public FuelInfo EstimatedSpent { get; set; }

        public FuelInfo DUTSpent { get; set; }

        public FuelInfo DRTSpent { get; set; }

        /// <summary>
        /// Only Period is created; the two statistics objects and the three FuelInfo values stay
        /// null until assigned.
        /// </summary>
        public SpecialVehicleDayPeriods()
        {
            Period = new List<SpeciaVehiclePeriod>();
        }
    }

    public class TotalStatistics
    {
        public EngineTimeStatistics EngineTimeStatisticsTotal { get; set; }

        public VehicleTimeStatistics VehicleTimeStatisticsTotal { get; set; }

        public FuelInfo EstimatedSpent { get; set; }

        public FuelInfo DUTSpent { get; set; }

        public FuelInfo DRTSpent { get; set; }

        public double Stage { get; set; }

        public double TralStage { get; set; }

        public Image CircularDiagramWorkEngine { get; set; }

        public Image CircularDiagramWorkVehicle { get; set; }

        public Image FullStackedColumnDiagramWorkEngine { get; set; }

        public Image FullStackedColumnDiagramWorkVehicle { get; set; }

        public double BeginFuelVolume { get; set; }

        public double EndFuelVolume { get; set; }

        public double FillingVolume { get; set; }

        public double DragingVolume { get; set; }

        public int CountFilling { get; set; }

        public int CountDraging { get; set; }

        public string TerminalSerialNo { get; set; }
    }

    public class SpeciaVehiclePeriod
    {
        /// <summary>
        /// The internal PeriodType is set separately from the public PeriodTypeCode, and nothing
        /// here keeps the two in step, so a value written to one is not reflected in the other.
        /// </summary>
        internal PeriodType PeriodType { get; set; }

        public int PeriodTypeCode { get; set; }

        public string PeriodName { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        /// <summary>
        /// The string times and Duration sit beside the DateTime pair as separate values, and this
        /// class derives neither from the other.
        /// </summary>
        public string BeginTime { get; set; }

        public string EndTime { get; set; }

        public string Duration { get; set; }

        public double AverageSpeed { get; set; }

        public double Stage { get; set; }

        public string Address { get; set; }

        public double Spent { get; set; }

        public double FuelBefore { get; set; }

        public double FuelAfter { get; set; }

        internal bool IsFillingOrDraining
        {
            // True only for Filling and Draining; every other period type gives false.
            get { return PeriodType == PeriodType.Filling || PeriodType == PeriodType.Draining; }
        }

    }

    public class EngineTimeStatistics
    {
        public TimeSpan TimeOfEngineOff { get; set; }

        public TimeSpan MotoHours { get; set; }

        public TimeSpan MotoWork { get; set; }

        public TimeSpan StopIdleTime { get; set; }

        public DateTime BeginTimeOfEngine { get; set; }

        public DateTime EndTimeOfEngine { get; set; }

        public TimeSpan DurationTimeOfEngine { get; set; }

        #region Расчетные значения
        
        /// <summary>
        /// The percent properties are stored, not computed: nothing in this class derives them from
        /// the TimeSpans above, so they change only when set.
        /// </summary>
        public double StopEnginePercent { get; set; }

        public double StopIdleEnginePercent { get; set; }


        public double MotoWorkEnginePercent { get; set; }

        #endregion
    }

    public class VehicleTimeStatistics
    {
        public TimeSpan StopTime { get; set; }
        public TimeSpan StopIdleTime { get; set; }
        public TimeSpan ActiveTime { get; set; }
        public TimeSpan MoveActiveTime { get; set; }
        public DateTime BeginTimeOfVehicle { get; set; }
        public DateTime EndTimeOfVehicle { get; set; }
        public TimeSpan DurationTimeOfVehicle { get; set; }
        public TimeSpan MoveTime { get; set; }

        #region Расчетные значения

        /// <summary>
        /// As in EngineTimeStatistics, these percents are plain values set by the caller, not
        /// derived from the times.
        /// </summary>
        public double StopTimeVehiclePercent { get; set; }
        public double StopIdleTimeVehiclePercent { get; set; }
        public double MoveActiveTimeVehiclePercent { get; set; }

        #endregion
    }

    public class FuelInfo
    {
        /// <summary>
        /// These are independent values: TotalSpent is not recomputed from the other spends here.
        /// </summary>
        public double StopIdleSpent { get; set; }
        public double MoveSpent { get; set; }
        public double ActiveSpent { get; set; }
        public double TotalSpent { get; set; }
        public double Duration { get; set; }


        public double StopIdleSpentLh { get; set; }
        public double MoveActiveSpentLh { get; set; }
        public double ActiveSpentLh { get; set; }        
        public double MoveSpentLKm { get; set; }
        public double BeginFuelSpent { get; set; }
        public double EndFuelSpent { get; set; }
    }

    public class SpecialEquipmentGroupReportObject : ReportBaseObject
    {
        /// <summary>
        /// Reports and AdditionalReport start empty, but TotalStatistics is not created and stays
        /// null until assigned.
        /// </summary>
        public SpecialEquipmentGroupReportObject()
        {
            Reports = new List<SpecialVehicleReport>();
            AdditionalReport = new List<SpecialVehicleReport>();
        }

        public List<SpecialVehicleReport> Reports { get; set; }
        
        public List<SpecialVehicleReport> AdditionalReport { get; set; }
        
        public bool IsShowTotalDiagram { get; set; }
        
        public bool IsShowDailyDiagram { get; set; }
        
        public int TypeReportCode { get; set; }
        
        public List<TotalStatistics> TotalStatistics { get; set; }
    }
}
