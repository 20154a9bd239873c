using GMap.NET;
using Xunit;
using ZalbeNex.GIS.GoogleMaps;

namespace GIS.Tests
{
    public class GoogleMapsControlTests
    {
        [Fact]
        public void TheScaleReadOffAWideViewOfTheWebMapAndWrittenBackKeepsThatView()
        {
            using (var map = new GoogleMapsControl { Width = 800, Height = 600, Position = new PointLatLng(55.755, 37.6), Zoom = 17 })
            {
                // The overview, at zoom level 3.
                map.Overview();
                map.CurScale = map.CurScale;
                Assert.Equal(3, map.Zoom);

                foreach (var zoom in new[] { 2, 4, 5, 6, 7 })
                {
                    map.Zoom = zoom;
                    map.CurScale = map.CurScale;
                    Assert.Equal(zoom, map.Zoom);
                }
            }
        }
    }
}
