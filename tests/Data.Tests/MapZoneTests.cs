/*
 * Writes a zone file holding one group with a rectangle and a triangle, plus an ungrouped ellipse,
 * then loads it back and checks point lookup and stored attributes. Each test writes its own temp
 * file and deletes it afterwards. A found name is the group and zone joined by a slash, the zone
 * alone when it has no group, or empty when no zone holds the point.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Media;
using Xunit;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;

namespace Data.Tests
{
    public class MapZoneTests
    {
        private static readonly Color Red = Color.FromArgb(255, 255, 0, 0);
        private static readonly Color Blue = Color.FromArgb(255, 0, 0, 255);

        private static string WriteZoneFile()
        {
            var file = new MapZoneFile(Path.GetTempFileName());
            var depots = new MapZoneGroup("Depots", Colors.LightGreen, true, true);
            depots.Zones.Add(new MapZone("North", MapZoneShapeType.Rectangle, 55.0, 37.0, 55.1, 37.2, Red, true, true, 1, 1));
            var triangle = new MapZone("Triangle", MapZoneShapeType.Polygon, 54.0, 36.0, 54.2, 36.2, Blue, true, true, 2, 1)
                               {
                                   Polygon = new PolygonZone
                                                 {
                                                     Coordinates = new List<LatLon>
                                                                       {
                                                                           new LatLon { Lat = 54.0, Lon = 36.0 },
                                                                           new LatLon { Lat = 54.0, Lon = 36.2 },
                                                                           new LatLon { Lat = 54.2, Lon = 36.0 }
                                                                       }
                                                 }
                               };
            depots.Zones.Add(triangle);
            file.Groups.Add(depots);
            file.Zones.Add(new MapZone("Lake", MapZoneShapeType.Ellipse, 56.0, 38.0, 56.2, 38.4, Blue, true, true, 3, 0));
            file.Save();
            return file.FilePath;
        }

        /// <summary>
        /// The coordinates pass through float before they reach the point.
        /// </summary>
        private static RoutePoint At(double lat, double lon)
        {
            return new RoutePoint { Lat = (float)lat, Lon = (float)lon };
        }

        /// <summary>
        /// Triangle: with vertices at (54, 36), (54, 36.2) and (54.2, 36), a point is inside when
        /// its offsets from (54, 36), each divided by 0.2, sum to at most 1. (54.05, 36.05) sums to
        /// 0.5 and (54.15, 36.15) to 1.5. Ellipse: centre (56.1, 38.2) and half-axes 0.1 and 0.2,
        /// so (56.19, 38.39) gives 0.81 + 0.9025 = 1.71, which is outside.
        /// </summary>
        [Theory]
        [InlineData(55.05, 37.1, "Depots/North")]
        [InlineData(55.05, 37.3, "")]
        [InlineData(54.05, 36.05, "Depots/Triangle")]
        [InlineData(54.15, 36.15, "")]          // inside the triangle's box, beyond its long side
        [InlineData(56.1, 38.2, "Lake")]
        [InlineData(56.19, 38.39, "")]          // inside the ellipse's box, in its corner
        public void PointIsFoundInsideOrOutsideTheZonesOfALoadedFile(double lat, double lon, string zoneName)
        {
            string path = WriteZoneFile();
            try
            {
                MapZoneFile file = MapZoneFile.Load(path);

                Assert.Equal(zoneName, file.FindZoneName(At(lat, lon)));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LoadedZonesKeepTheirGroupAndColor()
        {
            string path = WriteZoneFile();
            try
            {
                MapZoneFile file = MapZoneFile.Load(path);

                // Only the North rectangle is red, so id 1 must load as that zone. The colours are
                // compared channel by channel, without alpha.
                MapZone zone = file.GetZoneById(1);
                Assert.Equal("Depots", zone.GroupName);
                Assert.Equal(Red.R, zone.Color.R);
                Assert.Equal(Red.G, zone.Color.G);
                Assert.Equal(Red.B, zone.Color.B);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
