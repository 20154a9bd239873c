/*
 * Holds the inputs of a detailed driving style report for one vehicle: a period and two speed
 * limits that go to XML, while XmlIgnore keeps the vehicle out.
 */
using System;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Reporting.Options.Params
{
    public class DrivingStyleDetailedReportParams
    {
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        [XmlIgnore]
        public Vehicle Vehicle { get; set; }
        public double AllowedSpeed { get; set; }
        public double CriticalSpeed { get; set; }
    }
}
