/*
 * Exercises GoogleMapsControl at 800 by 600 pixels. Reading CurScale and writing it straight back
 * must leave the zoom level unchanged. A left-button drag in zoom-window mode must zoom onto the
 * dragged box and centre the view on it. Mouse events come from LeftButton.Mouse, which invokes
 * the control's protected handlers.
 */
using System.Windows.Forms;
using GMap.NET;
using Xunit;
using ZalbeNex.GIS.GoogleMaps;
using ZalbeNex.GIS.Interface;
using static GIS.Tests.LeftButton;

namespace GIS.Tests
{
    public class GoogleMapsControlTests
    {
        [Fact]
        public void TheScaleReadOffAViewOfTheWebMapAndWrittenBackKeepsThatView()
        {
            using (var map = new GoogleMapsControl { Width = 800, Height = 600, Position = new PointLatLng(55.755, 37.6), Zoom = 17 })
            {
                // The overview, at zoom level 3.
                map.Overview();
                // The self-assignment sends the zoom out through the scale and back; any rounding
                // between the two would show as a changed level.
                map.CurScale = map.CurScale;
                Assert.Equal(3, map.Zoom);

                // Level 3 was checked just above, so the list skips it.
                foreach (var zoom in new[] { 2, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17 })
                {
                    map.Zoom = zoom;
                    map.CurScale = map.CurScale;
                    Assert.Equal(zoom, map.Zoom);
                }
            }
        }

        [Fact]
        public void ABoxDraggedWithTheLeftButtonInZoomWindowModeZoomsTheWebMapOntoItWithoutPanning()
        {
            using (var map = new GoogleMapsControl { Width = 800, Height = 600, Position = new PointLatLng(55.755, 37.6), Zoom = 12 })
            {
                map.MouseLeftType = GIS_MouseType.GIS_MouseTypeZoomWindow;
                double lat, lon;
                // The box runs from (400, 300) to (600, 500), so its centre is (500, 400); its
                // geographic position is read before the zoom changes.
                map.Dev2Geo(500, 400, out lat, out lon);

                Mouse(map, "OnMouseDown", 400, 300);
                Mouse(map, "OnMouseMove", 500, 380);
                Mouse(map, "OnMouseMove", 600, 500);
                Mouse(map, "OnMouseUp", 600, 500);

                // A box of 200 by 200 pixels in a view of 800 by 600 fits one level closer; the view is centred on the box.
                Assert.Equal(13, map.Zoom);
                Assert.InRange(map.Position.Lat, lat - 0.0001, lat + 0.0001);
                Assert.InRange(map.Position.Lng, lon - 0.0001, lon + 0.0001);
            }
        }
    }
}
