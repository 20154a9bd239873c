/*
 * Models a report of cover-opening events: a list in which each event records the vehicle's
 * GosNumber, the time, the address and the coordinates.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Reporting.Base;

namespace ZalbeNex.Reporting.Objects
{
    public class CoverOpeningReportObject : ReportBaseObject
    {
        public List<CoverOpenedEvent> Events { get; set; }
    }

    public class CoverOpenedEvent
    {
        public string GosNumber { get; set; }
        public DateTime DateTime { get; set; }
        public string Address { get; set; }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
