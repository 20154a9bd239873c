/*
 * Holds analog sensor report data for XML serialization. The report carries an object name and a
 * list of graphs. Each graph has a name, a unit label and timestamped values. The route and sensor
 * list stay on the in-memory object only.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Routes;
using NLog;

namespace ZalbeNex.Reporting.Objects
{
    public class AnalogSensorsReportObject : Base.ReportBaseObject 
    {
        [XmlAttribute]
        public string ObjectName { get; set; }

        public List<AnalogSensorGraph> AnalogGraphs { get; set; }

        /// <summary>
        /// XmlIgnore keeps Route and AnalogSensors out of the serialized XML, so they do not
        /// survive a serialize and deserialize round trip.
        /// </summary>
        [XmlIgnore]
        public Route Route { get; set; }

        [XmlIgnore]
        public List<AnalogSensor> AnalogSensors { get; set; }
    }

    public class AnalogSensorGraph
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string UnitText { get; set; }

        public List<Point> Points { get; set; }
    }

    public class Point
    {
        [XmlAttribute]
        public DateTime DateTime { get; set; }

        [XmlAttribute]
        public double AnalogValue { get; set; }
    }
}
