/*
 * Defines the XML shape of a daily statistics report: a report object holding a list of rows and
 * the column options, and a row type carrying fuel, movement, engine, break and reserve-power
 * figures. XmlSerializer writes most row values as attributes. Each TimeSpan value is ignored
 * directly and travels through a string proxy property that takes the TimeSpan's attribute name,
 * using TimeSpan.ToString to write and TimeSpan.Parse to read. The row also implements IFuelPeriod
 * through four plain properties. Both types only hold values, and none is computed here.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Columns;
using Scout.Interfaces;

namespace ZalbeNex.Reporting.Objects
{
    /// <summary>
    /// A list of rows plus the column options that choose which fields the report shows.
    /// </summary>
    class DailyStatisticsReportObject : ReportBaseObject
    {
        /// <summary>
        /// Serialized as a wrapper element named Data, with one child element per ReportRow in list
        /// order.
        /// </summary>
        [System.Xml.Serialization.XmlArray]
        public List<ReportRow> Data
        {
            get;
            set;
        }

        /// <summary>
        /// Serialized as a child element, so the column choices travel with the rows in the same
        /// document.
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public DailyStatisticsReportColumns ReportColumns
        {
            get;
            set;
        }
    }

    /// <summary>
    /// One row per vehicle and report date; it also serves as an IFuelPeriod through the fuel level
    /// and period members.
    /// </summary>
    public class ReportRow : IFuelPeriod
    {
        /// <summary>
        /// The sensor flags are not serialized; they only steer how the row is built and shown.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool FuelSensorExists { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public bool MotorSensorExists { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime ReportDate { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Name { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string GarageNo { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string TerminalId { get; set; }

        /// <summary>
        /// TotalFillings is a summed volume and FillingsCount is the number of events; TotalDrains
        /// and DrainsCount pair the same way.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public double TotalFillings { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int FillingsCount { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double TotalDrains { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int DrainsCount { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double StartFuelVolume { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double EndFuelVolume { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double FuelSpent { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double FuelSpentDuringMoves { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double FuelSpentIdle { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double FuelSpentActiveWork { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double FuelSpentInBreak { get; set; }

        /// <summary>
        /// This is the only numeric field here without XmlAttribute, so it serializes as an
        /// element.
        /// </summary>
        public double TotalRoutePath { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double MaxSpeed { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double AverageSpeed { get; set; }

        /// <summary>
        /// DateTime attributes are written in xs:dateTime form; a row whose engine times were never
        /// set writes DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public DateTime TimeOfEngineStart { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime TimeOfEngineStop { get; set; }

        /// <summary>
        /// Ignored by the serializer; its value is read and written only through
        /// TimeOfEngineIdleXml.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TimeOfEngineIdle { get; set; }

        /// <summary>
        /// The getter uses the constant TimeSpan format, so 1 hour 30 minutes becomes "01:30:00"
        /// and 1 day 2 hours becomes "1.02:00:00". The setter parses that text back with
        /// TimeSpan.Parse, which throws on null or malformed text and so fails the deserialization.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TimeOfEngineIdle")]
        public string TimeOfEngineIdleXml { get { return TimeOfEngineIdle.ToString(); } set { TimeOfEngineIdle = TimeSpan.Parse(value); } }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TimeOfEngineActiveWork { get; set; }

        /// <summary>
        /// Same proxy pattern as TimeOfEngineIdleXml, carrying TimeOfEngineActiveWork under its own
        /// name.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TimeOfEngineActiveWork")]
        public string TimeOfEngineActiveWorkXml { get { return TimeOfEngineActiveWork.ToString(); } set { TimeOfEngineActiveWork = TimeSpan.Parse(value); } }

        [System.Xml.Serialization.XmlAttribute]
        public string ExtraWorkingTimeInfo { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int BreaksCount { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int ReservePowerTurnsCount { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan SummaryStopTime { get; set; }

        /// <summary>
        /// Same proxy pattern, carrying SummaryStopTime; SummaryMoveTime, SummaryBreakTime and
        /// SummeryRezPowerTime below follow it too.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("SummaryStopTime")]
        public string SummaryStopTimeXml { get { return SummaryStopTime.ToString(); } set { SummaryStopTime = TimeSpan.Parse(value); } }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan SummaryMoveTime { get; set; }

        [System.Xml.Serialization.XmlAttribute("SummaryMoveTime")]
        public string SummaryMoveTimeXml { get { return SummaryMoveTime.ToString(); } set { SummaryMoveTime = TimeSpan.Parse(value); } }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime FirstMoveTime { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime LastMoveTime { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan SummaryBreakTime { get; set; }

        [System.Xml.Serialization.XmlAttribute("SummaryBreakTime")]
        public string SummaryBreakTimeXml { get { return SummaryBreakTime.ToString(); } set { SummaryBreakTime = TimeSpan.Parse(value); } }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan SummeryRezPowerTime { get; set; }

        /// <summary>
        /// The attribute name keeps the spelling SummeryRezPowerTime, so renaming the property
        /// without keeping this name would change the XML that readers expect.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("SummeryRezPowerTime")]
        public string SummeryRezPowerTimeXml { get { return SummeryRezPowerTime.ToString(); } set { SummeryRezPowerTime = TimeSpan.Parse(value); } }

        [System.Xml.Serialization.XmlAttribute]
        public double Drt { get; set; }

        /// <summary>
        /// BeginFuelLevel, EndFuelLevel, BeginDateTime and EndDateTime are the IFuelPeriod members
        /// and are separate from StartFuelVolume and EndFuelVolume.
        /// </summary>
        public double BeginFuelLevel
        {
            get;
            set;
        }

        /// <summary>
        /// Like BeginFuelLevel and the two date-times below, this has no Xml attribute, so
        /// XmlSerializer writes it as a child element, not an attribute.
        /// </summary>
        public double EndFuelLevel
        {
            get;
            set;
        }

        public DateTime BeginDateTime
        {
            get;
            set;
        }

        public DateTime EndDateTime
        {
            get;
            set;
        }
    }
}
