/*
 * Data classes for a passenger flow report, shaped for XmlSerializer. The report object holds
 * per-sensor daily passenger counts in PassengerSensorFormular and PassengerSensorDayFormular, and
 * stops grouped by day in DayGroupedStops and PassengersReportStop. Scalars are written as XML
 * attributes and lists as child elements. Members marked XmlIgnore are kept only in memory.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    public class PassengersFlowReportObject : ReportBaseObject
    {
        [XmlAttribute]
        public string ObjectName { get; set; }
        
        [XmlAttribute]
        public int TotalPassengers { get; set; }

        public List<PassengerSensorFormular> PassengerSensorFormulars { get; set; }

        public List<DayGroupedStops> DayGroupedStops { get; set; }
        
        /// <summary>
        /// XmlIgnore keeps Summary out of the XML, so after deserialization it is null until code
        /// assigns it again.
        /// </summary>
        [XmlIgnore]
        public PassengerSensorFormular Summary { get; set; }

        /// <summary>
        /// Image is abstract and marked XmlIgnore, so the chart exists only on the live object and
        /// is never written or restored.
        /// </summary>
        [XmlIgnore]
        public Image BarImage { get; set; }

        public PassengersFlowReportObject()
        {
            PassengerSensorFormulars = new List<PassengerSensorFormular>();
        }
    }

    public class PassengerSensorFormular
    {
        [XmlAttribute]
        public string SensorName { get; set; }

        [XmlAttribute]
        public int TotalPassengers { get; set; }

        public List<PassengerSensorDayFormular> DayFormulars { get; set; }

        public PassengerSensorCountSettings TypeSensor { get; set; }
        

        public PassengerSensorFormular()
        {
            SensorName = "";
            DayFormulars = new List<PassengerSensorDayFormular>();
        }
    }

    public class PassengerSensorDayFormular
    {
        [XmlAttribute]
        public DateTime Date { get; set; }
        
        [XmlAttribute]
        public int PassengersCount { get; set; }
    }

    public class PassengersReportStop
    {
        [XmlAttribute]
        public DateTime BeginDateTime { get; set; }

        [XmlAttribute]
        public DateTime EndDateTime { get; set; }

        [XmlIgnore]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Round-trips Duration as text: 90 minutes is written as "01:30:00", and TimeSpan.Parse
        /// reads it back. Text that Parse cannot read throws and aborts deserialization.
        /// </summary>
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
        [XmlAttribute]
        public string StopAddress { get; set; }

        [XmlAttribute]
        public int PassengersIn { get; set; }

        [XmlAttribute]
        public int PassengersOut { get; set; }

        [XmlAttribute]
        public int PassengersAll { get; set; }

        [XmlAttribute]
        public int StopNumber { get; set; }

        [XmlIgnore]
        public List<RoutePoint> Points { get; set; }
    }

    public class DayGroupedStops
    {
        public DateTime DayBegin { get; set; }

        public DateTime DayEnd { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Computed from DayStops on each read, so it always matches the list. It has no setter, so
        /// deserialization cannot set it.
        /// </summary>
        public int TotalStops
        {
            get
            {
                return DayStops.Count;
            }
        }

        public int TotalPassengers { get; set; }
        
        public List<PassengersReportStop> DayStops { get; set; }
        
        public DayGroupedStops()
        {
            // Creating the list here keeps TotalStops from throwing on a fresh instance.
            DayStops = new List<PassengersReportStop>();
        }
    }
}
