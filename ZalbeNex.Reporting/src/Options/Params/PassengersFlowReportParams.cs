/*
 * Settings for a passenger report on one vehicle over a time range, with a start-of-day time, the
 * passenger sensors to use, and flags for summing them and drawing graphs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Sensors stays null until a caller sets it.
    /// </summary>
    public class PassengersFlowReportParams
    {
        /// <summary>
        /// Not written to XML, so a loaded instance has Vehicle null.
        /// </summary>
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public DateTime BeginDayTime { get; set; }

        public List<PassengerSensor> Sensors { get; set; }

        public bool SummSensors { get; set; }

        public bool BuildGraph { get; set; }

        public bool BuildSummGraph { get; set; }
    }
}
