using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Program.Tests;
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
        /// 20 minutes at a stop, 20 km eastwards in 20 minutes, 20 minutes at a stop, from TestWorld.Start at 55° north:
        /// fixes (STAT1 bits 6, 7) of 8 satellites.
        /// </summary>
        private static List<DatabasePack> StopMoveStop()
        {
            var points = new List<DatabasePack>();
            for (int minute = 0; minute <= 60; minute++)
            {
                int km = Math.Min(Math.Max(minute - 20, 0), 20);
                points.Add(new DatabasePack { DateTime = TestWorld.Start.AddMinutes(minute), Lat = 55.0, Lon = 37.0 + km / 63.9655, Speed = minute > 20 && minute <= 40 ? 60 : 0,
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
                    TestWorld.WaitFor(() => form.Routes.Count == 1, "no route was built");
                    Assert.Equal(new[] { "VehicleTrackingForm" }, dialogs.Seen);

                    var periods = ((Route)form.Routes[0]).Periods.Cast<RoutePeriodBase>().ToList();
                    Assert.Equal(new[] { typeof(RouteStopPeriod), typeof(RouteMovePeriod), typeof(RouteStopPeriod) }, periods.Select(p => p.GetType()));
                    Assert.InRange(((RouteMovePeriod)periods[1]).Distance, 19.5, 20.5);

                    // A day with no points builds none.
                    var vehicle = form.Vehicles.GetByGosNo("A123BC");
                    Assert.False(form.BuildRoute(vehicle, TestWorld.Start.AddDays(1), TestWorld.Start.AddDays(2), false, false, false));
                    Assert.Equal(1, form.Routes.Count);
                }
            }
        }
    }
}
