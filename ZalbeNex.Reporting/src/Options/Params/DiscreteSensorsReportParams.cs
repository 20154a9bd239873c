/*
 * Holds discrete sensor report settings; only Vehicle is XmlIgnore, so the period, sensors and
 * power pin flag reach XML, and DigitalSensors stays null until set.
 */
using System;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class DiscreteSensorsReportParams
    {
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public DigitalSensorCollection DigitalSensors { get; set; }

        public bool PowerPin { get; set; }
    }
}
