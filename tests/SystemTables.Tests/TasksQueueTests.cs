/*
 * Checks that TasksQueue writes queued business objects into the firm's system-tables file, and
 * that TasksQueue and NonBlockingTasks still work after a stop followed at once by a start. The
 * write tests cannot wait on the queue directly, so they poll the firm's repository through
 * ReadGroup every 200 ms for up to 20 seconds. Each queue is stopped in a finally block that runs
 * before FirmFile deletes the file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Scout.SystemTables.AsyncWrite;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using Xunit;

namespace SystemTables.Tests
{
    public class TasksQueueTests
    {
        [Fact]
        public void QueuedObjectsAreWrittenToTheirFirmsFile()
        {
            using (var firm = new FirmFile())
            {
                var group = new GeoZoneGroup { Name = "Depots" };
                // Zone and point are linked by UniqueId to their parent, so reading the group back
                // returns the whole nested tree.
                var zone = new GeoZone { Name = "Depot", GeoZoneGroupId = group.UniqueId };
                var point = new GeoPoint { Lat = 55.75, Lon = 37.6, ZoneId = zone.UniqueId };
                var queue = new TasksQueue();
                queue.AddNewBusinessObjectsInfo(new List<BusinessObject> { group, zone, point }, firm.Firm, 5);
                queue.Start();
                try
                {
                    GeoZoneGroup read = null;
                    // Thread.Sleep is the loop's step, so each retry waits 200 ms; after 20
                    // seconds the asserts run on whatever was last read.
                    for (var watch = Stopwatch.StartNew(); watch.Elapsed < TimeSpan.FromSeconds(20); Thread.Sleep(200))
                    {
                        read = ReadGroup(firm.Firm, group.UniqueId);
                        // Waiting only for a non-null group could stop before its zone and point
                        // are read back.
                        if (read != null && read.GeoZones.Count == 1 && read.GeoZones[0].GeoPoints.Count == 1)
                            break;
                    }
                    Assert.Equal("Depot", read.GeoZones.Single().Name);
                    Assert.Equal(37.6, read.GeoZones.Single().GeoPoints.Single().Lon);
                }
                finally
                {
                    queue.Stop();
                }
            }
        }

        [Fact]
        public void AQueueStoppedAndStartedAgainAtOnceStillWrites()
        {
            using (var firm = new FirmFile())
            {
                var group = new GeoZoneGroup { Name = "Depots" };
                var queue = new TasksQueue();
                queue.Start();
                // The object is queued only after the restart, so only a worker started by the
                // second Start can write it.
                queue.Stop();
                queue.Start();
                queue.AddNewBusinessObjectsInfo(new List<BusinessObject> { group }, firm.Firm, 5);
                try
                {
                    GeoZoneGroup read = null;
                    for (var watch = Stopwatch.StartNew(); read == null && watch.Elapsed < TimeSpan.FromSeconds(20); Thread.Sleep(200))
                        read = ReadGroup(firm.Firm, group.UniqueId);
                    // The null-conditional makes a timeout fail as an assertion on null instead of
                    // throwing.
                    Assert.Equal("Depots", read?.Name);
                }
                finally
                {
                    queue.Stop();
                }
            }
        }

        [Fact]
        public void NonBlockingTasksStoppedAndStartedAgainAtOnceStillRunTheirActions()
        {
            var tasks = new NonBlockingTasks();
            tasks.Start();
            tasks.Stop();
            tasks.Start();
            using (var ran = new ManualResetEventSlim())
            {
                tasks.AddNewBusinessObjects(ran.Set);
                try
                {
                    // Wait returns false if the action passed as ran.Set has not run within 5
                    // seconds.
                    Assert.True(ran.Wait(TimeSpan.FromSeconds(5)));
                }
                finally
                {
                    tasks.Stop();
                }
            }
        }

        /// <summary>
        /// The group with its zones and their points, or null while the queue has not written it.
        /// </summary>
        private static GeoZoneGroup ReadGroup(Guid firm, Guid groupId)
        {
            try
            {
                using (var factory = new RepositoryFactory(firm))
                    return factory.GetGeoZoneGroupRepository().GetObjectById(groupId);
            }
            catch (Exception)
            {
                // Any failure, such as a file not yet created, counts as not written yet, so the
                // poll retries.
                return null;
            }
        }
    }
}
