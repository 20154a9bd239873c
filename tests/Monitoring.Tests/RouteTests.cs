/*
 * Builds vehicle routes from a synthetic day of GPS fixes made by StopMoveStop and checks that
 * each route splits into stop, move and stop; one test also checks its drawing on the map. The
 * points reach the program in one of two ways. Either they are written into a terminal database
 * file beside the main database before the start, or a StandInServer serves them and replication
 * pulls them in. Routes are built either through the current-data window's row menu and a
 * VehicleTrackingForm or by calling the form's BuildRoute directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Program.Tests;
using Replication.Tests;
using Scout.Common.Data;
using Xunit;
using ZalbeNex.Core.UI.VehicleTrackingData;
using ZalbeNex.Data.Routes;
using ZalbeNex.Database;

namespace Monitoring.Tests
{
    public class RouteTests
    {
        /// <summary>
        /// 20 minutes at a stop, 20 km eastwards in 20 minutes (at the speed given), 20 minutes at a stop, from
        /// TestWorld.Start at 55° north: fixes (STAT1 bits 6, 7) of 8 satellites.
        /// </summary>
        private static List<DatabasePack> StopMoveStop(double speed = 60)
        {
            var points = new List<DatabasePack>();
            // Minutes 0 to 60 inclusive make 61 fixes, the last at Start plus one hour.
            for (int minute = 0; minute <= 60; minute++)
            {
                // km is minute minus 20, clamped to 0..20: minute 10 gives 0, minute 30 gives 10
                // and minute 50 gives 20, so the vehicle sits still, moves one km a minute, then
                // sits still again.
                int km = Math.Min(Math.Max(minute - 20, 0), 20);
                // Dividing by 63.9655 turns km into degrees of longitude at 55° north, so 20 km is
                // about 0.3127°. Speed is set only for minutes 21 to 40.
                points.Add(new DatabasePack { DateTime = TestWorld.Start.AddMinutes(minute), Lat = 55.0, Lon = 37.0 + km / 63.9655, Speed = minute > 20 && minute <= 40 ? speed : 0,
                                              STAT1 = 0xC8, Data = string.Empty });
            }
            return points;
        }

        [Fact]
        public void TheRouteOfTheDayFromTheTerminalsDatabaseGivesItsStopsAndMovesAndAnEmptyPeriodNone()
        {
            if (OwnProcess.Ran(this, nameof(TheRouteOfTheDayFromTheTerminalsDatabaseGivesItsStopsAndMovesAndAnEmptyPeriodNone)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                // The terminal's database that replication left beside the main database, before the start.
                new DatabaseManagerControl().CreateTerminalDatabase(Path.Combine(world.Folder, world.First.Terminal.Id + ".fdb")).SaveData(StopMoveStop());
                // The handler sets the tracking form's period to the start day only and presses
                // its OK, searching the form's direct children only.
                using (var dialogs = new Dialogs(window =>
                    {
                        var tracking = (VehicleTrackingForm)window;
                        tracking.DateFrom.Value = tracking.DateTo.Value = TestWorld.Start.Date;
                        ((Button)tracking.Controls.Find("okButton", false)[0]).PerformClick();
                    }))
                {
                    var form = world.Run();
                    // the route of the day, from the current data window's menu of the vehicle's row
                    TestWorld.ClickRowMenu(TestWorld.CurrentData(form), "A123BC", "tsmiRouteForDay");
                    // The route may appear after the menu click returns, so the test polls until
                    // there is one.
                    Dialogs.WaitFor(() => form.Routes.Count == 1, "no route was built");
                    Assert.Equal(new[] { "VehicleTrackingForm" }, dialogs.Seen);

                    var periods = form.Routes[0].Periods.Cast<RoutePeriodBase>().ToList();
                    Assert.Equal(new[] { typeof(RouteStopPeriod), typeof(RouteMovePeriod), typeof(RouteStopPeriod) }, periods.Select(p => p.GetType()));
                    // The move covers the fixes from 0 to 20 km; any distance from 19.5 to 20.5 km
                    // passes.
                    Assert.InRange(((RouteMovePeriod)periods[1]).Distance, 19.5, 20.5);

                    // A day with no points builds none.
                    var vehicle = form.Vehicles.GetByGosNo("A123BC");
                    // The next day has no fixes, so BuildRoute returns false and the list keeps
                    // its one route.
                    Assert.False(form.BuildRoute(vehicle, TestWorld.Start.AddDays(1), TestWorld.Start.AddDays(2), false, false, false));
                    Assert.Equal(1, form.Routes.Count);
                }
            }
        }

        [Fact]
        public void ARouteAtANormalSpeedIsDrawnOnTheMapAlongItsWholeTrack()
        {
            if (OwnProcess.Ran(this, nameof(ARouteAtANormalSpeedIsDrawnOnTheMapAlongItsWholeTrack)))
            {
                return;
            }
            using (var world = new TestWorld())
            {
                // Speed 40 changes only the speed field; the positions still advance one km a
                // minute.
                new DatabaseManagerControl().CreateTerminalDatabase(Path.Combine(world.Folder, world.First.Terminal.Id + ".fdb")).SaveData(StopMoveStop(40));
                var form = world.Run();
                var map = TestWorld.WebMap(form);
                Assert.True(form.BuildRoute(form.Vehicles.GetByGosNo("A123BC"), TestWorld.Start.Date, TestWorld.Start.Date.AddDays(1), true, false, false));

                // The map, fitted to the route, shows it in the route's colour along the move, between its points.
                using (var bitmap = map.GetBitmap())
                {
                    foreach (var km in new[] { 0.5, 9.5, 19.5 })
                    {
                        int x, y;
                        // Points at 0.5, 9.5 and 19.5 km lie on the move between its fixes, and
                        // Geo2Dev turns each into a pixel of the map control.
                        form.MapControl.Geo2Dev(55.0, 37.0 + km / 63.9655, out x, out y);
                        // The route colour must appear in that pixel's column at the row itself or
                        // one row above or below.
                        Assert.Contains(Color.FromArgb(0, 100, 0).ToArgb(), new[] { y - 1, y, y + 1 }.Select(row => bitmap.GetPixel(x, row).ToArgb()));
                    }
                }
            }
        }

        [Fact]
        public void ADayReplicatedFromTheTrackingServerGivesARouteOfStopsAndMoves()
        {
            if (OwnProcess.Ran(this, nameof(ADayReplicatedFromTheTrackingServerGivesARouteOfStopsAndMoves)))
            {
                return;
            }
            using (var server = new StandInServer())
            using (var world = new TestWorld())
            {
                // the server's track of the day, its lines with no status
                server.AddPoints("1001", StopMoveStop().Select(p => string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss};{1};{2};{3};90", p.DateTime, p.Lat, p.Lon, p.Speed)).ToArray());
                world.UseServer(server);
                var form = world.Run();
                form.MainToolStrip.Items["tsbReplication"].PerformClick();
                var vehicle = form.Vehicles.GetByGosNo("A123BC");
                // The wait ends when the terminal's last point is the fix at Start plus one hour,
                // the last of the 61.
                Dialogs.WaitFor(() => vehicle.Terminal.LastPoint.DateTime == TestWorld.Start.AddHours(1), "the day was not replicated");

                // The route from the replicated day must split the same way as the one built from
                // the terminal database.
                Assert.True(form.BuildRoute(vehicle, TestWorld.Start.Date, TestWorld.Start.Date.AddDays(1), false, false, false));
                var periods = form.Routes[0].Periods.Cast<RoutePeriodBase>().ToList();
                Assert.Equal(new[] { typeof(RouteStopPeriod), typeof(RouteMovePeriod), typeof(RouteStopPeriod) }, periods.Select(p => p.GetType()));
                Assert.InRange(((RouteMovePeriod)periods[1]).Distance, 19.5, 20.5);
            }
        }
    }
}
