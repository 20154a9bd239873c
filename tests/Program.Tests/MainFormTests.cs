/*
 * Two MainForm.Initialize checks. The first creates a Firebird database on the local server with
 * two groups of one vehicle each and points Config at it with the login manager off. It expects
 * the database manager and system tables worker in the IoC container, the groups with their
 * vehicles, and the docking manager filling the form. It also expects no window during start-up
 * and one licence row in the About window. The second test points Config at a database file that
 * does not exist and expects false, a single message box and no managers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Scout.Common.Libraries.MicrosoftUnity;
using ZalbeNex;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Core;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using Xunit;

namespace Program.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void BehindTheLicenceCheckTheDatabaseItsVehiclesAndTheDockingFrameAreLoaded()
        {
            if (OwnProcess.Ran(this, nameof(BehindTheLicenceCheckTheDatabaseItsVehiclesAndTheDockingFrameAreLoaded)))
            {
                return;
            }
            // The folder is shared by runs and opened to every user when first made, so the
            // database server can create files in it.
            var folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Program.Tests");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                Process.Start("chmod", "777 \"" + folder + "\"").WaitForExit();
            }
            // A new name per run keeps the databases of earlier runs out of the way; the finally
            // block drops this one.
            var path = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".fdb");
            var connection = KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", path);
            try
            {
                DatabaseChangeState state;
                string error;
                Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", path, false, false, out state, out error));
                var db = new DatabaseManager(connection.ToString());
                var east = db.Save(new Group { Name = "East" });
                var west = db.Save(new Group { Name = "West" });
                db.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1001" }, Vehicle = new Vehicle { GosNumber = "A123BC", GroupId = east.Id } });
                db.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1002" }, Vehicle = new Vehicle { GosNumber = "B456CD", GroupId = west.Id } });

                var config = Config.Instance;
                config.DatabaseServerType = ServerType.TcpIp;
                config.DatabaseServerName = "localhost";
                config.DatabasePath = path;
                config.LoginManagerSettings.UseLoginManager = false;
                // Stays -1 if the About window is never answered, so the later assertion tells a
                // missing window from an empty list.
                var licenceRows = -1;
                using (var dialogs = new Dialogs(about =>
                    {
                        licenceRows = ((ListView)about.Controls.Find("lvwProducts", true)[0]).Items.Count;
                        about.Close();
                    }))
                using (var form = new MainForm())
                {
                    Assert.True(form.Initialize());

                    Assert.Same(form.DatabaseManager, IoC.Container.Resolve<IDatabaseManager>());
                    Assert.NotNull(IoC.Container.Resolve<ISystemTablesWorker>());
                    Assert.NotNull(form.MainToolStrip.Items["tsbReplication"]);
                    // Each group becomes "name: plate/serial" and the list is sorted, so the order
                    // of loading does not matter.
                    Assert.Equal(new[] { "East: A123BC/1001", "West: B456CD/1002" },
                                 form.Groups.Select(g => g.Name + ": " + string.Join(",", g.Vehicles.Select(v => v.GosNumber + "/" + v.Terminal.SerialNo))).OrderBy(s => s));
                    Assert.Same(form, form.DockingManager.Parent);
                    Assert.Equal(DockStyle.Fill, form.DockingManager.Dock);
                    Assert.Contains(form.MainToolStrip, form.Controls.Cast<Control>());
                    // Initialize opens no window when the database is reachable.
                    Assert.Empty(dialogs.Seen);

                    // The About window, from the main tool strip, lists the licence: with the stand-in,
                    // the base licence alone, as not existing.
                    form.MainToolStrip.Items["tsbAbout"].PerformClick();
                    Assert.Equal(new[] { "AboutForm" }, dialogs.Seen);
                    Assert.Equal(1, licenceRows);
                }
            }
            finally
            {
                // Pooled connections are released first, as Firebird will not drop a database that
                // still has connections attached.
                FbConnection.ClearAllPools();
                FbConnection.DropDatabase(connection.ToString());
            }
        }

        [Fact]
        public void WithoutTheDatabaseTheMainWindowSaysSoAndGoesNoFurther()
        {
            if (OwnProcess.Ran(this, nameof(WithoutTheDatabaseTheMainWindowSaysSoAndGoesNoFurther)))
            {
                return;
            }
            var config = Config.Instance;
            config.DatabaseServerType = ServerType.TcpIp;
            config.DatabaseServerName = "localhost";
            // A fresh random path, so no database exists there.
            config.DatabasePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".fdb");
            config.LoginManagerSettings.UseLoginManager = false;
            // The default answer closes each window, here the error message box.
            using (var dialogs = new Dialogs())
            using (var form = new MainForm())
            {
                Assert.False(form.Initialize());
                Assert.Equal(new[] { "MessageBoxForm" }, dialogs.Seen);
                // A failed start leaves both managers unset.
                Assert.Null(form.DatabaseManager);
                Assert.Null(form.DockingManager);
            }
        }
    }
}
