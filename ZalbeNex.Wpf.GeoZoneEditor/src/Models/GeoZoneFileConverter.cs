/*
 * Converts geozones between the system tables' groups and a map zone file, in both directions.
 * ToZoneFile exports whole groups at once, copying each zone's bounding box, colour and flags and,
 * for polygons and tunnels, its vertices in order. Import goes one level at a time: ToGeoZoneGroup
 * builds a group, then ToGeoZone is called for each file zone with that group. ToGeoZone links the
 * zone to the group but does not add it to the group's GeoZones, so the caller must do that. No
 * state is kept between calls.
 */
using System;
using System.Collections.Generic;

using ZalbeNex.Data.MapZones;

using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;

using Color = System.Windows.Media.Color;

namespace ZalbeNex.Wpf.GeoZoneEditor.Models
{
    /// <summary>
    /// Перевод геозон системных таблиц в файл геозон (*.zon) и обратно: экспорт и импорт редактора геозон.
    /// </summary>
    public static class GeoZoneFileConverter
    {
        /// <summary>
        /// Файл геозон по пути path с группами и их зонами.
        /// </summary>
        public static MapZoneFile ToZoneFile(string path, IEnumerable<GeoZoneGroup> groups)
        {
            var zonesFile = new MapZoneFile(path);

            // Groups go into the file in the order groups yields them, each with its zones in
            // GeoZones order.
            foreach (var group in groups)
            {
                // The colour is rebuilt component by component as a WPF Media colour, and its
                // alpha is kept.
                var zg = new MapZoneGroup(group.Name, Color.FromArgb(group.Color.A, group.Color.R, group.Color.G, group.Color.B), group.Visible, group.IsAddressSearch);
                // The file keeps the group's Id as an int, and each zone below carries the Id of
                // its own GeoZoneGroup.
                zg.IdGroup = (int)group.Id;
                foreach (var zone in group.GeoZones)
                {
                   // The zone's id in the file is the hash code of its UniqueId, not its database
                   // Id, and the ShapeType byte is cast straight to the file's enum.
                   var z = new MapZone(zone.Name, (MapZoneShapeType) zone.ShapeType, zone.SouthLat, zone.WestLon, zone.NorthLat, zone.EastLon, 
                       Color.FromArgb(zone.Color.A, zone.Color.R, zone.Color.G, zone.Color.B), zone.Visible, zone.IsAddressSearch, zone.UniqueId.GetHashCode(),(int)zone.GeoZoneGroup.Id);
                    // Only polygons and tunnels carry vertices, so any other shape is written with
                    // its bounding box alone.
                    if (z.ShapeType == MapZoneShapeType.Polygon)
                    {
                        var poly = new PolygonZone()
                        {
                            Coordinates = new List<LatLon>()
                        };
                        // Vertices are copied in GeoPoints order, and that order is the outline's
                        // order in the file.
                        foreach (var pt in zone.GeoPoints)
                        {
                            poly.Coordinates.Add(new LatLon()
                            {
                                Lat = pt.Lat,
                                Lon = pt.Lon
                            }
                                );
                        }
                        z.Polygon = poly;
                    }
                    else if (z.ShapeType == MapZoneShapeType.Tunnel)
                    {
                        // Besides its points, a tunnel keeps its Width.
                        var poly = new TunnelZone()
                        {
                            Coordinates = new List<LatLon>(),
                            Width = zone.Width
                        };
                        foreach (var pt in zone.GeoPoints)
                        {
                            poly.Coordinates.Add(new LatLon()
                            {
                                Lat = pt.Lat,
                                Lon = pt.Lon
                            }
                                );
                        }
                        z.Tunnel = poly;
                    }
                    zg.Zones.Add(z);
                }
                zonesFile.Groups.Add(zg);
            }

            return zonesFile;
        }

        /// <summary>
        /// Новая группа геозон из группы файла.
        /// </summary>
        public static GeoZoneGroup ToGeoZoneGroup(MapZoneGroup group)
        {
            // Each call gives a fresh UniqueId, so importing the same file twice gives two
            // distinct groups, and Id is left unset.
            var geoZoneGroup = new GeoZoneGroup
                                   {
                                       Name = group.Name,
                                       Color = group.Color,
                                       Visible = group.IsVisible,
                                       IsAddressSearch = group.IsAddressSearch,
                                       UniqueId = Guid.NewGuid()
                                   };

            return geoZoneGroup;
        }

        /// <summary>
        /// Новая геозона группы geoZoneGroup из зоны файла, с вершинами полигона или коридора.
        /// </summary>
        public static GeoZone ToGeoZone(MapZone zone, GeoZoneGroup geoZoneGroup)
        {
            // Id is taken from the file zone's IdZone, and the colour is copied as is, with no
            // per-component rebuild as on export.
            var newZone = new GeoZone
                              {
                                  Id = zone.IdZone,
                                  Name = zone.Name,
                                  EastLon = zone.EastLon,
                                  WestLon = zone.WestLon,
                                  SouthLat = zone.SouthLat,
                                  NorthLat = zone.NorthLat,
                                  ShapeType = (byte) zone.ShapeType,
                                  Color = zone.Color,
                                  Visible = zone.IsVisible,
                                  IsAddressSearch = zone.IsAddressSearch,
                                  GeoZoneGroup = geoZoneGroup
                              };
            // Shape is read after ShapeType is set in the initializer, so the branch follows the
            // file zone's shape.
            if (newZone.Shape == GeoZoneShapeType.Polygon)
            {
                foreach (var pt in zone.Polygon.Coordinates)
                {
                    var newPt = new GeoPoint
                                    {
                                        Lat = pt.Lat,
                                        Lon = pt.Lon,
                                        GeoZone = newZone
                                    };
                    newZone.GeoPoints.Add(newPt);
                }
            }
            else if(newZone.Shape == GeoZoneShapeType.Tunnel)
            {

                // A tunnel zone without Tunnel data is imported with no points, and its Width is
                // left unset.
                if (zone.Tunnel != null)
                {
                    foreach (var pt in zone.Tunnel.Coordinates)
                    {
                        var newPt = new GeoPoint
                        {
                            Lat = pt.Lat,
                            Lon = pt.Lon,
                            GeoZone = newZone
                        };
                        newZone.GeoPoints.Add(newPt);
                    }
                    newZone.Width = zone.Tunnel.Width;
                } 

            }

            return newZone;
        }
    }
}
