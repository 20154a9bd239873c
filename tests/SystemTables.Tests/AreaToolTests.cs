using Scout.SystemTables.BusinessLogic.ZoneKit;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;
using Xunit;

namespace SystemTables.Tests
{
    public class AreaToolTests
    {
        private static GeoZone Zone(GeoZoneShapeType shape, int width, params double[] latLons)
        {
            var zone = new GeoZone { Shape = shape, SouthLat = 55, WestLon = 37, NorthLat = 56, EastLon = 38, Width = width };
            for (int i = 0; i < latLons.Length; i += 2)
                zone.GeoPoints.Add(new GeoPoint { Lat = latLons[i], Lon = latLons[i + 1] });
            return zone;
        }

        [Theory]
        // The box 55..56 N, 37..38 E: its border counts as inside.
        [InlineData(GeoZoneShapeType.Rectangle, 55.5, 37.5, true)]
        [InlineData(GeoZoneShapeType.Rectangle, 56.0, 38.0, true)]
        [InlineData(GeoZoneShapeType.Rectangle, 56.1, 37.5, false)]
        // The ellipse in that box: its top is inside, the box's corner is not.
        [InlineData(GeoZoneShapeType.Ellipse, 56.0, 37.5, true)]
        [InlineData(GeoZoneShapeType.Ellipse, 55.95, 37.05, false)]
        [InlineData(GeoZoneShapeType.Ellipse, 57.0, 37.5, false)]
        public void BoxAndEllipseZonesTakeThePointsWithinTheirBounds(GeoZoneShapeType shape, double lat, double lon, bool inside)
        {
            Assert.Equal(inside, Zone(shape, 0).CheckPointInZone(lat, lon));
        }

        [Theory]
        [InlineData(55.2, 37.2, true)]
        [InlineData(55.8, 37.8, false)]
        // On an edge and on a corner: inside.
        [InlineData(55.5, 37.0, true)]
        [InlineData(55.5, 37.5, true)]
        [InlineData(56.0, 37.0, true)]
        // Level with a corner, beside the triangle: outside.
        [InlineData(56.0, 36.5, false)]
        public void PolygonZoneTakesThePointsWithinItsOutline(double lat, double lon, bool inside)
        {
            var triangle = Zone(GeoZoneShapeType.Polygon, 0, 55, 37, 56, 37, 55, 38);
            Assert.Equal(inside, triangle.CheckPointInZone(lat, lon));
        }

        [Theory]
        // A 200 m wide corridor along 55.75 N: about 55 m off its line is inside, about 220 m is not.
        [InlineData(55.7505, 37.605, true)]
        [InlineData(55.7495, 37.605, true)]
        [InlineData(55.752, 37.605, false)]
        // Past the end of the line, though level with it: outside.
        [InlineData(55.75, 37.62, false)]
        public void TunnelZoneTakesThePointsWithinHalfItsWidthOfTheLine(double lat, double lon, bool inside)
        {
            var tunnel = Zone(GeoZoneShapeType.Tunnel, 200, 55.75, 37.60, 55.75, 37.61);
            Assert.Equal(inside, tunnel.CheckPointInZone(lat, lon));
        }

        [Fact]
        public void ZoneOfAnUnknownShapeHoldsNoPoint()
        {
            var zone = Zone(GeoZoneShapeType.Rectangle, 0);
            zone.ShapeType = 9;
            Assert.False(zone.CheckPointInZone(55.5, 37.5));
        }
    }
}
