/*
 * Checks that the Mapper turns business objects into their storage entities and back without loss:
 * a GeoZone through a GeoZones entity, and a TaskCheckPoint, with its time spans and ids, through
 * a TaskCheckPoints entity. It also checks that zone and group colours are stored as ARGB
 * integers.
 */
using System;
using Scout.SystemTables;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Enums;
using Xunit;
using Mapper = Scout.SystemTables.Mapper.Mapper;

namespace SystemTables.Tests
{
    public class MapperTests
    {
        [Fact]
        public void BusinessObjectsComeBackFromTheirEntitiesUnchanged()
        {
            var zone = new GeoZone { Name = "Depot", Shape = GeoZoneShapeType.Ellipse, SouthLat = 55, WestLon = 37, NorthLat = 56, EastLon = 38,
                                     ArgbColor = -65536, Width = 300, ZoomLevel = 12, Comments = "gate", GeoZoneGroupId = Guid.NewGuid(), GroupId = 4 };
            var daoZone = new GeoZones();
            // Map(entity, object) fills the entity given, while Map(entity) builds a new business
            // object from it, so the round trip is checked on a fresh object.
            Mapper.Map(daoZone, zone);
            Assert.Equal(zone, Mapper.Map(daoZone));
            // UniqueId is asserted on its own, apart from the object equality above.
            Assert.Equal(zone.UniqueId, Mapper.Map(daoZone).UniqueId);

            // Durations are kept as ticks, some of them in date columns.
            var checkPoint = new TaskCheckPoint { GeoZoneId = zone.UniqueId, TaskId = Guid.NewGuid(), Position = 3, PlanTime = new DateTime(2024, 3, 1, 8, 30, 0),
                                                  NormalDelay = TimeSpan.FromMinutes(7), MaxStopTime = TimeSpan.FromMinutes(40) };
            var daoCheckPoint = new TaskCheckPoints();
            Mapper.Map(daoCheckPoint, checkPoint);
            var back = Mapper.Map(daoCheckPoint);
            Assert.Equal(TimeSpan.FromMinutes(7), back.NormalDelay);
            // MaxDelay is never set on the source check point; 15 minutes is what comes back for
            // it after the round trip.
            Assert.Equal(TimeSpan.FromMinutes(15), back.MaxDelay);
            Assert.Equal(TimeSpan.FromMinutes(40), back.MaxStopTime);
            Assert.Equal(checkPoint.PlanTime, back.PlanTime);
            Assert.Equal(checkPoint.GeoZoneId, back.GeoZoneId);
            Assert.Equal(checkPoint.TaskId, back.TaskId);
        }

        [Fact]
        public void ZoneColoursAreKeptAsArgb()
        {
            var zone = new GeoZone();
            // A new zone shows LightGreen.
            Assert.Equal(System.Windows.Media.Colors.LightGreen, zone.Color);
            zone.Color = System.Windows.Media.Color.FromArgb(255, 255, 0, 0);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), zone.ArgbColor);

            var group = new GeoZoneGroup { ArgbColor = System.Drawing.Color.Transparent.ToArgb() };
            // A group whose stored colour is Transparent also shows LightGreen; setting Color
            // writes ArgbColor back with its alpha of 128 kept.
            Assert.Equal(System.Windows.Media.Colors.LightGreen, group.Color);
            group.Color = System.Windows.Media.Color.FromArgb(128, 0, 0, 255);
            Assert.Equal(System.Drawing.Color.FromArgb(128, 0, 0, 255).ToArgb(), group.ArgbColor);
        }
    }
}
