/*
 * Records one visit of a vehicle to a map zone: entry and exit times, stage values, the route
 * points inside the zone, and links to the zone, the vehicle and a following record. Only the
 * members marked XmlAttribute, plus ZoneType, are written as XML; the object references and
 * working values come back empty or default after deserialization.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.MapZones {
    public class ZoneFormular: ICloneable {

        /// <summary>
        /// Has no setter, so XmlSerializer skips it; it returns an empty string whenever Zone is
        /// null, as it is after deserialization.
        /// </summary>
        public string GeoZoneName {
            get {
                if (this.Zone != null) {
                    return this.Zone.ZoneName;
                } else {
                    return "";
                }
            }
        }

        /// <summary>
        /// Номер поездки.
        /// </summary>
        [XmlIgnore]
        public int VoyageNumber
        {
            get; set;
        }

        [XmlAttribute]
        public DateTime InputDateTime {
            get;
            set;
        }



        [XmlAttribute]
        public DateTime OutputDateTime {
            get;
            set;
        }
        [XmlIgnore]
        public DateTime PlanDateTime {
            get;
            set;
        }


        /// <summary>
        /// Тип формулы.
        /// </summary>
        public ZoneFormularType ZoneType {
            get;
            set;
        }

        [XmlIgnore]
        public TimeSpan TimeBeforePreviousZone {
            get;
            set;
        }

        [XmlAttribute]
        public double StageBefore {
            get;
            set;
        }

        [XmlAttribute]
        public double StageInZone {
            get;
            set;
        }

        [XmlAttribute]
        public double StageBetweenVisits {
            get;
            set;
        }

        [XmlIgnore]
        public IMapZone Zone;

        [XmlIgnore]
        public ZoneFormular NextFormular;

        [XmlIgnore]
        public ZalbeNex.Data.Vehicles.Vehicle Vehicle;

        /// <summary>
        /// Список точек из маршрута
        /// </summary>
        [XmlIgnore]
        public List<RoutePoint> Points = new List<RoutePoint>();

        /// <summary>
        /// Starts at zero rather than unset, the same as OutputSpan.
        /// </summary>
        private TimeSpan _inputSpan = new TimeSpan(0,0,0);
        [XmlIgnore]
        public TimeSpan InputSpan {
            get {
                return _inputSpan;
            }
            set {
                _inputSpan = value;
            }
        }
        private TimeSpan _outputSpan = new TimeSpan(0,0,0);
        [XmlIgnore]
        public TimeSpan OutputSpan {
            get {
                return _outputSpan;
            }
            set {
                _outputSpan = value;
            }
        }

        [XmlAttribute]
        public int Counter
        {
            get;
            set;
        }

        /// <summary>
        /// Nested records of the same type, not serialized.
        /// </summary>
        [XmlIgnore]
        public List<ZoneFormular> BreakFormulars = new List<ZoneFormular>();

        /// <summary>
        /// True only for ZoneFormularType.Absent.
        /// </summary>
        [XmlIgnore]
        public bool IsAbsent {
            get {
                bool result = false;
                if (this.ZoneType == ZoneFormularType.Absent) {
                    result = true;
                }
                return result;
            }
        }

        [XmlAttribute]
        public string Description {
            get;
            set;
        }

        [XmlIgnore]
        public TimeSpan TimeInZone { get; set; }

        [XmlIgnore]
        public DateTime FirstPointTime { get; set; }


        [XmlIgnore]
        public DateTime LastPointTime { get; set; }

        /// <summary>
        /// The route control's planned visit: the vehicle is in the zone now; the zone's place on the route's
        /// track, and its distance, in km, from the track's start.
        /// </summary>
        [XmlIgnore]
        public bool IsNow { get; set; }

        [XmlIgnore]
        public ZalbeNex.GIS.GeoPoint GisPoint { get; set; }

        [XmlIgnore]
        public double Distance { get; set; }

        /// <summary>
        /// Reads Zone.ZoneName directly, so unlike GeoZoneName it needs Zone set. Only the time of
        /// day is shown, e.g. North: 08:15:00 - 09:40:00, so a visit that spans midnight shows an
        /// exit earlier than its entry.
        /// </summary>
        public override string ToString() {
            return String.Format("{0}: {1} - {2}", Zone.ZoneName, InputDateTime.TimeOfDay, OutputDateTime.TimeOfDay);
        }

        /// <summary>
        /// MemberwiseClone is shallow: the copy shares Points, BreakFormulars, Zone, NextFormular
        /// and Vehicle with the original, while value members such as the times are copied.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
