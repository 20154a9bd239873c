/*
 * Runs the database manager against a fresh test database for each test, set up by
 * InstallTests.Install. It checks saving, loading, updating and deleting of vehicles with their
 * terminals, event rules, groups and geo zones. Where reads must come from the database rather
 * than from the first manager's own lists, a second DatabaseManager is opened on the same
 * connection string. Two tests cover the generator repair: a save that cannot succeed must still
 * throw, and repair must work on empty tables and move the generator past the highest id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Database;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using Xunit;

namespace Database.Tests
{
    public class DatabaseManagerTests
    {
        [Fact]
        public void VehiclesWithTheirTerminalsAreSavedLoadedUpdatedAndDeleted()
        {
            using (var db = new TestDatabase())
            {
                var manager = InstallTests.Install(db);
                var mo = new MonitoringObjectDao
                         {
                             Terminal = new Terminal { Serial = "1001", SimNumber = "+79001234567", LastDateTime = new DateTime(2024, 3, 1, 10, 20, 30), ProtocolCode = 20 },
                             Vehicle = new Vehicle { GosNumber = "A123BC", RegNumber = "77", GroupId = -1, FuelMoveSummer = 12.5f }
                         };
                manager.Save(mo);
                Assert.True(manager.IsDatabaseChanged);

                // The new manager has only what was written, so these checks prove the rows
                // reached the database.
                var reopened = new DatabaseManager(db.ConnectionString.ToString());
                var vehicle = Assert.Single(reopened.Vehicles);
                Assert.Equal("A123BC", vehicle.GosNumber);
                Assert.Equal(12.5f, vehicle.FuelMoveSummer);
                // A negative group is stored as none, and the vehicle points at its new terminal.
                Assert.Null(vehicle.GroupId);
                // mo.Terminal.Id is read after the save, so the save is expected to have given the
                // terminal its id.
                Assert.Equal(mo.Terminal.Id, vehicle.TerminalId);
                var terminal = Assert.Single(reopened.Terminals);
                Assert.Equal("1001", terminal.Serial);
                Assert.Equal(20, terminal.ProtocolCode);
                Assert.Equal(new DateTime(2024, 3, 1, 10, 20, 30), terminal.LastDateTime);

                mo.Vehicle.GosNumber = "B456CD";
                mo.Terminal.SimNumber = "+79007654321";
                // Update writes both the vehicle and the terminal back; each is then reloaded by
                // id to confirm.
                manager.Update(mo);
                Assert.Equal("B456CD", manager.LoadVehicle(mo.Vehicle.Id).GosNumber);
                Assert.Equal("+79007654321", manager.LoadTerminal(mo.Terminal.Id.Value).SimNumber);

                // Deleting the pair removes the vehicle from manager.Vehicles as well as from the
                // table, and the terminal goes with it.
                manager.Delete(mo);
                Assert.Empty(manager.Vehicles);
                Assert.Empty(manager.LoadVehicles());
                Assert.Empty(manager.LoadTerminals());
            }
        }

        [Fact]
        public void EventRulesAreSavedWithTheirParametersVehiclesAndZonesAndDeletedWithThem()
        {
            using (var db = new TestDatabase())
            {
                var manager = InstallTests.Install(db);
                var mo = manager.Save(new MonitoringObjectDao { Terminal = new Terminal { Serial = "1001" }, Vehicle = new Vehicle { GosNumber = "A123BC" } });
                var rule = new GeoZoneEventRule { Name = "Night stops", EventRuleParams = new List<GeoZoneEventRuleParam>() };
                // Only IsMonday is set, so IsSunday is expected back as its default, false.
                rule.EventRuleParams.Add(new GeoZoneEventRuleParam { GeoZoneEventRule = rule, EventRuleTypeParam = EventRuleTypeCode.StopControl, IsMonday = true,
                                                                     BeginDateTimeParam = new DateTime(2024, 1, 1, 22, 0, 0) });
                manager.AddGeoZoneEventRule(rule);
                manager.Save(new EventRuleVehicle { EventRule = rule, Vehicle = mo.Vehicle });
                var zoneGuid = Guid.NewGuid().ToString();
                // The cast makes the call bind to the Save overload that takes an object.
                manager.Save((object)new EventRuleNewZone { EventRule = rule, GeoZoneGuid = zoneGuid });

                var reopened = new DatabaseManager(db.ConnectionString.ToString());
                var loaded = Assert.Single(reopened.GeoZoneEventRules);
                Assert.Equal("Night stops", loaded.Name);
                var param = Assert.Single(loaded.EventRuleParams);
                Assert.Equal(new object[] { EventRuleTypeCode.StopControl, true, false, new DateTime(2024, 1, 1, 22, 0, 0) },
                             new object[] { param.EventRuleTypeParam, param.IsMonday, param.IsSunday, param.BeginDateTimeParam });
                Assert.Equal("A123BC", Assert.Single(loaded.EventRuleVehicles).Vehicle.GosNumber);
                Assert.Equal(zoneGuid, Assert.Single(loaded.EventRuleZones).GeoZoneGuid);

                // Deleting the rule must remove its parameter rows and vehicle links but leave the
                // vehicle itself. Firebird returns COUNT(*) as a 64-bit integer, hence 0L.
                reopened.Delete(loaded);
                Assert.Empty(reopened.LoadGeoZoneEventRules());
                Assert.Equal(0L, reopened.ExecuteScalar("SELECT COUNT(*) FROM GEOZONE_EVENT_RULE_PARAMS"));
                Assert.Equal(0L, reopened.ExecuteScalar("SELECT COUNT(*) FROM EVENT_RULE_VEHICLES"));
                Assert.Single(reopened.LoadVehicles());
            }
        }

        [Fact]
        public void AVehicleTheRepairCannotHelpIsRefusedAfterOneRetry()
        {
            using (var db = new TestDatabase())
            {
                var manager = InstallTests.Install(db);
                // A registration number longer than its column fails whatever the generators hold.
                var mo = new MonitoringObjectDao { Terminal = new Terminal { Serial = "1001" }, Vehicle = new Vehicle { GosNumber = new string('A', 300) } };
                // The save's error must reach the caller as NHibernate's GenericADOException.
                Assert.Throws<NHibernate.Exceptions.GenericADOException>(() => manager.Save(mo));
            }
        }

        [Fact]
        public void GeneratorsBehindTheTablesAreRepairedAlsoWhenTheTablesAreEmpty()
        {
            using (var db = new TestDatabase())
            {
                var manager = InstallTests.Install(db);
                // Empty tables: MAX(ID) is NULL.
                manager.RepairTerminalTable();
                manager.RepairVehiclesTable();

                // The row with id 57 is inserted directly, bypassing the generator.
                manager.ExecuteScalar("INSERT INTO CARS (ID, GOS_NUMBER) VALUES (57, 'X')");
                manager.RepairVehiclesTable();
                // GEN_ID with a step of 0 reads the generator without advancing it, so after the
                // repair it stands at 57 + 1 = 58.
                Assert.Equal(58L, manager.ExecuteScalar("SELECT GEN_ID(GEN_CARS_ID, 0) FROM RDB$DATABASE"));
            }
        }

        [Fact]
        public void GroupsAreSavedLoadedUpdatedAndDeleted()
        {
            using (var db = new TestDatabase())
            {
                var manager = InstallTests.Install(db);
                var group = manager.Save(new Group { Name = "Trucks", Color = 0x336699 });
                // Save returns the same instance that the manager keeps in Groups.
                Assert.Same(group, manager.Groups.Single());

                group.Name = "Lorries";
                manager.Update(group);
                var loaded = manager.LoadGroups().Single();
                Assert.Equal("Lorries", loaded.Name);
                // The update leaves the colour alone, and it must survive the update.
                Assert.Equal(0x336699, loaded.Color);

                manager.Delete(group);
                Assert.Empty(manager.Groups);
                Assert.Empty(manager.LoadGroups());
            }
        }

        [Fact]
        public void GeoZonesWithTheirPointsAreSavedLoadedUpdatedAndDeleted()
        {
            using (var db = new TestDatabase())
            {
                var manager = InstallTests.Install(db);
                var events = new List<string>();
                manager.ZoneAdded += (sender, e) => events.Add("added " + e.Zone.Name + " in " + e.Group.Name);
                manager.ZoneChanged += (sender, e) => events.Add("changed " + e.OldZone.Name + " to " + e.NewZone.Name);
                manager.ZoneRemoved += (sender, e) => events.Add("removed " + e.Zone.Name);

                // Saving the group raises no zone event, so only the three zone calls below are
                // expected in the list.
                var group = manager.Save(new GeoZoneGroup { Name = "Depots", ZoomLevel = 3, IdOnServer = 9 });
                var zone = new GeoZone { Name = "North depot", Shape = GeoZoneShapeType.Polygon, SouthLat = 55, WestLon = 37, NorthLat = 56, EastLon = 38,
                                         ZoomLevel = 5, SignatureZoomLevel = 7, ArgbColor = 0x11223344, IdOnServer = 12, Group = group, IsAddressSearch = false };
                foreach (var latLon in new[] { new[] { 55.0, 37.0 }, new[] { 56.0, 37.5 }, new[] { 55.0, 38.0 } })
                    zone.GeoPoints.Add(new GeoPoint { Lat = latLon[0], Lon = latLon[1], GeoZone = zone });
                manager.Save(zone);

                var loadedGroup = manager.LoadGeoZoneGroups().Single();
                // IsVisible and IsAddressSearch are not set on the group, yet both come back true.
                // ArgbColor is compared with whatever the saved group holds.
                Assert.Equal(new object[] { group.Id, "Depots", true, true, group.ArgbColor, 9 },
                             new object[] { loadedGroup.Id, loadedGroup.Name, loadedGroup.IsVisible, loadedGroup.IsAddressSearch, loadedGroup.ArgbColor, loadedGroup.IdOnServer });
                var loaded = manager.LoadGeoZones().Single();
                Assert.Equal(new object[] { zone.Id, "North depot", GeoZoneShapeType.Polygon, 55.0, 37.0, 56.0, 38.0, group.Id, true, false, 0x11223344, 12 },
                             new object[] { loaded.Id, loaded.Name, loaded.Shape, loaded.SouthLat, loaded.WestLon, loaded.NorthLat, loaded.EastLon,
                                            loaded.GroupId, loaded.IsVisible, loaded.IsAddressSearch, loaded.ArgbColor, loaded.IdOnServer });
                // Every point belongs to the zone, and ordered by id their longitudes follow the
                // order they were added: 37, 37.5, 38.
                var points = manager.LoadGeoPoints();
                Assert.All(points, p => Assert.Equal(zone.Id, p.ZoneId));
                Assert.Equal(new[] { 37.0, 37.5, 38.0 }, points.OrderBy(p => p.Id).Select(p => p.Lon));

                // The polygon is redrawn in the opposite direction: its points keep their ids and take the new order.
                zone.Name = "Main depot";
                zone.GeoPoints = zone.GeoPoints.Reverse().ToList();
                manager.Update(zone, true);
                Assert.Equal("Main depot", manager.LoadGeoZones().Single().Name);
                // After the reversal, the point with the lowest id holds longitude 38.
                Assert.Equal(new[] { 38.0, 37.5, 37.0 }, manager.LoadGeoPoints().OrderBy(p => p.Id).Select(p => p.Lon));

                // Deleting the zone removes its points and takes it out of the group's GeoZones.
                manager.Delete(zone);
                Assert.Empty(manager.LoadGeoZones());
                Assert.Empty(manager.LoadGeoPoints());
                Assert.Empty(group.GeoZones);
                // The change event carries the zone's old name next to the new one, and the
                // removal reports the name the zone had when deleted.
                Assert.Equal(new[] { "added North depot in Depots", "changed North depot to Main depot", "removed Main depot" }, events);
            }
        }
    }
}
