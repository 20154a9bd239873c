/*
 * Tests the GIS manager and its map plug-ins against the real plug-in assemblies. It covers which
 * plug-ins load, switching maps through the map window's combo box, and the Ingit engine's routes,
 * address search and point naming. It also checks Ingit's geographic frame on both sides of zero,
 * the Resident settings file, and what the manager does with a map it cannot show. Most tests
 * build their manager through Manager, which first registers a null system-tables worker in the
 * shared IoC container. Ingit data comes from OpenMap, which loads rows through an engine table
 * onto an empty map file.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using Xunit;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Controls;
using ZalbeNex.GIS.GoogleMaps;
using ZalbeNex.GIS.Ingit;
using ZalbeNex.GIS.Ingit.GWX6;
using ZalbeNex.GIS.Ingit.GWX6.AxGWX6Lib;
using ZalbeNex.GIS.Interface;
using ZalbeNex.GIS.Maps;
using ZalbeNex.GIS.Resident;

namespace GIS.Tests
{
    public class MapPluginsTests
    {
        /// <summary>
        /// Registers the worker before the manager is built, so resolving ISystemTablesWorker
        /// yields null.
        /// </summary>
        private static GisManager Manager()
        {
            // No firm's system tables here.
            IoC.Container.RegisterFactory<ISystemTablesWorker>(container => null);
            // An empty list of map controls and default settings: the plug-ins listed are those
            // the manager finds by itself.
            return new GisManager(new List<IMapControl>(), new MapSettings(), null, new GisManagerSettings(), false);
        }

        [Fact]
        public void TheMapPluginsFoundBesideTheProgramAreShownInTheMapWindowInTurnAndTheWebMapAgain()
        {
            var gis = Manager();
            var names = gis.GisPlugins.Select(p => p.PluginName).ToList();
            Assert.Contains("GoogleMaps", names);
            Assert.Contains("Ingit", names);
            Assert.Contains("Resident", names);

            // The order ends on GoogleMaps, so the web map is shown again last. Each map is chosen
            // through the combo box's SelectedItem, and that choice must make the plug-in current
            // and parent its control to the map window.
            foreach (var plugin in new[] { "Ingit", "Resident", "GoogleMaps" })
            {
                var control = (IMapControl)gis.GisPlugins.Single(p => p.PluginName == plugin);
                // Each plug-in's entry is found by its MapType; Single fails if the combo box
                // lists none or more than one.
                var map = gis.GisForm.MapsComboBox.Items.OfType<MapInfo>().Single(m => m.MapType == control.MapType);
                gis.GisForm.MapsComboBox.SelectedItem = map;
                Assert.Same(control, gis.CurrentMapControl);
                Assert.Same(gis.GisForm, control.Control.Parent);
            }
            // After switching away and back, exactly one GoogleMapsControl must sit among the
            // window's controls.
            Assert.Single(gis.GisForm.Controls.OfType<GoogleMapsControl>());
        }
    
        /// <summary>
        /// Opens a map file on the Ingit map and gives its engine objects (class, text, address, latitude,
        /// longitude) as the engine loads a table onto a map.
        /// </summary>
        private static void OpenMap(IMapControl ingit, params object[][] objects)
        {
            // One fixed temporary file is emptied and reused on every call, then handed to the
            // engine through MapName.
            var path = Path.Combine(Path.GetTempPath(), "ZalbeNex.GIS.Tests.gwt");
            File.WriteAllText(path, "");
            ingit.MapName = path;
            var map = (AxGWControl)ingit.Control;
            var table = (IGWTable)map.CreateGWTable();
            // Five string columns in the order the object arrays follow: setValue writes element i
            // to column i.
            foreach (var column in new[] { "Alias", "Text", "Address", "Lat", "Lon" })
            {
                table.addColumn("string", column, column);
            }
            foreach (var o in objects)
            {
                // addNew starts a row, which the following setValue calls fill.
                table.addNew();
                for (int i = 0; i < o.Length; i++)
                {
                    table.setValue(o[i], i);
                }
            }
            // Table2Map is called with empty strings and must report GWX_Ok, so a loading failure
            // stops the test here rather than later.
            Assert.Equal(GWX_Errors.GWX_Ok, map.Table2Map("", "", table));
        }

        [Fact]
        public void TheIngitMapBuildsARouteOfStraightLegsThroughItsPointsTheirEndsNamedByTheNearestAddresses()
        {
            // The control is built directly, without a manager, and given two house objects.
            var ingit = new IngitMapControl();
            OpenMap(ingit, new object[] { "HOUSE", "", "Тверская ул., 1", 55.757, 37.613 }, new object[] { "HOUSE", "", "Арбат ул., 10", 55.750, 37.590 });

            // As the route window asks: a leg from one point to the next.
            var route = ingit.CreateGWRoute("");
            route.DeletePoints();
            // Both route points lie about 0.0001 degrees off the two houses, so the names at the
            // leg's ends must come from a nearest-address lookup.
            route.AddPoint(55.7571, 37.6131, GIS_RoutePointType.GIS_RoutePointStart, "0", 4);
            route.AddPoint(55.7499, 37.5901, GIS_RoutePointType.GIS_RoutePointFinish, "1", 5);
            route.CalculateRoute();
            var legs = route.GetRoute();

            // Two points give exactly one leg row.
            var leg = legs.Rows.Cast<DataRow>().Single();
            // Column 3 must hold 5, the last argument passed for the finish point.
            Assert.Equal(5, (int)leg[3]);
            // In tenths of a metre: the route window shows it divided by 10000, in kilometres.
            var km = Scout.Common.Geo.GeoHelper.CalcStage(55.7571, 37.6131, 55.7499, 37.5901);
            // Column 5 divided by 10000 must be within 1 percent of CalcStage's straight-line
            // kilometres, so a straight leg is expected rather than a road route.
            Assert.InRange((int)leg[5] / 10000.0, km * 0.99, km * 1.01);
            // Column 7 holds the leg's path as a table of rows: latitude, longitude and the
            // nearest address at each end.
            var path = (DataTable)leg[7];
            Assert.Equal(new object[] { 55.7571, 37.6131, "Тверская ул., 1" }, path.Rows[0].ItemArray);
            Assert.Equal(new object[] { 55.7499, 37.5901, "Арбат ул., 10" }, path.Rows[1].ItemArray);
        }

        [Fact]
        public void OnTheIngitMapAnAddressIsFoundWhereTheMapHasItAndAPointIsNamedByItsNearestAddress()
        {
            var gis = Manager();
            // Internal geocoding is turned off so lookups go to the map engine; the map is loaded
            // through the manager before its file is opened.
            gis.Settings.UseInternalGeocoding = false;
            var ingit = (IMapControl)gis.GisPlugins.Single(p => p.PluginName == "Ingit");
            gis.LoadMap(gis.GisForm.MapsComboBox.Items.OfType<MapInfo>().Single(m => m.MapType == MapType.Ingit));
            OpenMap(ingit, new object[] { "HOUSE", "", "Тверская ул., 1", 55.757, 37.613 }, new object[] { "HOUSE", "", "Арбат ул., 10", 55.750, 37.590 });

            double lat, lon;
            // SearchAddress is expected to return 1 with the object's exact coordinates for an
            // address on the map, and 0 for one it lacks.
            Assert.Equal(1, ingit.SearchAddress("Арбат ул., 10", out lat, out lon));
            Assert.Equal(55.750, lat);
            Assert.Equal(37.590, lon);
            Assert.Equal(0, ingit.SearchAddress("Невский пр., 1", out lat, out lon));

            // A point about 0.0005 degrees from the first house is named by that address alone,
            // with no distance attached.
            Assert.Equal("Тверская ул., 1", gis.GetPointAddress(55.7565, 37.612, false));
            // Searched in the zones too, where the firm has none.
            Assert.Equal("Тверская ул., 1", gis.GetPointAddress(55.7565, 37.612, true));
        }
    
        [Fact]
        public void OnTheIngitMapAPointFarFromAnAddressIsNamedByItsSettlementOrTheNearerOfTheNearestSettlementAndAddress()
        {
            var gis = Manager();
            gis.Settings.UseInternalGeocoding = false;
            var ingit = (IMapControl)gis.GisPlugins.Single(p => p.PluginName == "Ingit");
            gis.LoadMap(gis.GisForm.MapsComboBox.Items.OfType<MapInfo>().Single(m => m.MapType == MapType.Ingit));
            // The second object belongs to a settlement class, carries the settlement's name in
            // the text column and has no address.
            OpenMap(ingit, new object[] { "HOUSE", "", "Тверская ул., 1", 55.757, 37.613 }, new object[] { "41100000 - Города", "Химки", "", 55.889, 37.430 });

            // In the settlement, as the map's objects at the point show.
            Assert.Equal("нас. п. Химки", gis.GetPointAddress(55.8889, 37.4301, false));
            // Nearer to the settlement than to the address.
            var km = Scout.Common.Geo.GeoHelper.CalcStage(55.880, 37.440, 55.889, 37.430);
            // The expected text is the settlement's label followed by the distance in kilometres,
            // written with one decimal in the current culture.
            Assert.Equal(string.Format("нас. п. Химки ({0} км)", km.ToString("0.0")), gis.GetPointAddress(55.880, 37.440, false));
            // Nearer to the address.
            var metres = Scout.Common.Geo.GeoHelper.CalcStage(55.765, 37.600, 55.757, 37.613) * 1000;
            // Nearer the house: the address followed by the CalcStage distance times 1000, written
            // as whole metres.
            Assert.Equal(string.Format("Тверская ул., 1 ({0} м)", metres.ToString("##0")), gis.GetPointAddress(55.765, 37.600, false));
        }

        [Theory]
        [InlineData(5)]
        [InlineData(6)]
        public void TheIngitMapsFrameSouthOfTheEquatorHoldsThePointsItShows(int version)
        {
            // Each theory runs its checks on a control built for engine version 5 and again for
            // version 6.
            var ingit = new IngitMapControl(null, version);
            ingit.SetGeoCenter(-33.92, 18.42);
            // The very point the view was centred on, at a negative latitude, must count as inside
            // the frame.
            Assert.True(GisHelper.CheckPointInMap(ingit, -33.92, 18.42));
        }

        [Theory]
        [InlineData(5)]
        [InlineData(6)]
        public void TheIngitMapsFrameAcrossTheZeroMeridianHoldsThePointsItShowsAndNotTheOtherSideOfTheGlobe(int version)
        {
            var ingit = new IngitMapControl(null, version);
            ingit.SetGeoCenter(51.51, -0.01);
            Assert.True(GisHelper.CheckPointInMap(ingit, 51.51, -0.01));
            Assert.True(GisHelper.CheckPointInMap(ingit, 51.51, 0.01));
            // Longitude 90 lies far outside a city view; a frame wrapped the wrong way round the
            // globe would contain it.
            Assert.False(GisHelper.CheckPointInMap(ingit, 51.51, 90));
        }

        [Theory]
        [InlineData(5)]
        [InlineData(6)]
        public void TheIngitMapFittedToPointsSouthAndWestOfZeroIsCentredOnTheirMiddle(int version)
        {
            var ingit = new IngitMapControl(null, version);
            // The map itself and the engine's core behind it, each fitted in turn.
            var core = (IMapControl)typeof(IngitMapControl).GetField("_core", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ingit);
            foreach (var map in new[] { ingit, core })
            {
                map.CurScale = 100000;
                map.SetGeoCenter(-34.60, -58.38);
                // Both points lie south and west of zero; the screen centre must read back as
                // their middle, (-34.61, -58.39), to 6 decimals.
                map.ScaleMap(new List<GeoPoint> { new GeoPoint(-34.60, -58.38), new GeoPoint(-34.62, -58.40) });
                double lat, lon;
                map.Dev2Geo(map.Width / 2, map.Height / 2, out lat, out lon);
                Assert.Equal(-34.61, lat, 6);
                Assert.Equal(-58.39, lon, 6);
            }
        }

        [Fact]
        public void TheResidentMapsSettingsAreSavedAndLoadedBackTheirNetModeByNameAndAnUnknownModeOrNoFileGivesTheDefaults()
        {
            var path = Path.Combine(Path.GetTempPath(), "ZalbeNex.GIS.Tests.ResidentMapControl.xml");
            // Deleting the file first makes Load take its no-file path, which must give the
            // defaults checked next.
            File.Delete(path);
            var config = ResidentMapsConfig.Load(path);
            Assert.Equal(wmclient.TxNetMode.nmNone, config.TxNetMode);
            Assert.Equal(1024, config.Port);
            Assert.Equal(@"c:\MapServ\Maps\Spb(GK).mpr", config.MapCurr);

            config.TxNetMode = wmclient.TxNetMode.nmTTCP;
            config.Host = "maps.example";
            config.Port = 8081;
            config.MapCurr = "Spb";
            // Save writes to the path that Load was given.
            config.Save();
            var loaded = ResidentMapsConfig.Load(path);
            Assert.Equal(wmclient.TxNetMode.nmTTCP, loaded.TxNetMode);
            Assert.Equal("maps.example", loaded.Host);
            Assert.Equal(8081, loaded.Port);
            Assert.Equal("Spb", loaded.MapCurr);

            // The stored mode text, found through TxNetModeXml, is replaced with an unknown name;
            // loading must fall back to nmNone rather than fail.
            File.WriteAllText(path, File.ReadAllText(path).Replace("<TxNetMode>" + loaded.TxNetModeXml + "</TxNetMode>", "<TxNetMode>nmCarrierPigeon</TxNetMode>"));
            Assert.Equal(wmclient.TxNetMode.nmNone, ResidentMapsConfig.Load(path).TxNetMode);
        }

        [Fact]
        public void WithNoMapInTheSettingsTheMapWindowShowsFirstAMapWhosePluginShowsNoErrorOfItsOwn()
        {
            IoC.Container.RegisterFactory<ISystemTablesWorker>(container => null);
            // Resident's map listed first: its component is not registered here, and its plug-in shows its message.
            var gis = new GisManager(new List<IMapControl> { new ResidentMapControl() }, new MapSettings(), null, new GisManagerSettings(), false);
            Assert.NotEqual(MapType.Resident, gis.CurrentMapControl.MapType);
            Assert.Same(gis.CurrentMapControl, gis.GisForm.MapControl);
        }

        [Fact]
        public void AMapWhoseEngineCannotOpenHereLeavesItsPluginOutOrShowsItsErrorAndTheManagerShowsTheMapItCannotLoad()
        {
            var gis = Manager();
            // Panorama's native library and CityGuide's ActiveX component are not installed: their plug-ins fail as
            // they are created, and GisPluginManager goes on without them.
            var names = gis.GisPlugins.Select(p => p.PluginName).ToList();
            // Plug-ins whose engines cannot be created are missing from both the plug-in list and
            // MapControls.
            Assert.DoesNotContain("Panorama", names);
            Assert.DoesNotContain("CityGuide", names);
            Assert.Equal(0, gis.MapControls.Count(m => m.MapType == MapType.Panorama || m.MapType == MapType.CityGuide));
            // Resident's control is not registered: the plug-in stays, without its engine's control.
            var resident = (Control)gis.GisPlugins.Single(p => p.PluginName == "Resident");
            // The Resident plug-in stays in the list as a control that has no child controls.
            Assert.Empty(resident.Controls);

            // A Panorama map, which no control here shows: the manager says it cannot load it, and keeps its map.
            var current = gis.CurrentMapControl;
            string caption = null;
            // LoadMap shows a modal message box that would block the test. A WinForms timer, which
            // ticks inside the box's message loop, records the caption of the last open modal form
            // and closes it.
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                    if (box != null)
                    {
                        caption = box.Text;
                        box.Close();
                    }
                };
                timer.Start();
                // No loaded control shows Panorama maps, so the load fails and the current control
                // must stay the same.
                gis.LoadMap(new MapInfo("Город", MapType.Panorama, "city.map"));
            }
            Assert.Equal("Ошибка при загрузке карты", caption);
            Assert.Same(current, gis.CurrentMapControl);
        }
    }
}
