/*
 * Holds moves and stops report settings. Everything except MinMoveTime and MinStopTime is
 * XmlIgnore, so XML keeps only those two thresholds, stored as DateTime values; with no
 * constructor, Vehicles and Shift start null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Objects;

namespace ZalbeNex.Reporting.Options.Params
{
    public class MoviesAndStopsReportParams
    {
        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        [XmlIgnore]
        public bool ShowMoves { get; set; }

        [XmlIgnore]
        public bool ShowStops { get; set; }

        [XmlIgnore]
        public int MovesFilter { get; set; }

        [XmlIgnore]
        public int StopsFilter { get; set; }

        [XmlIgnore]
        public bool ShowNoGps { get; set; }

        [XmlIgnore]
        public Shift Shift { get; set; }

        public DateTime MinMoveTime { get; set; }

        public DateTime MinStopTime { get; set; }        
    }
}
