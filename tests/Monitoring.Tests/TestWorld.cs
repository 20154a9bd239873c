using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using GMap.NET.WindowsForms;
using Replication.Tests;
using Xunit;
using ZalbeNex;
using ZalbeNex.Core;
using ZalbeNex.Core.CurrentData;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.GIS.Controls;
using CoreSettings = ZalbeNex.Core.Properties.Settings;
using ServerType = ZalbeNex.Database.ServerType;

namespace Monitoring.Tests
{
    /// <summary>
    /// A main database, on this machine's Firebird server in a folder of its own that the server may write, with
    /// the vehicles A123BC (terminal 1001, SIM +79001234567, group East) and B456CD (terminal 1002, group West);
    /// the program's settings name it, and keep the current data window's groups and the SMS relay's translations
    /// in that folder. Start runs the main window behind its licence check. The databases and the folder go at
    /// the end.
    /// </summary>
    internal sealed class TestWorld : IDisposable
    {
        public static readonly DateTime Start = new DateTime(2024, 5, 10, 8, 0, 0);

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Monitoring.Tests", Guid.NewGuid().ToString("N"));
        private MainForm _form;

        public TestWorld()
        {
            Directory.CreateDirectory(Folder);
            Process.Start("chmod", "777 \"" + Folder + "\"").WaitForExit();
            var path = Path.Combine(Folder, "main.fdb");
            DatabaseChangeState state;
            string error;
            Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", path, false, false, out state, out error));
            Database = new DatabaseManager(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", path).ToString());
            var east = Database.Save(new Group { Name = "East" });
            var west = Database.Save(new Group { Name = "West" });
            First = Database.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1001", SimNumber = "+79001234567", ProtocolCode = 17 },
                                                            Vehicle = new Vehicle { GosNumber = "A123BC", GroupId = east.Id } });
            Database.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1002", ProtocolCode = 17 }, Vehicle = new Vehicle { GosNumber = "B456CD", GroupId = west.Id } });

            var config = Config.Instance;
            config.DatabaseServerType = ServerType.TcpIp;
            config.DatabaseServerName = "localhost";
            config.DatabasePath = path;
            config.LoginManagerSettings.UseLoginManager = false;
            CoreSettings.Default.All = Path.Combine(Folder, "cargroups.xml");
            CoreSettings.Default.SmsTranslatorFile = Path.Combine(Folder, "smstranslations.xml");
        }

        public DatabaseManager Database { get; private set; }

        /// <summary>
        /// A123BC and its terminal, as saved.
        /// </summary>
        public MonitoringObjectDao First { get; private set; }

        /// <summary>
        /// The settings take the tracking server's stand-in, with its user dispatcher.
        /// </summary>
        public void UseServer(StandInServer server)
        {
            var config = Config.Instance;
            config.CurrentDataSettings = new CurrentDataSettings { Host = "localhost", Login = "dispatcher", Password = "secret" };
            config.ServiceSettings.MainTcpPort = server.Port;
        }

        public MainForm Run()
        {
            _form = new MainForm();
            Assert.True(_form.Initialize());
            _form.CreateControl();
            return _form;
        }

        public static CurrentDataForm CurrentData(MainForm form)
        {
            return form.DockingManager.ToolWindows.OfType<CurrentDataForm>().Single();
        }

        /// <summary>
        /// The main window shows the web map, chosen in the map window's list: what it draws, as a picture.
        /// </summary>
        public static GMapControl WebMap(MainForm form)
        {
            var maps = ((GisManager)form.GisManager).GisForm.MapsComboBox;
            maps.SelectedItem = maps.Items.OfType<ZalbeNex.GIS.Maps.MapInfo>().Single(m => m.MapType == ZalbeNex.GIS.MapType.GoogleMaps);
            return (GMapControl)form.MapControl.Control;
        }

        /// <summary>
        /// Clicks an item of the current data window's menu of its rows, on the row of the vehicle.
        /// </summary>
        public static void ClickRowMenu(CurrentDataForm currentData, string vehicle, string item)
        {
            var row = currentData.grid.TableModel.Rows.First(r => r.Tag.ToString() == vehicle);
            currentData.grid.Rows[row.Index].Selected = true;
            ((ToolStripMenuItem)typeof(CurrentDataForm).GetField(item, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                                                        .GetValue(currentData)).PerformClick();
        }

        public void Dispose()
        {
            if (_form != null)
            {
                _form.Dispose();
            }
            FbConnection.ClearAllPools();
            foreach (var file in Directory.GetFiles(Folder, "*.fdb"))
            {
                FbConnection.DropDatabase(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", file).ToString());
            }
            Directory.Delete(Folder, true);
        }
    }
}
