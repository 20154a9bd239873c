/*
 * Parameter bag for a fuel report, stored with XmlSerializer; every public property not marked
 * XmlIgnore is written as a child element named after it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class FuelReportParams
    {
        /// <summary>
        /// Excluded from XML, so Vehicle is null after deserialization and the caller must assign
        /// it again.
        /// </summary>
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public ReportFuelSensorOptions ExtraSettings { get; set; }

        public List<AinChannelInfo> AinCollection { get; set; }

        public bool AinSumm { get; set; }

        public int Shift { get; set; }

        public bool Inverse { get; set; }

        public bool UseSensor { get; set; }

        public bool UseDigitalSensors { get; set; }

        public bool UsePowerState { get; set; }

        public FuelReportGraphParams Graphs { get; set; }

        public bool DetectDetailedFuelSpent { get; set; }

        public bool IsAllowDetectDetailedFuelSpent { get; set; }
    }
}
