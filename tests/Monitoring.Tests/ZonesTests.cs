using System;
using System.Linq;
using System.Windows.Forms;
using Program.Tests;
using Replication.Tests;
using Xunit;
using ZalbeNex.Core;
using ZalbeNex.Core.CurrentData;
using ZalbeNex.Core.ZoneMonitoring;
using ZalbeNex.Database.DAO.Entities;

namespace Monitoring.Tests
{
    public class ZonesTests
    {
        /// <summary>
        /// A polygon zone of its corners (lat, lon), in the group.
        /// </summary>
        private static GeoZone Zone(GeoZoneGroup group, string name, params double[] corners)
        {
            var zone = new GeoZone { Name = name, Shape = GeoZoneShapeType.Polygon, Group = group };
            for (int i = 0; i < corners.Length; i += 2)
            {
                zone.GeoPoints.Add(new GeoPoint { Lat = corners[i], Lon = corners[i + 1], GeoZone = zone });
            }
            return zone;
        }

        /// <summary>
        /// The zone groups that the main window loads hold the zones saved in the main database, with their corners in
        /// their order; the zone monitor lists a vehicle's entry into one of them and its exit, from the points that
        /// replication brings one by one.
        /// </summary>
        [Fact]
        public void TheZonesOfTheMainDatabaseReachTheZoneMonitorWhichListsAVehiclesVisitFromReplicatedPoints()
        {
            if (OwnProcess.Ran(this, nameof(TheZonesOfTheMainDatabaseReachTheZoneMonitorWhichListsAVehiclesVisitFromReplicatedPoints)))
            {
                return;
            }
            using (var server = new StandInServer())
            using (var world = new TestWorld())
            {
                var depots = world.Database.Save(new GeoZoneGroup { Name = "Depots" });
                world.Database.Save(Zone(depots, "North", 55.0, 37.0, 55.1, 37.0, 55.1, 37.1, 55.0, 37.1));
                world.Database.Save(Zone(depots, "South", 54.0, 37.0, 54.1, 37.0, 54.1, 37.1));
                world.UseServer(server);
                Config.Instance.ZoneMonitorSettings.Enabled = true;
                var form = world.Run();

                var zones = form.DatabaseManager.GeoZoneGroups.Single().GeoZones.OrderBy(z => z.Name).ToList();
                Assert.Equal(new[] { "North", "South" }, zones.Select(z => z.Name));
                Assert.Equal(new[] { 55.0, 37.0, 55.1, 37.0, 55.1, 37.1, 55.0, 37.1 }, zones[0].GeoPoints.SelectMany(p => new[] { p.Lat, p.Lon }));
                Assert.Equal(new[] { 54.0, 37.0, 54.1, 37.0, 54.1, 37.1 }, zones[1].GeoPoints.SelectMany(p => new[] { p.Lat, p.Lon }));

                // The zone monitor on, its window made as the shown main window makes it (showing the main window itself
                // would check the licence); A123BC outside North, in it, and out again: a replication each.
                form.MainToolStrip.Items["tsbZoneMonitor"].PerformClick();
                var monitor = form.DockingManager.DockWindows.OfType<ZoneMonitorForm>().Single();
                Assert.NotEqual(IntPtr.Zero, monitor.Handle);
                var row = TestWorld.CurrentData(form).grid.TableModel.Rows.First(r => r.Tag.ToString() == "A123BC");
                var time = TableSettings.DefaultColumns.FindIndex(c => c.Name == "time");
                foreach (var point in new[] { "08:00:00;55.05;37.3", "08:10:00;55.05;37.05", "08:40:00;55.05;37.3" })
                {
                    server.AddPoints("1001", "2024-05-10 " + point + ";40;90");
                    form.MainToolStrip.Items["tsbForceReplication"].PerformClick();
                    Dialogs.WaitFor(() => row.Cells.Count > time && row.Cells[time].Text == "10.05.2024 " + point.Substring(0, 8), "the point is not replicated: " + point);
                }

                var zoneList = (ListView)monitor.Controls.Find("lvZonesByGroups", true).Single();
                var enter = TestWorld.Start.AddMinutes(10);
                // North's visits, as the window lists them when North is chosen
                Func<string[][]> visits = () => ((VehicleFormularCollection)zoneList.Items.Cast<ListViewItem>().Single(i => i.Text == "North").Tag).Cast<VehicleFormular>()
                    .Select(v => v.ListViewItem().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text).ToArray()).ToArray();
                Dialogs.WaitFor(() => visits().SelectMany(v => v).SequenceEqual(new[] { "A123BC", enter.ToString(), enter.AddMinutes(30).ToString(), "00:30:00" }),
                                  "the visit of North is not listed");
                Assert.Equal(new[] { "North:1", "South:0" }, zoneList.Items.Cast<ListViewItem>().Select(i => i.Text + ":" + i.SubItems[1].Text));
            }
        }
    }
}
