/*
 * Opens a Resident map through the GIS manager, with its COM classes registered in a private Mono
 * registry and its map file and settings written on the spot. The test then checks the mapping
 * between geographic and screen coordinates, that a mouse press reaches the manager, and that the
 * manager's self-drawing lands at the computed pixel. The settings file is deleted at the end.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Axwmclient;
using Microsoft.Win32;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using Xunit;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Controls;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;
using ZalbeNex.GIS.Resident;

namespace Program.Tests
{
    public class ResidentMapTests
    {
        [Fact]
        public void ResidentsMapThroughItsComServerOpensItsFileAndPointsMouseAndDrawingOverItLandWhereTheyShould()
        {
            if (OwnProcess.Ran(this, nameof(ResidentsMapThroughItsComServerOpensItsFileAndPointsMouseAndDrawingOverItLandWhereTheyShould)))
            {
                return;
            }
            var folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Program.Tests.Resident");
            Directory.CreateDirectory(folder);
            // The component and its COM server registered, in this process's own registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(folder, "registry"));
            var server = Path.Combine(folder, "wmclient.dll");
            File.WriteAllText(server, "");
            // Both class ids are registered with the same empty file as their in-process server.
            foreach (var clsid in new[] { "{C37EB2D7-C445-4D25-9B81-3ACA09F9BC74}", "{54F3578F-1DD5-4CF7-960B-F3F2FDE14619}" })
            {
                using (var key = Registry.ClassesRoot.CreateSubKey(@"CLSID\" + clsid + @"\InprocServer32"))
                {
                    key.SetValue(null, server);
                }
            }
            var mapFile = Path.Combine(folder, "Spb.mpr");
            File.WriteAllText(mapFile, "");
            var configFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ResidentMapControl.xml");
            // The config names the map file as the current map and lists it under the name that
            // the combo box selects below.
            var config = new ResidentMapsConfig { FileName = configFile, TxNetMode = wmclient.TxNetMode.nmOLE, MapCurr = mapFile };
            config.Maps.Add(new MapInfo("Санкт-Петербург", MapType.Resident, mapFile));
            config.Save();
            try
            {
                // A factory that returns null is registered for ISystemTablesWorker before the GIS
                // manager is built.
                IoC.Container.RegisterFactory<ISystemTablesWorker>(container => null);
                var gis = new GisManager(new List<IMapControl>(), new MapSettings(), null, new GisManagerSettings(), false);
                // Selecting the map in the combo box makes the Resident control the manager's
                // current map control.
                gis.GisForm.MapsComboBox.SelectedItem = gis.GisForm.MapsComboBox.Items.OfType<MapInfo>().Single(m => m.Name == "Санкт-Петербург");
                var resident = gis.CurrentMapControl;
                Assert.Equal("Resident", ((IGisPlugin)resident).PluginName);
                var engine = resident.Control.Controls.OfType<AxWMClientX>().Single();
                Assert.True(engine.Active);
                Assert.Equal(mapFile, engine.MPR);

                // The size and scale are fixed first, so the centre and distance checks below have
                // known values.
                gis.GisForm.Size = new Size(500, 400);
                resident.CurScale = 10000;
                resident.SetGeoCenter(59.94, 30.31);
                int x, y;
                resident.Geo2Dev(59.94, 30.31, out x, out y);
                // The geographic centre maps to the middle of the client area, within one pixel.
                Assert.InRange(x, engine.ClientSize.Width / 2 - 1, engine.ClientSize.Width / 2 + 1);
                Assert.InRange(y, engine.ClientSize.Height / 2 - 1, engine.ClientSize.Height / 2 + 1);
                // 1:10000 on the screen: 100 pixels of 0.26 mm are 265 m of the ground.
                double lat, lon;
                resident.Dev2Geo(x + 100, y, out lat, out lon);
                Assert.InRange(lat, 59.9399, 59.9401);
                // CalcStage's result must fall between 0.260 and 0.270, around the 265 m above.
                Assert.InRange(Scout.Common.Geo.GeoHelper.CalcStage(59.94, 30.31, lat, lon), 0.260, 0.270);

                // The mouse pressed on the map reaches the GIS manager at that point.
                MouseActionEventArgs pressed = null;
                gis.MouseAction += (sender, e) => pressed = e;
                // OnMouseDown is protected, so it is invoked by reflection, 100 pixels right of
                // the centre.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                               .Invoke(engine, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x + 100, y, 0) });
                Assert.Equal(GIS_MouseAction.GIS_LButtonDown, pressed.action);
                Assert.Equal(x + 100, pressed.x);

                // What the program draws over the map for a point lands at the point.
                gis.SelfDraw += (sender, e) =>
                {
                    int px, py;
                    ((IMapControl)sender).Geo2Dev(59.941, 30.312, out px, out py);
                    e.Graphics.FillRectangle(Brushes.Red, px - 2, py - 2, 5, 5);
                };
                int rx, ry;
                // This is the target pixel, computed the same way as in the SelfDraw handler.
                resident.Geo2Dev(59.941, 30.312, out rx, out ry);
                using (var bitmap = new Bitmap(engine.ClientSize.Width, engine.ClientSize.Height))
                {
                    using (var g = Graphics.FromImage(bitmap))
                    {
                        // Painting into the bitmap runs the SelfDraw handler. Its 5 by 5 square
                        // spans px - 2 to px + 2, so (rx, ry) is red while (rx + 4, ry + 4) lies
                        // outside it.
                        typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                                       .Invoke(engine, new object[] { new PaintEventArgs(g, engine.ClientRectangle) });
                    }
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(rx, ry).ToArgb());
                    Assert.NotEqual(Color.Red.ToArgb(), bitmap.GetPixel(rx + 4, ry + 4).ToArgb());
                }
            }
            finally
            {
                // The config was written in the base directory, so it is deleted even when an
                // assertion fails.
                File.Delete(configFile);
            }
        }
    }
}
