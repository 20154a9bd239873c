/*
 * Options for a route-control report, stored with XmlSerializer. The period, flags, limits and
 * both track lists are written as elements, while the vehicle list and the column set are ignored
 * and must come from the caller or the constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Options.Params
{
    public class RouteControlReportParams
    {
        public DateTime Begin { get; set; }
            
        public DateTime End { get; set; }

        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        public bool IsOnlyWrongs { get; set; }

        public bool IsShowZoneFormulars { get; set; }

        public List<RouteTrack> Tracks { get; set; }

        public List<RouteTrack> AllTracks { get; set; }
        
        public int IssueGroup { get; set; }

        [XmlIgnore]
        public TimeSpan Differense { get; set; }

        /// <summary>
        /// Differense uses the ISO 8601 duration form of XmlConvert, so 90 minutes is written as
        /// "PT1H30M". An empty value reads as TimeSpan.Zero instead of throwing.
        /// </summary>
        [XmlElement("Differense")]
        public string DifferenseXml
        {
            get { return System.Xml.XmlConvert.ToString(Differense); }
            set { Differense = string.IsNullOrEmpty(value) ? TimeSpan.Zero : System.Xml.XmlConvert.ToTimeSpan(value); }
        }

        public bool BuildRoutesReport { get; set; }
        
        public bool BuildVehiclesReport { get; set; }

        public int MaxDeltaTime { get; set; }
        
        public int MinTimeBetweenVisits { get; set; }

        [XmlIgnore]
        public RouteControlReportColumns ReportColumns { get; set; }

        /// <summary>
        /// XmlSerializer calls this constructor before reading. Because ReportColumns is ignored, a
        /// freshly loaded object holds this default column set rather than null.
        /// </summary>
        public RouteControlReportParams()
        {
            ReportColumns = new RouteControlReportColumns();
        }
    }
}
