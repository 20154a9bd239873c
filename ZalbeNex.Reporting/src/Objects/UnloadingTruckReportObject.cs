/*
 * Holds the data for an unloading-truck report in a shape that XmlSerializer can write and read: a
 * report object owns lists of per-unloading rows, per-vehicle route summaries and per-sensor event
 * reports. Each TimeSpan is kept out of the XML and carried instead by a string twin attribute
 * that converts in both directions, while route and point objects used during building are mostly
 * marked XmlIgnore. Every class here is plain data with no logic beyond list creation and those
 * conversions.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;

namespace ZalbeNex.Reporting.Objects
{
    /// <summary>
    /// Root of the unloading report, registered with XmlInclude on XmlReport so it can be
    /// serialized through that wrapper's object-typed property.
    /// </summary>
    public class UnloadingTruckReportObject : ReportBaseObject
    {
        public List<UnloadingRow> UnloadingTable { get; set; }

        public List<RouteInfo> RoutesInfo { get; set; }

        public bool IsShowUnloadingReport { get; set; }

        public bool IsShowDetailedReport { get; set; }

        /// <summary>
        /// Unlike the other three lists, this one is not created in the constructor, so it stays
        /// null until a caller assigns it.
        /// </summary>
        public List<string> NoUnloadingVehicleInfo { get; set; }

        public List<UnloadingSensorReport> UnloadingSensorReports { get; set; }

        /// <summary>
        /// Creates three of the four lists up front, so callers can Add to them without null
        /// checks.
        /// </summary>
        public UnloadingTruckReportObject()
        {
            UnloadingTable = new List<UnloadingRow>();
            RoutesInfo = new List<RouteInfo>();
            UnloadingSensorReports = new List<UnloadingSensorReport>();
        }
    }

    /// <summary>
    /// Per-vehicle totals; most values are XML attributes, so the vehicle becomes one element with
    /// no children.
    /// </summary>
    public class RouteInfo
    {
        [System.Xml.Serialization.XmlAttribute]
        public int VehicleId { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string GosNumber { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public bool MotorSensorExist { get; set; }

        /// <summary>
        /// XmlIgnore keeps the TimeSpan itself out of the output; the string property below carries
        /// it under the same attribute name.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TotalLoadingTime { get; set; }

        /// <summary>
        /// The getter uses TimeSpan.ToString, the invariant constant format, so 1 day 2 h 30 min is
        /// written as "1.02:30:00" and parsed back to the same value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TotalLoadingTime")]
        public string TotalLoadingTimeXml
        {
            get
            {
                return TotalLoadingTime.ToString();
            }
            set
            {
                // TimeSpan.Parse throws on null or on text it cannot read, so a malformed
                // attribute stops deserialization of the whole report.
                TotalLoadingTime = TimeSpan.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan TotalUnloadingTime { get; set; }

        [System.Xml.Serialization.XmlAttribute("TotalUnloadingTime")]
        public string TotalUnloadingTimeXml
        {
            get
            {
                return TotalUnloadingTime.ToString();
            }
            set
            {
                TotalUnloadingTime = TimeSpan.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public int UnloadingCount { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int StopCount { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan IdlingTime { get; set; }

        [System.Xml.Serialization.XmlAttribute("IdlingTime")]
        public string IdlingTimeXml
        {
            get
            {
                return IdlingTime.ToString();
            }
            set
            {
                IdlingTime = TimeSpan.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlAttribute]
        public double IdlingTimePers { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan WorkedTime { get; set; }

        [System.Xml.Serialization.XmlAttribute("WorkedTime")]
        public string WorkedTimeXml
        {
            get
            {
                return WorkedTime.ToString();
            }
            set
            {
                WorkedTime = TimeSpan.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan RouteDuration { get; set; }

        /// <summary>
        /// The XML name differs from the property name ("Duration" for RouteDuration), so anything
        /// reading the XML must use the attribute names, not the C# names.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Duration")]
        public string RouteDurationXml
        {
            get
            {
                return RouteDuration.ToString();
            }
            set
            {
                RouteDuration = TimeSpan.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan RouteStopTime { get; set; }

        [System.Xml.Serialization.XmlAttribute("StopTime")]
        public string RouteStopTimeXml
        {
            get
            {
                return RouteStopTime.ToString();
            }
            set
            {
                RouteStopTime = TimeSpan.Parse(value);
            }
        }

        /// <summary>
        /// Stored as a plain double; the code gives no scale or range for it.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("StopTimePers")]
        public double RouteStopTimePers { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan RouteMoveTime { get; set; }

        [System.Xml.Serialization.XmlAttribute("MoveTime")]
        public string RouteMoveTimeXml
        {
            get
            {
                return RouteMoveTime.ToString();
            }
            set
            {
                RouteMoveTime = TimeSpan.Parse(value);
            }
        }

        [System.Xml.Serialization.XmlAttribute("MoveTimePers")]
        public double RouteMoveTimePers { get; set; }

        /// <summary>
        /// Serialized as "Stage"; renaming this attribute changes the XML that readers of it see.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Stage")]
        public double RouteStage { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double AvgSpeed { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public double FuelRate { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string FuelRateString { get; set; }
    }

    /// <summary>
    /// One unloading event at a stop; attribute properties go to XML, while the period and point
    /// references below are only used in memory.
    /// </summary>
    public class UnloadingRow
    {
        [System.Xml.Serialization.XmlAttribute]
        public string PointAdress { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int VehicleId { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string GosNumber { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime StopBegin { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime UnloadingBegin { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime UnloadingEnd { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public DateTime StopEnd { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string SpiningTime { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string FromInfo { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string ToInfo { get; set; }

        /// <summary>
        /// The XmlIgnore on route objects keeps the whole stop period and its points out of each
        /// row's XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public RouteStopPeriod StopPeriod { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public RoutePoint StopPoint { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime StartTime { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime EndTime { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public RoutePoint LastStopPoint { get; set; }

        /// <summary>
        /// With no XmlAttribute or XmlIgnore, these three public properties are written as child
        /// elements rather than attributes.
        /// </summary>
        public double Stage { get; set; }

        public double BeforeStage { get; set; }

        public UnloadingType UnloadingType { get; set; }
    }

    /// <summary>
    /// Groups one object's sensor events into three lists by phase; UnloadingCount is set
    /// separately and is not derived from the lists.
    /// </summary>
    public class UnloadingSensorReport
    {
        [System.Xml.Serialization.XmlAttribute]
        public string ObjectName { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public int UnloadingCount { get; set; }

        public List<UnloadingSensorEvent> EventsAtBegin { get; set; }

        public List<UnloadingSensorEvent> EventsAtWork { get; set; }

        public List<UnloadingSensorEvent> EventsAtEnd { get; set; }

        /// <summary>
        /// Creates all three event lists, so none of them is null after construction.
        /// </summary>
        public UnloadingSensorReport()
        {
            EventsAtBegin = new List<UnloadingSensorEvent>();
            EventsAtWork = new List<UnloadingSensorEvent>();
            EventsAtEnd = new List<UnloadingSensorEvent>();
        }
    }

    /// <summary>
    /// One sensor state change with its time, text and place.
    /// </summary>
    public class UnloadingSensorEvent
    {
        [System.Xml.Serialization.XmlAttribute]
        public DateTime DateTime { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public bool State { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Message { get; set; }

        [System.Xml.Serialization.XmlAttribute]
        public string Place { get; set; }

        /// <summary>
        /// Not marked XmlIgnore, so the whole RoutePoint is written as a child element, unlike the
        /// points in UnloadingRow.
        /// </summary>
        public RoutePoint Point { get; set; }
    }
}
