using System;
using System.Linq;
using System.Xml.Serialization;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Properties;

namespace ZalbeNex.Reporting.Options.Params
{
    /// <summary>
    /// A driving-style profile: the allowed and critical speeds that hold in its zones (its groups of zones and
    /// its independent zones); a profile without zones holds on the whole route. The zones are not saved with
    /// the report's parameters.
    /// </summary>
    public class DrivingStyleReportProfile
    {
        private const int DefaultAllowedSpeed = 90;
        private const int DefaultCriticalSpeed = 110;

        public DrivingStyleReportProfile()
            : this(DefaultAllowedSpeed, DefaultCriticalSpeed)
        {
        }

        /// <summary>
        /// The speeds are kept in whole km/h, as the profile editor sets them.
        /// </summary>
        public DrivingStyleReportProfile(double allowedSpeed, double criticalSpeed)
        {
            AllowedSpeed = (int)Math.Round(allowedSpeed);
            CriticalSpeed = (int)Math.Round(criticalSpeed);
            ZoneGroups = new MapZoneGroupCollection();
            Zones = new MapZoneCollection();
            IsChecked = true;
        }

        public DrivingStyleReportProfile(string name, string description, MapZoneGroupCollection zoneGroups, MapZoneCollection zones)
            : this(DefaultAllowedSpeed, DefaultCriticalSpeed)
        {
            Name = name;
            Description = description;
            ZoneGroups = zoneGroups ?? new MapZoneGroupCollection();
            Zones = zones ?? new MapZoneCollection();
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public int AllowedSpeed { get; set; }

        public int CriticalSpeed { get; set; }

        public bool IsChecked { get; set; }

        [XmlIgnore]
        public MapZoneGroupCollection ZoneGroups { get; set; }

        [XmlIgnore]
        public MapZoneCollection Zones { get; set; }

        /// <summary>
        /// The profile's groups of zones with its independent zones, as the profile editor shows them.
        /// </summary>
        [XmlIgnore]
        public MapZoneGroupCollection GeoZones
        {
            get
            {
                var zones = new MapZoneGroupCollection { OtherZones = Zones };
                zones.AddRange(ZoneGroups);
                return zones;
            }
        }

        /// <summary>
        /// The names of the profile's groups and zones, as the profiles' list shows them.
        /// </summary>
        [XmlIgnore]
        public string Text
        {
            get { return string.Join(", ", ZoneGroups.Select(g => g.Name).Concat(Zones.Select(z => z.Name)).ToArray()); }
        }

        /// <summary>
        /// Whether the point lies where the profile holds.
        /// </summary>
        internal bool Contains(RoutePoint point)
        {
            if (ZoneGroups.Count == 0 && Zones.Count == 0)
            {
                return true;
            }
            return ZoneGroups.AllZones().Concat(Zones).Any(z => z.CheckPointInZone(point));
        }

        /// <summary>
        /// The profile of the whole route, with the editor's default speeds.
        /// </summary>
        public static DrivingStyleReportProfile DefaultProfile
        {
            get { return new DrivingStyleReportProfile { Name = Resources.DrivingStyle_DefaultProfileName }; }
        }
    }
}
