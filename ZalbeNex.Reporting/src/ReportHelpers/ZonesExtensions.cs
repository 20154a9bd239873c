/*
 * Converts between zone report settings and live map zones. A setting whose ZoneRadius is -1 is
 * static: it is matched by IdZone against zones in the supplied groups. A larger radius marks a
 * dynamic zone that follows the vehicle whose GosNumber equals the ZoneName. GetZones combines
 * both kinds, GetZoneSettings and GetZoneSettingsList map zones back into settings, and the
 * remaining helpers copy group collections or remove zones from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Params;

namespace ZalbeNex.Reporting.ReportHelpers
{
    public static class ZonesExtensions
    {
        #region Constants and Fields

        /// <summary>
        /// Sentinel radius for static zones; GetZoneSettings writes it back for non-dynamic zones,
        /// so a round trip keeps the static and dynamic split.
        /// </summary>
        private const int StaticZoneRadius = -1;

        #endregion

        #region Public Methods

        /// <summary>
        /// A radius of 0 counts as dynamic, while a radius below -1 fits neither filter, so such a
        /// setting produces no zone at all.
        /// </summary>
        private static IEnumerable<ZonesReportParamsZone> GetDynamicZonesSettings(
            this IEnumerable<ZonesReportParamsZone> zones)
        {
            return zones.Where(z => z.ZoneRadius > StaticZoneRadius);
        }

        private static IEnumerable<ZonesReportParamsZone> GetStaticZonesSettings(
            this IEnumerable<ZonesReportParamsZone> zones)
        {
            return zones.Where(z => z.ZoneRadius == StaticZoneRadius);
        }

        public static List<IMapZone> GetDynamicZones(this IEnumerable<ZonesReportParamsZone> zones,
            IEnumerable<Vehicle> vehicles)
        {
            var dynamicZones = new List<IMapZone>();
            // ToList runs the filter once instead of re-running the Where over the source.
            var settings = zones.GetDynamicZonesSettings().ToList();
            foreach (var s in settings)
            {
                var setting = s;
                // Adds one dynamic zone for each vehicle whose GosNumber equals the setting's
                // ZoneName: no match adds nothing, and two matches add two. MinimalTimeInZone is
                // stored in seconds, so 90 becomes 1:30.
                dynamicZones.AddRange(vehicles.Where(v => setting.ZoneName.Equals(v.GosNumber)).Select(
                    v => new DynamicMapZone(v, setting.ZoneRadius, setting.DynamicZoneMinutes)
                        {
                            MinimalTimeInZone = TimeSpan.FromSeconds(setting.MinimalTimeInZone), 
                            GroupName = setting.ZoneGroup
                        }));
            }

            return dynamicZones;
        }

        public static List<IMapZone> GetDynamicDumpersZones(this IEnumerable<DumpersReportZone> zones,
            IEnumerable<Vehicle> vehicles)
        {
            var dynamicZones = new List<IMapZone>();
            // The dynamic filter returns the base settings type; OfType restores DumpersReportZone
            // so that CargoType and ZoneType can be read.
            var settings = zones.GetDynamicZonesSettings().OfType<DumpersReportZone>().ToList();
            foreach (var s in settings)
            {
                var setting = s;
                // Each dynamic zone is wrapped in a Zone, so the cargo and zone type travel with
                // it.
                dynamicZones.AddRange(vehicles.Where(v => setting.ZoneName.Equals(v.GosNumber)).Select(
                    v => new Zone(new DynamicMapZone(v, setting.ZoneRadius, setting.DynamicZoneMinutes)
                                          {
                                              MinimalTimeInZone = TimeSpan.FromSeconds(setting.MinimalTimeInZone), 
                                              GroupName = setting.ZoneGroup
                                          }) { CargoType = setting.CargoType, Type = setting.ZoneType }));
            }
            return dynamicZones;
        }

        public static List<IMapZone> GetStaticZones(this IEnumerable<ZonesReportParamsZone> zones,
            MapZoneGroupCollection zoneGroups)
        {
            var staticZones = new List<IMapZone>();
            var settings = zones.GetStaticZonesSettings().ToList();
            // Every setting is tested against every zone in every group. A zone matched by two
            // settings is added twice, and its properties end up holding the last setting's
            // values.
            foreach (var setting in settings)
                foreach (MapZoneGroup group in zoneGroups)
                    foreach (MapZone zone in group.Zones)
                        if (setting.IdZone.Equals(zone.IdZone))
                        {
                            // Sets the values on the MapZone object taken from the caller's group
                            // collection, not on a copy, so the caller's zones also show the new
                            // minimal time and square.
                            zone.MinimalTimeInZone = TimeSpan.FromSeconds(setting.MinimalTimeInZone);
                            zone.Square = setting.Square;
                            staticZones.Add(zone);
                        }

            return staticZones;
        }

        public static List<IMapZone> GetDumpersZones(this IEnumerable<DumpersReportZone> zones,
            MapZoneGroupCollection zoneGroups)
        {
            var staticZones = new List<IMapZone>();
            var settings = zones.GetStaticZonesSettings().OfType<DumpersReportZone>().ToList();
            // Matches the same way as GetStaticZones, flattened with SelectMany; Square is not
            // copied here, but the map zone's minimal time is still changed before it is wrapped.
            foreach (var setting in settings)
                foreach (var zone in zoneGroups.Cast<MapZoneGroup>().SelectMany(group => group.Zones.Cast<MapZone>().Where(mapZone => setting.IdZone.Equals(mapZone.IdZone))))
                {
                    zone.MinimalTimeInZone = TimeSpan.FromSeconds(setting.MinimalTimeInZone);
                    staticZones.Add(new Zone(zone) {CargoType = setting.CargoType, Type = setting.ZoneType});
                }
            return staticZones;
        }

        public static MapZoneGroupCollection GetGroupedZones(this IEnumerable<ZonesReportParamsZone> zones,
            MapZoneGroupCollection zoneGroups)
        {
            var groupedZones = new MapZoneGroupCollection();
            var settings = zones.GetStaticZonesSettings().ToList();
            // Groups the static settings by their ZoneGroup name. Each group with a matching name
            // is rebuilt holding only the selected zones, and names with no match are skipped.
            foreach (var groupSettings in settings.GroupBy(z => z.ZoneGroup))
            {
                string groupName = groupSettings.First().ZoneGroup;
                // If several groups share the name, the first one wins.
                MapZoneGroup group =
                    zoneGroups.Cast<MapZoneGroup>().Where(gr => gr.Name.Equals(groupName)).FirstOrDefault();
                if (group != null)
                {
                    // A fresh group with the original's name, id, color and flags, so the source
                    // group's zone list is left unchanged.
                    var newGroup = new MapZoneGroup(group.Name, group.IdGroup, group.Color, group.IsVisible,
                                                    group.IsAddressSearch);
                    foreach (ZonesReportParamsZone zoneSettings in groupSettings)
                    {
                        ZonesReportParamsZone setting = zoneSettings;
                        newGroup.Zones.AddRange(group.Zones.Cast<MapZone>().Where(mapZone => setting.IdZone.Equals(mapZone.IdZone)).ToList());
                    }
                    groupedZones.Add(newGroup);
                }
            }

            return groupedZones;
        }

        public static List<IMapZone> GetZones(this IEnumerable<ZonesReportParamsZone> zones,
            MapZoneGroupCollection zoneGroups, IEnumerable<Vehicle> vehicles)
        {
            // Dynamic zones come first and static ones are appended; the combined list is then
            // sorted by group name and then by zone name.
            var dynamicZones = GetDynamicZones(zones, vehicles);
            dynamicZones.AddRange(zones.GetStaticZones(zoneGroups));

            return dynamicZones.OrderBy(g => g.GroupName).ThenBy(z => z.ZoneName).ToList();
        }

        public static List<IMapZone> GetZones(this IEnumerable<DumpersReportZone> zones,
            MapZoneGroupCollection zoneGroups, IEnumerable<Vehicle> vehicles)
        {
            // Unlike the other overload, this keeps insertion order: dynamic dumper zones first,
            // then static ones.
            var dynamicZones = GetDynamicDumpersZones(zones, vehicles);
            dynamicZones.AddRange(GetDumpersZones(zones, zoneGroups));
            return dynamicZones;
        }

        public static IEnumerable<ZonesReportParamsZone> GetZoneSettingsList(this IEnumerable<IMapZone> zones)
        {
            // Lazy: each setting is built only when the sequence is enumerated.
            return zones.Select(GetZoneSettings);
        }

        public static ZonesReportParamsZone GetZoneSettings(this IMapZone zone)
        {
            // MinimalTimeInZone is cut to whole seconds, so 90.7 s becomes 90. Dynamic zones keep
            // their meter radius and time filter; other zones get the -1 sentinel and 15 minutes.
            return new ZonesReportParamsZone
                       {
                           MinimalTimeInZone = (int) zone.MinimalTimeInZone.TotalSeconds,
                           ZoneGroup = zone.GroupName,
                           ZoneName = zone.ZoneName,
                           ZoneRadius = zone is DynamicMapZone ? (zone as DynamicMapZone).MetersRadius : StaticZoneRadius,
                           DynamicZoneMinutes =
                               zone is DynamicMapZone ? (zone as DynamicMapZone).ActualTimeFilter : 15,
                           Square = zone.Square,
                           IdZone = zone.IdZone,
                           IdGroup = zone.IdGroup
                       };
        }

        public static IEnumerable<DumpersReportZone> GetZoneSettingsList(this IEnumerable<Zone> zones)
        {
            return
                zones.Select(z => new {z, underlaying = z.UnderlayingZone}).Where(a => a.underlaying != null).Select(
                    a => new DumpersReportZone
                             {
                                 MinimalTimeInZone = (int) a.z.MinimalTimeInZone.TotalSeconds,
                                 ZoneGroup = a.z.GroupName,
                                 ZoneName = a.z.ZoneName,
                                 IdGroup = a.z.IdGroup,
                                 IdZone = a.z.IdZone,
                                 ZoneRadius = a.underlaying is DynamicMapZone ? (a.underlaying as DynamicMapZone).MetersRadius : StaticZoneRadius,
                                 DynamicZoneMinutes =
                                     a.underlaying is DynamicMapZone ? (a.underlaying as DynamicMapZone).ActualTimeFilter : 15,
                                 CargoType = a.z.CargoType,
                                 ZoneType = a.z.Type
                             });
        }

        public static void ExcludeZones(this MapZoneGroupCollection mapZoneGroups, IEnumerable<MapZone> mapZones)
        {
            // Each zone is removed from the first group found holding it.
            foreach (MapZone mapZone in mapZones)
                ExcludeZone(mapZoneGroups, mapZone);
        }

        public static void ExcludeZone(this MapZoneGroupCollection mapZoneGroups, IMapZone mapZone)
        {
            foreach (MapZoneGroup group in mapZoneGroups)
            { 
                // Matches by reference, not by IdZone, so a distinct instance with equal data is
                // not removed.
                var zone =
                    group.Zones.Cast<MapZone>().Where(
                        z => (object) z == (object) mapZone).FirstOrDefault();
                if (zone != null)
                {
                    group.Zones.Remove(zone);
                    // Stops after the first removal, so a zone listed in two groups stays in the
                    // later one.
                    return;
                }
            }
        }

        /// <summary>
        /// Shallow copy: the groups are new but the zone objects are shared. Removing a zone from a
        /// copied group leaves the original group intact, while a change to a zone shows in both.
        /// </summary>
        public static MapZoneGroupCollection Copy(this MapZoneGroupCollection mapZoneGroups)
        {
            var mapZoneGroupsCopy = new MapZoneGroupCollection();
            foreach (MapZoneGroup gr in mapZoneGroups)
            {
                var groupCopy = new MapZoneGroup(gr.Name, gr.IdGroup, gr.Color, gr.IsVisible, gr.IsAddressSearch);
                foreach (MapZone zone in gr.Zones)
                    groupCopy.Zones.Add(zone);
                mapZoneGroupsCopy.Add(groupCopy);
            }

            return mapZoneGroupsCopy;
        }

        #endregion
    }
}
