/*
 * Drives a GisManager that has no system tables worker. It selects the GoogleMaps plug-in in the
 * map window, hands the manager one rectangle zone, and opens an extra monitoring window that
 * follows a vehicle. At zoom 12 and 14 it draws the zones into a bitmap and compares the
 * rectangle's corners with pixel positions that GeoHelper computes for the same centre and size.
 * It then checks that the followed vehicle sits at the middle of its own map with an amber label
 * just below it. The following map is a second instance of the main map's type, sized to match it,
 * so both checks share one size.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GMap.NET.WindowsForms;
using Scout.Common.Libraries.MicrosoftUnity;
using GeoZone = Scout.SystemTables.BusinessObjects.GeoZone;
using GeoZoneGroup = Scout.SystemTables.BusinessObjects.GeoZoneGroup;
using Scout.SystemTables.Enums;
using Unity;
using Xunit;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Controls;
using ZalbeNex.GIS.Controls.Forms;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;

namespace GIS.Tests
{
    public class GisManagerTests
    {
        [Fact]
        public void AZoneIsDrawnWhereTheProjectionPutsItAndAFollowedVehicleAtTheMiddleOfItsMapAtTwoZoomLevels()
        {
            // No firm's system tables: the zones are handed to the manager here.
            IoC.Container.RegisterFactory<ISystemTablesWorker>(container => null);
            var gis = new GisManager(new List<IMapControl>(), new MapSettings(), null, new GisManagerSettings(), false);
            // The plug-ins on the other engines are found there too: the web map is picked in the map window's list.
            gis.GisForm.MapsComboBox.SelectedItem = gis.GisForm.MapsComboBox.Items.OfType<MapInfo>().Single(m => m.MapType == MapType.GoogleMaps);
            // Selecting the combo box item makes that map the current map control, as the next two
            // assertions confirm.
            var map = gis.CurrentMapControl;
            // The web map, found beside the tests by GisPluginManager, is loaded into the map window.
            Assert.Equal("GoogleMaps", ((IGisPlugin)map).PluginName);
            // The map's control is placed directly on the map window form.
            Assert.Same(gis.GisForm, map.Control.Parent);

            // The box is 0.01 degrees tall and 0.02 degrees wide, centred on 55.745, 37.61, the
            // centre the map is set to below.
            var zone = new GeoZone { Name = "Depot", Shape = GeoZoneShapeType.Rectangle, SouthLat = 55.74, WestLon = 37.60, NorthLat = 55.75, EastLon = 37.62,
                                     ArgbColor = Color.Blue.ToArgb(), Visible = true };
            var group = new GeoZoneGroup();
            group.GeoZones.Add(zone);
            gis.GeoZoneGroupCollection = new List<GeoZoneGroup> { group };

            var vehicle = new Vehicle { GosNumber = "A123BC", Params = new VehicleParams(), Terminal = new Terminal { SerialNo = "1001" } };
            vehicle.Terminal.LastPoint = new RoutePoint { Lat = 55.70, Lon = 37.50 };
            // Activator needs a public parameterless constructor on the map type. The new instance
            // keeps its own view, separate from the main map.
            var followingMap = (IMapControl)System.Activator.CreateInstance(map.GetType());
            gis.AddMonitoringWindow(new AdditionalMonitoringForm(followingMap, vehicle));
            // The vehicle moves: its window follows it.
            vehicle.Terminal.LastPoint = new RoutePoint { Lat = 55.76, Lon = 37.64 };
            // Called after LastPoint changes. The centring check below expects the following map
            // to move to the new point 55.76, 37.64.
            gis.UpdateNewWindowMonitors(vehicle.Terminal);

            // The map fills the map window.
            gis.GisForm.Size = new Size(400, 340);
            // ClientSize is read after the form is resized. The bitmap and the following map thus
            // take the size the map reaches inside the 400 by 340 window.
            var size = map.ClientSize;
            followingMap.Control.Size = size;
            map.SetGeoCenter(55.745, 37.61);
            foreach (var zoom in new[] { 12, 14 })
            {
                ((GMapControl)map.Control).Zoom = zoom;
                using (var bitmap = new Bitmap(size.Width, size.Height))
                {
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        gis.DrawGeoZones(g);
                    }
                    // GetLeftTop gives the world pixel of the map's top-left corner for this
                    // centre, size and zoom. Subtracting it from the corners' world pixels turns
                    // them into bitmap pixels.
                    var leftTop = GeoHelper.GetLeftTop(size, new GMap.NET.PointLatLng(55.745, 37.61), zoom);
                    var northWest = GeoHelper.FromLatLngToPixel(55.75, 37.60, zoom);
                    var southEast = GeoHelper.FromLatLngToPixel(55.74, 37.62, zoom);
                    northWest.Offset(-leftTop.X, -leftTop.Y);
                    southEast.Offset(-leftTop.X, -leftTop.Y);
                    // Two pixels inside each corner must be the zone's blue. Two pixels outside
                    // must keep alpha 0, because a new Bitmap starts fully transparent and nothing
                    // was drawn there.
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(northWest.X + 2, northWest.Y + 2).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(southEast.X - 2, southEast.Y - 2).ToArgb());
                    Assert.Equal(0, bitmap.GetPixel(northWest.X - 2, northWest.Y - 2).A);
                    Assert.Equal(0, bitmap.GetPixel(southEast.X + 2, southEast.Y + 2).A);
                }

                // The vehicle is drawn at the middle of the following map, its number on an amber label just below it.
                ((GMapControl)followingMap.Control).Zoom = zoom;
                int x, y;
                followingMap.Geo2Dev(55.76, 37.64, out x, out y);
                // One pixel either side allows for rounding when the size is odd or the projected
                // position is fractional.
                Assert.InRange(x, size.Width / 2 - 1, size.Width / 2 + 1);
                Assert.InRange(y, size.Height / 2 - 1, size.Height / 2 + 1);
                using (var bitmap = ((GMapControl)followingMap.Control).GetBitmap())
                {
                    var amber = Color.FromArgb(255, 190, 0).ToArgb();
                    // Collects the rows holding any pixel of exactly 255, 190, 0. The first and
                    // last of them give the label's vertical extent.
                    var amberRows = Enumerable.Range(0, size.Height)
                                              .Where(row => Enumerable.Range(0, size.Width).Any(column => bitmap.GetPixel(column, row).ToArgb() == amber))
                                              .ToList();
                    Assert.NotEmpty(amberRows);
                    // The label must start 1 to 4 pixels below the vehicle's point and end 5 to 30
                    // pixels below it, so it hangs under the vehicle.
                    Assert.InRange(amberRows.First(), y + 1, y + 4);
                    Assert.InRange(amberRows.Last(), y + 5, y + 30);
                }
            }
        }
    }
}
