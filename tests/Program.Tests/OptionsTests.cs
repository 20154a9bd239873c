using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Scout.Common.Helpers;
using Telerik.WinControls.UI;
using Xunit;
using ZalbeNex;
using ZalbeNex.Core;
using ZalbeNex.Core.Forms;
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
            var config = Config.Instance;
            config.CheckUpdatesAfterStart = true;
            config.CurrentDataSettings.Host = "tracking-1";
            config.GisManagerSettings.UseInternalGeocoding = false;
            WithMainWindow(form =>
            {
                var vehicle = form.Vehicles.Cast<ZalbeNex.Data.Vehicles.Vehicle>().First();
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
                        shownUpdates = Find<RadCheckBox>(options, "checkUpdatesAfterStartCheckBox").Checked;
                        var host = Select<TextBox>(options, "networkTabPage", "txtHost");
                        shownHost = host.Text;
                        host.Text = "tracking-2";
                        var geocoding = Select<RadCheckBox>(options, "mapsTabPage", "chbUseInternalGeocoding");
                        shownGeocoding = geocoding.Checked;
                        geocoding.Checked = true;
                        var tree = Select<RadTreeView>(options, "filtrationTabPage", "vehiclesTreeView");
                        tree.Nodes.SelectMany(group => group.Nodes).Single(node => node.Tag == vehicle).Checked = true;
                        Find<RadTextBox>(options, "maxSpeedTextBox").Text = "90";
                        Find<RadButton>(options, "okButton").PerformClick();
                    }))
                {
                    form.MainToolStrip.Items["tsbSettings"].PerformClick();
                }
                Assert.True(shownUpdates);
                Assert.Equal("tracking-1", shownHost);
                Assert.False(shownGeocoding);

                var saved = SerializationHelper.LoadFromFile<Config>(Config.FileName);
                Assert.Equal("tracking-2", saved.CurrentDataSettings.Host);
                Assert.True(saved.GisManagerSettings.UseInternalGeocoding);
                Assert.True(saved.CheckUpdatesAfterStart);
                Assert.Equal("tracking-2", Config.Instance.CurrentDataSettings.Host);
                Assert.Same(Config.Instance.GisManagerSettings, form.GisManager.Settings);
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
                        Select<TextBox>(options, "networkTabPage", "txtHost").Text = "tracking-3";
                        Select<RadCheckBox>(options, "generalTabPage", "checkUpdatesAfterStartCheckBox").Checked = false;
                        Find<RadButton>(options, "cancelButton").PerformClick();
                    }))
                {
                    form.MainToolStrip.Items["tsbSettings"].PerformClick();
                }
                Assert.Equal("tracking-2", Config.Instance.CurrentDataSettings.Host);
                Assert.True(Config.Instance.CheckUpdatesAfterStart);
                Assert.Equal("tracking-2", SerializationHelper.LoadFromFile<Config>(Config.FileName).CurrentDataSettings.Host);
            });
        }

        [Fact]
        public void TheNetworkPageRefusesAnEmptyServerAndAPortOutOfRange()
        {
            if (OwnProcess.Ran(this, nameof(TheNetworkPageRefusesAnEmptyServerAndAPortOutOfRange)))
            {
                return;
            }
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
                        hostBox.Text = " ";
                        portBox.Text = "70000";
                        ((ContainerControl)Find<Control>(options, "NetworkOptionsView")).ValidateChildren();
                        host = hostBox.Text;
                        port = portBox.Text;
                        portBox.Text = "port";
                        ((ContainerControl)Find<Control>(options, "NetworkOptionsView")).ValidateChildren();
                        badPort = portBox.Text;
                        Find<RadButton>(options, "okButton").PerformClick();
                    }))
                {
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

        [Fact]
        public void ASensorAddedThroughTheSensorSettingsIsInTheSavedProfile()
        {
            if (OwnProcess.Ran(this, nameof(ASensorAddedThroughTheSensorSettingsIsInTheSavedProfile)))
            {
                return;
            }
            WithMainWindow(form =>
            {
                var terminal = form.Terminals[0];
                string added = null;
                using (new Dialogs(window =>
                    {
                        if (window is SensorForm)
                        {
                            var sensors = Find<CheckedListBox>(window, "cbxSensors");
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
                var saved = DeviceProfileCollection.Load(form.Profiles.Path, form.Terminals).FindProfile(terminal.SerialNo);
                Assert.Contains(added, saved.Sensors.Cast<SensorBase>().Select(s => s.Name));
            });
        }

        [Fact]
        public void ADatabaseSwitchedOnTheDatabasePageThenOkLeavesTheNewDatabasesVehiclesAsTheyWere()
        {
            if (OwnProcess.Ran(this, nameof(ADatabaseSwitchedOnTheDatabasePageThenOkLeavesTheNewDatabasesVehiclesAsTheyWere)))
            {
                return;
            }
            var path = Path.Combine(Path.GetTempPath(), "ZalbeNex.Program.Tests", Guid.NewGuid().ToString("N") + ".fdb");
            var connection = KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", path);
            try
            {
                WithMainWindow(form =>
                {
                    // Another database, whose vehicles have the ids of the first one's.
                    DatabaseChangeState state;
                    string error;
                    Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", path, false, false, out state, out error));
                    var other = new DatabaseManager(connection.ToString());
                    var group = other.Save(new Group { Name = "North" });
                    other.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "2001" }, Vehicle = new Vehicle { GosNumber = "X777XX", GroupId = group.Id } });
                    other.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "2002" }, Vehicle = new Vehicle { GosNumber = "Y888YY", GroupId = group.Id } });
                    var first = new DatabaseManager(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", Config.Instance.DatabasePath).ToString());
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

                    // The file named on the page, then OK.
                    var firstPath = Config.Instance.DatabasePath;
                    switchTo(path, null);
                    Assert.Equal(new[] { "X777XX", "Y888YY" }, other.LoadVehicles().OrderBy(v => v.Id).Select(v => v.GosNumber));
                    Assert.Equal(new[] { "X777XX", "Y888YY" }, form.Vehicles.Cast<ZalbeNex.Data.Vehicles.Vehicle>().Select(v => v.GosNumber).OrderBy(n => n));
                    // The current data window lists them.
                    var currentData = form.DockingManager.ToolWindows.OfType<ZalbeNex.Core.CurrentData.CurrentDataForm>().Single();
                    Assert.Equal(new[] { "X777XX", "Y888YY" }, currentData.grid.TableModel.Rows.Select(r => r.Tag.ToString()).OrderBy(n => n));
                    // Back, by the page's connect button, which switches at once, then OK.
                    switchTo(firstPath, "testConnectionButton");
                    Assert.Equal(new[] { "A123BC", "B456CD" }, first.LoadVehicles().OrderBy(v => v.Id).Select(v => v.GosNumber));
                    Assert.Equal(new[] { "X777XX", "Y888YY" }, other.LoadVehicles().OrderBy(v => v.Id).Select(v => v.GosNumber));
                });
            }
            finally
            {
                FbConnection.ClearAllPools();
                FbConnection.DropDatabase(connection.ToString());
            }
        }

        [Fact]
        public void TheSensorsPagePaintsTheInputsOfAVehiclesProfileWithoutAnError()
        {
            if (OwnProcess.Ran(this, nameof(TheSensorsPagePaintsTheInputsOfAVehiclesProfileWithoutAnError)))
            {
                return;
            }
            // A fault while a window paints goes to the program's fatal-error box.
            Application.ThreadException += new ThreadExceptionHandler().ApplicationThreadException;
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
                        Select<ComboBox>(options, "sensorsTabPage", "vehiclesComboBox").SelectedIndex = 0;
                        var inputs = Find<RadPageView>(options, "tcVehicleSensors");
                        foreach (var grid in new[] { "ainRadGridView", "dinRadGridView" }.Select(name => Find<RadGridView>(options, name)))
                        {
                            inputs.SelectedPage = (RadPageViewPage)grid.Parent;
                            grid.Refresh();
                            Application.DoEvents();
                            rows.Add(grid.Rows.Count);
                        }
                        Find<RadButton>(options, "cancelButton").PerformClick();
                    }))
                {
                    form.MainToolStrip.Items["tsbSettings"].PerformClick();
                    Assert.Equal(new[] { "OptionsForm" }, dialogs.Seen);
                }
                Assert.Equal(2, rows.Count);
                Assert.All(rows, count => Assert.True(count > 0));
            });
        }

        /// <summary>
        /// A main window past its initialization on a new database of two vehicles; the settings' file and
        /// the device profiles are this process's own.
        /// </summary>
        private static void WithMainWindow(Action<MainForm> test)
        {
            var folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Program.Tests");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                Process.Start("chmod", "777 \"" + folder + "\"").WaitForExit();
            }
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

                var config = Config.Instance;
                config.DatabaseServerType = ServerType.TcpIp;
                config.DatabaseServerName = "localhost";
                config.DatabasePath = path;
                config.LoginManagerSettings.UseLoginManager = false;
                File.Delete(Path.Combine(Path.GetDirectoryName(Config.FileName), "profiles.xml"));
                using (var form = new MainForm())
                {
                    Assert.True(form.Initialize());
                    test(form);
                }
            }
            finally
            {
                FbConnection.ClearAllPools();
                FbConnection.DropDatabase(connection.ToString());
            }
        }

        /// <summary>
        /// The control of the page, after the page is selected in the dialog.
        /// </summary>
        private static T Select<T>(Form options, string page, string name) where T : Control
        {
            var pages = Find<RadPageView>(options, "optionsTabControl");
            pages.SelectedPage = pages.Pages.Single(p => p.Name == page);
            return Find<T>(options, name);
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }
    }
}
