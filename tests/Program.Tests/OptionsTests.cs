/*
 * Tests of the settings dialog and the sensor windows that drive a real main window. Each test
 * first calls OwnProcess.Ran, which in the test host runs the same method in a child process and
 * returns true, so each body runs only in that child. WithMainWindow creates a new Firebird
 * database holding two vehicles and the zone Dock, points Config.Instance at it, initializes a
 * MainForm, hands it to the test and drops the database afterwards. Inside a Dialogs scope, a
 * handler receives each window: it acts on the options or sensor forms and closes any other
 * window, while a toolbar click inside the scope opens the dialog. Select and Find locate controls
 * by name, and Select first switches the dialog to the named page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Scout.Common.Data;
using Scout.Common.Helpers;
using Telerik.WinControls.UI;
using Xunit;
using ZalbeNex;
using ZalbeNex.Core;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using Vehicle = ZalbeNex.Database.DAO.Entities.Vehicle;

namespace Program.Tests
{
    /// <summary>
    /// The settings dialog and the sensor settings window, behind the licence check: each test in a process of
    /// its own, on a main window that has opened a database of two vehicles.
    /// </summary>
    public class OptionsTests
    {
        [Fact]
        public void TheOptionsDialogShowsTheSettingsOkSavesTheChangesAndCancelLeavesThem()
        {
            if (OwnProcess.Ran(this, nameof(TheOptionsDialogShowsTheSettingsOkSavesTheChangesAndCancelLeavesThem)))
            {
                return;
            }
            // These values are set before the main window exists. The dialog's first reading can
            // then be compared with true, "tracking-1" and false.
            var config = Config.Instance;
            config.CheckUpdatesAfterStart = true;
            config.CurrentDataSettings.Host = "tracking-1";
            config.GisManagerSettings.UseInternalGeocoding = false;
            WithMainWindow(form =>
            {
                // This vehicle's node is checked on the filtration page, and its saved filter is
                // looked up by its Id at the end.
                var vehicle = form.Vehicles.Cast<ZalbeNex.Data.Vehicles.Vehicle>().First();
                // The handler fills these variables. They start as null, so if the handler never
                // runs, Assert.True(null) fails instead of passing.
                bool? shownUpdates = null, shownGeocoding = null;
                string shownHost = null;
                using (new Dialogs(window =>
                    {
                        var options = window as OptionsForm;
                        if (options == null)
                        {
                            window.Close();
                            return;
                        }
                        // The values are read before any edit, so they show what the dialog loaded
                        // from Config.
                        shownUpdates = Find<RadCheckBox>(options, "checkUpdatesAfterStartCheckBox").Checked;
                        var host = Select<TextBox>(options, "networkTabPage", "txtHost");
                        shownHost = host.Text;
                        host.Text = "tracking-2";
                        var geocoding = Select<RadCheckBox>(options, "mapsTabPage", "chbUseInternalGeocoding");
                        shownGeocoding = geocoding.Checked;
                        geocoding.Checked = true;
                        var tree = Select<RadTreeView>(options, "filtrationTabPage", "vehiclesTreeView");
                        // The tree's top nodes are groups, and their child nodes carry vehicles in
                        // Tag. Single fails unless the chosen vehicle appears exactly once.
                        tree.Nodes.SelectMany(group => group.Nodes).Single(node => node.Tag == vehicle).Checked = true;
                        // Find searches every page's controls, so no page needs to be selected to
                        // reach this box.
                        Find<RadTextBox>(options, "maxSpeedTextBox").Text = "90";
                        // OK is pressed from inside the handler, which closes the dialog and lets
                        // the toolbar click below return.
                        Find<RadButton>(options, "okButton").PerformClick();
                    }))
                {
                    form.MainToolStrip.Items["tsbSettings"].PerformClick();
                }
                Assert.True(shownUpdates);
                Assert.Equal("tracking-1", shownHost);
                Assert.False(shownGeocoding);

                // The file is read back, so the save is checked on disk and not only in memory.
                var saved = SerializationHelper.LoadFromFile<Config>(Config.FileName);
                Assert.Equal("tracking-2", saved.CurrentDataSettings.Host);
                Assert.True(saved.GisManagerSettings.UseInternalGeocoding);
                // This setting was not edited, so it must keep its value of true through the save.
                Assert.True(saved.CheckUpdatesAfterStart);
                Assert.Equal("tracking-2", Config.Instance.CurrentDataSettings.Host);
                // After OK, the GIS manager holds the very settings object of Config.Instance, not
                // a separate copy.
                Assert.Same(Config.Instance.GisManagerSettings, form.GisManager.Settings);
                // The per-vehicle filters are stored in vehicles.xml, beside the settings file.
                // The text "90" typed above must come back as MaxSpeed 90.
                var filters = VehicleParamsFile.Load(Path.Combine(Path.GetDirectoryName(Config.FileName), "vehicles.xml"));
                Assert.Equal(90, filters.VehicleParamsList.Cast<VehicleParams>().Single(p => p.VehicleID == vehicle.Id).FilterOptions.MaxSpeed);

                // Cancel: the change made on the page is dropped with the dialog's copy of the settings.
                using (new Dialogs(window =>
                    {
                        var options = window as OptionsForm;
                        if (options == null)
                        {
                            window.Close();
                            return;
                        }
                        // The edits of the second pass, to the host and to the update check on the
                        // general page, are meant to be discarded.
                        Select<TextBox>(options, "networkTabPage", "txtHost").Text = "tracking-3";
                        Select<RadCheckBox>(options, "generalTabPage", "checkUpdatesAfterStartCheckBox").Checked = false;
                        Find<RadButton>(options, "cancelButton").PerformClick();
                    }))
                {
                    form.MainToolStrip.Items["tsbSettings"].PerformClick();
                }
                // After Cancel, the values are still those of the first pass, both in memory and
                // in the file.
                Assert.Equal("tracking-2", Config.Instance.CurrentDataSettings.Host);
                Assert.True(Config.Instance.CheckUpdatesAfterStart);
                Assert.Equal("tracking-2", SerializationHelper.LoadFromFile<Config>(Config.FileName).CurrentDataSettings.Host);
            });
        }

        /// <summary>
        /// The network page should turn back bad input: the boxes revert to their loaded values,
        /// and Config keeps them after OK.
        /// </summary>
        [Fact]
        public void TheNetworkPageRefusesAnEmptyServerAndAPortOutOfRange()
        {
            if (OwnProcess.Ran(this, nameof(TheNetworkPageRefusesAnEmptyServerAndAPortOutOfRange)))
            {
                return;
            }
            // The known values that the refused input must fall back to.
            Config.Instance.CurrentDataSettings.Host = "tracking-1";
            Config.Instance.ServiceSettings.MainTcpPort = 6666;
            WithMainWindow(form =>
            {
                string host = null, port = null, badPort = null;
                using (var dialogs = new Dialogs(window =>
                    {
                        var options = window as OptionsForm;
                        if (options == null)
                        {
                            window.Close();
                            return;
                        }
                        var hostBox = Select<TextBox>(options, "networkTabPage", "txtHost");
                        var portBox = Find<TextBox>(options, "txtMainTcpPort");
                        // A host of a single space, and a port past 65535, the largest TCP port.
                        hostBox.Text = " ";
                        portBox.Text = "70000";
                        ((ContainerControl)Find<Control>(options, "NetworkOptionsView")).ValidateChildren();
                        // These are read after validation. They are expected to show the loaded
                        // values again, not the typed ones.
                        host = hostBox.Text;
                        port = portBox.Text;
                        // A port that is not a number at all is checked in a second, separate
                        // validation.
                        portBox.Text = "port";
                        ((ContainerControl)Find<Control>(options, "NetworkOptionsView")).ValidateChildren();
                        badPort = portBox.Text;
                        // OK is pressed with the reverted values, so Config must end up unchanged.
                        Find<RadButton>(options, "okButton").PerformClick();
                    }))
                {
                    // Each message box that the refusals open is closed by the handler's else
                    // branch.
                    form.MainToolStrip.Items["tsbSettings"].PerformClick();
                    // The page said why, each time: the dialog, then a message for each refusal.
                    Assert.Equal(new[] { "OptionsForm", "MessageBoxForm", "MessageBoxForm", "MessageBoxForm" }, dialogs.Seen);
                }
                Assert.Equal("tracking-1", host);
                Assert.Equal("6666", port);
                Assert.Equal("6666", badPort);
                Assert.Equal("tracking-1", Config.Instance.CurrentDataSettings.Host);
                Assert.Equal(6666, Config.Instance.ServiceSettings.MainTcpPort);
            });
        }

        /// <summary>
        /// A sensor checked in the SensorForm, opened from the sensor settings window, must appear
        /// in the profile that is reloaded from disk.
        /// </summary>
        [Fact]
        public void ASensorAddedThroughTheSensorSettingsIsInTheSavedProfile()
        {
            if (OwnProcess.Ran(this, nameof(ASensorAddedThroughTheSensorSettingsIsInTheSavedProfile)))
            {
                return;
            }
            WithMainWindow(form =>
            {
                // The profile of the main window's first terminal is the one edited and later
                // reloaded.
                var terminal = form.Terminals[0];
                string added = null;
                using (new Dialogs(window =>
                    {
                        // The add button of SensorSettingsForm is expected to open a SensorForm,
                        // which this first branch handles. Control then returns to the second
                        // branch, which presses the settings form's OK.
                        if (window is SensorForm)
                        {
                            var sensors = Find<CheckedListBox>(window, "cbxSensors");
                            // The first sensor's name is kept before it is checked, so the saved
                            // profile can be searched for it.
                            added = ((SensorBase)sensors.Items[0]).Name;
                            sensors.SetItemChecked(0, true);
                            Find<RadButton>(window, "okButton").PerformClick();
                        }
                        else if (window is SensorSettingsForm)
                        {
                            var addSensor = Find<ToolStrip>(window, "tsExtraSensors").Items["tsbAddSensor"];
                            addSensor.PerformClick();
                            Find<Button>(window, "okButton").PerformClick();
                        }
                        else
                        {
                            window.Close();
                        }
                    }))
                using (var sensorSettings = new SensorSettingsForm(terminal))
                {
                    Assert.Equal(DialogResult.OK, sensorSettings.ShowDialog(form));
                }
                Assert.NotNull(added);
                // The profile collection is loaded again from its path, so the check is against
                // the saved file and not the open objects.
                var saved = DeviceProfileCollection.Load(form.Profiles.Path, form.Terminals).FindProfile(terminal.SerialNo);
                Assert.Contains(added, saved.Sensors.Cast<SensorBase>().Select(s => s.Name));
            });
        }

        /// <summary>
        /// Also the zone monitor: A123BC's visit of Dock, the first database's zone, is gone after the switch, and
        /// X777XX, of the same id, enters the other database's Gate, of the same id and place.
        /// </summary>
        [Fact]
        public void ADatabaseSwitchedOnTheDatabasePageThenOkLeavesTheNewDatabasesVehiclesAsTheyWereAndTheZoneMonitorOnThem()
        {
            if (OwnProcess.Ran(this, nameof(ADatabaseSwitchedOnTheDatabasePageThenOkLeavesTheNewDatabasesVehiclesAsTheyWereAndTheZoneMonitorOnThem)))
            {
                return;
            }
            // The file name is unique in the shared temp folder, and the finally block drops this
            // second database.
            var path = Path.Combine(Path.GetTempPath(), "ZalbeNex.Program.Tests", Guid.NewGuid().ToString("N") + ".fdb");
            var connection = KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", path);
            try
            {
                WithMainWindow(form =>
                {
                    // Another database, whose vehicles have the ids of the first one's.
                    DatabaseChangeState state;
                    string error;
                    // The second database is created empty; its vehicles and the zone are saved
                    // next.
                    Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", path, false, false, out state, out error));
                    var other = new DatabaseManager(connection.ToString());
                    var group = other.Save(new Group { Name = "North" });
                    // Serials 2001 and 2002 belong to this database alone; the replication below
                    // looks terminals up by serial.
                    other.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "2001" }, Vehicle = new Vehicle { GosNumber = "X777XX", GroupId = group.Id } });
                    other.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "2002" }, Vehicle = new Vehicle { GosNumber = "Y888YY", GroupId = group.Id } });
                    // Gate covers the same square as the first database's Dock.
                    SaveZone(other, "Gate");
                    // This manager is used at the end to check that the first database still holds
                    // A123BC and B456CD.
                    var first = new DatabaseManager(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", Config.Instance.DatabasePath).ToString());
                    // switchTo types the file on the database page and, when a button name is
                    // given, presses that button before OK.
                    Action<string, string> switchTo = (file, button) =>
                        {
                            using (new Dialogs(window =>
                                {
                                    var options = window as OptionsForm;
                                    if (options == null)
                                    {
                                        window.Close();
                                        return;
                                    }
                                    Select<RadTextBox>(options, "databaseTabPage", "txtDatabaseFile").Text = file;
                                    if (button != null)
                                    {
                                        Find<RadButton>(options, button).PerformClick();
                                    }
                                    Find<RadButton>(options, "okButton").PerformClick();
                                }))
                            {
                                form.MainToolStrip.Items["tsbSettings"].PerformClick();
                            }
                        };

                    // The zone monitor on, its lists made as the shown main window makes them (showing it would check the
                    // licence); a replication brings the vehicle of the terminal into the square of the zones.
                    Config.Instance.ZoneMonitorSettings.Enabled = true;
                    ((ToolStripButton)form.MainToolStrip.Items["tsbZoneMonitor"]).Checked = true;
                    // The zone monitor window is found among the docking windows, and Single
                    // requires exactly one.
                    var monitor = form.DockingManager.DockWindows.OfType<ZalbeNex.Core.ZoneMonitoring.ZoneMonitorForm>().Single();
                    var zoneList = (ListView)monitor.Controls.Find("lvZonesByGroups", true).Single();
                    var visits = (ListView)monitor.Controls.Find("lvTransport", true).Single();
                    // Reading Handle creates each window handle, so the list views fill without
                    // the form being shown.
                    Assert.True(monitor.Handle != IntPtr.Zero && zoneList.Handle != IntPtr.Zero && visits.Handle != IntPtr.Zero);
                    // Each zone row becomes "name:count", with the count taken from the second
                    // column; "Dock:1" means one visit.
                    Func<string[]> listed = () => zoneList.Items.Cast<ListViewItem>().Select(item => item.Text + ":" + item.SubItems[1].Text).ToArray();
                    // This calls the main window's private replication handler by reflection. It
                    // passes one event for the terminal with the given serial, carrying one packet
                    // at 54.05, 37.05, the middle of the zones' square.
                    Action<string> replicate = serial => typeof(MainForm).GetMethod("ReplicatorCurrentDataUpdated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[]
                        {
                            null, new System.ComponentModel.ProgressChangedEventArgs(0, new List<ReplicatorDataEvent> { new ReplicatorDataEvent(form.Terminals.GetBySerialNumber(serial), new ReplicatorDataQuery
                                { TerminalId = serial, DataList = new List<DatabasePack> { new DatabasePack { DateTime = DateTime.Now, Lat = 54.05, Lon = 37.05, STAT1 = 0xC8, Data = string.Empty } } }) })
                        });
                    // Terminal 1001 is A123BC's.
                    replicate("1001");
                    // This waits until the zone list shows Dock with one visit, and fails with the
                    // message otherwise.
                    Dialogs.WaitFor(() => listed().SequenceEqual(new[] { "Dock:1" }), "A123BC's visit of Dock is not listed");
                    // Dock chosen: the vehicles' list shows its visit
                    zoneList.Items[0].Selected = true;
                    // Selecting Dock fills the vehicle list with its visitors, which is A123BC
                    // alone.
                    Assert.Equal("A123BC", visits.Items.Cast<ListViewItem>().Single().Text);

                    // The file named on the page, then OK.
                    var firstPath = Config.Instance.DatabasePath;
                    // With no button given, only the file name and OK switch the database.
                    switchTo(path, null);
                    // The second database still holds its own two vehicles after the switch.
                    Assert.Equal(new[] { "X777XX", "Y888YY" }, other.LoadVehicles().OrderBy(v => v.Id).Select(v => v.GosNumber));
                    // The main window now holds the second database's vehicles.
                    Assert.Equal(new[] { "X777XX", "Y888YY" }, form.Vehicles.Cast<ZalbeNex.Data.Vehicles.Vehicle>().Select(v => v.GosNumber).OrderBy(n => n));
                    // The current data window lists them.
                    var currentData = form.DockingManager.ToolWindows.OfType<ZalbeNex.Core.CurrentData.CurrentDataForm>().Single();
                    // Each row's Tag renders as the vehicle's plate number.
                    Assert.Equal(new[] { "X777XX", "Y888YY" }, currentData.grid.TableModel.Rows.Select(r => r.Tag.ToString()).OrderBy(n => n));
                    // The zone monitor lists Gate alone, no visit, then X777XX's visit of it alone.
                    Assert.Equal(new[] { "Gate:0" }, listed());
                    // Dock's visit from the first database is not carried over.
                    Assert.Empty(visits.Items);
                    // Terminal 2001 is X777XX's.
                    replicate("2001");
                    Dialogs.WaitFor(() => listed().SequenceEqual(new[] { "Gate:1" }), "X777XX's visit of Gate is not listed");
                    zoneList.Items[0].Selected = true;
                    Assert.Equal("X777XX", visits.Items.Cast<ListViewItem>().Single().Text);
                    // Back, by the page's connect button, which switches at once, then OK.
                    switchTo(firstPath, "testConnectionButton");
                    // After both switches, each database still holds its own vehicles, though
                    // their ids are the same.
                    Assert.Equal(new[] { "A123BC", "B456CD" }, first.LoadVehicles().OrderBy(v => v.Id).Select(v => v.GosNumber));
                    Assert.Equal(new[] { "X777XX", "Y888YY" }, other.LoadVehicles().OrderBy(v => v.Id).Select(v => v.GosNumber));
                });
            }
            finally
            {
                // The pools are cleared first, so that connections left open by the managers do
                // not hold the file when it is dropped.
                FbConnection.ClearAllPools();
                FbConnection.DropDatabase(connection.ToString());
            }
        }

        /// <summary>
        /// Showing the sensors page for a vehicle must paint both input grids with rows, and must
        /// open no error box.
        /// </summary>
        [Fact]
        public void TheSensorsPagePaintsTheInputsOfAVehiclesProfileWithoutAnError()
        {
            if (OwnProcess.Ran(this, nameof(TheSensorsPagePaintsTheInputsOfAVehiclesProfileWithoutAnError)))
            {
                return;
            }
            // A fault while a window paints goes to the program's fatal-error box.
            Application.ThreadException += new ThreadExceptionHandler().ApplicationThreadException;
            // The handler registered above turns a paint fault into a window. The window list
            // asserted below must then not contain it.
            WithMainWindow(form =>
            {
                var rows = new List<int>();
                using (var dialogs = new Dialogs(window =>
                    {
                        var options = window as OptionsForm;
                        if (options == null)
                        {
                            window.Close();
                            return;
                        }
                        // Choosing the first vehicle loads its profile's inputs into the grids.
                        Select<ComboBox>(options, "sensorsTabPage", "vehiclesComboBox").SelectedIndex = 0;
                        var inputs = Find<RadPageView>(options, "tcVehicleSensors");
                        foreach (var grid in new[] { "ainRadGridView", "dinRadGridView" }.Select(name => Find<RadGridView>(options, name)))
                        {
                            // Each grid sits directly on its page, so its parent is selected to
                            // make the grid visible before it paints.
                            inputs.SelectedPage = (RadPageViewPage)grid.Parent;
                            grid.Refresh();
                            // DoEvents pumps the paint messages now, so any fault is raised inside
                            // the handler.
                            Application.DoEvents();
                            rows.Add(grid.Rows.Count);
                        }
                        Find<RadButton>(options, "cancelButton").PerformClick();
                    }))
                {
                    form.MainToolStrip.Items["tsbSettings"].PerformClick();
                    // Only the options dialog was seen, so no error box opened while the grids
                    // painted.
                    Assert.Equal(new[] { "OptionsForm" }, dialogs.Seen);
                }
                Assert.Equal(2, rows.Count);
                // Both grids must list at least one input.
                Assert.All(rows, count => Assert.True(count > 0));
            });
        }

        /// <summary>
        /// A main window past its initialization on a new database of two vehicles and the zone Dock; the settings'
        /// file and the device profiles are this process's own.
        /// </summary>
        private static void WithMainWindow(Action<MainForm> test)
        {
            // The folder is shared by all tests. On creation it is opened to every account, so a
            // database server running under another user can create files in it.
            var folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Program.Tests");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                Process.Start("chmod", "777 \"" + folder + "\"").WaitForExit();
            }
            // Each main window gets its own database file, named by a new GUID.
            var path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".fdb");
            var connection = KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", path);
            try
            {
                DatabaseChangeState state;
                string error;
                Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", path, false, false, out state, out error));
                var db = new DatabaseManager(connection.ToString());
                var group = db.Save(new Group { Name = "East" });
                db.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1001" }, Vehicle = new Vehicle { GosNumber = "A123BC", GroupId = group.Id } });
                db.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1002" }, Vehicle = new Vehicle { GosNumber = "B456CD", GroupId = group.Id } });
                // Dock covers the square that the replication packets in the tests fall inside.
                SaveZone(db, "Dock");

                // Config.Instance is pointed at the new database before MainForm is built.
                var config = Config.Instance;
                config.DatabaseServerType = ServerType.TcpIp;
                config.DatabaseServerName = "localhost";
                config.DatabasePath = path;
                config.LoginManagerSettings.UseLoginManager = false;
                // Deleting profiles.xml lets the main window start without profiles left by an
                // earlier run in this folder.
                File.Delete(Path.Combine(Path.GetDirectoryName(Config.FileName), "profiles.xml"));
                using (var form = new MainForm())
                {
                    // Initialize must return true, or the test stops here.
                    Assert.True(form.Initialize());
                    test(form);
                }
            }
            finally
            {
                // The database is dropped even when the test fails.
                FbConnection.ClearAllPools();
                FbConnection.DropDatabase(connection.ToString());
            }
        }

        /// <summary>
        /// A polygon zone, in a group of its own, in the database: the square 54.0-54.1° N, 37.0-37.1° E.
        /// </summary>
        private static void SaveZone(DatabaseManager db, string name)
        {
            // The zone's group, named by the zone's name plus "s", is saved first, so the zone
            // refers to a saved group.
            var zone = new GeoZone { Name = name, Shape = GeoZoneShapeType.Polygon, Group = db.Save(new GeoZoneGroup { Name = name + "s" }) };
            // The corners are latitude and longitude pairs: (54.0, 37.0), (54.1, 37.0), (54.1,
            // 37.1), (54.0, 37.1).
            var corners = new[] { 54.0, 37.0, 54.1, 37.0, 54.1, 37.1, 54.0, 37.1 };
            // The loop steps by two, so i = 2 reads latitude 54.1 and longitude 37.0.
            for (int i = 0; i < corners.Length; i += 2)
            {
                zone.GeoPoints.Add(new GeoPoint { Lat = corners[i], Lon = corners[i + 1], GeoZone = zone });
            }
            db.Save(zone);
        }

        /// <summary>
        /// The control of the page, after the page is selected in the dialog.
        /// </summary>
        private static T Select<T>(Form options, string page, string name) where T : Control
        {
            // The dialog's pages hold all its controls. Selecting the page first makes the control
            // the one shown.
            var pages = Find<RadPageView>(options, "optionsTabControl");
            pages.SelectedPage = pages.Pages.Single(p => p.Name == page);
            return Find<T>(options, name);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // The search covers all nested controls. Single fails when none or several match, and
            // the cast fails when the type differs.
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
