/*
 * Holds dumpers report settings and the per-zone settings records that several report parameter
 * classes reuse. The period, vehicles, zones and garage are XmlIgnore; XmlSerializer persists the
 * zone settings, garage settings, shifts and stop time, the last as a tick-count attribute. The
 * constructor creates the zone and garage settings but leaves Shifts null unless Default is used.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Properties;

namespace ZalbeNex.Reporting.Options.Params
{
    [Serializable]
    public class DumpersReportParams
    {
        /// <summary>
        /// Each read builds a new instance, so callers can change it freely; the object initializer
        /// runs the constructor first, so ZoneSettings and GarageSetings already exist.
        /// </summary>
        public static DumpersReportParams Default
        {
            get
            {
                // The shifts cover 0–8 h, 8–16 h and 16 h to zero; the last End (zero) is below
                // its Begin (16 h), so a plain Begin < End test would see it as inverted.
                var report = new DumpersReportParams
                                 {
                                     Shifts = new List<Shift>
                                                  {
                                                      new Shift()
                                                          {
                                                              Begin = TimeSpan.Zero,
                                                              End = TimeSpan.FromHours(8),
                                                              Name = Resources.DumpersReportParams_Name + " 1"
                                                          },
                                                      new Shift()
                                                          {
                                                              Begin = TimeSpan.FromHours(8),
                                                              End = TimeSpan.FromHours(16),
                                                              Name = Resources.DumpersReportParams_Name + " 2"
                                                          },
                                                      new Shift()
                                                          {
                                                              Begin = TimeSpan.FromHours(16),
                                                              End = TimeSpan.Zero,
                                                              Name = Resources.DumpersReportParams_Name + " 3"
                                                          }
                                                  }
                                 };
                return report;
            }
        }

        public DumpersReportParams()
        {
            ZoneSettings = new List<DumpersReportZone>();
            GarageSetings = new ZonesReportParamsZone();
        }

        [XmlIgnore]
        public DateTime BeginDateTime { get; set; }

        [XmlIgnore]
        public DateTime EndDateTime { get; set; }

        [XmlIgnore]
        public List<Vehicle> Vehicles { get; set; }

        [XmlIgnore]
        public List<Zone> Zones { get; set; }

        public List<DumpersReportZone> ZoneSettings { get; set; }

        [XmlIgnore]
        public IMapZone Garage { get; set; }

        public ZonesReportParamsZone GarageSetings { get; set; }

        public List<Shift> Shifts { get; set; }

        [XmlIgnore]
        public TimeSpan StopTime { get; set; }

        /// <summary>
        /// XmlSerializer writes a TimeSpan property as an empty element, so the value is stored as
        /// ticks in an attribute named StopTime; 5 minutes is written as 3000000000.
        /// </summary>
        [XmlAttribute("StopTime")]
        public long StopTicks
        {
            get { return StopTime.Ticks; }
            set { StopTime = new TimeSpan(value); }
        }
    }

    /// <summary>
    /// Serialized settings for one zone, used for garage settings here and in lists beside
    /// XmlIgnore zone lists elsewhere.
    /// </summary>
    [Serializable]
    public class ZonesReportParamsZone
    {
        public int DynamicZoneMinutes { get; set; }

        public string ZoneName { get; set; }

        public int ZoneRadius { get; set; }

        public string ZoneGroup { get; set; }

        public int MinimalTimeInZone { get; set; }

        public double Square { get; set; }

        public int IdZone { get; set; }

        public int IdGroup { get; set; }
    }

    /// <summary>
    /// Adds the zone type and cargo used by the dumpers report.
    /// </summary>
    [Serializable]
    public class DumpersReportZone : ZonesReportParamsZone
    {
        public ZoneType ZoneType { get; set; }

        public Cargo CargoType { get; set; }
    }

}
