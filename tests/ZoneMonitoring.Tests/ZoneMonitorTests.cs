using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Scout.Common.Data;
using Telerik.WinControls.UI.Docking;
using Xunit;
using ZalbeNex.Core.Replication;
using ZalbeNex.Core.ZoneMonitoring;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Database.DAO.Entities;
using Vehicle = ZalbeNex.Data.Vehicles.Vehicle;

namespace ZoneMonitoring.Tests
{
    public class ZoneMonitorTests
    {
        private static readonly DateTime Start = new DateTime(2024, 5, 10, 10, 0, 0);

        // the zone Depot, the square 55.0-55.1° N, 37.0-37.1° E; inside and outside it
        private const double InLat = 55.05, InLon = 37.05, OutLat = 55.05, OutLon = 37.3;

        /// <summary>
        /// A polygon zone of its corners (lat, lon), in a group of zones.
        /// </summary>
        private static GeoZone Zone(string name, params double[] corners)
        {
            var zone = new GeoZone { Id = 1, Name = name, Shape = GeoZoneShapeType.Polygon };
            for (int i = 0; i < corners.Length; i += 2)
            {
                zone.GeoPoints.Add(new GeoPoint(i / 2, zone, corners[i], corners[i + 1]));
            }
            return zone;
        }

        /// <summary>
        /// The zone monitor on the group Depots with the zone Depot, its window among a shown window's documents, as the
        /// main window docks it; its button down.
        /// </summary>
        private static ZoneMonitor ShowMonitor(Form window, VehicleCollection vehicles)
        {
            var depots = new GeoZoneGroup { Name = "Depots" };
            depots.GeoZones.Add(Zone("Depot", 55.0, 37.0, 55.1, 37.0, 55.1, 37.1, 55.0, 37.1));
            var dock = new RadDock { Dock = DockStyle.Fill };
            window.Controls.Add(dock);
            var button = new ToolStripButton { CheckOnClick = true };
            var monitor = new ZoneMonitor(new List<GeoZoneGroup> { depots }, vehicles, button, null);
            dock.AddDocument(monitor.MonitorForm);
            monitor.MonitorForm.DockState = DockState.Hidden;
            window.Show();
            button.Checked = true;
            return monitor;
        }

        private static ReplicatorDataEvent Event(Vehicle vehicle, DateTime time, double lat, double lon)
        {
            return new ReplicatorDataEvent(vehicle.Terminal, new ReplicatorDataQuery { TerminalId = vehicle.Terminal.SerialNo, DataList = new List<DatabasePack> { TerminalTrack.Point(time, lat, lon) } });
        }

