/*
 * Runs the auto updater against a FolderServer that serves a temporary folder holding only the
 * update list. The first check lists the program's exe one revision newer than its own file
 * version, and the second lists that same version. After the first, the updater should stop at
 * ReadyToDownload with the exe as its new file. After the second, it should stop at Wait with no
 * files and a later task time. Each check stops the updater from its own step event once it leaves
 * the Check step.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Serialization;
using UpdateServer;
using Xunit;
using ZalbeNex;
using ZalbeNex.Core.AutoUpdate;

namespace Program.Tests
{
    public class AutoUpdaterTests
    {
        /// <summary>
        /// The update server (the stand-in, on a folder of this test) lists the program's exe: a newer version
        /// of it is found, the program's own version is not.
        /// </summary>
        [Fact]
        public void TheAutoUpdaterFindsANewerVersionOnTheServerAndNoneWhenTheVersionsMatch()
        {
            var programFolder = Path.GetDirectoryName(typeof(AutoUpdater).Assembly.Location);
            var version = FileVersionInfo.GetVersionInfo(typeof(AutoUpdater).Assembly.Location);
            var current = new Version(version.FileMajorPart, version.FileMinorPart, version.FileBuildPart, version.FilePrivatePart);

            var newer = Check(programFolder, new Version(current.Major, current.Minor, current.Build, current.Revision + 1));
            Assert.Equal(AutoupdateState.ReadyToDownload, newer.Step);
            Assert.Equal("ZalbeNex.exe", newer.NewFiles[0].FileName);

            var same = Check(programFolder, current);
            Assert.Equal(AutoupdateState.Wait, same.Step);
            Assert.Equal(0, same.NewFiles.Count);
            Assert.True(same.TaskTime > DateTime.Now);
        }

        /// <summary>
        /// One check of an updater on the server whose list gives the exe's version; the updater is shut down
        /// at the step it reaches.
        /// </summary>
        private static AutoUpdater Check(string programFolder, Version listed)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var list = new UpdateFileInfoCollection();
            list.Add(new UpdateFileInfo { FileName = "ZalbeNex.exe", Version = listed.ToString(), Description = "test" });
            using (var writer = new StreamWriter(Path.Combine(folder, AutoUpdater.ListFileName)))
            {
                new XmlSerializer(typeof(UpdateFileInfoCollection)).Serialize(writer, list);
            }
            // A listener on port 0 gets a free loopback port from the system; it is stopped at
            // once so that FolderServer can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var server = new FolderServer(folder, port))
            {
                var updater = new AutoUpdater(server.Url, programFolder);
                var checkedOnce = new ManualResetEvent(false);
                // The first step other than Check shuts the updater down and releases the wait, so
                // Run ends after a single check.
                updater.OnSetTabPage += step =>
                    {
                        if (step != AutoupdateState.Check)
                        {
                            updater.Shutdown();
                            checkedOnce.Set();
                        }
                    };
                var thread = new Thread(updater.Run);
                thread.Start();
                Assert.True(checkedOnce.WaitOne(TimeSpan.FromSeconds(30)));
                Assert.True(thread.Join(TimeSpan.FromSeconds(10)));
                Directory.Delete(folder, true);
                return updater;
            }
        }
    }
}
