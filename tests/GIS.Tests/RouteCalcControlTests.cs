/*
 * Checks RouteCalcControl on the web map, loaded through a GisManager. With the start tool chosen,
 * a drag that pans the map must place no route point. A plain click must then place a single start
 * point at the geographic position of the clicked pixel.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using Xunit;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Controls;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;
using ZalbeNex.Routes;
using static GIS.Tests.LeftButton;

namespace GIS.Tests
{
    public class RouteCalcControlTests
    {
        [Fact]
        public void WithTheStartFlagPickedAClickOnTheWebMapPlacesTheStartThereAndADragThatPansTheMapPlacesNone()
        {
            // No firm's system tables here.
            IoC.Container.RegisterFactory<ISystemTablesWorker>(container => null);
            // The null worker registered just above is in place before the manager is built; the
            // web map is picked from the combo box's entries by its MapType.
            var gis = new GisManager(new List<IMapControl>(), new MapSettings(), null, new GisManagerSettings(), false);
            gis.LoadMap(gis.GisForm.MapsComboBox.Items.OfType<MapInfo>().Single(m => m.MapType == MapType.GoogleMaps));
            var map = gis.CurrentMapControl;
            using (var control = new RouteCalcControl())
            {
                control.SetGisManager(gis);
                var toolStrip = (ToolStrip)control.Controls.Find("routeToolStrip", true)[0];
                // The start tool is chosen by clicking its tool-strip button, as a user would.
                toolStrip.Items["setStartToolStripButton"].PerformClick();

                Mouse(map.Control, "OnMouseDown", 100, 100);
                Mouse(map.Control, "OnMouseMove", 160, 140);
                Mouse(map.Control, "OnMouseUp", 160, 140);
                // The drag from (100, 100) to (160, 140) must leave the route empty.
                Assert.Empty(control.RouteTrack.Points);

                Mouse(map.Control, "OnMouseDown", 200, 150);
                Mouse(map.Control, "OnMouseUp", 200, 150);
                var start = control.RouteTrack.Points.Cast<RouteTrackPoint>().Single();
                Assert.Equal(RouteTackPointType.Start, start.PointType);
                double lat, lon;
                map.Dev2Geo(200, 150, out lat, out lon);
                // Compared exactly with Dev2Geo of the same pixel after the click, so no rounding
                // may come between the click and the stored point.
                Assert.Equal(lat, start.Lat);
                Assert.Equal(lon, start.Lon);
            }
        }
    }
}
