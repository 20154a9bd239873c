using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using Program.Tests;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.SystemTables;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using Scout.SystemTables.Synchronization;
using Unity;
using ZalbeNex.ClientAccessService;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Data;
using ZalbeNex.Data.Configuration;
using ZalbeNex.Data.Interfaces;
using Xunit;

namespace Replication.Tests
{
    public class SystemTablesWorkerTests
    {
        [Fact]
        public void AChangeMadeOnTheServerComesInAndALocalChangeGoesToTheServer()
        {
            // When `OwnProcess.Ran` returns true, this call of the test does nothing more.
            if (OwnProcess.Ran(this, nameof(AChangeMadeOnTheServerComesInAndALocalChangeGoesToTheServer)))
            {
                return;
            }
            using (var server = new StandInServer())
            {
                var settings = new ServiceSettings { MainTcpPort = server.Port };
                var network = new NetworkSettings();
                var profile = new CurrentDataSettings { Host = "localhost", Login = "dispatcher", Password = "secret", Interval = TimeSpan.FromSeconds(1) };
                // The access services' factory asks for the program's database manager, which only Scout 4's needs.
                IoC.Container.RegisterFactory<IDatabaseManager>(container => null);
                // Collects each event's sender so the test thread can wait, with a timeout, for
                // whatever the handler adds.
                var updated = new BlockingCollection<object>();
                using (var worker = new SystemTablesWorker(profile, network, settings))
                using (var other = AccessServiceFactory.CreateService(new CurrentDataSettings { Host = "localhost", Login = "other", Password = "secret2" }, network, settings))
                {
                    // Subscribed before `Start`, so no update raised during or just after the
                    // start is lost.
                    worker.DatabaseUpdated += (sender, e) => updated.Add(sender);
                    worker.Start();
                    // Once started, the worker's database id must equal the id the server wrote to
                    // its `systemtables.id` file.
                    Assert.Equal(server.SystemTablesId, worker.DataBaseId);

                    // Another user's change, held by the server, comes into the local tables.
                    var crane = new Functionality { Name = "Crane" };
                    // The change is stamped with the server's system-tables id. The same
                    // `UserHash` of 42 is used when the server's changes are read back below.
                    var changes = new DbChangesInfo { DataBaseId = server.SystemTablesId, UserHash = 42, HasChanges = true };
                    changes.ChangedObjects.Add(DbSyncHelper.ToChangedObject(crane));
                    Assert.True(other.AddChangesToSystemTable(changes));
                    object sender;
                    // Updates for other objects are skipped until one whose sender is a
                    // `Functionality` arrives. Each wait allows up to 30 s before the test fails.
                    do
                    {
                        Assert.True(updated.TryTake(out sender, TimeSpan.FromSeconds(30)), "the server's change did not come in");
                    } while (!(sender is Functionality));
                    Assert.Equal("Crane", ((Functionality)sender).Name);
                    // A repository opened on the worker's database id reads the local tables,
                    // showing that the object was stored and not only announced.
                    using (var factory = new RepositoryFactory(worker.DataBaseId))
                    {
                        Assert.Equal("Crane", factory.GetFunctionalityRepository().GetObjectById(crane.UniqueId).Name);
                    }

                    // A local change goes to the server, which then holds it for the other users.
                    var loader = new Functionality { Name = "Loader" };
                    // The object goes to the worker only; the server is expected to receive it
                    // from there.
                    worker.AddNewBuissnessObjectChanges(loader);
                    var deadline = DateTime.Now.AddSeconds(30);
                    // Polls the server every 200 ms, reading changes from `DateTime.MinValue`,
                    // until one carries the loader's id or 30 s have passed.
                    while (!other.GetSystemTableChanges(DateTime.MinValue, 42).ChangedObjects.Any(o => o.ObjectId == loader.UniqueId))
                    {
                        Assert.True(DateTime.Now < deadline, "the server does not hold the local change");
                        Thread.Sleep(200);
                    }
                }
                // This runs after the worker and the other service are disposed, but inside the
                // server's `using`. It removes the local tables file, whose name is derived from
                // the firm's GUID.
                File.Delete(RepositoryFactory.GetDbNameByFirmGuid(server.SystemTablesId));
            }
        }
    }
}
