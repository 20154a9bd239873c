/*
 * Report result records for zone visits, shaped for XmlSerializer. ResultFormular holds one zone's
 * counts, times and shares. ZoneGroupFormular groups a zone's ZoneVisit entries with per-vehicle
 * VehicleVisitsResult totals. Scalar members are written as XML attributes and the lists as child
 * elements, while the references to data objects (Vehicle, ZoneFormular) are marked XmlIgnore and
 * are null after reading. Each TimeSpan is ignored itself and written through a string twin whose
 * getter uses TimeSpan.ToString and whose setter uses TimeSpan.Parse, so when a time field is
 * added or renamed, both members of the pair must change together.
 */
using System;
using System.Xml.Serialization;

namespace ZalbeNex.Reporting.Objects
{
    public class ResultFormular
    {
        /// <summary>
        /// Has no XmlAttribute, so unlike the other members ZoneName is written as a child element
        /// rather than an attribute.
        /// </summary>
        public string ZoneName { get; set; }
        
        [XmlAttribute()]
        public Int32 VisitCount { get; set; }
        
        [XmlAttribute()]
        public double StageInZone { get; set; }
        
        [XmlAttribute()]
        public double StageOutOfZone { get; set; }

        [XmlIgnore()]
        public TimeSpan TimeInZone { get; set; }

        /// <summary>
        /// The attribute keeps the name TimeInZone although the property is TimeInZoneXml. For
        /// example, 1 hour 5 minutes is written as "01:05:00" and a day and a half as "1.12:00:00".
        /// Parse throws FormatException on an empty or malformed value, which makes the whole
        /// Deserialize call fail.
        /// </summary>
        [XmlAttribute("TimeInZone")]
        public string TimeInZoneXml
        {
            get { return TimeInZone.ToString(); }
            set { TimeInZone = TimeSpan.Parse(value); }
        }

        [XmlIgnore()]
        public TimeSpan TimeOutOfZone { get; set; }

        [XmlAttribute("TimeOutOfZone")]
        public string TimeOutOfZoneXml
        {
            get { return TimeOutOfZone.ToString(); }
            set { TimeOutOfZone = TimeSpan.Parse(value); }
        }

        [XmlAttribute()]
        public double TimeInZonePers { get; set; }
        
        [XmlAttribute()]
        public double TimeOutOfZonePers { get; set; }
        
        [XmlAttribute()]
        public double StageInZonePers { get; set; }
        
        [XmlAttribute()]
        public double StageOutOfZonePers { get; set; }
    }

    public class ZoneGroupFormular
    {
        [XmlIgnore()]
        public ZalbeNex.Data.MapZones.ZoneFormular ZoneFormular { get; set; }
        
        [XmlAttribute()]
        public string ZoneName { get; set; }
        
        /// <summary>
        /// Written as a child element holding one element per visit. After reading, each ZoneVisit
        /// carries only its attribute values, because its Vehicle, ZoneFormular, VehicleId and
        /// ZoneName are ignored.
        /// </summary>
        public System.Collections.Generic.List<ZoneVisit> ZoneVisits { get; set; }
        
        [XmlAttribute()]
        public int TotalVisits { get; set; }
        
        [XmlIgnore()]
        public System.TimeSpan TotalDuration { get; set; }

        /// <summary>
        /// Written through its string twin as an attribute, like TotalDuration.
        /// </summary>
        [XmlIgnore()]
        public System.TimeSpan TotalDurationOutOfZone { get; set; }

        [XmlAttribute("TotalDurationOutOfZone")]
        public string TotalDurationOutOfZoneXml
        {
            get { return TotalDurationOutOfZone.ToString(); }
            set { TotalDurationOutOfZone = TimeSpan.Parse(value); }
        }

        [XmlAttribute("TotalDuration")]
        public string TotalDurationXml
        {
            get { return TotalDuration.ToString(); }
            set { TotalDuration = TimeSpan.Parse(value); }
        }
        
