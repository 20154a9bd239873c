/*
 * Holds the route control report as day records. Each record covers one route, date and object. It
 * holds planned and actual trip counts, mileage, zone rows, plan and actual zone lists, and
 * per-shift results. The classes carry [Serializable] for runtime serialization and XmlAttribute
 * markers for XmlSerializer. Both constructors create every list, so a new day report serializes
 * with empty collections.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using System.Xml.Serialization;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Reporting.Objects
{
    [Serializable()]
    public class RouteControlReportObject : Base.ReportBaseObject
    {
        /// <summary>
        /// One entry per vehicle object and day; the list is created in the constructor.
        /// </summary>
        public List<VehicleObjectDayReport> DayReports { get; set; }

        public RouteControlReportColumns ReportColumns { get; set; }

        public RouteControlReportObject() : base()
        {
            DayReports = new List<VehicleObjectDayReport>();
            ReportColumns = new RouteControlReportColumns();
        }
    }

    [Serializable()]
    public class VehicleObjectDayReport
    {
        [XmlAttribute]
        public string RouteName { get; set; }

        [XmlAttribute]
        public DateTime Date { get; set; }

        [XmlAttribute]
        public string ObjectName { get; set; }
        
        [XmlAttribute]
        public string IssueName { get; set; }

        [XmlAttribute]
        public int PlanTrips { get; set; }
        
        [XmlAttribute]
        public int FactTrips { get; set; }

        [XmlAttribute]
        public double TotalStage { get; set; }

        public List<ReportFormular> ReportFormulars { get; set; }
        
        /// <summary>
        /// XML element names come from the property names, so PlanFromulars and RealFromulars
        /// appear in the XML spelled exactly as written here; renaming them changes the output
        /// format.
        /// </summary>
        public List<ZoneFormular> PlanFromulars { get; set; }

        public List<ZoneFormular> RealFromulars { get; set; }

        public List<ShiftResult> ShiftResults { get; set; } 
       

        /// <summary>
        /// Creates all four lists, so callers can add zone rows and shift results without null
        /// checks.
        /// </summary>
        public VehicleObjectDayReport() : base()
        {
            ReportFormulars = new List<ReportFormular>();
            PlanFromulars = new List<ZoneFormular>();
            RealFromulars = new List<ZoneFormular>();
            ShiftResults = new List<ShiftResult>();
        }
       
    }

    /// <summary>
    /// Times and spans are kept as preformatted strings, so no TimeSpan round trip is involved.
    /// </summary>
    [Serializable()]
    public class ReportFormular
    {
        [XmlAttribute]
        public string ZoneName { get; set; }

        [XmlAttribute]
        public string PlanTime { get; set; }

        [XmlAttribute]
        public string InputTime { get; set; }

        [XmlAttribute]
        public string OutputTime { get; set; }

        [XmlAttribute]
        public string InputSpan { get; set; }

        [XmlAttribute]
        public string OutputSpan { get; set; }

        [XmlAttribute]
        public int FormularType { get; set; }
        
    }

    /// <summary>
    /// Per-shift breakdown of mileage and planned versus actual trips within a day report.
    /// </summary>
    [Serializable()]
    public class ShiftResult
    {
        [XmlAttribute]
        public string ShiftName { get; set; }

        [XmlAttribute]
        public double Stage { get; set; }

        [XmlAttribute]
        public int PlanTrips { get; set; }

        [XmlAttribute]
        public int FactTrips { get; set; }
    }
}
