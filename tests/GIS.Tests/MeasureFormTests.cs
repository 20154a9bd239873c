/*
 * Checks MeasureForm's ruler on a GoogleMapsControl. A press, move and release that drags the map
 * must add no point. Two clicks at the screen positions of two latitudes 0.01 degrees apart must
 * show the distance in metres.
 */
using System.Windows.Forms;
using GMap.NET;
using Xunit;
using ZalbeNex.GIS.Controls.Forms;
using ZalbeNex.GIS.GoogleMaps;
using static GIS.Tests.LeftButton;

namespace GIS.Tests
{
    public class MeasureFormTests
    {
        [Fact]
        public void TheRulerShowsTheDistanceBetweenTheTwoPointsClickedOnTheMapAndTakesNoneWhereTheMapIsDraggedToPanIt()
        {
            using (var map = new GoogleMapsControl { Width = 800, Height = 600, Position = new PointLatLng(55.755, 37.6), Zoom = 17 })
            using (var button = new ToolStripButton { Checked = true })
            using (var form = new MeasureForm(map, button))
            {
                Mouse(map, "OnMouseDown", 100, 100);
                Mouse(map, "OnMouseMove", 160, 140);
                Mouse(map, "OnMouseUp", 160, 140);

                int x, y;
                // Positions are converted after the drag, because the drag has already panned the
                // map.
                map.Geo2Dev(55.75, 37.6, out x, out y);
                Mouse(map, "OnMouseDown", x, y);
                Mouse(map, "OnMouseUp", x, y);
                map.Geo2Dev(55.76, 37.6, out x, out y);
                Mouse(map, "OnMouseDown", x, y);
                Mouse(map, "OnMouseUp", x, y);

                // 0.01 degrees of a meridian is 1112 m, give or take the metre of a pixel at this zoom.
                var distance = form.Controls.Find("lblDistance", true)[0].Text;
                Assert.EndsWith(" м", distance);
                // The text before the space is parsed as an int, so the distance must be shown in
                // whole metres.
                Assert.InRange(int.Parse(distance.Split(' ')[0]), 1111, 1113);
            }
        }
    }
}
