/*
 * Drives the main window, started through TestWorld over a Firebird main database with two
 * vehicles in the groups East and West, and checks its current data window. The tests cover the
 * tab for each group, the row that a replication from StandInServer's points fills, the vehicle a
 * row selects and the map centring on it, the icon the web map draws, the last points loaded at
 * start, and replication after the settings dialog's OK. Each test first calls OwnProcess.Ran,
 * which in the test host reruns that same test in a process of its own and returns true, so the
 * host's copy stops there. In that process it returns false and the body runs.
 */
using System;
using System.Drawing;
using System.Linq;
using Program.Tests;
using Replication.Tests;
using Telerik.WinControls.UI;
using XPTable.Models;
using Xunit;
using ZalbeNex.Core.CurrentData;
using ZalbeNex.Core.Forms;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace Monitoring.Tests
{
    public class CurrentDataTests
    {
        [Fact]
        public void BehindTheLicenceCheckTheCurrentDataWindowShowsTheGroupsVehiclesAndTheirReplicatedPositions()
        {
            // Returns true only in the test host, after the child process has reported the pass;
            // the child gets false and goes on to the body below.
            if (OwnProcess.Ran(this, nameof(BehindTheLicenceCheckTheCurrentDataWindowShowsTheGroupsVehiclesAndTheirReplicatedPositions)))
            {
                return;
            }
            // The usings dispose in reverse order: the world first (form, databases, folder), then
            // the server.
            using (var server = new StandInServer())
            using (var world = new TestWorld())
            {
                // Each point is a semicolon-separated line that starts with time, latitude and
                // longitude; the later point, at 08:01 with its fourth field 0 where the earlier
                // had 40, is the one the row must end up showing.
                server.AddPoints("1001", "2024-05-10 08:00:00;55.5;37.5;40;90", "2024-05-10 08:01:00;55.75;37.25;0;91");
                // UseServer writes the server's port and the dispatcher login into
                // Config.Instance, so it has to come before Run makes the window.
                world.UseServer(server);
                var form = world.Run();
                // The single CurrentDataForm among the docking manager's tool windows; Single
                // throws if there is none or more than one.
                var currentData = TestWorld.CurrentData(form);

                // A tab of all the vehicles, then one for each group with its vehicles.
                var tabs = currentData.tab.TabPages.Cast<System.Windows.Forms.TabPage>()
                                      .Where(p => p.Controls[0] is Table && ((Table)p.Controls[0]).TableModel != null)
                                      .ToDictionary(p => p.Text, p => ((Table)p.Controls[0]).TableModel.Rows.Select(r => r.Tag.ToString()).ToArray());
                // Keys are tab captions and values are row tags in row order, so the order of
                // A123BC and B456CD matters; ToDictionary would throw on two tabs with one
                // caption, and pages whose first control is not a Table with a model are left out.
                Assert.Equal(new[] { "A123BC", "B456CD" }, tabs["Все"]);
                Assert.Equal(new[] { "A123BC" }, tabs["East"]);
                Assert.Equal(new[] { "B456CD" }, tabs["West"]);
                // The window opens on the tab of all the vehicles, which the map draws.
                Assert.Equal("Все", currentData.tab.SelectedTab.Text);

                // The current position that replication brings, through the CurrentDataUpdater, is in its row.
                form.MainToolStrip.Items["tsbReplication"].PerformClick();
                // First throws if the vehicle has no row, so this also checks that A123BC is
                // listed in the main grid.
                var row = currentData.grid.TableModel.Rows.First(r => r.Tag.ToString() == "A123BC");
                // The index comes from the default column list, so these lookups only hold while
                // the grid keeps its default columns in their default order.
                var time = TableSettings.DefaultColumns.FindIndex(c => c.Name == "time");
                // The row is filled after the click returns, so WaitFor pumps messages every 50 ms
                // for up to a minute; the Cells.Count guard keeps the index in range while the
                // row's cells are still missing.
                Dialogs.WaitFor(() => row.Cells.Count > time && row.Cells[time].Text == "10.05.2024 08:01:00", "the replicated position is not in the row");
                // Coordinates are shown with six decimals, so 55.75 appears as 55.750000.
                Assert.Equal("55.750000, 37.250000", row.Cells[TableSettings.DefaultColumns.FindIndex(c => c.Name == "gps")].Text);
                // The status text expected for the later point, whose fourth field is 0.
                Assert.Equal("Стоит", row.Cells[TableSettings.DefaultColumns.FindIndex(c => c.Name == "status")].Text);

                // A row chosen selects its vehicle, in the middle of the map.
                Vehicle selected = null;
                // The handler is attached before the selection so that the event the selection
                // raises is caught; if no event comes, selected stays null and reading GosNumber
                // throws.
                form.OnSelectedVehicleChanged += (sender, vehicle) => selected = vehicle;
                // The table's Rows are indexed by the model row's Index, which ties the model row
                // found above to the row the table shows.
                currentData.grid.Rows[row.Index].Selected = true;
                Assert.Equal("A123BC", selected.GosNumber);
                int x, y;
                // Geo2Dev turns the position into pixels of the map control; a centred vehicle
                // lands within two pixels of half the client size, for example 398 to 402 for a
                // width of 800, which allows for integer rounding.
                form.MapControl.Geo2Dev(55.75, 37.25, out x, out y);
                var middle = form.MapControl.ClientRectangle;
                Assert.InRange(x, middle.Width / 2 - 2, middle.Width / 2 + 2);
                Assert.InRange(y, middle.Height / 2 - 2, middle.Height / 2 + 2);
            }
        }

        [Fact]
        public void ARowChosenInAGroupsTabSelectsItsVehicle()
        {
            if (OwnProcess.Ran(this, nameof(ARowChosenInAGroupsTabSelectsItsVehicle)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                var form = world.Run();
                // Its first control is the Table of the West group, where B456CD is the only
                // vehicle, so row 0 is its row.
                var west = (Table)TestWorld.CurrentData(form).tab.TabPages.Cast<System.Windows.Forms.TabPage>().Single(p => p.Text == "West").Controls[0];
                Vehicle selected = null;
                form.OnSelectedVehicleChanged += (sender, vehicle) => selected = vehicle;

                west.Rows[0].Selected = true;
                // Same rather than Equal: the event must hand over the very Vehicle object held in
                // the form's collection.
                Assert.Same(form.Vehicles.GetByGosNo("B456CD"), selected);
            }
        }

        [Fact]
        public void TheMapDrawsAVehicleOfTheTabShownAtItsPositionWithItsIconAtTheSettingsScale()
        {
            if (OwnProcess.Ran(this, nameof(TheMapDrawsAVehicleOfTheTabShownAtItsPositionWithItsIconAtTheSettingsScale)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                var form = world.Run();
                var map = TestWorld.WebMap(form);
                // A123BC stopped at its last position, with an icon of its own, 32 pixels square (the program's own
                // icons are blank placeholders here).
                var vehicle = form.Vehicles.GetByGosNo("A123BC");
                // A plain blue square replaces the stop icon so that its edge can be found in the
                // rendered map.
                vehicle.StopImage = new Bitmap(32, 32);
                using (var g = Graphics.FromImage(vehicle.StopImage))
                {
                    g.Clear(Color.Blue);
                }
                vehicle.Terminal.LastPoint = new RoutePoint { DateTime = TestWorld.Start, Lat = 55.5, Lon = 37.5, STAT1 = 0xC8 };
                // Scale and centre put the vehicle's position in view before the map is rendered.
                form.MapControl.CurScale = 4000;
                form.MapControl.SetGeoCenter(55.5, 37.5);

                // At the settings' scale, 1.5, the icon covers 48 pixels square about the position.
                int x, y;
                form.MapControl.Geo2Dev(55.5, 37.5, out x, out y);
                // GetBitmap renders what the map currently draws; the bitmap is disposed after the
                // checks.
                using (var bitmap = map.GetBitmap())
                {
                    // 48 pixels square means 24 to each side of the position: 22 pixels right and
                    // up falls inside the blue icon, and 26 falls beyond it.
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(x + 22, y - 22).ToArgb());
                    Assert.NotEqual(Color.Blue.ToArgb(), bitmap.GetPixel(x + 26, y - 26).ToArgb());
                }
            }
        }

        /// <summary>
        /// At a start over a main database with the last data that replication kept, each terminal has its vehicle's last
        /// position, shown in its row, before any replication.
        /// </summary>
        [Fact]
        public void AtTheStartTheTerminalsLastPointsAreTheLastDataOfTheMainDatabase()
        {
            if (OwnProcess.Ran(this, nameof(AtTheStartTheTerminalsLastPointsAreTheLastDataOfTheMainDatabase)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                // Only A123BC's vehicle and terminal get a last-data row; B456CD gets none, which
                // the check on terminal 1002 relies on.
                world.Database.LastData.Add(new TrackPoint { VehicleId = world.First.Vehicle.Id, Terminal = world.First.Terminal, DateTime = TestWorld.Start,
                                                             Lat = 55.75f, Lon = 37.25f, Speed = 40, Course = 90, Data = string.Empty });
                // The row is stored before Run, so it is already in the database when the window
                // loads its terminals.
                world.Database.UpdateLastData();
                var form = world.Run();

                var last = form.Terminals.GetBySerialNumber("1001").LastPoint;
                // 55.75 and 37.25 are exact binary fractions, so the float values saved compare
                // equal to these doubles.
                Assert.Equal(new object[] { TestWorld.Start, 55.75, 37.25, 40.0 }, new object[] { last.DateTime, last.Lat, last.Lon, last.Speed });
                // Terminal 1002 has no last data, so its last point must carry no valid
                // coordinate.
                Assert.False(form.Terminals.GetBySerialNumber("1002").LastPoint.IsValidCoordinate);
                var row = TestWorld.CurrentData(form).grid.TableModel.Rows.First(r => r.Tag.ToString() == "A123BC");
                Assert.Equal("55.750000, 37.250000", row.Cells[TableSettings.DefaultColumns.FindIndex(c => c.Name == "gps")].Text);
            }
        }

        /// <summary>
        /// The settings' OK makes a new replicator, which feeds the current data window as the first one did.
        /// </summary>
        [Fact]
        public void AfterTheSettingsOkAReplicationStillUpdatesTheCurrentDataWindow()
        {
            if (OwnProcess.Ran(this, nameof(AfterTheSettingsOkAReplicationStillUpdatesTheCurrentDataWindow)))
            {
                return;
            }
            using (var server = new StandInServer())
            using (var world = new TestWorld())
            {
                server.AddPoints("1001", "2024-05-10 08:00:00;55.5;37.5;40;90");
                world.UseServer(server);
                var form = world.Run();
                // Dialogs watches for windows on a background thread and answers each one on that
                // window's own thread: the options window has its OK button pressed (found by name
                // among all nested controls), and any other window is closed.
                using (new Dialogs(window =>
                    {
                        if (window is OptionsForm)
                        {
                            ((RadButton)window.Controls.Find("okButton", true).Single()).PerformClick();
                        }
                        else
                        {
                            window.Close();
                        }
                    }))
                {
                    // The click opens the settings; disposing the Dialogs once the click returns
                    // stops the watcher before replication runs.
                    form.MainToolStrip.Items["tsbSettings"].PerformClick();
                }

                // This click now reaches the replicator that the settings' OK made, so the row
                // filling shows that the new replicator is wired to the window.
                form.MainToolStrip.Items["tsbReplication"].PerformClick();
                var row = TestWorld.CurrentData(form).grid.TableModel.Rows.First(r => r.Tag.ToString() == "A123BC");
                var time = TableSettings.DefaultColumns.FindIndex(c => c.Name == "time");
                // Terminal 1001's only point is at 08:00, so that is the time expected.
                Dialogs.WaitFor(() => row.Cells.Count > time && row.Cells[time].Text == "10.05.2024 08:00:00", "the replicated position is not in the row");
            }
        }
    }
}
