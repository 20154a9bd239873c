using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// One vehicle, the period and the analog sensors whose values are drawn; SummaryGraph puts all the
    /// sensors on one graph besides their own.
    /// </summary>
    public class AnalogSensorsReportParams
    {
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public List<AnalogSensor> AnalogSensors { get; set; }

        public bool SummaryGraph { get; set; }
    }
}
