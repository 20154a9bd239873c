/*
 * Exercises the route control against a synthetic route of zones A, B and C. Tests write a track
 * or set a last online point, create a RouteManager on the program's form, and read back day
 * reports, control messages, journal events or the timetable the editor saves. Drive turns a list
 * of kilometre positions into one point per minute, and OnlineManager and InZoneA set up the
 * manager. DayReport pulls the single result out of the report window, and Tick runs one pass of
 * the private HandleRoutes method by reflection. The plan times given to TestRoute decide whether
 * a zone counts as on time, late or skipped, so each test picks its minutes against them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Program.Tests;
using Reporting.Tests;
using Scout.Common.Data;
using Scout.Common.Helpers;
using Xunit;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.RouteControl;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Controls;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.RouteControl;

namespace RouteControl.Tests
{
    public class RouteControlTests
    {
        /// <summary>
        /// Eastwards along the route at 1 km a minute from TestTrack.Start (the zones A, B and C at its 5th, 10th
        /// and 20th minutes), standing where the points give a place twice; detour: north of the route from the 7th
        /// to the 13th km.
        /// </summary>
        private static List<DatabasePack> Drive(IEnumerable<double> kms, bool detour = false)
        {
            var points = new List<DatabasePack>();
            // One point per entry, one minute apart, so a km listed twice means the vehicle stayed
            // there for a minute.
            var minute = 0;
            // -1 matches no km used in these tests, so the first point always counts as moving.
            double last = -1;
            foreach (var km in kms)
            {
                // The north offset is 0 without a detour or outside km 7–13, 0.01 at km 7 and 13,
                // and 0.02 strictly between them. For example, km 10 on a detour lies at latitude
                // 55.02.
                var north = !detour || km < 7 || km > 13 ? 0.0 : km == 7 || km == 13 ? 0.01 : 0.02;
                // Speed is 0 when the km repeats the previous one (standing) and 60 otherwise.
                points.Add(TestTrack.Point(minute++, 55.0 + north, 37.0 + km * TestRoute.Km, km == last ? 0 : 60));
                last = km;
            }
            return points;
        }

        /// <summary>
        /// The route control's manager on the program, its online control on: the route trips report on its
        /// routes.
        /// </summary>
        private static RouteManager OnlineManager(TestTrack track)
        {
            // This must match the registration the tests pass to PrepareReportForVehicle.
            track.Vehicle.RegNumber = "A123BC";
            var manager = new RouteManager(track.Form, track.Form.ReportManager, (GisManager)track.Form.GisManager);
            // InZoneA and the tests that build their own manager leave this button off.
            manager.RouteOnlineButton.Checked = true;
            return manager;
        }

        private static VehicleObjectDayReport DayReport(RouteManager manager)
        {
            // Single requires exactly one open report window, so each test builds the report once
            // before reading it.
            var viewer = (ReportViewForm)manager.ReportBuilder.ReportForms.Single();
            // A single day report is expected: one vehicle on one route for one day.
            return ((RouteControlReportObject)viewer.ReportResult.ReportObject).DayReports.Single();
        }

        /// <summary>
        /// Runs the check given on the route control's formular of A123BC, on its route of today from ten minutes ago,
        /// whose last point, now, is in A past its middle at the speed given (standing: its engine on, a pause).
        /// </summary>
        private static void InZoneA(double speed, Action<VehicleControlFormular, RouteManager, DateTime> check)
        {
            // All times are relative to now. The route is dated today, with A planned ten minutes
            // ago, B in ten minutes and C in thirty.
            var now = DateTime.Now;
            using (var track = new TestTrack())
            using (new TestRoute(now.Date, now.AddMinutes(-10).TimeOfDay, now.AddMinutes(10).TimeOfDay, now.AddMinutes(30).TimeOfDay))
            {
                // A speed of 60 means moving; 0 means standing, which the standing test relies on.
                track.Vehicle.Terminal.LastPoint = new RoutePoint { DateTime = now, Lat = 55.0, Lon = 37.0 + 5.2 * TestRoute.Km, Speed = speed };
                track.Vehicle.RegNumber = "A123BC";
                // The manager is made after the point and registration are set, and
                // ControlFormulars.Single expects it to hold exactly one formular.
                var manager = new RouteManager(track.Form, track.Form.ReportManager, (GisManager)track.Form.GisManager);
                check((VehicleControlFormular)manager.ControlFormulars.Single(), manager, now);
                manager.Dispose();
            }
        }

        /// <summary>
        /// A tick of the control thread.
        /// </summary>
        private static void Tick(RouteManager manager)
        {
            // HandleRoutes is private, so it is looked up by name; a rename makes GetMethod return
            // null and the Invoke throw. It runs on the test's own thread with the current time.
            typeof(RouteManager).GetMethod("HandleRoutes", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { DateTime.Now });
        }

        [Fact]
        public void TheDayOfAVehicleOnItsRouteMarksEachZonePassedOnTimeAndTheOneItReachedLateLate()
        {
            if (OwnProcess.Ran(this, nameof(TheDayOfAVehicleOnItsRouteMarksEachZonePassedOnTimeAndTheOneItReachedLateLate)))
            {
                return;
            }
            // Plan times are 08:05, 08:10 and 08:20 for A, B and C on the track's day.
            using (var track = new TestTrack())
            using (new TestRoute(TestTrack.Start, TimeSpan.FromHours(8.0 + 5 / 60.0), TimeSpan.FromHours(8.0 + 10 / 60.0), TimeSpan.FromHours(8.0 + 20 / 60.0)))
            {
                // through A and B on time, then 8 minutes standing at the 17th km: C at 08:28, 8 minutes after its plan
                track.Write(Drive(Enumerable.Range(0, 18).Concat(Enumerable.Repeat(17, 8)).Concat(Enumerable.Range(18, 8)).Select(km => (double)km)));
                var manager = OnlineManager(track);
                // the online window's report of the vehicle's day
                manager.ReportBuilder.PrepareReportForVehicle("A123BC", TestTrack.Start);

                var day = DayReport(manager);
                Assert.Equal(new[] { "A", "B", "C" }, day.ReportFormulars.Select(f => f.ZoneName));
                // The times trace Drive: A at km 5 and minute 5, and B at km 10 and minute 10. C
                // is at km 20, which comes at minute 28 rather than 20 because of the eight
                // repeated points at km 17.
                Assert.Equal(new[] { "08:05:00", "08:10:00", "08:28:00" }, day.ReportFormulars.Select(f => f.InputTime));
                // 0: on time, 2: late (beyond the route control's 5 minutes)
                Assert.Equal(new[] { 0, 0, 2 }, day.ReportFormulars.Select(f => f.FormularType));
                // The late arrival at C still counts the trip as made.
                Assert.Equal(1, day.FactTrips);
                manager.Dispose();
            }
        }

        [Fact]
        public void AZoneThatTheVehicleDidNotPassIsReportedSkipped()
        {
            if (OwnProcess.Ran(this, nameof(AZoneThatTheVehicleDidNotPassIsReportedSkipped)))
            {
                return;
            }
            using (var track = new TestTrack())
            using (new TestRoute(TestTrack.Start, TimeSpan.FromHours(8.0 + 5 / 60.0), TimeSpan.FromHours(8.0 + 10 / 60.0), TimeSpan.FromHours(8.0 + 20 / 60.0)))
            {
                // round B, north of the route
                track.Write(Drive(Enumerable.Range(0, 26).Select(km => (double)km), true));
                var manager = OnlineManager(track);
                manager.ReportBuilder.PrepareReportForVehicle("A123BC", TestTrack.Start);

                var day = DayReport(manager);
                // B stays in the list though it is never passed: the detour puts km 8 to 12 at
                // latitude 55.02, and B's km 10 point is among them.
                Assert.Equal(new[] { "A", "B", "C" }, day.ReportFormulars.Select(f => f.ZoneName));
                // 4: skipped, without times; the trip is not made
                Assert.Equal(new[] { 0, 4, 0 }, day.ReportFormulars.Select(f => f.FormularType));
                Assert.Equal("--:--:--", day.ReportFormulars[1].InputTime);
                Assert.Equal(0, day.FactTrips);
                manager.Dispose();
            }
        }

        [Fact]
        public void OnlineTheControlThreadShowsTheVehicleOnItsRouteArrivingAtItsZoneAndKeepsTheJournal()
        {
            if (OwnProcess.Ran(this, nameof(OnlineTheControlThreadShowsTheVehicleOnItsRouteArrivingAtItsZoneAndKeepsTheJournal)))
            {
                return;
            }
            // now is taken once, so the route's plan times and the last point agree.
            var now = DateTime.Now;
            using (var track = new TestTrack())
            using (new TestRoute(now.Date, now.AddMinutes(-10).TimeOfDay, now.AddMinutes(10).TimeOfDay, now.AddMinutes(30).TimeOfDay))
            {
                // replication's last point: on the move in A, past its middle
                track.Vehicle.Terminal.LastPoint = new RoutePoint { DateTime = now, Lat = 55.0, Lon = 37.0 + 5.2 * TestRoute.Km, Speed = 60 };
                // This manager has its online button on, unlike the one in InZoneA.
                var manager = OnlineManager(track);
                // Exactly one formular is expected: A123BC on today's route.
                Assert.Single(manager.ControlFormulars);

                var end = DateTime.Now.AddMinutes(1);
                // Polls for up to a minute, processing the form's queued messages every 50 ms
                // while waiting. The assert fails the test once the minute passes with no event.
                while (manager.Events.Count == 0)
                {
                    Assert.True(DateTime.Now < end, "no event in the journal");
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
                var arrival = manager.Events.Single();
                Assert.Equal("A123BC", arrival.RegNumber);
                Assert.Equal("Arrived A", arrival.EventMessage);
                var online = track.Form.DockingManager.ToolWindows.OfType<RouteOnlineForm>().Single();
                var row = online.lvwOnLineRoutes.Items.Cast<ListViewItem>().Single();
                // Columns 0, 1, 5 and 7 of the online list carry the registration, the route name,
                // the step and the zone.
                Assert.Equal(new[] { "A123BC", "East", "Arrived", "A" }, new[] { row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[5].Text, row.SubItems[7].Text });

                // control off: the journal is kept beside the settings
                manager.RouteOnlineButton.Checked = false;
                manager.Dispose();
                // The journal is read back from RouteJournal.xml in the directory of
                // Config.FileName, only after the button is off and the manager disposed.
                var kept = SerializationHelper.LoadFromFile<List<RouteControlJournalEvent>>(
                    System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ZalbeNex.Core.Config.FileName), "RouteJournal.xml"));
                Assert.Equal("Arrived A", kept.Single().EventMessage);
            }
        }

        [Fact]
        public void AVehicleStandingInItsZoneIsReportedArrivedThereWhenTheRouteControlsVehiclesNoLongerHoldIt()
        {
            if (OwnProcess.Ran(this, nameof(AVehicleStandingInItsZoneIsReportedArrivedThereWhenTheRouteControlsVehiclesNoLongerHoldIt)))
            {
                return;
            }
            var now = DateTime.Now;
            using (var track = new TestTrack())
            using (new TestRoute(now.Date, now.AddMinutes(-10).TimeOfDay, now.AddMinutes(10).TimeOfDay, now.AddMinutes(30).TimeOfDay))
            {
                // standing in A, past its middle
                track.Vehicle.Terminal.LastPoint = new RoutePoint { DateTime = now, Lat = 55.0, Lon = 37.0 + 5.2 * TestRoute.Km, Speed = 0 };
                track.Vehicle.RegNumber = "A123BC";
                var manager = new RouteManager(track.Form, track.Form.ReportManager, (GisManager)track.Form.GisManager);
                // Taken now, while the manager still holds the vehicle in its Vehicles.
                var formular = (VehicleControlFormular)manager.ControlFormulars.Single();
                // The routes taken up anew while the control thread is on its formulars (a timetable saved that
                // puts the vehicle on no route today): the new vehicles come first, the old formulars still run.
                manager.Vehicles = new ZalbeNex.Data.Vehicles.VehicleCollection();
                // The empty collection goes in first and then HandleRoutes runs once, so that pass
                // sees a formular whose vehicle is no longer among Vehicles.
                typeof(RouteManager).GetMethod("HandleRoutes", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(manager, new object[] { DateTime.Now });

                // Single requires exactly one Arrived message from that pass.
                var arrival = formular.ControlMessages.Single(m => m.Step == RouteControlStep.Arrived);
                Assert.Equal(new[] { "A123BC", "A" }, new[] { arrival.Name, arrival.Plan });
                // taken up on the route where it stands: the route's point nearest to it, the 5th km
                Assert.InRange(formular.WayPoint.Value.Distance, 4.9, 5.1);
                manager.Dispose();
            }
        }

        [Fact]
        public void AVehicleOnItsRouteWhoseFormularHasNoIssueIsStillReportedArrivedAtItsZone()
        {
            if (OwnProcess.Ran(this, nameof(AVehicleOnItsRouteWhoseFormularHasNoIssueIsStillReportedArrivedAtItsZone)))
            {
                return;
            }
            InZoneA(60, (formular, manager, now) =>
                {
                    // With no current issue, the pass must still produce the Arrived message at A.
                    formular.CurrentIssue = null;
                    Tick(manager);

                    Assert.Equal("A", formular.ControlMessages.Single(m => m.Step == RouteControlStep.Arrived).Plan);
                });
        }

        [Fact]
        public void AVehicleOnItsRoutePastItsIssuesBreakTimeHasTheBreakAmongTheIssuesEvents()
        {
            if (OwnProcess.Ran(this, nameof(AVehicleOnItsRoutePastItsIssuesBreakTimeHasTheBreakAmongTheIssuesEvents)))
            {
                return;
            }
            InZoneA(60, (formular, manager, now) =>
                {
                    // Sets the break time one minute in the past.
                    formular.CurrentIssue.BreakDateTime = now.AddMinutes(-1);
                    Tick(manager);

                    // 2: the break, at its time
                    var pause = formular.CurrentIssue.Events.Single();
                    // The issue's only event has code 2 and carries the break's own time, not the
                    // tick's.
                    Assert.Equal(new object[] { 2, now.AddMinutes(-1) }, new object[] { pause.Code, pause.Time });
                });
        }

        [Fact]
        public void AVehicleStandingOnItsRouteForMoreThanFiveMinutesIsReportedStandingTickAfterTick()
        {
            if (OwnProcess.Ran(this, nameof(AVehicleStandingOnItsRouteForMoreThanFiveMinutesIsReportedStandingTickAfterTick)))
            {
                return;
            }
            InZoneA(0, (formular, manager, now) =>
                {
                    // last seen moving 6 minutes ago
                    formular.VelocityControlTime = now.AddMinutes(-6);
                    // The first tick may already report standing. Clearing the messages leaves
                    // only what the second tick adds, which must again hold exactly one Standing
                    // message.
                    Tick(manager);
                    formular.ControlMessages.Clear();
                    Tick(manager);

                    Assert.Single(formular.ControlMessages, m => m.Step == RouteControlStep.Standing);
                });
        }

        [Fact]
        public void TheRoutesWindowGivesARouteAMonthsTimetableAndTheRouteControlPutsTheVehicleOnTheRoute()
        {
            if (OwnProcess.Ran(this, nameof(TheRoutesWindowGivesARouteAMonthsTimetableAndTheRouteControlPutsTheVehicleOnTheRoute)))
            {
                return;
            }
            // The route's timetable is for last month, so today has no issue until the editor
            // saves one.
            var today = DateTime.Today;
            using (var track = new TestTrack())
            using (var route = new TestRoute(today.AddMonths(-1), TimeSpan.FromHours(8), TimeSpan.FromHours(9), TimeSpan.FromHours(10)))
            using (new Dialogs(window =>
                {
                    // this month, in the timetable's window
                    ((ComboBox)window.Controls.Find("cbxMonth", false)[0]).SelectedIndex = today.Month - 1;
                    ((DateTimePicker)window.Controls.Find("dtpYear", false)[0]).Value = today;
                    ((Button)window.Controls.Find("btnOK", false)[0]).PerformClick();
                }))
            {
                track.Vehicle.RegNumber = "A123BC";
                var manager = new RouteManager(track.Form, track.Form.ReportManager, (GisManager)track.Form.GisManager);
                // last month's timetable puts nobody on the route today
                Assert.Empty(manager.ControlFormulars);

                // the route control's third button opens its routes
                var editorButton = track.Form.MainToolStrip.Items.Cast<ToolStripItem>().Last(i => "RouteControlPlugin".Equals(i.Tag));
                // The last main-toolbar item tagged RouteControlPlugin is made visible before it
                // is clicked.
                editorButton.Visible = true;
                editorButton.PerformClick();
                // Single requires exactly one editor window among the docked tool windows.
                var editor = track.Form.DockingManager.ToolWindows.OfType<RouteEditorForm>().Single();
                Assert.Equal("East", editor.Track.Name);
                Assert.Equal(new[] { "A", "B", "C" }, editor.lbZones.Items.Cast<object>().Select(z => z.ToString()));
                // its timetable button (the main window, behind the licence check, is not shown: a click on its handler)
                typeof(RouteEditorForm).GetMethod("BtnAddTimeTableClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { null, EventArgs.Empty });
                // The timetable window, answered by the Dialogs handler with this month and year,
                // produces the table shown, which is named after them.
                var timeTable = (System.Data.DataTable)editor.dgvTable.DataSource;
                Assert.Equal(string.Format("{0} {1}", today.ToString("MMMM"), today.Year), timeTable.TableName);
                // One column per day plus column 0 for the registration: a 30-day month gives 31.
                Assert.Equal(DateTime.DaysInMonth(today.Year, today.Month) + 1, timeTable.Columns.Count);
                // A123BC on issue 1 today
                var row = timeTable.NewRow();
                row[0] = "A123BC";
                // Column today.Day holds the issue number for today.
                row[today.Day] = "1";
                timeTable.Rows.Add(row);
                // Saving puts A123BC on the route at once: the formular is read straight after,
                // with no tick.
                editor.Controls.OfType<ToolStrip>().Single().Items["tsbSave"].PerformClick();

                var formular = (VehicleControlFormular)manager.ControlFormulars.Single();
                Assert.Same(track.Vehicle, formular.Vehicle);
                Assert.Equal("Выпуск №1", formular.CurrentIssue.Name);
                // The plan times are the route's 8, 9 and 10 o'clock, now on today's date.
                Assert.Equal(new[] { today.AddHours(8), today.AddHours(9), today.AddHours(10) }, formular.Desc.Track.ZoneFormulars.Select(z => z.PlanDateTime));
                // The saved route file holds the new month's table.
                Assert.True(RouteTrack.Load(route.Track.FileName).TimeTableDataSet.Tables.Contains(timeTable.TableName));
                manager.Dispose();
            }
        }

        [Fact]
        public void TheTimetablesWindowLeftAsItOpensGivesTheRouteThisMonthsTimetable()
        {
            if (OwnProcess.Ran(this, nameof(TheTimetablesWindowLeftAsItOpensGivesTheRouteThisMonthsTimetable)))
            {
                return;
            }
            var today = DateTime.Today;
            using (var track = new TestTrack())
            using (new TestRoute(today.AddMonths(-1), TimeSpan.FromHours(8), TimeSpan.FromHours(9), TimeSpan.FromHours(10)))
            using (new Dialogs(window => ((Button)window.Controls.Find("btnOK", false)[0]).PerformClick()))
            {
                var manager = new RouteManager(track.Form, track.Form.ReportManager, (GisManager)track.Form.GisManager);
                var editorButton = track.Form.MainToolStrip.Items.Cast<ToolStripItem>().Last(i => "RouteControlPlugin".Equals(i.Tag));
                editorButton.Visible = true;
                editorButton.PerformClick();
                var editor = track.Form.DockingManager.ToolWindows.OfType<RouteEditorForm>().Single();
                // its timetable button, OK pressed on the month and year the window opens with
                typeof(RouteEditorForm).GetMethod("BtnAddTimeTableClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { null, EventArgs.Empty });
                var timeTable = (System.Data.DataTable)editor.dgvTable.DataSource;
                Assert.Equal(string.Format("{0} {1}", today.ToString("MMMM"), today.Year), timeTable.TableName);
                // The month and year the window opens with give the same name and width as picking
                // them explicitly.
                Assert.Equal(DateTime.DaysInMonth(today.Year, today.Month) + 1, timeTable.Columns.Count);
                manager.Dispose();
            }
        }

        [Fact]
        public void TheRouteTripsReportOfACheckedRouteGivesItsVehiclesDay()
        {
            if (OwnProcess.Ran(this, nameof(TheRouteTripsReportOfACheckedRouteGivesItsVehiclesDay)))
            {
                return;
            }
            using (var track = new TestTrack())
            using (new TestRoute(TestTrack.Start, TimeSpan.FromHours(8.0 + 5 / 60.0), TimeSpan.FromHours(8.0 + 10 / 60.0), TimeSpan.FromHours(8.0 + 20 / 60.0)))
            {
                // With no standing and no detour, A, B and C are reached at minutes 5, 10 and 20,
                // their plan times.
                track.Write(Drive(Enumerable.Range(0, 26).Select(km => (double)km)));
                var manager = OnlineManager(track);
                // the report's parameters, as the route control's report item makes them
                var item = track.Form.ReportManager.ReportItems.OfType<ZalbeNex.Core.WpfRoutePlayer.RouteReportItem>().Single();
                // The view comes from the route control's report item and is filled by GiveParams
                // before its own fields are set.
                var view = (RouteControlReportView)item.View;
                track.Form.ReportManager.GiveParams(view);
                view.Vehicles = track.Form.ReportManager.Vehicles;
                view.DifferenseNumericUpDown.Value = 10;
                view.rbtnRoutes.IsChecked = true;
                Assert.Equal(new[] { "East" }, view.TracksCheckedListBox.Items.Cast<RouteTrack>().Select(t => t.Name));
                // none checked: refused
                Assert.False(view.ValidateOptions().IsSuccess);
                view.TracksCheckedListBox.SetItemChecked(0, true);
                // No vehicle is given, and the period runs from midnight to 23:59:59 of the
                // track's day.
                view.SetParams(null, TestTrack.Start.Date, TestTrack.Start.Date.AddDays(1).AddSeconds(-1));

                // BuildReport only has to return something; the result is read from the report
                // window that DayReport finds.
                Assert.NotNull(track.Form.ReportManager.BuildReport(view));
                var day = DayReport(manager);
                Assert.Equal("East", day.RouteName);
                // All three zones are on time: each is reached at its plan minute.
                Assert.Equal(new[] { 0, 0, 0 }, day.ReportFormulars.Select(f => f.FormularType));
                manager.Dispose();
            }
        }
    }
}
