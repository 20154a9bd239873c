/*
 * Holds the distance report as XML-serializable rows. Each row records distance, speed, move and
 * stop times, fuel, idling and working time for one object. Per-row data and totals share the
 * Record type in two lists. A separate DateList holds the dates the report covers. Each TimeSpan
 * is hidden from XML and sent through a string twin. The twin uses TimeSpan.ToString on write and
 * TimeSpan.Parse on read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Objects
{
    public class DistanceReportObject : Base.ReportBaseObject
    {
        /// <summary>
        /// Creates all three lists; ReportColumns is not set here and stays null until a caller
        /// assigns one.
        /// </summary>
        public DistanceReportObject() : base()
        {
            ReportData = new List<Record>();
            DateList = new List<DateTime>();
            TotalData = new List<Record>();
        }

        public List<DateTime> DateList { get; set; }

        /// <summary>
        /// Per-object, per-date rows; TotalData below uses the same Record shape for summary rows.
        /// </summary>
        public List<Record> ReportData { get; set; }

        public List<Record> TotalData { get; set; }

        public bool IsShowShift { get; set; }

        public DistanceReportColumns ReportColumns { get; set; }
    }

    /// <summary>
    /// Public properties without XmlAttribute or XmlIgnore, such as the *Info strings, DistanceAll
    /// and StimExtraWorkingTime, are written as child elements; those marked XmlAttribute become
    /// attributes.
    /// </summary>
    public class Record
    {
        [XmlAttribute]
        public double MotorIdlingTimePers { get; set; }

        public string MotoWorkTimeInfo { get; set; }

        public string MotoIdleTimeInfo { get; set; }

        [XmlAttribute]
        public string TerminalSerialNumber { get; set; }

        [XmlAttribute]
        public string ObjectName { get; set; }

        [XmlAttribute]
        public string GarageNumber { get; set; }
        
        [XmlAttribute]
        public DateTime Date { get; set; }
        
        [XmlAttribute]
        public double Distance { get; set; }
        
        [XmlAttribute]
        public double DistanceTotal { get; set; }
        /// <summary>
        /// No attribute marker, so this value is written as an element while the Distance fields
        /// above are attributes.
        /// </summary>
        public double DistanceAll { get; set; }
        
        [XmlAttribute]
        public double AvgSpeed { get; set; }
        
        [XmlAttribute]
        public DateTime MoveBegin { get; set; }
        
        [XmlAttribute]
        public DateTime MoveEnd { get; set; }
        
        [XmlIgnore]
        public TimeSpan MoveTime { get; set; }
        /// <summary>
        /// Round trip example: 3 h 5 min 9 s is written as "03:05:09" and parsed back to the same
        /// TimeSpan; a malformed value throws FormatException when the XML is loaded.
        /// </summary>
        [XmlAttribute("MoveTime")]
        public string MoveTimeXml { get { return MoveTime.ToString(); } set { MoveTime = TimeSpan.Parse(value); } }

        /// <summary>
        /// Marked XmlIgnore, unlike IdlingTimeInfo and WorkingTimeInfo, so this display string is
        /// not written to XML.
        /// </summary>
        [XmlIgnore]
        public string MoveTimeInfo { get; set; }
        
        [XmlAttribute]
        public double MoveTimePers { get; set; }
        
        [XmlIgnore]
        public TimeSpan StopTime { get; set; }

        [XmlAttribute("StopTime")]
        public string StopTimeXml { get { return StopTime.ToString(); } set { StopTime = TimeSpan.Parse(value); } }

        /// <summary>
        /// Also XmlIgnore, so only StopTimeXml carries the stop time into the XML.
        /// </summary>
        [XmlIgnore]
        public string StopTimeInfo { get; set; }

        [XmlAttribute]
        public double StopTimePers { get; set; }
        
        [XmlAttribute]
        public double FuelRate { get; set; }

        [XmlAttribute]
        public string FuelRateString { get; set; }

        [XmlIgnore]
        public TimeSpan IdlingTime { get; set; }
        /// <summary>
        /// Same ToString/Parse round trip as MoveTimeXml, under the attribute name "IdlingTime".
        /// </summary>
        [XmlAttribute("IdlingTime")]
        public string IdlingTimeXml { get { return IdlingTime.ToString(); } set { IdlingTime = TimeSpan.Parse(value); } }

        public string IdlingTimeInfo { get; set; }
        public string WorkingTimeInfo { get; set; }
        
        [XmlAttribute]
        public double IdlingTimePers { get; set; }
        
        [XmlIgnore]
        public TimeSpan WorkingTime { get; set; }
        [XmlAttribute("WorkingTime")]
        public string WorkingTimeXml { get { return WorkingTime.ToString(); } set { WorkingTime = TimeSpan.Parse(value); } }

        public string StimExtraWorkingTime { get; set; }
        
        [XmlIgnore]
        public TimeSpan ExtraWorkingTime { get; set; }
        /// <summary>
        /// Same string round trip for ExtraWorkingTime, written under the attribute name
        /// "ExtraWorkingTime".
        /// </summary>
        [XmlAttribute("ExtraWorkingTime")]
        public string ExtraWorkingTimeXml { get { return ExtraWorkingTime.ToString(); } set { ExtraWorkingTime = TimeSpan.Parse(value); } }

        public string ExtraWorkingTimeInfo { get; set; }

        [XmlIgnore]
        public TimeSpan TrackWorkInterval { get; set; }
        [XmlAttribute("TrackWorkInterval")]
        public string TrackWorkIntervalXml { get { return TrackWorkInterval.ToString(); } set { TrackWorkInterval = TimeSpan.Parse(value); } }

        [XmlIgnore]
        public TimeSpan TrackNonWorkInterval { get; set; }
        [XmlAttribute("TrackNonWorkInterval")]
        public string TrackNonWorkIntervalXml { get { return TrackNonWorkInterval.ToString(); } set { TrackNonWorkInterval = TimeSpan.Parse(value); } }

        /// <summary>
        /// A string element separate from the TrackNonWorkInterval TimeSpan pair above; nothing
        /// shown links the two.
        /// </summary>
        public string TrackNoWorkInterval { get; set; }
    }
}