        private static ListView List(Control form, string name)
        {
            return (ListView)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The visits of the zone row chosen: vehicle, entry, exit, time in the zone.
        /// </summary>
        private static string[][] Visits(ZoneMonitorForm form)
        {
            var zone = List(form, "lvZonesByGroups").Items[0];
            zone.Selected = false;
            zone.Selected = true;
            return List(form, "lvTransport").Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
        }

        /// <summary>
        /// Lets the windows work until the zone's visits are the expected ones, or fails after a minute.
        /// </summary>
        private static void WaitForVisits(ZoneMonitorForm form, string[][] expected)
        {
            var end = DateTime.Now.AddMinutes(1);
            string[][] visits;
            while (!(visits = Visits(form)).SelectMany(v => v).SequenceEqual(expected.SelectMany(v => v)))
            {
                Assert.True(DateTime.Now < end, "visits: " + string.Join(" | ", visits.Select(v => string.Join(", ", v))));
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        [Fact]
        public void ReplicatedPointsShowAVehiclesEntryIntoAZoneAndItsExitWithTheirTimesAndNothingOfOneThatStaysOutside()
        {
            var first = TerminalTrack.NewVehicle(1, "A123BC");
            var second = TerminalTrack.NewVehicle(2, "B456CD");
            var vehicles = new VehicleCollection { first, second };
            using (var window = new Form())
            using (var monitor = ShowMonitor(window, vehicles))
            {
                monitor.DataProcessor.Push(new List<ReplicatorDataEvent>
                    {
                        Event(first, Start.AddMinutes(-10), OutLat, OutLon), Event(second, Start.AddMinutes(-10), OutLat, OutLon),
                        Event(first, Start, InLat, InLon), Event(second, Start, OutLat, OutLon + 0.1),
                        Event(first, Start.AddMinutes(30), OutLat, OutLon), Event(second, Start.AddMinutes(30), OutLat, OutLon)
                    });

                WaitForVisits(monitor.MonitorForm, new[] { new[] { "A123BC", Start.ToString(), Start.AddMinutes(30).ToString(), "00:30:00" } });
                Assert.Equal("1", List(monitor.MonitorForm, "lvZonesByGroups").Items[0].SubItems[1].Text);
            }
        }

        /// <summary>
        /// A point older than the vehicle's last one, which replication may bring late, is not taken; a vehicle
        /// back in the zone visits it again, the visit open while it is there.
        /// </summary>
        [Fact]
        public void ALatePointIsNotTakenAndAVehicleBackInTheZoneVisitsItAgain()
        {
            var vehicle = TerminalTrack.NewVehicle(1, "A123BC");
            using (var window = new Form())
            using (var monitor = ShowMonitor(window, new VehicleCollection { vehicle }))
            {
                monitor.DataProcessor.Push(new List<ReplicatorDataEvent>
                    {
                        Event(vehicle, Start, InLat, InLon), Event(vehicle, Start.AddMinutes(-5), OutLat, OutLon),
                        Event(vehicle, Start.AddMinutes(30), OutLat, OutLon), Event(vehicle, Start.AddMinutes(60), InLat, InLon)
                    });

                WaitForVisits(monitor.MonitorForm, new[]
                    {
                        new[] { "A123BC", Start.ToString(), Start.AddMinutes(30).ToString(), "00:30:00" },
                        new[] { "A123BC", Start.AddMinutes(60).ToString(), "", "" }
                    });
                Assert.Equal("2", List(monitor.MonitorForm, "lvZonesByGroups").Items[0].SubItems[1].Text);
            }
        }

        /// <summary>
        /// The button Update takes the vehicles' points of the day from their terminals' databases into the visits.
        /// </summary>
        [Fact]
        public void UpdateTakesTheVehiclesTracksOfTheDayIntoTheVisits()
        {
            var today = DateTime.Today;
            while (DateTime.Now < today.AddSeconds(4))
            {
                Thread.Sleep(500);
            }
            var vehicle = TerminalTrack.NewVehicle(1, "A123BC");
            using (new TerminalTrack(vehicle, new List<DatabasePack>
                {
                    TerminalTrack.Point(today.AddSeconds(1), OutLat, OutLon), TerminalTrack.Point(today.AddSeconds(2), InLat, InLon),
                    TerminalTrack.Point(today.AddSeconds(3), OutLat, OutLon)
                }))
            using (var window = new Form())
            using (var monitor = ShowMonitor(window, new VehicleCollection { vehicle }))
            {
                ((ToolStrip)monitor.MonitorForm.Controls.Find("toolStrip1", true).Single()).Items["updateToolStripButton"].PerformClick();

                WaitForVisits(monitor.MonitorForm, new[] { new[] { "A123BC", today.AddSeconds(2).ToString(), today.AddSeconds(3).ToString(), "00:00:01" } });
            }
        }

        /// <summary>
        /// A point is in a zone when a ray from it crosses the zone's edges an odd number of times: in the notch of an
        /// L-shaped zone it is out, in either arm in.
        /// </summary>
        [Fact]
        public void APointIsInAZoneWithinItsEdgesAndOutInItsNotch()
        {
            var zone = Zone("L", 55.0, 37.0, 55.2, 37.0, 55.2, 37.1, 55.1, 37.1, 55.1, 37.2, 55.0, 37.2);

            Assert.True(ZoneMonitor.CheckPointInZone(zone, 55.15, 37.05));
            Assert.True(ZoneMonitor.CheckPointInZone(zone, 55.05, 37.15));
            Assert.False(ZoneMonitor.CheckPointInZone(zone, 55.15, 37.15));
            Assert.False(ZoneMonitor.CheckPointInZone(zone, 55.05, 36.95));
        }
    }
}
