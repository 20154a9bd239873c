/*
 * Tests TunnelStageManager, which turns a geographic track and a zone width into screen shapes. It
 * covers the corridor for a straight track, the junction stages added at turns, and the drawing of
 * zones and points. Tracks are projected by a fixed linear Geo2Dev, so the expected pixel
 * positions can be worked out by hand. Stages are checked by their type sequence, their cross type
 * and the corners a junction shares with its neighbours.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Scout.SystemTables.BusinessLogic.TunnelZoneBussinessObjects;
using Scout.SystemTables.BusinessObjects;
using Xunit;
using ZalbeNex.GIS.Common.TunnelZoneKit;

namespace GIS.Tests
{
    public class TunnelStageManagerTests
    {
        // A screen of 100000 pixels per degree, north up, west edge at 37.5.
        private static void Geo2Dev(double lat, double lon, out int x, out int y)
        {
            // Example: longitude 37.60 gives x = 0.1 × 100000 = 10000 and 37.61 gives 11000;
            // latitude 55.75 gives y = 0.25 × 100000 = 25000, and higher latitudes give smaller y.
            x = (int)System.Math.Round((lon - 37.5) * 100000);
            y = (int)System.Math.Round((56 - lat) * 100000);
        }

        private static TunnelStageManager Tunnel(int width, params double[] latLons)
        {
            var track = new List<GeoPoint>();
            // The arguments are read as latitude, longitude pairs, so their count must be even.
            for (int i = 0; i < latLons.Length; i += 2)
                track.Add(new GeoPoint { Lat = latLons[i], Lon = latLons[i + 1] });
            return new TunnelStageManager(track, Geo2Dev, width);
        }

        [Fact]
        public void StraightTrackIsDrawnAsACorridorOfTheZoneWidth()
        {
            var tunnel = Tunnel(100, 55.75, 37.60, 55.75, 37.61);

            var block = tunnel.Shapes.Single().Points.Select(p => p.Location).ToList();
            // A single straight segment gives one four-cornered shape.
            Assert.Equal(4, block.Count);
            // 0.01 degrees of longitude at 55.75 N is about 627 m and 1000 pixels here: 100 m is about 160 pixels.
            float height = block.Max(p => p.Y) - block.Min(p => p.Y);
            Assert.InRange(height, 155, 165);
            // The corridor starts and ends exactly at the track's end x values, 10000 and 11000,
            // with no extension past them.
            Assert.Equal(10000f, block.Min(p => p.X));
            Assert.Equal(11000f, block.Max(p => p.X));

            using (var bitmap = new Bitmap(200, 400))
            using (var g = Graphics.FromImage(bitmap))
            {
                // The translation puts screen point (10400, 24800) at the bitmap's origin. Bitmap
                // (100, 240) is then screen (10500, 25040), inside the band around y 25000 that
                // spans about 24920 to 25080. Bitmap (100, 20) is screen (10500, 24820), above the
                // band.
                g.TranslateTransform(-10400, -24800);
                tunnel.DrawTunnelZone(g, Brushes.Red, Pens.Blue, 5, 5);
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 240).ToArgb());
                // An ARGB value of 0 means the pixel was never drawn on.
                Assert.Equal(0, bitmap.GetPixel(100, 20).ToArgb());
            }
        }

        [Fact]
        public void AWideTunnelPointIsDrawnAsAnEllipseCentredOnThePoint()
        {
            var tunnel = Tunnel(100, 55.75, 37.60, 55.75, 37.61);

            using (var bitmap = new Bitmap(100, 100))
            using (var g = Graphics.FromImage(bitmap))
            {
                // The point at (50, 50) is turned into a tunnel point and drawn 40 wide and 10
                // high.
                tunnel.DrawTunnelPoint(g, Pens.Blue, new PointF(50, 50).CreateTunnelPoint(), 40, 10);

                // The bounds start outside the bitmap, so the first pixel with nonzero alpha
                // replaces all four values.
                int minX = 100, maxX = -1, minY = 100, maxY = -1;
                for (int x = 0; x < 100; x++)
                    for (int y = 0; y < 100; y++)
                        if (bitmap.GetPixel(x, y).A != 0)
                        {
                            minX = System.Math.Min(minX, x);
                            maxX = System.Math.Max(maxX, x);
                            minY = System.Math.Min(minY, y);
                            maxY = System.Math.Max(maxY, y);
                        }
                // 40 wide and 10 high about (50, 50): from (30, 45) to (70, 55).
                Assert.InRange(minX, 29, 31);
                // One pixel of slack each way around the expected edges.
                Assert.InRange(maxX, 69, 71);
                Assert.InRange(minY, 44, 46);
                Assert.InRange(maxY, 54, 56);
            }
        }

        [Theory]
        [InlineData(55.76, CrossType.RightTopToInternal, PointType.RightTop, PointType.LeftTop)]
        [InlineData(55.74, CrossType.RightTopToExternal, PointType.RightBottom, PointType.LeftBottom)]
        public void TurnAddsAJunctionWhoseInnerCornersMeet(double endLat, CrossType cross, PointType before, PointType after)
        {
            // The track runs 0.01 degrees east, then turns at a right angle north (55.76) or south
            // (55.74) along the same longitude.
            var tunnel = Tunnel(100, 55.75, 37.60, 55.75, 37.61, endLat, 37.61);

            // Each segment gives a Left and a Right stage; the turn adds one Additional stage
            // between the two pairs.
            Assert.Equal(new[] { StageType.Left, StageType.Right, StageType.Additional, StageType.Left, StageType.Right },
                         tunnel.Stages.Select(s => s.StageType).ToArray());
            Assert.Equal(cross, tunnel.Stages[1].CrossType);
            // The Additional stage's internal point must equal the corner before the turn in stage
            // 1 and the corner after it in stage 3, so the inner edges meet; which corner types
            // those are depends on the direction of the turn.
            var inner = tunnel.Stages[2].GetInternalPoint().Location;
            Assert.Equal(inner, tunnel.Stages[1].Points.Single(p => p.Type == before).Location);
            Assert.Equal(inner, tunnel.Stages[3].Points.Single(p => p.Type == after).Location);
            Assert.Equal(4, tunnel.Shapes.Count);
        }

        [Theory]
        [InlineData(55.76, CrossType.RightTopToInternal, PointType.RightTop, PointType.LeftTop)]
        [InlineData(55.74, CrossType.RightTopToExternal, PointType.RightBottom, PointType.LeftBottom)]
        public void TurnAfterAStraightJunctionGetsItsOwnSide(double endLat, CrossType cross, PointType before, PointType after)
        {
            // The straight middle point at 37.61 adds a Left and Right pair with no Additional
            // stage; the turn at 37.62 then puts its junction at index 4, and the same checks
            // apply two stages later.
            var tunnel = Tunnel(100, 55.75, 37.60, 55.75, 37.61, 55.75, 37.62, endLat, 37.62);

            Assert.Equal(new[] { StageType.Left, StageType.Right, StageType.Left, StageType.Right, StageType.Additional, StageType.Left, StageType.Right },
                         tunnel.Stages.Select(s => s.StageType).ToArray());
            Assert.Equal(cross, tunnel.Stages[3].CrossType);
            var inner = tunnel.Stages[4].GetInternalPoint().Location;
            Assert.Equal(inner, tunnel.Stages[3].Points.Single(p => p.Type == before).Location);
            Assert.Equal(inner, tunnel.Stages[5].Points.Single(p => p.Type == after).Location);
        }
    }
}