        [XmlAttribute()]
        public double TotalStageInZone { get; set; }
        
        [XmlAttribute()]
        public double TotalStageOutOfZone { get; set; }
        
        /// <summary>
        /// XmlSerializer writes DateTime attributes in the xs:dateTime form and reads them back the
        /// same way.
        /// </summary>
        [XmlAttribute()]
        public System.DateTime FirstInputDateTime { get; set; }
        
        [XmlAttribute()]
        public System.DateTime LastOutputDateTime { get; set; }
        
        public System.Collections.Generic.List<VehicleVisitsResult> VehiclesVisits { get; set; }
    }
    
    /// <summary>
    /// Per-vehicle totals inside a zone group. Vehicle is a public field rather than a property,
    /// and XmlIgnore still skips it, so only VehicleName and VehicleId identify the vehicle in the
    /// XML.
    /// </summary>
    public class VehicleVisitsResult
    {
        [XmlIgnore()]
        public ZalbeNex.Data.Vehicles.Vehicle Vehicle;
        
        [XmlAttribute()]
        public string VehicleName { get; set; }
        
        [XmlAttribute()]
        public int VehicleId { get; set; }
        
        [XmlAttribute()]
        public int Total { get; set; }

        [XmlIgnore()]
        public TimeSpan TotalDuration { get; set; }

        [XmlAttribute("TotalDuration")]
        public string TotalDurationXml
        {
            get { return TotalDuration.ToString(); }
            set { TotalDuration = System.TimeSpan.Parse(value); }
        }

        [XmlIgnore()]
        public TimeSpan TotalDurationOutOfZone { get; set; }

        [XmlAttribute("TotalDurationOutOfZone")]
        public string TotalDurationOutOfZoneXml
        {
            get { return TotalDurationOutOfZone.ToString(); }
            set { TotalDurationOutOfZone = System.TimeSpan.Parse(value); }
        }

        [XmlAttribute()]
        public double TotalStageInZone { get; set; }
        
        [XmlAttribute()]
        public double TotalStageOutOfZone { get; set; }
        
        [XmlAttribute()]
        public System.DateTime FirstInputDateTime { get; set; }
        
        [XmlAttribute()]
        public System.DateTime LastOutputDateTime { get; set; }
        
        [XmlAttribute()]
        public double TotalStage { get; set; }
    }
    
    /// <summary>
    /// One visit of a vehicle to a zone. In XML the vehicle appears only by VehicleName: VehicleId,
    /// ZoneName and both object references are ignored and are not restored when reading.
    /// </summary>
    public class ZoneVisit
    {
        [XmlIgnore()]
        public ZalbeNex.Data.Vehicles.Vehicle Vehicle;

        [XmlIgnore()]
        public ZalbeNex.Data.MapZones.ZoneFormular ZoneFormular { get; set; }

        [XmlIgnore()]
        public int VehicleId { get; set; }
        
        [XmlIgnore()]
        public string ZoneName { get; set; }
        
        [XmlAttribute()]
        public string VehicleName { get; set; }

        [XmlAttribute()]
        public DateTime InputTime { get; set; }

        [XmlAttribute()]
        public DateTime OutputTime { get; set; }

        [XmlIgnore()]
        public System.TimeSpan Duration { get; set; }

        /// <summary>
        /// Same string round trip as the other durations, kept under the attribute name Duration; a
        /// malformed value throws on reading.
        /// </summary>
        [XmlAttribute("Duration")]
        public string DurationXml
        {
            get { return Duration.ToString(); }
            set { Duration = TimeSpan.Parse(value); }
        }

        [XmlAttribute()]
        public int Counter { get; set; }

        [XmlAttribute()]
        public int VehicleCount { get; set; }

        [XmlAttribute()]
        public double StageInZone { get; set; }

        [XmlAttribute()]
        public double StageFromLastVisit { get; set; }
    }
}
