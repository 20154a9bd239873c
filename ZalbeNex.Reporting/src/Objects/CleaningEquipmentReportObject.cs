/*
 * Holds the cleaning equipment report as nested, XML-serializable data. The report holds vehicle
 * groups, each group holds one row per vehicle plus a group Result, and the report has its own
 * overall Result. Per-vehicle rows and results share the same set of mileage fields. Motor hours
 * are held as a TimeSpan but written as a string attribute.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.Objects
{
    public class CleaningEquipmentReportObject : Base.ReportBaseObject
    {
        public List<VehicleGroupFormular> VehicleGroups { get; set; }

        public VehicleGroupResultFormular Result { get; set; }

        /// <summary>
        /// Creates the group list and overall result up front, so callers can add groups or set
        /// totals without null checks.
        /// </summary>
        public CleaningEquipmentReportObject() : base()
        {
            VehicleGroups = new List<VehicleGroupFormular>();
            Result = new VehicleGroupResultFormular();
        }
    }

    /// <summary>
    /// One named group of vehicles; its Result has the same shape as the report-level Result.
    /// </summary>
    public class VehicleGroupFormular
    {
        public string GroupName { get; set; }

        public List<VehicleReportFormular> VehicleReportFormulars { get; set; }

        public VehicleGroupResultFormular Result { get; set; }

        /// <summary>
        /// Starts with an empty vehicle list and a zeroed Result, so a group with no vehicles still
        /// serializes with a result.
        /// </summary>
        public VehicleGroupFormular()
        {
            VehicleReportFormulars = new List<VehicleReportFormular>();
            Result = new VehicleGroupResultFormular();
        }
    }
    
    public class VehicleReportFormular
    {
        [XmlAttribute]
        public string GarNumber { get; set; }

        [XmlAttribute]
        public string GosNumber { get; set; }

        [XmlAttribute]
        public int MachineDays { get; set; }

        /// <summary>
        /// XmlIgnore hides the TimeSpan itself; MotoHoursXml below carries the value into the XML
        /// under the attribute name "MotoHours".
        /// </summary>
        [XmlIgnore]
        public TimeSpan MotoHours { get; set; }

        /// <summary>
        /// Round-trips through TimeSpan.ToString and TimeSpan.Parse, e.g. 1 day 2 h 30 min becomes
        /// "1.02:30:00" and parses back; a malformed attribute makes Parse throw FormatException
        /// during deserialization.
        /// </summary>
        [XmlAttribute("MotoHours")]
        public string MotoHoursXml { get { return MotoHours.ToString(); } set { MotoHours = TimeSpan.Parse(value); } }

        [XmlAttribute]
        public double TotalStage { get; set; }

        [XmlAttribute]
        public double DummyStage { get; set; }

        [XmlAttribute]
        public double WorkStage { get; set; }

        [XmlAttribute]
        public double WorkEquipmentStage { get; set; }

        [XmlAttribute]
        public double PccStage { get; set; }

        [XmlAttribute]
        public double SoltStage { get; set; }

        [XmlAttribute]
        public double BrineStage { get; set; }

        [XmlAttribute]
        public double BrushStage { get; set; }

        [XmlAttribute]
        public double PloughStage { get; set; }

        [XmlAttribute]
        public double VacuumCleanerStage { get; set; }

        [XmlAttribute]
        public double OtherEquipment { get; set; }
    }

    /// <summary>
    /// Totals row used both per group and for the whole report; it mirrors VehicleReportFormular
    /// without the vehicle identifiers, and MotoHours uses the same string round trip.
    /// </summary>
    public class VehicleGroupResultFormular
    {
        [XmlAttribute]
        public int MachineDays { get; set; }

        [XmlIgnore]
        public TimeSpan MotoHours { get; set; }

        [XmlAttribute("MotoHours")]
        public string MotoHoursXml { get { return MotoHours.ToString(); } set { MotoHours = TimeSpan.Parse(value); } }

        [XmlAttribute]
        public double TotalStage { get; set; }

        [XmlAttribute]
        public double DummyStage { get; set; }

        [XmlAttribute]
        public double WorkStage { get; set; }

        [XmlAttribute]
        public double WorkEquipmentStage { get; set; }

        [XmlAttribute]
        public double PccStage { get; set; }

        [XmlAttribute]
        public double SoltStage { get; set; }

        [XmlAttribute]
        public double BrineStage { get; set; }

        [XmlAttribute]
        public double BrushStage { get; set; }

        [XmlAttribute]
        public double PloughStage { get; set; }

        [XmlAttribute]
        public double VacuumCleanerStage { get; set; }

        [XmlAttribute]
        public double OtherEquipment { get; set; }
    }
}
