/*
 * Holds one zone visit: entry, exit and duration, time and distance before it, and distance
 * inside; XML serialisation writes StageInZone as an attribute.
 */
using System;
using System.Xml.Serialization;

namespace ZalbeNex.Data.MapZones
{
    public class ZoneData
    {
        public string ZoneName { get; set; }
        public DateTime InputDateTime { get; set; }
        public DateTime OutputDateTime { get; set; }
        public TimeSpan Duration { get; set; }
        public TimeSpan TimeBefore { get; set; }
        public double DistanceBefore { get; set; }
        [XmlAttribute]
        public double StageInZone { get; set; }
    }
}
