/*
 * Finds the zones that contain a route point, and converts GeoZone and GeoZoneGroup database
 * entities into MapZone and MapZoneGroup objects. The IEnumerable overload keeps every non-dynamic
 * zone that contains the point. It keeps at most one dynamic zone, the one with the smallest
 * LastDistance, and reads that value right after CheckPointInZone sets it.
 */
using System.Collections.Generic;
using ZalbeNex.Data.Routes;
using ZalbeNex.Database.DAO.Entities;

namespace ZalbeNex.Data.MapZones
{
    public static class MapZoneExtensions
    {
        public static List<IMapZone> GetZones(this IEnumerable<IMapZone> mapZones, RoutePoint point)
        {
            var routePointZones = new List<IMapZone>();
            DynamicMapZone nearestDynamicZone = null;
            // LastDistance is a double but is narrowed to float when stored here.
            float minDynamicZoneDistance = float.MaxValue;

            foreach (IMapZone mapZone in mapZones)
            {
                if (mapZone.CheckPointInZone(point))
                {
                    //Ищем ближайшие из динамических зон
                    if (mapZone is DynamicMapZone)
                    {
                        var dynamicZone = (DynamicMapZone)mapZone;

                        var dynamicZoneLastDistance = dynamicZone.LastDistance;
                        // Only a strictly smaller distance replaces the current choice. With
                        // distances 0.004, 0.002 and 0.002, the second zone is kept.
                        if (minDynamicZoneDistance > dynamicZoneLastDistance)
                        {
                            nearestDynamicZone = dynamicZone;
                            minDynamicZoneDistance = (float)dynamicZoneLastDistance;
                        }
                        // Dynamic zones are never added directly; only the nearest one is added
                        // after the loop.
                        continue;
                    }
                    routePointZones.Add(mapZone);
                }
            }
            // The chosen dynamic zone goes after all the non-dynamic zones.
            if (nearestDynamicZone != null)
            {
                routePointZones.Add(nearestDynamicZone);
            }
            return routePointZones;
        }

        /// <summary>
        /// Checks every zone of every group, with no nearest-dynamic filtering. A zone listed in
        /// two groups is added twice.
        /// </summary>
        public static List<MapZone> GetZones(this MapZoneGroupCollection mapZoneGroups, RoutePoint point)
        {
            var routePointZones = new List<MapZone>();

            foreach (var mapZoneGroup in mapZoneGroups)
            {
                foreach (var mapZone in mapZoneGroup.Zones)
                {
                    if (mapZone.CheckPointInZone(point))
                    {
                        routePointZones.Add(mapZone);
                    }
                }
            }
            return routePointZones;
        }

        public static MapZone ToMapZone(this GeoZone geoZone)
        {
            // The entity's shape type is cast straight to the enum. The bounds are passed in
            // south, west, north, east order.
            var dataObj = new MapZone(geoZone.Name, (MapZoneShapeType)geoZone.ShapeType, geoZone.SouthLat, geoZone.WestLon, geoZone.NorthLat, geoZone.EastLon,
                                        geoZone.Color, geoZone.IsVisible, geoZone.IsAddressSearch, geoZone.Id, geoZone.GroupId);
            // Polygon and tunnel zones copy GeoPoints in order; other shapes get neither object.
            if (dataObj.ShapeType == MapZoneShapeType.Polygon)
            {
                var poly = new PolygonZone {Coordinates = new List<LatLon>()};
                foreach (var geoPoint in geoZone.GeoPoints)
                {
                    poly.Coordinates.Add(new LatLon {Lat = geoPoint.Lat, Lon = geoPoint.Lon});
                }
                dataObj.Polygon = poly;
            }
            else
            if (dataObj.ShapeType == MapZoneShapeType.Tunnel)
            {
                var tunnel = new TunnelZone {Coordinates = new List<LatLon>()};
                tunnel.Width = geoZone.Width;
                foreach (var geoPoint in geoZone.GeoPoints)
                {
                    tunnel.Coordinates.Add(new LatLon { Lat = geoPoint.Lat, Lon = geoPoint.Lon });
                }
                dataObj.Tunnel = tunnel;
            }
            return dataObj;
        }

        public static MapZoneGroup ToMapZoneGroup(this GeoZoneGroup geoZoneGroup)
        {
            // Only the name, id, color, visibility and address-search flag are copied. No zones
            // are attached.
            var mapZoneGroup = new MapZoneGroup(geoZoneGroup.Name, geoZoneGroup.Id, geoZoneGroup.Color, geoZoneGroup.IsVisible, geoZoneGroup.IsAddressSearch);

            return mapZoneGroup;
        }
    }
}
