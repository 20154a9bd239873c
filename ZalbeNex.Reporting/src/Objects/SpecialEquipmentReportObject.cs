/*
 * Data model for a special-equipment report, shaped for XmlSerializer. The report object owns one
 * SpecialEquipmentGroupedPeriods. That object holds whole-period totals for overall, stop, move,
 * engine and tech time, their percentages, and a list of per-day SpecialEquipmentPeriodGroup
 * entries, each with its own SpecialRoutePeriod list. XmlSerializer cannot write a TimeSpan as an
 * attribute, so each TimeSpan is marked XmlIgnore and paired with a string *Xml property that
 * formats and parses it. DayStats turns per-day stop, idle and work durations into percentages and
 * folds small shares into the stop share.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.ReportHelpers;

namespace ZalbeNex.Reporting.Objects
{
    public class SpecialEquipmentReportObject : ReportBaseObject
    {
        public string TerminalSerialNo { get; set; }

        [XmlAttribute]
        public string ObjectName { get; set; }

        public SpecialEquipmentGroupedPeriods DayGroupedPeriods { get; set; }

        public bool ShowTotalDiag { get; set; }
        public bool ShowDailyDiag { get; set; }
        public bool ShowOnlyTotals { get; set; }

        public SpecialEquipmentReportObject()
        {
            DayGroupedPeriods = new SpecialEquipmentGroupedPeriods();
        }
    }

    public class SpecialEquipmentGroupedPeriods
    {
        /// <summary>
        /// TimeSpan.ToString writes the constant format, so 26 hours becomes "1.02:00:00".
        /// TimeSpan.Parse reads it back. Malformed text throws inside the setter and aborts
        /// deserialization. If the attribute is absent, the setter is not called and the value
        /// stays zero.
        /// </summary>
        [XmlAttribute("OverallTime")]
        public string OverallTimeXml
        {
            get
            {
                return OverallTime.ToString();
            }
            set
            {
                OverallTime = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan OverallTime { get; set; }

        /// <summary>
        /// Same format-and-parse round trip as OverallTimeXml, here for StopTime.
        /// </summary>
        [XmlAttribute("StopTime")]
        public string StopTimeXml
        {
            get
            {
                return StopTime.ToString();
            }
            set
            {
                StopTime = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan StopTime { get; set; }

        public double StopTimePers { get; set; }

        /// <summary>
        /// Same string round trip for MoveTime. The percentage beside it is a plain stored value
        /// and is not derived in this class.
        /// </summary>
        [XmlAttribute("MoveTime")]
        public string MoveTimeXml
        {
            get
            {
                return MoveTime.ToString();
            }
            set
            {
                MoveTime = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan MoveTime { get; set; }
        public double MoveTimePers { get; set; }

        /// <summary>
        /// Same string round trip for MotorIdleTime.
        /// </summary>
        [XmlAttribute("MotorIdleTime")]
        public string MotorIdleTimeXml
        {
            get
            {
                return MotorIdleTime.ToString();
            }
            set
            {
                MotorIdleTime = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan MotorIdleTime { get; set; }
        public double MotorIdleTimePers { get; set; }

        /// <summary>
        /// Same string round trip for MotorWorkTime.
        /// </summary>
        [XmlAttribute("MotorWorkTime")]
        public string MotorWorkTimeXml
        {
            get
            {
                return MotorWorkTime.ToString();
            }
            set
            {
                MotorWorkTime = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan MotorWorkTime { get; set; }

        /// <summary>
        /// The MotoHours properties and the Work and Idle variants that follow use the same
        /// TimeSpan text round trip.
        /// </summary>
        [XmlAttribute("MotoHours")]
        public string MotoHoursXml
        {
            get
            {
                return MotoHours.ToString();
            }
            set
            {
                MotoHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan MotoHours { get; set; }

        [XmlAttribute("WorkMotoHours")]
        public string WorkMotoHoursXml
        {
            get
            {
                return WorkMotoHours.ToString();
            }
            set
            {
                WorkMotoHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan WorkMotoHours { get; set; }

        [XmlAttribute("IdleMotoHours")]
        public string IdleMotoHoursXml
        {
            get
            {
                return IdleMotoHours.ToString();
            }
            set
            {
                IdleMotoHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan IdleMotoHours { get; set; }

        /// <summary>
        /// This string pair is declared apart from its TimeSpan. The three Info strings sit between
        /// them.
        /// </summary>
        [XmlAttribute("TechStopHours")]
        public string TechStopHoursXml
        {
            get
            {
                return TechStopHours.ToString();
            }
            set
            {
                TechStopHours = TimeSpan.Parse(value);
            }
        }
        /// <summary>
        /// These three strings carry no attribute of their own, so XmlSerializer writes them as
        /// child elements. The XmlIgnore below applies only to TechStopHours.
        /// </summary>
        public string MotoHoursInfo { get; set; }
        public string IdleMotoHoursInfo { get; set; }
        public string WorkMotoHoursInfo { get; set; }
        [XmlIgnore]
        public TimeSpan TechStopHours { get; set; }

        /// <summary>
        /// Same string round trip for TechIdleHours and, in the next pair, TechActiveHours.
        /// </summary>
        [XmlAttribute("TechIdleHours")]
        public string TechIdleHoursXml
        {
            get
            {
                return TechIdleHours.ToString();
            }
            set
            {
                TechIdleHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan TechIdleHours { get; set; }

        [XmlAttribute("TechActiveHours")]
        public string TechActiveHoursXml
        {
            get
            {
                return TechActiveHours.ToString();
            }
            set
            {
                TechActiveHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan TechActiveHours { get; set; }

        /// <summary>
        /// Both day-statistics lists are XmlIgnore, so an XML round trip leaves them as the empty
        /// lists the constructor creates.
        /// </summary>
        [XmlIgnore]
        public List<DayStats> DayStats { get; set; }

        [XmlIgnore]
        public List<DayStats> DayStatsTech { get; set; }

        public double StopPercentage { get; set; }

        public double IdleMotoPercentage { get; set; }

        public double WorkMotoPercentage { get; set; }

        public double TechStopPercentage { get; set; }

        public double TechIdlePercentage { get; set; }

        public double TechWorkPercentage { get; set; }

        public double FuelSpent { get; set; }
        public double Distance { get; set; }

        [XmlAttribute]
        public double StageSummary { get; set; }

        public double AvgSpeed { get; set; }
        public double MaxSpeed { get; set; }
        public string FuelSpentLabel { get; set; }
        
        public List<SpecialEquipmentPeriodGroup> GroupList { get; set; }
        
        /// <summary>
        /// The constructor does not create Stats, so it stays null until assigned.
        /// </summary>
        public ReportTimeStrings Stats { get; set; }
        
        /// <summary>
        /// XmlSerializer also runs this parameterless constructor. Lists that are missing from the
        /// XML, or marked XmlIgnore, therefore come back empty rather than null.
        /// </summary>
        public SpecialEquipmentGroupedPeriods()
        {
            GroupList = new List<SpecialEquipmentPeriodGroup>();
            DayStats = new List<DayStats>();
            DayStatsTech = new List<DayStats>();
        }
    }

    /// <summary>
    /// Holds time values already formatted as text. No formatting or parsing happens in this class.
    /// </summary>
    public class ReportTimeStrings
    {
        public string EngineMotoHours { get; set; }
        public string EngineStopHours { get; set; }
        public string EngineIdleHours { get; set; }
        public string EngineWorkHours { get; set; }
        public string TechStopHours { get; set; }
        public string TechIdleHours { get; set; }
        public string TechActiveHours { get; set; }
    }

    public class SpecialEquipmentPeriodGroup
    {
        [XmlAttribute]
        public DateTime Date { get; set; }
        /// <summary>
        /// Worked has no XmlAttribute, so it is written as a child element, unlike the
        /// attribute-mapped fields around it.
        /// </summary>
        public bool Worked { get; set; }
        [XmlIgnore]
        public string DateString
        {
            get
            {
                return Date.ToShortDateString();
            }
        }

        [XmlAttribute]
        public DateTime BeginMovesDateTime { get; set; }

        [XmlAttribute]
        public DateTime EndMovesDateTime { get; set; }

        [XmlAttribute]
        public DateTime BeginActiveWork { get; set; }

        [XmlAttribute]
        public DateTime EndActiveWork { get; set; }

        [XmlIgnore]
        public TimeSpan ActiveDuration { get; set; }

        /// <summary>
        /// ActiveDuration and Duration are separate values, each with its own attribute name and
        /// its own string round trip.
        /// </summary>
        [XmlAttribute("ActiveDuration")]
        public string ActiveDurationXml
        {
            get
            {
                return ActiveDuration.ToString();
            }
            set
            {
                ActiveDuration = TimeSpan.Parse(value);
            }
        }

        [XmlAttribute("Duration")]
        public string DurationXml
        {
            get
            {
                return Duration.ToString();
            }
            set
            {
                Duration = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan Duration { get; set; }

        [XmlAttribute]
        public double SumDistance { get; set; }

        /// <summary>
        /// StopTime, MoveTime and the MotoHours properties that follow repeat the group-level
        /// pattern. Only the attribute names are scoped to this element.
        /// </summary>
        [XmlAttribute("StopTime")]
        public string StopTimeXml
        {
            get
            {
                return StopTime.ToString();
            }
            set
            {
                StopTime = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan StopTime { get; set; }

        [XmlAttribute("MoveTime")]
        public string MoveTimeXml
        {
            get
            {
                return MoveTime.ToString();
            }
            set
            {
                MoveTime = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan MoveTime { get; set; }

        [XmlAttribute]
        public double AvgSpeed { get; set; }

        [XmlAttribute("MotoHours")]
        public string MotoHoursXml
        {
            get
            {
                return MotoHours.ToString();
            }
            set
            {
                MotoHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan MotoHours { get; set; }

        [XmlAttribute("WorkMotoHours")]
        public string WorkMotoHoursXml
        {
            get
            {
                return WorkMotoHours.ToString();
            }
            set
            {
                WorkMotoHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan WorkMotoHours { get; set; }

        [XmlAttribute("IdleMotoHours")]
        public string IdleMotoHoursXml
        {
            get
            {
                return IdleMotoHours.ToString();
            }
            set
            {
                IdleMotoHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan IdleMotoHours { get; set; }

        /// <summary>
        /// The tech attribute names here are ActiveTechHours, IdleTechHours and StopTechHours. The
        /// group level uses TechActiveHours, TechIdleHours and TechStopHours, so XML readers must
        /// use each class's own names.
        /// </summary>
        [XmlAttribute("ActiveTechHours")]
        public string ActiveTechHoursXml
        {
            get
            {
                return ActiveTechHours.ToString();
            }
            set
            {
                ActiveTechHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan ActiveTechHours { get; set; }

        [XmlAttribute("IdleTechHours")]
        public string IdleTechHoursXml
        {
            get
            {
                return IdleTechHours.ToString();
            }
            set
            {
                IdleTechHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan IdleTechHours { get; set; }

        [XmlAttribute("StopTechHours")]
        public string StopTechHoursXml
        {
            get
            {
                return StopTechHours.ToString();
            }
            set
            {
                StopTechHours = TimeSpan.Parse(value);
            }
        }
        [XmlIgnore]
        public TimeSpan StopTechHours { get; set; }

        /// <summary>
        /// Created by the constructor, so Add works on a new instance. XmlSerializer writes the
        /// list as child elements.
        /// </summary>
        public List<SpecialRoutePeriod> Periods { get; set; }

        public SpecialEquipmentPeriodGroup()
        {
            Periods = new List<SpecialRoutePeriod>();
        }
    }

    /// <summary>
    /// Per-day split of stop, idle and work time. CalculatePers fills the three percentage fields
    /// from the durations.
    /// </summary>
    public class DayStats
    {
        /// <summary>
        /// Static, so one threshold is shared by every DayStats instance, and setting it changes
        /// every later CalculatePers call. With the default 0 and non-negative durations, no share
        /// is below it and nothing is folded.
        /// </summary>
        public static double FilterPercents { get; set; }

        public TimeSpan StopHours { get; set; }
        
        public TimeSpan IdleHours { get; set; }
        
        public TimeSpan WorkHours { get; set; }
        
        public DateTime Date { get; set; }

        public double StopHoursPer { get; set; }
        
        public double IdleHoursPer { get; set; }
        
        public double WorkHoursPer { get; set; }

        /// <summary>
        /// Percentages come from whole seconds. Work and idle shares below FilterPercents are moved
        /// into the stop share, so the three values still add up to 100.
        /// </summary>
        public void CalculatePers()
        {
            // The int cast drops fractional seconds. A duration longer than int.MaxValue seconds
            // does not fit.
            var stopSeconds = (int)StopHours.TotalSeconds;
            var workSeconds = (int)WorkHours.TotalSeconds;
            var idleSeconds = (int)IdleHours.TotalSeconds;
            var sumSeconds = stopSeconds + workSeconds + idleSeconds;
            // When all three durations are zero, the method returns before dividing. The
            // percentage fields keep their earlier values, which are 0 on a fresh instance.
            if (sumSeconds == 0) return;
            // Example: stop 7000 s, work 200 s and idle 2800 s give a sum of 10000 and shares of
            // 70, 2 and 28.
            StopHoursPer = (stopSeconds * 100.0) / sumSeconds;
            WorkHoursPer = (workSeconds * 100.0) / sumSeconds;
            IdleHoursPer = (idleSeconds * 100.0) / sumSeconds;
            // With FilterPercents 5, the 2% work share is moved into stop, giving 72, 0 and 28.
            // The 28% idle share stays. The comparison is strict, so a share equal to the
            // threshold is kept.
            if (WorkHoursPer < FilterPercents)
            {
                StopHoursPer += WorkHoursPer;
                WorkHoursPer = 0;
            }
            if (IdleHoursPer < FilterPercents)
            {
                StopHoursPer += IdleHoursPer;
                IdleHoursPer = 0;
            }
        }
    }
}
