/*
 * Checks GeoZoneFileConverter in both directions against MapZoneFile, the zone file format. The
 * import test saves a file with one group of four zones: a rectangle, a polygon, a tunnel, and a
 * tunnel with no axis. It loads the file back from disk and converts the group and each zone, so
 * writing and reading the file are covered too. The export test builds a GeoZoneGroup holding an
 * ellipse, a polygon and a tunnel, writes it with ToZoneFile and Save, then reloads the file and
 * checks each field. Vertices are compared as flat arrays of alternating latitude and longitude,
 * the same layout Line takes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;
using Xunit;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Wpf.GeoZoneEditor.Models;

namespace GeoZoneEditor.Tests
{
    /// <summary>
    /// The geozone editor's import and export of zone files (*.zon), through the conversion that its view model runs
    /// between the file dialog and the system tables (the view model itself needs WPF, which does not run here).
    /// </summary>
    public class ZoneFileTests
    {
        /// <summary>
        /// Both colours have full alpha and distinct channels, so a swapped or lost channel shows
        /// in the comparisons.
        /// </summary>
        private static readonly Color Red = Color.FromArgb(255, 200, 10, 20);
        private static readonly Color Blue = Color.FromArgb(255, 10, 20, 200);

        /// <summary>
        /// Values are taken in pairs, latitude then longitude. Each call passes an even count.
        /// </summary>
        private static List<LatLon> Line(params double[] latLons)
        {
            var points = new List<LatLon>();
            for (var i = 0; i < latLons.Length; i += 2)
                points.Add(new LatLon { Lat = latLons[i], Lon = latLons[i + 1] });
            return points;
        }

        [Fact]
        public void ImportMakesTheFilesGroupWithItsZonesAndTheirVertices()
        {
            // GetTempFileName has already created the path as an empty file when Save writes the
            // group to it.
            var file = new MapZoneFile(Path.GetTempFileName());
            var depots = new MapZoneGroup("Склады", Red, true, false);
            // Arguments in order: bounds south, west, north and east, then colour, visible and
            // address search. The assertions on the gate zone check each of these.
            depots.Zones.Add(new MapZone("Ворота", MapZoneShapeType.Rectangle, 55.0, 37.0, 55.1, 37.2, Blue, true, false, 7, 1));
            depots.Zones.Add(new MapZone("Двор", MapZoneShapeType.Polygon, 54.0, 36.0, 54.2, 36.2, Red, false, true, 8, 1)
                                 { Polygon = new PolygonZone { Coordinates = Line(54.0, 36.0, 54.2, 36.1, 54.0, 36.2) } });
            depots.Zones.Add(new MapZone("Дорога", MapZoneShapeType.Tunnel, 53.0, 35.0, 53.3, 35.3, Red, true, true, 9, 1)
                                 { Tunnel = new TunnelZone { Coordinates = Line(53.0, 35.0, 53.3, 35.3), Width = 25 } });
            // No Tunnel object is set, so the file holds a tunnel shape with neither axis nor
            // width.
            depots.Zones.Add(new MapZone("Без оси", MapZoneShapeType.Tunnel, 52.0, 34.0, 52.1, 34.1, Red, true, true, 10, 1));
            file.Groups.Add(depots);
            file.Save();

            // The group is reloaded from disk rather than taken from memory, so the import goes
            // through the file format.
            var group = MapZoneFile.Load(file.FilePath).Groups.Single();
            var geoZoneGroup = GeoZoneFileConverter.ToGeoZoneGroup(group);
            // Each zone receives the converted group. The Same assertion below checks that it
            // becomes the zone's parent object.
            var zones = group.Zones.Cast<MapZone>().Select(zone => GeoZoneFileConverter.ToGeoZone(zone, geoZoneGroup)).ToList();

            Assert.Equal("Склады", geoZoneGroup.Name);
            Assert.Equal(Red, geoZoneGroup.Color);
            Assert.True(geoZoneGroup.Visible);
            Assert.False(geoZoneGroup.IsAddressSearch);
            Assert.Equal(new[] { "Ворота", "Двор", "Дорога", "Без оси" }, zones.Select(z => z.Name));
            Assert.All(zones, z => Assert.Same(geoZoneGroup, z.GeoZoneGroup));
            Assert.Equal(new[] { GeoZoneShapeType.Rectangle, GeoZoneShapeType.Polygon, GeoZoneShapeType.Tunnel, GeoZoneShapeType.Tunnel },
                         zones.Select(z => z.Shape).ToArray());

            var gate = zones[0];
            Assert.Equal(new[] { 55.0, 37.0, 55.1, 37.2 }, new[] { gate.SouthLat, gate.WestLon, gate.NorthLat, gate.EastLon });
            Assert.Equal(Blue, gate.Color);
            Assert.True(gate.Visible);
            Assert.False(gate.IsAddressSearch);
            // A rectangle carries only its bounds; no vertices are made from them.
            Assert.Empty(gate.GeoPoints);

            var yard = zones[1];
            Assert.False(yard.Visible);
            Assert.Equal(new[] { 54.0, 36.0, 54.2, 36.1, 54.0, 36.2 }, yard.GeoPoints.SelectMany(p => new[] { p.Lat, p.Lon }));
            // Every imported vertex links back to its own zone.
            Assert.All(yard.GeoPoints, p => Assert.Same(yard, p.GeoZone));

            var road = zones[2];
            Assert.Equal(25, road.Width);
            Assert.Equal(new[] { 53.0, 35.0, 53.3, 35.3 }, road.GeoPoints.SelectMany(p => new[] { p.Lat, p.Lon }));

            // A tunnel without its axis in the file comes in with no vertices and the default width.
            Assert.Empty(zones[3].GeoPoints);
            Assert.Equal(0, zones[3].Width);
        }

        [Fact]
        public void ExportWritesTheGroupsZonesWithTheirVerticesAndTunnelWidth()
        {
            // Id 3 is checked on the written group and on every written zone, so the group id must
            // be copied down to each zone.
            var group = new GeoZoneGroup { Id = 3, Name = "Маршрут", Color = Blue, Visible = true, IsAddressSearch = true };
            // An ellipse, like a rectangle, is written with bounds only. Its Polygon and Tunnel
            // stay null in the file.
            var lake = new GeoZone { Name = "Озеро", Shape = GeoZoneShapeType.Ellipse, SouthLat = 56.0, WestLon = 38.0, NorthLat = 56.2, EastLon = 38.4,
                                     Color = Red, Visible = false, IsAddressSearch = true, GeoZoneGroup = group };
            var field = new GeoZone { Name = "Поле", Shape = GeoZoneShapeType.Polygon, SouthLat = 54.0, WestLon = 36.0, NorthLat = 54.2, EastLon = 36.2,
                                      Color = Blue, Visible = true, IsAddressSearch = false, GeoZoneGroup = group };
            field.GeoPoints = new List<GeoPoint> { new GeoPoint { Lat = 54.0, Lon = 36.0 }, new GeoPoint { Lat = 54.2, Lon = 36.1 }, new GeoPoint { Lat = 54.0, Lon = 36.2 } };
            // Width 40 must come out as the file zone's Tunnel.Width, together with the two axis
            // points.
            var road = new GeoZone { Name = "Трасса", Shape = GeoZoneShapeType.Tunnel, SouthLat = 53.0, WestLon = 35.0, NorthLat = 53.3, EastLon = 35.3,
                                     Color = Red, Visible = true, IsAddressSearch = true, Width = 40, GeoZoneGroup = group };
            road.GeoPoints = new List<GeoPoint> { new GeoPoint { Lat = 53.0, Lon = 35.0 }, new GeoPoint { Lat = 53.3, Lon = 35.3 } };
            group.GeoZones = new List<GeoZone> { lake, field, road };
            var path = Path.GetTempFileName();

            // ToZoneFile returns a file object bound to the path and Save writes it. Load then
            // reads the file back fresh from disk.
            GeoZoneFileConverter.ToZoneFile(path, new[] { group }).Save();

            var file = MapZoneFile.Load(path);
            var written = file.Groups.Single();
            Assert.Equal("Маршрут", written.Name);
            Assert.Equal(3, written.IdGroup);
            Assert.Equal(Blue, written.Color);
            Assert.True(written.IsVisible);
            Assert.True(written.IsAddressSearch);
            var zones = written.Zones.Cast<MapZone>().ToList();
            Assert.Equal(new[] { "Озеро", "Поле", "Трасса" }, zones.Select(z => z.Name));
            Assert.Equal(new[] { MapZoneShapeType.Ellipse, MapZoneShapeType.Polygon, MapZoneShapeType.Tunnel }, zones.Select(z => z.ShapeType).ToArray());
            Assert.All(zones, z => Assert.Equal(3, z.IdGroup));

            Assert.Equal(new[] { 56.0, 38.0, 56.2, 38.4 }, new[] { zones[0].SouthLat, zones[0].WestLon, zones[0].NorthLat, zones[0].EastLon });
            Assert.Equal(Red, zones[0].Color);
            Assert.False(zones[0].IsVisible);
            Assert.Null(zones[0].Polygon);
            Assert.Null(zones[0].Tunnel);

            Assert.False(zones[1].IsAddressSearch);
            // Vertex order is kept as it stood in GeoPoints.
            Assert.Equal(new[] { 54.0, 36.0, 54.2, 36.1, 54.0, 36.2 }, zones[1].Polygon.Coordinates.SelectMany(p => new[] { p.Lat, p.Lon }));

            Assert.Equal(40, zones[2].Tunnel.Width);
            Assert.Equal(new[] { 53.0, 35.0, 53.3, 35.3 }, zones[2].Tunnel.Coordinates.SelectMany(p => new[] { p.Lat, p.Lon }));
        }
    }
}
