using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using FirebirdSql.Data.FirebirdClient;
using Program.Tests;
using Replication.Tests;
using Scout.SystemTables;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using Scout.SystemTables.Synchronization;
using Xunit;
using ZalbeNex;
using ZalbeNex.ClientAccessService;
using ZalbeNex.Core;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.Reports.Views;
using ZalbeNex.Core.RouteControl;
using ZalbeNex.Core.ZoneMonitoring;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.GIS.Controls;
using ZalbeNex.Reporting.Builders;
using Dao = ZalbeNex.Database.DAO.Entities;
using ServerType = ZalbeNex.Database.ServerType;

namespace Reporting.Tests
{
    public class FirmZonesTests
    {
        /// <summary>
        /// The firm's zone Harbour, drawn by another dispatcher, reaches the program through the system tables while it
        /// runs: the zone monitor lists it beside the main database's own zone Dock, with a vehicle's entry and exit
        /// from the points that replication brings one by one, and the zones report's picker and the open route editor
        /// offer both.
        /// </summary>
        [Fact]
        public void AZoneOfTheFirmsSystemTablesIsWatchedByTheZoneMonitorAndOfferedByTheZonesReportAndTheRouteEditorBesideTheMainDatabasesOwn()
        {
            // When `OwnProcess.Ran` returns true, this call of the test does nothing more.
            if (OwnProcess.Ran(this, nameof(AZoneOfTheFirmsSystemTablesIsWatchedByTheZoneMonitorAndOfferedByTheZonesReportAndTheRouteEditorBesideTheMainDatabasesOwn)))
            {
                return;
            }
            // A folder unique to this run. It is deleted at the end together with every `.fdb`
            // file found in it.
            var folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Reporting.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // Grants every permission on the folder, so whichever account creates and later drops
            // `main.fdb` can write there.
            Process.Start("chmod", "777 \"" + folder + "\"").WaitForExit();
            var path = Path.Combine(folder, "main.fdb");
            DatabaseChangeState state;
            string error;
            // The database is created through the server at "localhost". `state` and `error` are
            // only filled as out arguments.
            Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", path, false, false, out state, out error));
            // The main database: A123BC (terminal 1001) and its own zone Dock, the square 54.0-54.1° N, 37.0-37.1° E.
            var db = new DatabaseManager(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", path).ToString());
            // `Save` returns the stored entity, whose `Id` then links the vehicle to the group
            // East.
            var east = db.Save(new Dao.Group { Name = "East" });
            db.Save(new MonitoringObjectDao { Terminal = new Dao.Terminal { Serial = "1001", ProtocolCode = 17 }, Vehicle = new Dao.Vehicle { GosNumber = "A123BC", GroupId = east.Id } });
            var own = db.Save(new Dao.GeoZoneGroup { Name = "Own" });
            var dock = new Dao.GeoZone { Name = "Dock", Shape = Dao.GeoZoneShapeType.Polygon, Group = own };
            // Latitude/longitude pairs, read two at a time: (54.0, 37.0), (54.1, 37.0), (54.1,
            // 37.1) and (54.0, 37.1).
            var corners = new[] { 54.0, 37.0, 54.1, 37.0, 54.1, 37.1, 54.0, 37.1 };
            for (int i = 0; i < corners.Length; i += 2)
            {
                dock.GeoPoints.Add(new Dao.GeoPoint { Lat = corners[i], Lon = corners[i + 1], GeoZone = dock });
            }
            db.Save(dock);

            var server = new StandInServer();
            // Read now because `server.Dispose` deletes the data folder that holds this id, and
            // the `finally` block still needs it.
            var firm = server.SystemTablesId;
            var form = new MainForm();
            try
            {
                var config = Config.Instance;
                config.DatabaseServerType = ServerType.TcpIp;
                config.DatabaseServerName = "localhost";
                config.DatabasePath = path;
                config.LoginManagerSettings.UseLoginManager = false;
                config.CurrentDataSettings = new CurrentDataSettings { Host = "localhost", Login = "dispatcher", Password = "secret", Interval = TimeSpan.FromSeconds(1) };
                config.ServiceSettings.MainTcpPort = server.Port;
                config.ZoneMonitorSettings.Enabled = true;
                // The window is initialised but never shown.
                Assert.True(form.Initialize());
                // The toolbar button opens the zone monitor. `Single` confirms that exactly one
                // monitor window is docked.
                form.MainToolStrip.Items["tsbZoneMonitor"].PerformClick();
                var monitor = form.DockingManager.DockWindows.OfType<ZoneMonitorForm>().Single();
                // the main window and the zone monitor's made as the shown main window makes them (showing the main window
                // itself would check the licence)
                Assert.NotEqual(IntPtr.Zero, form.Handle);
                Assert.NotEqual(IntPtr.Zero, monitor.Handle);
                // The monitor's list of zones, found among nested controls.
                var zoneList = (ListView)monitor.Controls.Find("lvZonesByGroups", true).Single();
                // route control, as the main window makes it with its module's licence, its routes' window open
                new RouteManager(form, form.ReportManager, (GisManager)form.GisManager);
                // The last toolbar item tagged "RouteControlPlugin" opens the route editor. It is
                // made visible and clicked, and the editor is then looked up among the tool
                // windows.
                var editorButton = form.MainToolStrip.Items.Cast<ToolStripItem>().Last(i => "RouteControlPlugin".Equals(i.Tag));
                editorButton.Visible = true;
                editorButton.PerformClick();
                var editor = form.DockingManager.ToolWindows.OfType<RouteEditorForm>().Single();

                // Another dispatcher's zone Harbour, in the firm's group Port: Dock's square a degree further north
                var port = new GeoZoneGroup { Name = "Port" };
                var harbour = new GeoZone { Name = "Harbour", Shape = Scout.SystemTables.Enums.GeoZoneShapeType.Polygon, GeoZoneGroup = port };
                // Called on the zone before it is turned into a changed object.
                harbour.BeforeSerializate();
                // Tagging the changes with the firm's id ties them to the server's system tables,
                // which the program follows.
                var changes = new DbChangesInfo { DataBaseId = firm, UserHash = 42, HasChanges = true };
                // The group is added first, then the zone, then its points.
                changes.ChangedObjects.Add(DbSyncHelper.ToChangedObject(port));
                changes.ChangedObjects.Add(DbSyncHelper.ToChangedObject(harbour));
                for (int i = 0; i < corners.Length; i += 2)
                {
                    // Each corner is moved one degree north, giving a square at 55.0–55.1° N,
                    // 37.0–37.1° E. `ZoneId` links each point to Harbour, and `Position` runs from
                    // 0 to 3 through `i / 2`.
                    changes.ChangedObjects.Add(DbSyncHelper.ToChangedObject(new GeoPoint { Lat = corners[i] + 1, Lon = corners[i + 1], ZoneId = harbour.UniqueId, Position = i / 2 }));
                }
                using (var other = AccessServiceFactory.CreateService(new CurrentDataSettings { Host = "localhost", Login = "other", Password = "secret2" }, config.ProxySettings, config.ServiceSettings))
                {
                    Assert.True(other.AddChangesToSystemTable(changes));
                }
                // Renders each row as "name:count" using the list's second column, sorted so the
                // comparison does not depend on order.
                Func<string[]> listed = () => zoneList.Items.Cast<ListViewItem>().Select(item => item.Text + ":" + item.SubItems[1].Text).OrderBy(text => text).ToArray();
                // Neither zone has a visit yet, so both counts start at 0.
                Dialogs.WaitFor(() => listed().SequenceEqual(new[] { "Dock:0", "Harbour:0" }), "Harbour is not listed beside Dock");
                Assert.Equal(new[] { "Dock", "Harbour" }, editor.cbxZones.Items.Cast<object>().Select(zone => zone.ToString()).OrderBy(name => name));

                // A123BC outside Harbour, in it, and out again: a replication each.
                var vehicle = form.Vehicles.Single();
                // At 55.05° N the three points lie east of Harbour at 37.3, inside it at 37.05,
                // and east of it again, at 08:00, 08:10 and 08:40.
                foreach (var point in new[] { "08:00:00;55.05;37.3", "08:10:00;55.05;37.05", "08:40:00;55.05;37.3" })
                {
                    // Appended in the file format "date time;lat;lon;speed;course", with speed 40
                    // and course 90.
                    server.AddPoints("1001", "2024-05-10 " + point + ";40;90");
                    // One forced replication per point, and the loop waits until the monitor's
                    // track ends at that point's time. The points therefore arrive one at a time,
                    // not all together.
                    form.MainToolStrip.Items["tsbForceReplication"].PerformClick();
                    var time = DateTime.Parse("2024-05-10 " + point.Substring(0, 8));
                    Dialogs.WaitFor(() => vehicle.ZoneMonitorVehicleParams != null && ((VehicleParams)vehicle.ZoneMonitorVehicleParams).TrackEndDateTime == time,
                            "the zone monitor did not take the point " + point);
                }
                // The entry is 08:10 and the exit is 08:40, so the visit must last 00:30:00.
                var enter = new DateTime(2024, 5, 10, 8, 10, 0);
                // The Harbour row's `Tag` holds its visits. Each visit is read back through the
                // cells of its own list row.
                var visits = ((VehicleFormularCollection)zoneList.Items.Cast<ListViewItem>().Single(item => item.Text == "Harbour").Tag).Cast<VehicleFormular>()
                    .Select(visit => visit.ListViewItem().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(item => item.Text));
                Assert.Equal(new[] { "A123BC", enter.ToString(), enter.AddMinutes(30).ToString(), "00:30:00" }, visits.Single());
                // The single visit raises Harbour's count to 1, while Dock stays at 0.
                Dialogs.WaitFor(() => listed().SequenceEqual(new[] { "Dock:0", "Harbour:1" }), "the visit of Harbour is not counted");

                // The zones report's picker
                string[] offered = null;
                // The callback records the names of the picker's top-level nodes and closes the
                // picker, which lets the click below return.
                using (new Dialogs(window =>
                    {
                        offered = ((ReportZonesSelectionForm)window).zonesTreeControl.Nodes.Cast<Node>().Select(node => node.Text).ToArray();
                        window.Close();
                    }, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(form.ReportManager, form.ReportManager.Reports.OfType<ZonesReportBuilder>().Single()))
                {
                    wizard.Show();
                    // `IsType` returns the view as a `ZonesReportView`. Clicking its add-zone
                    // button opens the picker that the callback reads.
                    Assert.IsType<ZonesReportView>(wizard.View).addZoneButton.PerformClick();
                }
                Assert.Equal(new[] { "Dock", "Harbour" }, offered.OrderBy(name => name));
            }
            finally
            {
                // The window is disposed before the server, so the program's clients let go of the
                // server first.
                form.Dispose();
                server.Dispose();
                // Removes the local system-tables file named from the firm's id captured earlier.
                File.Delete(RepositoryFactory.GetDbNameByFirmGuid(firm));
                // Pooled connections are released first, because a database that still has open
                // connections cannot be dropped.
                FbConnection.ClearAllPools();
                foreach (var file in Directory.GetFiles(folder, "*.fdb"))
                {
                    // Each database is dropped through the server rather than deleted as a plain
                    // file.
                    FbConnection.DropDatabase(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", file).ToString());
                }
                Directory.Delete(folder, true);
            }
        }
    }
}
