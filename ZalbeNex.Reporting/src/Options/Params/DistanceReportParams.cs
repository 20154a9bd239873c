/*
 * Holds the distance report's inputs: the vehicles, two pairs of begin and end values, a Shift and
 * the report's columns, each set through a public property.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.Reporting.Objects;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// Vehicles and ReportColumns are the XmlIgnore members here.
    /// </summary>
    public class DistanceReportParams
    {
        /// <summary>
        /// With no initializer, this stays null after XML deserialization until the caller sets it
        /// again.
        /// </summary>
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        public DateTime BeginDateTime { get; set; }

        public DateTime EndDateTime { get; set; }

        public DateTime BeginTime { get; set; }

        public DateTime EndTime { get; set; }

        public Shift Shift { get; set; }

        /// <summary>
        /// Likewise null after XML deserialization.
        /// </summary>
        [XmlIgnore]
        public DistanceReportColumns ReportColumns { get; set; }
    }
}
