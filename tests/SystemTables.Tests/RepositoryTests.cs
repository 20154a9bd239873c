/*
 * Runs the firm's system-tables repositories against a real database file. Each test takes a fresh
 * firm from FirmFile, so the file is new and is deleted afterwards. Objects are written through a
 * RepositoryFactory's repositories with a user id (7 or 8) and read back. The tests cover the
 * creation and version of the file, reads through a second factory, updates by writing a known
 * object again, removal that only marks an object deleted, and history split by date and by user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;
using Scout.SystemTables.Repository;
using Xunit;

namespace SystemTables.Tests
{
    public class RepositoryTests
    {
        /// <summary>
        /// Builds a polygon zone with three points. Their Position runs 2, 1, 0, the reverse of the
        /// order they are added, so a read ordered by Position gives them back reversed.
        /// </summary>
        private static GeoZone Triangle(string name)
        {
            var zone = new GeoZone { Name = name, Shape = GeoZoneShapeType.Polygon, SouthLat = 55, WestLon = 37, NorthLat = 56, EastLon = 38 };
            var lats = new[] { 55.0, 56.0, 55.0 };
            var lons = new[] { 37.0, 37.0, 38.0 };
            for (int i = 0; i < 3; i++)
                zone.GeoPoints.Add(new GeoPoint { Lat = lats[i], Lon = lons[i], Position = 2 - i, ZoneId = zone.UniqueId });
            return zone;
        }

        [Fact]
        public void NewFirmFileIsCreatedAndItsObjectsAreReadBackThroughAnotherFactory()
        {
            using (var firm = new FirmFile())
            {
                var tipper = new Functionality { Name = "Tipper" };
                var vehicle = new Vehicle { GosNumber = "A123BC", Functionality = tipper };
                var driver = new Driver { Name = "Ivan", FamilyName = "Petrov", BirthDate = new DateTime(1980, 5, 1) };
                driver.Vehicles.Add(vehicle);
                driver.FillVehivleGuids();
                var zone = Triangle("Depot");
                // This first factory creates the file for the new firm. It is disposed before the
                // second one is made, so the reads below come from the file through a fresh
                // factory.
                using (var factory = new RepositoryFactory(firm.Firm))
                {
                    Assert.True(File.Exists(firm.Path));
                    Assert.Equal(new Version(1, 1, 1, 0), RepositoryFactory.GetDatabaseVersion(firm.Path));
                    // The functionality and vehicle are written before the driver and vehicle that
                    // refer to them.
                    factory.GetFunctionalityRepository().WriteObject(tipper, 7);
                    factory.GetVehicleRepository().WriteObject(vehicle, 7);
                    factory.GetDriverRepository().WriteObject(driver, 7);
                    factory.GetGeoZoneRepository().WriteObject(zone, 7);
                    // The zone's points go through their own repository; writing the zone does not
                    // store them.
                    factory.GetGeoPointRepository().WriteObjects(zone.GeoPoints.ToList(), 7);
                }

                using (var factory = new RepositoryFactory(firm.Firm))
                {
                    var readDriver = factory.GetDriverRepository().GetObjectById(driver.UniqueId);
                    Assert.Equal("Petrov", readDriver.FamilyName);
                    Assert.Equal(new DateTime(1980, 5, 1), readDriver.BirthDate);
                    Assert.Equal("A123BC", readDriver.Vehicles.Single().GosNumber);
                    Assert.Equal("Tipper", factory.GetVehicleRepository().GetObjectById(vehicle.UniqueId).Functionality.Name);

                    var readZone = factory.GetGeoZoneRepository().GetAll().Single();
                    Assert.Equal(zone.UniqueId, readZone.UniqueId);
                    Assert.Equal(GeoZoneShapeType.Polygon, readZone.Shape);
                    // The points come back in the order of their Position.
                    Assert.Equal(new[] { 55.0, 56.0, 55.0 }, readZone.GeoPoints.Select(p => p.Lat).Reverse());
                    Assert.Equal(new[] { 38.0, 37.0, 37.0 }, readZone.GeoPoints.Select(p => p.Lon));
                }
            }
        }

        [Fact]
        public void WritingAKnownObjectUpdatesItAndRemovingItOnlyMarksItDeleted()
        {
            using (var firm = new FirmFile())
            using (var factory = new RepositoryFactory(firm.Firm))
            {
                var repository = factory.GetGeoZoneRepository();
                var zone = Triangle("Depot");
                repository.WriteObject(zone, 7);
                zone.Name = "Yard";
                // The second write of the same UniqueId updates the zone instead of adding one, so
                // GetAll still holds a single zone.
                repository.WriteObject(zone, 7);
                Assert.Equal("Yard", repository.GetAll().Single().Name);

                // After Remove, GetAll leaves the zone out, but GetObjectById still finds it with
                // IsDeleted set.
                repository.Remove(zone, 7);
                Assert.Empty(repository.GetAll());
                Assert.True(repository.GetObjectById(zone.UniqueId).IsDeleted);
            }
        }

        [Fact]
        public void HistoryGivesOnlyTheChangesAfterTheDate()
        {
            using (var firm = new FirmFile())
            using (var factory = new RepositoryFactory(firm.Firm))
            {
                var before = new Functionality { Name = "Tipper" };
                var after = new Functionality { Name = "Crane" };
                factory.GetFunctionalityRepository().WriteObject(before, 7);
                // The sleeps place the date strictly between the two writes, so a coarse clock
                // cannot put both of them on the same side of it.
                Thread.Sleep(50);
                var date = DateTime.Now;
                Thread.Sleep(50);
                factory.GetFunctionalityRepository().WriteObject(after, 7);
                factory.GetFunctionalityRepository().Remove(after, 8);

                var history = factory.GetHistoryRepository();
                // After the date, user 7 made only the add of "Crane"; the remove by user 8 counts
                // among the other users' changes.
                var mine = history.GetUserChanges(date, 7).Single();
                Assert.Equal(after.UniqueId, mine.ObjectId);
                Assert.Equal(Table.Functionalities, mine.Table);
                Assert.Equal(HistoryChangeType.Add, mine.HistoryChangeType);
                Assert.Equal(HistoryChangeType.Remove, history.GetNotUserChanges(date, 7).Single().HistoryChangeType);
                // From DateTime.MinValue, for a user 9 who changed nothing, all three changes
                // count: both adds and the remove.
                Assert.Equal(3, history.GetNotUserChanges(DateTime.MinValue, 9).Count);
            }
        }
    }
}
