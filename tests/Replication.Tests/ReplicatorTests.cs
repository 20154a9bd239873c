/*
 * Runs the Replicator against StandInServer and a Firebird main database that MainDatabase makes
 * for each test, holding terminals 1001 and 1002 with their vehicles. Each test loads a
 * TerminalCollection from the database manager, builds a Config aimed at the server, and drives a
 * run through the Run helper, which blocks until the replicator reports its Pause state. Results
 * are then read from each terminal's own database, its last point and the main database's last
 * data. The import wizard test drives DatabaseImportForm to make the terminals' databases instead.
 * Each test reruns itself in its own process through OwnProcess.Ran.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;
using Program.Tests;
using Scout.Common.Data;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.Core;
using ZalbeNex.Core.Replication;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Forms;
using ZalbeNex.UI.Components.Wizards;
using Xunit;
using ServerType = ZalbeNex.Database.ServerType;
using Terminal = ZalbeNex.Database.DAO.Entities.Terminal;
using Vehicle = ZalbeNex.Database.DAO.Entities.Vehicle;

namespace Replication.Tests
{
    public class ReplicatorTests
    {
        [Fact]
        public void BothTerminalsTracksAreCopiedWithTheirCurrentPositionsAndALaterRunTakesOnlyWhatIsNewer()
        {
            if (OwnProcess.Ran(this, nameof(BothTerminalsTracksAreCopiedWithTheirCurrentPositionsAndALaterRunTakesOnlyWhatIsNewer)))
            {
                return;
            }
            using (var server = new StandInServer())
            using (var database = new MainDatabase())
            {
                // Terminal 1001's track spans two days: the server sends it in two answers.
                server.AddPoints("1001", "2024-05-10 08:00:00;55.5;37.5;40;90", "2024-05-10 08:01:00;55.75;37.25;41;91", "2024-05-11 09:00:00;56;38;42;92");
                server.AddPoints("1002", "2024-05-10 10:00:00;-33.5;-70.5;10;180");
                // Open also registers this manager in the IoC container, so it has to come before
                // the Replicator is built.
                var manager = database.Open();
                var terminals = Terminals(manager);
                using (var replicator = new Replicator(Config(server, "secret"), terminals, manager, new DatabaseManagerControl()))
                {
                    // Start runs the first replication; Run returns only once the replicator has
                    // paused, so the checks below see a finished run.
                    Run(replicator, replicator.Start);
                    Assert.Equal(ReplicatorStatus.Idle, replicator.Status);
                    // Track reads 1001's own database: all three points across both days, in time
                    // order.
                    Assert.Equal(new[] { 55.5, 55.75, 56 }, Track(terminals, "1001").Select(p => p.Lat));
                    Assert.Equal(new[] { -70.5 }, Track(terminals, "1002").Select(p => p.Lon));
                    Assert.Equal(new DateTime(2024, 5, 11, 9, 0, 0), terminals.GetBySerialNumber("1001").LastPoint.DateTime);
                    // LastPoint.Lat is compared with a float literal; -33.5 is exact either way.
                    Assert.Equal(-33.5f, terminals.GetBySerialNumber("1002").LastPoint.Lat);

                    // The next run, online, brings the point added since.
                    server.AddPoints("1002", "2024-05-10 10:05:00;-33.25;-70.25;20;170");
                    // After a run the replicator stays paused, so ForceStart is what starts the
                    // next one.
                    Run(replicator, replicator.ForceStart);
                    // Two points rather than three, so the 10:00 point is not stored twice.
                    Assert.Equal(new[] { -70.5, -70.25 }, Track(terminals, "1002").Select(p => p.Lon));
                    Assert.Equal(-33.25f, terminals.GetBySerialNumber("1002").LastPoint.Lat);
                }

                // The vehicles' last data and the terminals' last times are in the main database: after a
                // restart, a run asks the server only for the points after them.
                manager = database.Open();
                // One last-data row per vehicle, each the newest: 10:05 for 1002 and 09:00 on the
                // second day for 1001, sorted so that the order of rows does not matter.
                Assert.Equal(new[] { new DateTime(2024, 5, 10, 10, 5, 0), new DateTime(2024, 5, 11, 9, 0, 0) }, manager.LastData.Select(p => p.DateTime).OrderBy(d => d));
                Assert.Equal(new DateTime(2024, 5, 11, 9, 0, 0), manager.Terminals.Single(t => t.Serial == "1001").LastDateTime);
                server.AddPoints("1001", "2024-05-11 09:10:00;56.5;38.5;43;93");
                // A new collection loaded from the reopened manager, so the terminals' state comes
                // from the database and not from the first replicator's objects.
                terminals = Terminals(manager);
                using (var replicator = new Replicator(Config(server, "secret"), terminals, manager, new DatabaseManagerControl()))
                {
                    Run(replicator, replicator.Start);
                    // The three earlier points, kept in 1001's database, plus the new 09:10 one,
                    // each once.
                    Assert.Equal(new[] { 55.5, 55.75, 56, 56.5 }, Track(terminals, "1001").Select(p => p.Lat));
                }
            }
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithTheErrorState()
        {
            if (OwnProcess.Ran(this, nameof(AWrongPasswordIsRefusedWithTheErrorState)))
            {
                return;
            }
            using (var server = new StandInServer())
            using (var database = new MainDatabase())
            {
                server.AddPoints("1001", "2024-05-10 08:00:00;55.5;37.5;40;90");
                var manager = database.Open();
                var terminals = Terminals(manager);
                using (var replicator = new Replicator(Config(server, "wrong"), terminals, manager, new DatabaseManagerControl()))
                {
                    Run(replicator, replicator.Start);
                    // The refused login leaves the replicator in Error, with the server's refusal
                    // text in its message.
                    Assert.Equal(ReplicatorStatus.Error, replicator.Status);
                    Assert.Contains("Доступ запрещен", replicator.Message);
                    // No terminal database is made when the server refuses the login.
                    Assert.Null(terminals.GetBySerialNumber("1001").Database);
                }
            }
        }

        [Fact]
        public void TheImportWizardMakesEachTerminalsDatabaseAndListsWhatItDid()
        {
            if (OwnProcess.Ran(this, nameof(TheImportWizardMakesEachTerminalsDatabaseAndListsWhatItDid)))
            {
                return;
            }
            using (var database = new MainDatabase())
            {
                var manager = database.Open();
                var terminals = Terminals(manager);
                // A control's handle refused on a thread other than its own, as .NET does under a debugger.
                Control.CheckForIllegalCrossThreadCalls = true;
                using (var form = new DatabaseImportForm(terminals, manager.TerminalDbPath + Path.DirectorySeparatorChar, new DatabaseManagerControl()))
                {
                    var status = (ListBox)form.Controls.Find("lbxStatus", true).Single();
                    form.Show();
                    // Next on the welcome page, then on the database page, an empty database chosen
                    var wizard = form.Controls.OfType<Wizard>().Single();
                    // Each Step(1) moves one page forward: first from the welcome page, then from
                    // the database page, which starts the import.
                    wizard.Step(1);
                    wizard.Step(1);
                    var end = DateTime.Now.AddMinutes(1);
                    // The form hides itself when the import ends; DoEvents keeps the wizard's
                    // handlers running while the loop waits, for up to a minute.
                    while (form.Visible)
                    {
                        Assert.True(DateTime.Now < end, "the import did not end");
                        Application.DoEvents();
                        Thread.Sleep(50);
                    }

                    var first = terminals.GetBySerialNumber("1001");
                    Assert.NotNull(first.Database);
                    Assert.NotNull(terminals.GetBySerialNumber("1002").Database);
                    // Six lines in all; only the first three, those of terminal 1001, are checked
                    // by text.
                    Assert.Equal(6, status.Items.Count);
                    // Each terminal's database is a file named by its Id in TerminalDbPath.
                    Assert.Equal(new[] { "Импорт терминала: 1001", " - Создание базы терминала: " + Path.Combine(manager.TerminalDbPath, first.Id + ".fdb"), " - Импорт терминала окончен" },
                                 status.Items.Cast<string>().Take(3));
                }
            }
        }

        /// <summary>
        /// Loads every terminal of the main database into a new collection; the tests build one
        /// after each Open so that it matches that manager.
        /// </summary>
        private static TerminalCollection Terminals(IDatabaseManager manager)
        {
            var terminals = new TerminalCollection();
            terminals.LoadTerminals(manager, true);
            return terminals;
        }

        /// <summary>
        /// A new Config rather than the shared Config.Instance, holding the dispatcher login with
        /// the given password and the server's port.
        /// </summary>
        private static Config Config(StandInServer server, string password)
        {
            var config = new Config { CurrentDataSettings = new CurrentDataSettings { Host = "localhost", Login = "dispatcher", Password = password } };
            config.ServiceSettings.MainTcpPort = server.Port;
            return config;
        }

        /// <summary>
        /// Starts or forces a run, and waits until it is over: the replicator pauses until it is forced again.
        /// </summary>
        private static void Run(Replicator replicator, Action start)
        {
            // The event exists before the handler is attached, and the handler before start is
            // called, so a pause reached quickly is not missed.
            using (var paused = new ManualResetEventSlim())
            {
                EventHandler handler = (sender, e) =>
                {
                    // Only the move into Pause ends the wait; other state changes on the way are
                    // ignored.
                    if (replicator.State == ReplicatorState.Pause)
                        paused.Set();
                };
                replicator.StateChanged += handler;
                start();
                // The test fails if no pause comes within 60 seconds.
                Assert.True(paused.Wait(TimeSpan.FromSeconds(60)), "the replicator's run did not end");
                // Detached so that later runs on this replicator do not set an event that has been
                // disposed.
                replicator.StateChanged -= handler;
            }
        }

        private static List<DatabasePack> Track(TerminalCollection terminals, string serial)
        {
            // The wide date range takes every point stored for the terminal.
            return terminals.GetBySerialNumber(serial).Database.LoadData(new DateTime(2000, 1, 1), new DateTime(2100, 1, 1));
        }

        /// <summary>
        /// A main database on this machine's Firebird server with the vehicles of terminals 1001 and 1002, in a
        /// folder of its own that the server may write, where the terminals' databases are made too.
        /// </summary>
        private sealed class MainDatabase : IDisposable
        {
            /// <summary>
            /// A fresh folder for each instance, so tests never share database files.
            /// </summary>
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Replication.Tests", Guid.NewGuid().ToString("N"));
            private readonly string _path;

            public MainDatabase()
            {
                Directory.CreateDirectory(_folder);
                // Opens the folder to all users so that the Firebird server can create and write
                // files in it.
                Process.Start("chmod", "777 \"" + _folder + "\"").WaitForExit();
                _path = Path.Combine(_folder, "main.fdb");
                DatabaseChangeState state;
                string error;
                // The main database must exist before any manager opens it, and creation must
                // report Ok.
                Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", _path, false, false, out state, out error));
                var manager = Open();
                manager.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1001", ProtocolCode = 17 }, Vehicle = new Vehicle { GosNumber = "A123BC" } });
                manager.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1002", ProtocolCode = 17 }, Vehicle = new Vehicle { GosNumber = "B456CD" } });
            }

            /// <summary>
            /// The database manager, as the main window registers it (the access services' factory asks for it).
            /// </summary>
            public DatabaseManager Open()
            {
                // Each call makes a new manager and registers it in the container over any earlier
                // one, so the services find the manager from the latest Open.
                var manager = new DatabaseManager(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", _path).ToString());
                // Terminal databases are made in this same folder, which Dispose clears.
                manager.TerminalDbPath = _folder;
                IoC.Container.RegisterInstance<IDatabaseManager>(manager);
                return manager;
            }

            public void Dispose()
            {
                // Pools are cleared first so that no pooled connection keeps a database open while
                // it is dropped.
                FbConnection.ClearAllPools();
                foreach (var file in Directory.GetFiles(_folder, "*.fdb"))
                {
                    // Every .fdb in the folder is dropped through the server, so the terminals'
                    // databases go along with the main one.
                    FbConnection.DropDatabase(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", file).ToString());
                }
                // The delete is not recursive, so it succeeds only once the drops have emptied the
                // folder.
                Directory.Delete(_folder);
            }
        }
    }
}
