using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Replication.Tests
{
    /// <summary>
    /// The tracking server's stand-in (stubs/ScoutServer.Services) started from its own folder on a free loopback
    /// port, with a new data folder: two users (dispatcher/secret and other/secret2) and the terminals 1001 and
    /// 1002, whose track points the test writes.
    /// </summary>
    internal sealed class StandInServer : IDisposable
    {
        public readonly string DataFolder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Replication.Tests.Server", Guid.NewGuid().ToString("N"));
        public readonly int Port = FreePort();
        private readonly Process _process;
        private readonly string _exe;

        public StandInServer()
        {
            Directory.CreateDirectory(DataFolder);
            File.WriteAllLines(Path.Combine(DataFolder, "users.csv"), new[] { "dispatcher;secret", "other;secret2" });
            File.WriteAllLines(Path.Combine(DataFolder, "terminals.csv"), new[] { "1001;A123BC;East;+79001234567;17", "1002;B456CD;West;;17" });

            // tests/Replication.Tests/bin/<configuration>/net48 -> stubs/ScoutServer.Services/bin/<configuration>/net48
            var output = Path.GetDirectoryName(typeof(StandInServer).Assembly.Location);
            var configuration = Path.GetFileName(Path.GetDirectoryName(output));
            var exe = _exe = Path.GetFullPath(Path.Combine(output, "..", "..", "..", "..", "..", "stubs", "ScoutServer.Services", "bin", configuration, "net48", "ScoutServer.Services.exe"));
            _process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" {2} {3}", exe, DataFolder, Port, FreePort()))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(exe)
            });
            var ready = _process.StandardOutput.ReadLine();
            Assert.True(ready != null && ready.StartsWith("ScoutServer.Services ready"), "the stand-in server did not start");
        }

        /// <summary>
        /// Adds track points to a terminal's file: "yyyy-MM-dd HH:mm:ss;lat;lon;speed;course".
        /// </summary>
        public void AddPoints(string serial, params string[] points)
        {
            File.AppendAllLines(Path.Combine(DataFolder, serial + ".csv"), points);
        }

        public Guid SystemTablesId
        {
            get { return new Guid(File.ReadAllText(Path.Combine(DataFolder, "systemtables.id"))); }
        }

        public void Dispose()
        {
            _process.StandardInput.WriteLine();
            if (!_process.WaitForExit(10000))
            {
                _process.Kill();
            }
            _process.Dispose();
            // the server's system tables, which stand beside it as Scout.SystemTables names them
            File.Delete(Path.GetDirectoryName(_exe) + @"\SystemTables_" + SystemTablesId + ".db3");
            Directory.Delete(DataFolder, true);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
