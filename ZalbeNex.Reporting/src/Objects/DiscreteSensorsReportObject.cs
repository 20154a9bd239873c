/*
 * Holds the discrete sensor report for one object as XML-serializable data. Events are kept in
 * three separate lists: before, during and after the work interval. Each sensor also has a summary
 * with on-time, off-time and a total count. Both times are written as string attributes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Reporting.Objects
{
    public class DiscreteSensorsReportObject : Base.ReportBaseObject 
    {
        [XmlAttribute]
        public string ObjectName { get; set; }

        /// <summary>
        /// Begin, work and end events are kept apart, and a caller decides which list an event
        /// belongs to.
        /// </summary>
        public List<DiscreteSensorEvent> EventsAtBegin { get; set; }

        public List<DiscreteSensorEvent> EventsAtWork { get; set; }

        public List<DiscreteSensorEvent> EventsAtEnd { get; set; }

        public List<DiscreteSensrorResultEvent> Results { get; set; }
    }

    public class DiscreteSensorEvent
    {
        [XmlAttribute]
        public DateTime DateTime { get; set; }

        [XmlAttribute]
        public bool State { get; set; }

        [XmlAttribute]
        public string Message { get; set; }

        [XmlAttribute]
        public string Place { get; set; }

        /// <summary>
        /// No XmlAttribute here, so the route point is written as a child element rather than an
        /// attribute.
        /// </summary>
        public RoutePoint Point { get; set; }
    }
    public class DiscreteSensrorResultEvent
    {
        [XmlAttribute]
        public string SensorName { get; set; }

        [XmlIgnore]
        public TimeSpan OnTime { get; set; }

        /// <summary>
        /// Writes OnTime as a string attribute via ToString and reads it back with TimeSpan.Parse;
        /// a bad string throws FormatException on load.
        /// </summary>
        [XmlAttribute("OnTime")]
        public string OnTimeXml { get { return OnTime.ToString(); } set { OnTime = TimeSpan.Parse(value); } }

        [XmlIgnore]
        public TimeSpan OffTime { get; set; }

        /// <summary>
        /// Same round trip as OnTimeXml, applied to OffTime.
        /// </summary>
        [XmlAttribute("OffTime")]
        public string OffTimeXml { get { return OffTime.ToString(); } set { OffTime = TimeSpan.Parse(value); } }

        [XmlAttribute]
        public int TotalCount { get; set; }
    }
}
