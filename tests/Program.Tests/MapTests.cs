/*
 * Starts MainForm over a new Firebird database, with a rectangular address-search zone written to
 * the system tables of the empty firm GUID. It checks that the GisManager is in the IoC container
 * and docked in the main docking manager, with the web map chosen as the map control. A click
 * simulated at the map centre must show coordinates and the zone as address in the status strip.
 * The zone must be drawn in LightGreen, and a vehicle's monitoring window must get a second web
 * map. Running the form's closing handler must write the proxy to GoogleMapsConfig.xml. The
 * database and the firm's repository file are removed at the end.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using GMap.NET.WindowsForms;
using Scout.Common.Libraries.MicrosoftUnity;
using GeoZone = Scout.SystemTables.BusinessObjects.GeoZone;
using GeoZoneGroup = Scout.SystemTables.BusinessObjects.GeoZoneGroup;
using Scout.SystemTables.Enums;
using Scout.SystemTables.Repository;
using Unity;
using Xunit;
using ZalbeNex;
using ZalbeNex.Core;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ZalbeNex.GIS.Controls;
using ZalbeNex.GIS.Controls.Forms;
using ZalbeNex.GIS.Interface;

namespace Program.Tests
{
    public class MapTests
    {
        [Fact]
        public void BehindTheLicenceCheckTheMainWindowDocksTheMapWindowWithTheWebMapFoundBesideTheProgram()
        {
            if (OwnProcess.Ran(this, nameof(BehindTheLicenceCheckTheMainWindowDocksTheMapWindowWithTheWebMapFoundBesideTheProgram)))
            {
                return;
            }
            // Same shared temporary folder as the main window tests, opened to every user when
            // first made.
            var folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Program.Tests");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                Process.Start("chmod", "777 \"" + folder + "\"").WaitForExit();
            }
            var path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".fdb");
            var connection = KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", path);
            // The firm's system tables (with no server to take them from, those of no firm) hold an address zone.
            var zone = new GeoZone { Name = "Depot", Shape = GeoZoneShapeType.Rectangle, SouthLat = 55, WestLon = 37, NorthLat = 56, EastLon = 38,
                                     Visible = true, IsAddressSearch = true };
            try
            {
                DatabaseChangeState state;
                string error;
                Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", path, false, false, out state, out error));
                using (var factory = new RepositoryFactory(Guid.Empty))
                {
                    var group = new GeoZoneGroup { Name = "Depots", IsAddressSearch = true };
                    // The zone points to its group through the group's UniqueId, so the link is
                    // set before either is written.
                    zone.GeoZoneGroupId = group.UniqueId;
                    factory.GetGeoZoneGroupRepository().WriteObject(group, 7);
                    factory.GetGeoZoneRepository().WriteObject(zone, 7);
                }

                var config = Config.Instance;
                config.DatabaseServerType = ServerType.TcpIp;
                config.DatabaseServerName = "localhost";
                config.DatabasePath = path;
                config.LoginManagerSettings.UseLoginManager = false;
                // The default answer closes each window that opens.
                using (new Dialogs())
                using (var form = new MainForm())
                {
                    Assert.True(form.Initialize());

                    var gis = (GisManager)form.GisManager;
                    // The Resident map plug-in is found there too: the web map is picked in the map window's list.
                    gis.GisForm.MapsComboBox.SelectedItem = gis.GisForm.MapsComboBox.Items.OfType<ZalbeNex.GIS.Maps.MapInfo>()
                                                               .Single(m => m.MapType == ZalbeNex.GIS.MapType.GoogleMaps);
                    Assert.Same(gis, IoC.Container.Resolve<IGisManager>());
                    Assert.Same(form.DockingManager, gis.GisForm.DockManager);
                    Assert.Equal("GoogleMaps", ((IGisPlugin)form.MapControl).PluginName);
                    Assert.Contains((IGisPlugin)form.MapControl, gis.GisPlugins);
                    // The web map control is hosted directly in the map window.
                    Assert.Same(gis.GisForm, form.MapControl.Control.Parent);

                    // The mouse over the map: the coordinates under it as it moves, the address (here the zone) where
                    // the left button is released.
                    form.MapControl.CurScale = 4000;
                    // The map is centred on the middle of the zone, 55.5, 37.5. Geo2Dev gives that
                    // point's pixel, where the mouse is then moved, pressed and released.
                    form.MapControl.SetGeoCenter(55.5, 37.5);
                    int x, y;
                    form.MapControl.Geo2Dev(55.5, 37.5, out x, out y);
                    Mouse(form.MapControl.Control, "OnMouseMove", MouseButtons.None, x, y);
                    Mouse(form.MapControl.Control, "OnMouseDown", MouseButtons.Left, x, y);
                    Mouse(form.MapControl.Control, "OnMouseUp", MouseButtons.Left, x, y);
                    var statusStrip = (StatusStrip)form.Controls.Find("MapStatusStrip", false)[0];
                    // The label is split on spaces and commas, and its last two pieces are read as
                    // latitude and longitude, each within 0.001 of the centre.
                    var latLon = statusStrip.Items["tsslLatLon"].Text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    Assert.InRange(double.Parse(latLon[latLon.Length - 2], CultureInfo.InvariantCulture), 55.499, 55.501);
                    Assert.InRange(double.Parse(latLon[latLon.Length - 1], CultureInfo.InvariantCulture), 37.499, 37.501);
                    Assert.EndsWith("Depot", statusStrip.Items["tsslAddress"].Text);

                    // The map shows the firm's zone.
                    using (var bitmap = ((GMapControl)form.MapControl.Control).GetBitmap())
                    {
                        // The pixel 30 right and 30 down from the centre is expected inside the
                        // one-degree rectangle and painted LightGreen.
                        Assert.Equal(System.Drawing.Color.LightGreen.ToArgb(), bitmap.GetPixel(x + 30, y + 30).ToArgb());
                    }

                    // A window of its own follows a vehicle, on a second web map.
                    form.AddMonitoringWindow(new Vehicle { GosNumber = "A123BC", Params = new VehicleParams(), Terminal = new Terminal() });
                    var monitor = form.DockingManager.DockWindows.OfType<AdditionalMonitoringForm>().Single();
                    Assert.Equal("GoogleMaps", ((IGisPlugin)monitor.MapControl).PluginName);
                    // The vehicle's window has its own map control, not the main one.
                    Assert.NotSame(form.MapControl, monitor.MapControl);

                    // Closing saves the map's settings: the web map's takes the program's proxy.
                    config.NetworkSettings.ProxyHost = "proxy.example";
                    // OnFormClosed is invoked through reflection, so the closing handlers run
                    // without closing the form, which the using block disposes.
                    typeof(Form).GetMethod("OnFormClosed", BindingFlags.NonPublic | BindingFlags.Instance)
                                .Invoke(form, new object[] { new FormClosedEventArgs(CloseReason.UserClosing) });
                    // The web map's settings file is read from the application's base directory.
                    Assert.Contains("<ProxyHost>proxy.example</ProxyHost>", File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "GoogleMapsConfig.xml"));
                }
            }
            finally
            {
                // Pooled connections are cleared before the drop, and the repository file of the
                // empty firm GUID is deleted too.
                FbConnection.ClearAllPools();
                FbConnection.DropDatabase(connection.ToString());
                File.Delete(RepositoryFactory.GetDbNameByFirmGuid(Guid.Empty));
            }
        }

        /// <summary>
        /// Calls a protected mouse handler of the control by name with a single click at x, y and
        /// no wheel delta, as the control would on a real mouse event.
        /// </summary>
        private static void Mouse(Control control, string method, MouseButtons button, int x, int y)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                           .Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }
    }
}
