using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using Scout.Common.Data;
using ZalbeNex;
using ZalbeNex.Core;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using Xunit;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace Reporting.Tests
{
    /// <summary>
    /// The program behind its licence check on a new main database with one vehicle (A123BC, terminal 1001),
    /// whose terminal database holds the track points a test writes; both databases, on this machine's
    /// Firebird, are dropped at the end.
    /// </summary>
    internal sealed class TestTrack : IDisposable
    {
        public static readonly DateTime Start = new DateTime(2024, 5, 10, 8, 0, 0);

        private readonly string _mainPath;
        private readonly string _terminalPath;
        private bool _written;

        public TestTrack()
        {
            // The Firebird server, not this process, creates and opens the database files, so a
            // folder made here is opened to all users; a folder that already exists keeps its
            // mode.
            var folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Reporting.Tests");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                Process.Start("chmod", "777 \"" + folder + "\"").WaitForExit();
            }
            // A fresh file name for each database keeps tests from sharing a database or meeting a
            // file left behind.
            _mainPath = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".fdb");
            _terminalPath = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".fdb");
            DatabaseChangeState state;
            string error;
            Assert.Equal(CreateDbResult.Ok, KnownDatabases.CreateDb(null, ServerType.Remote, "localhost", _mainPath, false, false, out state, out error));
            var db = new DatabaseManager(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", _mainPath).ToString());
            // The group is saved first so its Id can go into the vehicle; that single vehicle is
            // the one Vehicles[0] picks below.
            var group = db.Save(new Group { Name = "East" });
            db.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1001" }, Vehicle = new ZalbeNex.Database.DAO.Entities.Vehicle { GosNumber = "A123BC", GroupId = group.Id } });

            // Config.Instance is shared, so it is pointed at this test's main database before the
            // form is made and initialized.
            var config = Config.Instance;
            config.DatabaseServerType = ServerType.TcpIp;
            config.DatabaseServerName = "localhost";
            config.DatabasePath = _mainPath;
            config.LoginManagerSettings.UseLoginManager = false;
            Form = new MainForm();
            Assert.True(Form.Initialize());
            Vehicle = Form.Vehicles[0];
        }

        public MainForm Form { get; private set; }

        public Vehicle Vehicle { get; private set; }

        /// <summary>
        /// A point of the track, minute after Start: a fix (STAT1 bits 6, 7) from 8 satellites.
        /// </summary>
        public static DatabasePack Point(double minute, double lat, double lon, double speed, ushort adc0 = 0)
        {
            return new DatabasePack { DateTime = Start.AddMinutes(minute), Lat = lat, Lon = lon, Speed = speed, STAT1 = 0xC8, ADC0 = adc0, Data = string.Empty };
        }

        /// <summary>
        /// Writes the points into the vehicle's terminal database.
        /// </summary>
        public void Write(List<DatabasePack> points)
        {
            // Set before the terminal database is made, so Dispose drops it even if SaveData
            // throws.
            _written = true;
            Vehicle.Terminal.Database = new DatabaseManagerControl().CreateTerminalDatabase(_terminalPath);
            Vehicle.Terminal.Database.SaveData(points);
        }

        public void Dispose()
        {
            // Firebird will not drop a database that still has attachments, so the form is
            // disposed and the pooled connections cleared first.
            Form.Dispose();
            FbConnection.ClearAllPools();
            // The terminal database exists only once Write has run.
            foreach (var path in _written ? new[] { _mainPath, _terminalPath } : new[] { _mainPath })
            {
                FbConnection.DropDatabase(KnownDatabases.GetConnectionString(ServerType.Remote, "localhost", path).ToString());
            }
        }
    }
}
