/*
 * Holds the data of an agricultural work report: a list of vehicles, each split into days with
 * their route periods and day statistics, plus totals for the whole vehicle. Statistics keep each
 * duration as a preformatted string next to its percentage, and the treated field area both as
 * display text and as an internal number. Vehicle data is filled through the internal constructor
 * inside the assembly, while the public constructor gives empty defaults.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Objects
{
    public class AgriculturalReportObject : ReportBaseObject
    {
        public List<VehicleInfo> VehiclesData { get; set; }
    }

    public class VehicleInfo
    {
        /// <summary>
        /// Starts with an empty GosNumber, an empty day list and zeroed totals, so readers never
        /// meet null members on a default instance.
        /// </summary>
        public VehicleInfo()
        {
            GosNumber = string.Empty;
            Days = new List<AgriculturalDayInfo>();
            TotalStats = new AgriculturalStats();
        }

        internal VehicleInfo( string gosNumber, List<AgriculturalDayInfo> days, AgriculturalStats totalStats )
        {
            GosNumber = gosNumber;
            Days = days;
            TotalStats = totalStats;
        }
        
        /// <summary>
        /// Skipped by XmlSerializer; with the private setter, the vehicle's fields are set only
        /// through the two constructors.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string GosNumber { get; private set; }
        
        [System.Xml.Serialization.XmlIgnore]
        public List<AgriculturalDayInfo> Days { get; private set; }
        
        [System.Xml.Serialization.XmlIgnore]
        public AgriculturalStats TotalStats { get; private set; }
    }

    public class AgriculturalDayInfo
    {
        public DateTime Day { get; internal set; }
        public List<SpecialRoutePeriod> DayPeriods { get; internal set; }
        public AgriculturalStats DayStats { get; internal set; }
    }

    public class AgriculturalStats
    {
        /// <summary>
        /// One shared instance with every property at its default (null strings, zero percentages);
        /// being a static field, every reference to Empty sees the same object.
        /// </summary>
        public static AgriculturalStats Empty = new AgriculturalStats();

        public string MoveTime { get; internal set; }
        public string StopTime { get; internal set; }
        public string IdleTime { get; internal set; }
        public string WorkTime { get; internal set; }
        public string UnloadingTime { get; internal set; }
        public string MoveToUnloadingTime { get; internal set; }
        public string WaitForUnloadingTime { get; internal set; }
        public string WorkAndUnloadingTime { get; internal set; }
        public string MoveAndUnloadingTime { get; internal set; }
        public string UturnTime { get; internal set; }

        public double MovePercent { get; internal set; }
        public double StopPercent { get; internal set; }
        public double IdlePercent { get; internal set; }
        public double WorkPercent { get; internal set; }
        public double UnloadingPercent { get; internal set; }
        public double MoveToUnloadingPercent { get; internal set; }
        public double WaitForUnloadingPercent { get; internal set; }
        public double WorkAndUnloadingPercent { get; internal set; }
        public double MoveAndUnloadingPercent { get; internal set; }
        public double UturnPercent { get; internal set; }

        /// <summary>
        /// Display form of the area; the numeric value beside it stays internal to the assembly.
        /// </summary>
        public string FieldTreatedArea { get; internal set; }
        internal double FieldTreatedAreaValue { get; set; }
    }
}
