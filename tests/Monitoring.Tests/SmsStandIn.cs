/*
 * Runs the stubs/SmsServer program as a child process under mono and points the program's global
 * SMS relay settings at it. The constructor starts the process, waits for its first output line
 * and reads the port from it. Sent reads the lines the server wrote to sent.txt in its folder.
 * Dispose asks the process to stop, then deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;
using ZalbeNex.Core;

namespace Monitoring.Tests
{
    /// <summary>
    /// The SMS server's stand-in (stubs/SmsServer) started from its own folder on a free loopback port, with a new
    /// folder where it writes the messages it takes, and a user relay/secret; the settings' SMS relay takes it.
    /// </summary>
    internal sealed class SmsStandIn : IDisposable
    {
        public const string Phone = "+79990001122";

        /// <summary>
        /// Each instance gets a new folder, so one test's messages never mix with another's.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "ZalbeNex.Monitoring.Tests.Sms", Guid.NewGuid().ToString("N"));
        private readonly Process _process;

        public SmsStandIn()
        {
            Directory.CreateDirectory(_folder);
            // tests/Monitoring.Tests/bin/<configuration>/net48 -> stubs/SmsServer/bin/<configuration>/net48
            var output = Path.GetDirectoryName(typeof(SmsStandIn).Assembly.Location);
            var configuration = Path.GetFileName(Path.GetDirectoryName(output));
            // Five levels up from the output folder is the repository root, and the stub is taken
            // from a build with the same configuration name.
            var exe = Path.GetFullPath(Path.Combine(output, "..", "..", "..", "..", "..", "stubs", "SmsServer", "bin", configuration, "net48", "SmsServer.exe"));
            // Standard input is redirected so Dispose can signal the server, and standard output
            // so the ready line can be read.
            _process = Process.Start(new ProcessStartInfo("mono", string.Format("\"{0}\" \"{1}\" 0 relay secret", exe, _folder))
                {
                    UseShellExecute = false,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    WorkingDirectory = Path.GetDirectoryName(exe)
                });
            // ReadLine blocks until the first line arrives; null means the process ended without
            // printing one.
            var ready = _process.StandardOutput.ReadLine();
            Assert.True(ready != null && ready.StartsWith("SmsServer ready"), "the SMS server's stand-in did not start");

            // Config.Instance is global, so these settings stay in force for the rest of the
            // process.
            var settings = Config.Instance.SmsTranslatorSettings;
            settings.Enabled = true;
            settings.ServerAddress = "localhost";
            // The port is the fourth space-separated word of the ready line, with any trailing
            // comma removed.
            settings.ServerPort = int.Parse(ready.Split(' ')[3].TrimEnd(','));
            settings.RemotePhone = Phone;
            settings.RemoteSecurity = true;
            settings.SecuritySettings = new ZalbeNex.GSM.SecuritySettings { UserName = "relay", Password = "secret" };
        }

        /// <summary>
        /// The messages the server took: "id;time;phone;text".
        /// </summary>
        public string[] Sent
        {
            get
            {
                var file = Path.Combine(_folder, "sent.txt");
                // Before the first message there is no file, so an empty array is returned.
                return File.Exists(file) ? File.ReadAllLines(file, Encoding.UTF8) : new string[0];
            }
        }

        public void Dispose()
        {
            // An empty line on standard input asks the server to stop, and after 10 seconds it is
            // killed; the folder is deleted only after that, since the server writes into it.
            _process.StandardInput.WriteLine();
            if (!_process.WaitForExit(10000))
            {
                _process.Kill();
            }
            _process.Dispose();
            Directory.Delete(_folder, true);
        }
    }
}
