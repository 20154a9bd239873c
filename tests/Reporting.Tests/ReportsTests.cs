/*
 * Drives the program's report builders from start to finish over a TestTrack. Reports are built
 * directly from params, through the report wizard window, or through the host interface. They are
 * then read back from their report objects, from the viewer's text export, from the graphs window,
 * or from the saved settings file. Most tests share StopMoveStop, an hour of minute points with a
 * 20 km eastward move between two stops. Every test but the serializer one runs its body only when
 * OwnProcess.Ran returns false, and windows are checked through the Seen list of a Dialogs object.
 * Two tests stand alone: one drives the fuel graphs window's zoom buttons on hand-made plots, and
 * one writes a ReportRow through Serializer and reads it back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Program.Tests;
using Scout.Common.Data;
using Stimulsoft.Report;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.Reports.Views;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.MapZones;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reports.Fuel;
using Xunit;

namespace Reporting.Tests
{
    public class ReportsTests
    {
        /// <summary>
        /// 1 km a minute eastwards at 55° north.
        /// </summary>
        private const double KmOfLongitude = 1 / 63.9655;

        /// <summary>
        /// 20 minutes at a stop, 20 km in 20 minutes eastwards, 20 minutes at a stop.
        /// </summary>
        private static List<DatabasePack> StopMoveStop()
        {
            var points = new List<DatabasePack>();
            for (int minute = 0; minute <= 60; minute++)
            {
                // km is minute − 20 held within 0..20: minute 10 gives 0, minute 30 gives 10,
                // minute 50 gives 20. So the vehicle stands at 37.0, moves, then stands at 37.0
                // plus 20 km.
                int km = Math.Min(Math.Max(minute - 20, 0), 20);
                // Speed is 60 only for minutes 21 to 40, the points reached after moving. Minute
                // 20 sits at km 0 with speed 0, and minute 40 arrives at km 20 with speed 60.
                points.Add(TestTrack.Point(minute, 55.0, 37.0 + km * KmOfLongitude, minute > 20 && minute <= 40 ? 60 : 0));
            }
            return points;
        }

        [Fact]
        public void BehindTheLicenceCheckTheMainWindowListsTheReportsButTheModulesOnes()
        {
            if (OwnProcess.Ran(this, nameof(BehindTheLicenceCheckTheMainWindowListsTheReportsButTheModulesOnes)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                var reports = track.Form.ReportManager.Reports;
                // These builders ship with the program and must be listed.
                Assert.Contains(reports, r => r is MoviesAndStopsReportBuilder);
                Assert.Contains(reports, r => r is DistanceReportBuilder);
                Assert.Contains(reports, r => r is ZonesReportBuilder);
                // the route control and fuel control modules' licences are refused
                Assert.DoesNotContain(reports, r => r is RouteControlReportBuilder || r is FuelReportBuilder);
                var menu = (ToolStripDropDownButton)track.Form.MainToolStrip.Items["tsbReports"];
                // The Reports menu must list every builder's Name in the same order as
                // ReportManager.Reports, with no extra items.
                Assert.Equal(reports.Select(r => r.Name), menu.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                // Every listed builder must have a parameter set; the settings test below relies
                // on this too.
                Assert.All(reports, r => Assert.NotNull(track.Form.ReportManager.GetParams(r)));
            }
        }

        [Fact]
        public void TheMileageAndTheMovesAndStopsOfATrackAreItsDistanceAndItsStops()
        {
            if (OwnProcess.Ran(this, nameof(TheMileageAndTheMovesAndStopsOfATrackAreItsDistanceAndItsStops)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // The track is written before any report reads it.
                track.Write(StopMoveStop());
                var reports = track.Form.ReportManager.Reports;
                var vehicles = new List<ZalbeNex.Data.Vehicles.Vehicle> { track.Vehicle };

                // Built straight from params, without the wizard. The check allows 0.5 km either
                // way around the 20 km the track moves.
                var mileage = reports.OfType<DistanceReportBuilder>().Single().Build(new DistanceReportParams
                    {
                        Vehicles = vehicles, BeginDateTime = TestTrack.Start, EndDateTime = TestTrack.Start.AddHours(1)
                    });
                Assert.True(mileage.Status is FinishedReportStatus, mileage.Status.Message);
                // Single requires the hour-long window to give exactly one row.
                var day = ((DistanceReportObject)mileage.ReportObject).ReportData.Single();
                Assert.InRange(day.Distance, 19.5, 20.5);

                // ShowMoves and ShowStops are both on, so both kinds of period appear.
                var moves = reports.OfType<MoviesAndStopsReportBuilder>().Single().Build(new MoviesAndStopsReportParams
                    {
                        Vehicles = vehicles, BeginDateTime = TestTrack.Start, EndDateTime = TestTrack.Start.AddHours(1), ShowMoves = true, ShowStops = true
                    });
                // The periods are cast to RoutePeriodBase so they can be filtered by kind.
                var periods = ((MoviesAndStopsReportObject)moves.ReportObject).VehicleReportObjects.Single().GetRoutePeriods();
                var stops = periods.Cast<RoutePeriodBase>().OfType<RouteStopPeriod>().ToList();
                Assert.Equal(2, stops.Count);
                // Longitudes are rounded to 4 places and compared within 0.001°. 20 km is about
                // 0.3127° here, so the second stop lies near 37.3127.
                Assert.Equal(new[] { 37.0, 37.0 + 20 * KmOfLongitude }, stops.Select(s => Math.Round(s.Lon, 4)).ToArray(), new RoundedComparer());
                // There must be exactly one move, with the same 19.5–20.5 km tolerance.
                Assert.InRange(periods.Cast<RoutePeriodBase>().OfType<RouteMovePeriod>().Single().Distance, 19.5, 20.5);
            }
        }

        [Fact]
        public void AZonesReportGivesTheTimesATrackEntersAndLeavesAZone()
        {
            if (OwnProcess.Ran(this, nameof(AZonesReportGivesTheTimesATrackEntersAndLeavesAZone)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                track.Write(StopMoveStop());
                // from the 5th to the 10th km of the move, which passes it at 08:25 to 08:29
                var zone = new MapZone("Field", MapZoneShapeType.Rectangle, 54.99, 37.0 + 4.5 * KmOfLongitude, 55.01, 37.0 + 9.5 * KmOfLongitude,
                                       System.Windows.Media.Colors.LightGreen, true, false, 7, 0);
                // The Single calls that follow require one vehicle entry holding one zone visit.
                var report = track.Form.ReportManager.Reports.OfType<ZonesReportBuilder>().Single().Build(new ZonesReportParams
                    {
                        Vehicles = new List<ZalbeNex.Data.Vehicles.Vehicle> { track.Vehicle }, ReportZones = new List<IMapZone> { zone },
                        BeginDateTime = TestTrack.Start, EndDateTime = TestTrack.Start.AddHours(1), GroupByVehicles = true
                    });
                Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                var visit = ((ZonesReportObject)report.ReportObject).VehicleZoneReports.Single().ZoneFormulars.Single();
                // Minute 25, at km 5, is the first point past the 4.5 km edge. Minute 30, at km
                // 10, is the first point past the 9.5 km edge, so the exit is timed there rather
                // than at minute 29, the last point inside.
                Assert.Equal(TestTrack.Start.AddMinutes(25), visit.InputDateTime);
                Assert.Equal(TestTrack.Start.AddMinutes(30), visit.OutputDateTime);
            }
        }

        [Fact]
        public void TheViewerOfABuiltReportExportsItsRows()
        {
            if (OwnProcess.Ran(this, nameof(TheViewerOfABuiltReportExportsItsRows)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                track.Write(StopMoveStop());
                var builder = track.Form.ReportManager.Reports.OfType<MoviesAndStopsReportBuilder>().Single();
                // This opens the viewer, which is then found as the builder's only entry in
                // ReportForms.
                track.Form.ReportManager.BuildReportWithoutValidation(builder, new MoviesAndStopsReportParams
                    {
                        Vehicles = new List<ZalbeNex.Data.Vehicles.Vehicle> { track.Vehicle }, BeginDateTime = TestTrack.Start,
                        EndDateTime = TestTrack.Start.AddHours(1), ShowMoves = true, ShowStops = true
                    });
                // The viewer just opened must be visible.
                var viewer = (ReportViewForm)builder.ReportForms.Single();
                Assert.True(viewer.Visible);
                // The text export goes to a temp file, which is read and deleted before any
                // assertion.
                var file = Path.GetTempFileName();
                viewer.Report.ExportDocument(StiExportFormat.Text, file);
                var rows = File.ReadAllLines(file);
                File.Delete(file);
                // a row for each period: the two stops and the move between them
                var periods = ((MoviesAndStopsReportObject)viewer.ReportResult.ReportObject).VehicleReportObjects.Single().GetRoutePeriods()
                    .Cast<RoutePeriodBase>().ToList();
                Assert.Equal(3, periods.Count);
                // Each period's "begin | end" text and its PeriodType must appear together on
                // exactly one exported row.
                Assert.All(periods, p => Assert.Single(rows, r => r.Contains(p.BeginDateTime + " | " + p.EndDateTime) && r.Contains(p.PeriodType.ToString())));
            }
        }

        [Fact]
        public void AReportThatBeginsAfterItEndsIsRefused()
        {
            if (OwnProcess.Ran(this, nameof(AReportThatBeginsAfterItEndsIsRefused)))
            {
                return;
            }
            using (var track = new TestTrack())
            using (var dialogs = new Dialogs())
            {
                var builder = track.Form.ReportManager.Reports.OfType<MoviesAndStopsReportBuilder>().Single();
                using (var wizard = new ReportWizardForm(track.Form.ReportManager, builder))
                {
                    // Begin is an hour after end, so BuildReport must return null, show one
                    // MessageBoxForm and open no viewer.
                    wizard.SetParams(track.Vehicle, TestTrack.Start.AddHours(1), TestTrack.Start);
                    Assert.Null(track.Form.ReportManager.BuildReport(wizard.View));
                    Assert.Equal(new[] { "MessageBoxForm" }, dialogs.Seen);
                    Assert.Empty(builder.ReportForms);
                }
            }
        }

        [Fact]
        public void TheAnalogSensorsReportsGraphButtonInTheViewerOpensItsGraphsWindow()
        {
            if (OwnProcess.Ran(this, nameof(TheAnalogSensorsReportsGraphButtonInTheViewerOpensItsGraphsWindow)))
            {
                return;
            }
            using (var track = new TestTrack())
            using (var dialogs = new Dialogs(null, typeof(ReportWizardForm), typeof(ReportViewForm), typeof(ReportFuelGraphForm)))
            {
                // The fifth argument of TestTrack.Point rises by 10 a minute, from 0 to 600.
                track.Write(Enumerable.Range(0, 61).Select(minute => TestTrack.Point(minute, 55.0, 37.0, 0, (ushort)(minute * 10))).ToList());
                var manager = track.Form.ReportManager;
                var builder = manager.Reports.OfType<AnalogSensorsReportBuilder>().Single();
                using (var wizard = new ReportWizardForm(manager, builder))
                {
                    // The wizard's view for this builder must be an AnalogSensorReportView; the
                    // wizard is shown before its tree and list are set.
                    var view = Assert.IsType<AnalogSensorReportView>(wizard.View);
                    wizard.Show();
                    // the vehicle chosen lists its inputs, of which two are chosen
                    view.treeViewVehicles.SelectedNode = view.treeViewVehicles.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>())
                        .Cast<Telerik.WinControls.UI.RadTreeNode>().Single(n => n.Value == track.Vehicle);
                    // The two inputs checked here are what give the two panes asserted below.
                    view.analogSensorListView.Items[0].Checked = true;
                    view.analogSensorListView.Items[1].Checked = true;
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));
                    Assert.NotNull(manager.BuildReport(view));
                }
                // The viewer's tool strip has a single ToolStripButton, and clicking it opens the
                // graphs window.
                var viewer = (ReportViewForm)builder.ReportForms.Single();
                viewer.Controls.OfType<ToolStrip>().Single().Items.OfType<ToolStripButton>().Single().PerformClick();
                // a graph of each input chosen
                var graphs = Application.OpenForms.OfType<ReportFuelGraphForm>().Single();
                // One pane for each checked input.
                Assert.Equal(2, graphs.GraphControl.MasterPane.PaneList.Count);
                // Seen must stay empty.
                Assert.Empty(dialogs.Seen);
            }
        }

        [Fact]
        public void TheReportsSettingsSavedAfterAMileageAndASpeedReportAreReadBackWhole()
        {
            if (OwnProcess.Ran(this, nameof(TheReportsSettingsSavedAfterAMileageAndASpeedReportAreReadBackWhole)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                track.Write(StopMoveStop());
                var manager = track.Form.ReportManager;
                using (new Dialogs(null, typeof(ReportWizardForm)))
                {
                    // Both reports go through the wizard, as a user builds them, before the
                    // settings are saved.
                    using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<DistanceReportBuilder>().Single()))
                    {
                        wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));
                        Assert.NotNull(manager.BuildReport(wizard.View));
                    }
                    using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<SpeedReportBuilder>().Single()))
                    {
                        var view = (SpeedReportView)wizard.View;
                        // These thresholds, 50 and 80, are checked again after the file is
                        // reloaded.
                        view.nudTopSpeed1.Value = 50;
                        view.nudTopSpeed2.Value = 80;
                        wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));
                        Assert.NotNull(manager.BuildReport(view));
                    }
                }
                // the vehicle's icons, as the program reads them from its icons' folder, and the parameters of every other
                // report, the add-on modules' too, given the vehicle as a report is
                track.Vehicle.MoveImage = new Bitmap(16, 16);
                track.Vehicle.StopImage = new Bitmap(16, 16);
                // The four module builders come from ReportBuilderFactory by name, because the
                // licence check keeps them out of manager.Reports. Their params are therefore
                // saved as well, and FuelReportParams is looked for after reloading.
                foreach (var builder in manager.Reports.Concat(new[] { "FuelReportBuilder", "FuelGroupReportBuilder", "MovesWithFuelReportBuilder", "FuelTanksReportBuilder" }
                    .Select(ReportBuilderFactory.GetBuilder)))
                {
                    // GetParams returns the manager's parameter object for the builder; reflection
                    // then sets the vehicle on whichever vehicle property that object has.
                    var options = manager.GetParams(builder);
                    var vehicles = options.GetType().GetProperty("Vehicles");
                    var vehicle = options.GetType().GetProperty("Vehicle");
                    // Vehicles is set only when its type is List<Vehicle>; a property of that name
                    // with another type is left alone.
                    if (vehicles != null && vehicles.PropertyType == typeof(List<ZalbeNex.Data.Vehicles.Vehicle>))
                    {
                        vehicles.SetValue(options, new List<ZalbeNex.Data.Vehicles.Vehicle> { track.Vehicle }, null);
                    }
                    if (vehicle != null)
                    {
                        vehicle.SetValue(options, track.Vehicle, null);
                    }
                }
                // saved as the program saves them when it closes
                using (var dialogs = new Dialogs())
                {
                    // Saving must raise no message box.
                    manager.SaveReportsFile();
                    Assert.DoesNotContain("MessageBoxForm", dialogs.Seen);
                }
                var file = manager.ReportsFile.FileName;
                var saved = ReportSettingsFile.Load(file);
                // The raw text is read before the file is deleted, for the check on the vehicle's
                // number.
                var text = File.ReadAllText(file);
                File.Delete(file);
                // Report names and parameter types must match one for one, in order.
                Assert.Equal(manager.ReportSettingsCollection.Select(r => r.ReportName), saved.ReportSettingsCollection.Select(r => r.ReportName));
                Assert.Equal(manager.ReportParameterCollection.Select(p => p.GetType()), saved.ReportParameterCollection.Select(p => p.GetType()));
                Assert.Contains(saved.ReportParameterCollection, p => p is FuelReportParams);
                // There must be exactly one SpeedReportParams, and it must hold 50 and 80.
                var speed = saved.ReportParameterCollection.OfType<SpeedReportParams>().Single();
                Assert.Equal(new[] { 50.0, 80.0 }, new[] { speed.TopSpeed1, speed.TopSpeed2 });
                // The number A123BC, set on every parameter object above, must not appear in the
                // saved text.
                Assert.DoesNotContain("A123BC", text);
            }
        }

        [Fact]
        public void TheHostsReportParamsThenShowReportWizardOpenTheReportWindowOnThatVehicleAndPeriod()
        {
            if (OwnProcess.Ran(this, nameof(TheHostsReportParamsThenShowReportWizardOpenTheReportWindowOnThatVehicleAndPeriod)))
            {
                return;
            }
            using (var track = new TestTrack())
            using (new Dialogs(null, typeof(ReportWizardForm)))
            {
                // As the route wizard calls them on a place double-clicked.
                IPluginHost host = track.Form;
                // Sets a 20-minute window, minutes 20 to 40.
                host.SetReportParams(track.Vehicle, TestTrack.Start.AddMinutes(20), TestTrack.Start.AddMinutes(40));
                host.ShowReportWizard();
                // After the first call exactly one wizard must be open, holding the vehicle and
                // window given to SetReportParams.
                var wizard = Application.OpenForms.OfType<ReportWizardForm>().Single();
                Assert.Equal(new[] { track.Vehicle }, wizard.View.SelectedVehicles);
                Assert.Equal(new[] { TestTrack.Start.AddMinutes(20), TestTrack.Start.AddMinutes(40) }, new[] { wizard.View.BeginDateTime, wizard.View.EndDateTime });
                // The window open takes the next place's period.
                host.SetReportParams(track.Vehicle, TestTrack.Start.AddMinutes(40), TestTrack.Start.AddMinutes(60));
                host.ShowReportWizard();
                // The second call reuses the open wizard instead of opening another one, and moves
                // its period to minutes 40 to 60.
                Assert.Same(wizard, Application.OpenForms.OfType<ReportWizardForm>().Single());
                Assert.Equal(new[] { TestTrack.Start.AddMinutes(40), TestTrack.Start.AddMinutes(60) }, new[] { wizard.View.BeginDateTime, wizard.View.EndDateTime });
                wizard.Close();
            }
        }

        [Fact]
        public void TheFuelGraphsWindowShowsTheReportsPanesAndItsZoomButtonsZoomEachAboutItsOwnViewAndBack()
        {
            if (OwnProcess.Ran(this, nameof(TheFuelGraphsWindowShowsTheReportsPanesAndItsZoomButtonsZoomEachAboutItsOwnViewAndBack)))
            {
                return;
            }
            // the fuel report's graphs over 100 minutes: a fuel level falling from 100 l, and a speed of 0 or 60 km/h
            var times = Enumerable.Range(0, 101).Select(minute => TestTrack.Start.AddMinutes(minute)).ToArray();
            // Fuel falls 0.5 l a minute, from 100 at minute 0 to 50 at minute 100. Speed
            // alternates between 0 and 60 each minute.
            var fuel = new Plot { X = times, Y = times.Select((time, minute) => 100.0 - minute / 2.0).ToArray(), Color = Color.Red };
            var speed = new Plot { X = times, Y = times.Select((time, minute) => minute % 2 * 60.0).ToArray(), Color = Color.Blue };
            using (var graphs = new ReportFuelGraphForm("Fuel"))
            {
                // Two panes, each holding one plot.
                graphs.AddPanes(new List<Pane> { new Pane { Title = "Fuel", Plots = { fuel } }, new Pane { Title = "Speed", Plots = { speed } } });
                graphs.Show();
                // the report's panes alone, not below the graph control's own empty one
                var panes = graphs.GraphControl.MasterPane.PaneList;
                // Exactly these two titles, in this order.
                Assert.Equal(new[] { "Fuel", "Speed" }, panes.Select(pane => pane.Title.Text));
                // Each pane's X and Y scale minimum and maximum before any zoom.
                var views = panes.Select(pane => new[] { pane.XAxis.Scale.Min, pane.XAxis.Scale.Max, pane.YAxis.Scale.Min, pane.YAxis.Scale.Max }).ToList();

                // zoomed in to a fifth of each pane's view about its middle, then out to three times that, each zoom
                // redrawing the graphs
                var buttons = graphs.Controls.OfType<ToolStrip>().Single().Items;
                var redrawn = 0;
                // Counts Invalidated events, so the test can show that each zoom redraws.
                graphs.GraphControl.Invalidated += (sender, e) => redrawn++;
                buttons["tbtnZoomIn"].PerformClick();
                var zoomedIn = redrawn;
                buttons["tbtnZoomOut"].PerformClick();
                // Zoom in must redraw at least once, and zoom out must redraw again after it.
                Assert.Equal(new[] { true, true }, new[] { zoomedIn > 0, redrawn > zoomedIn });
                for (int i = 0; i < panes.Count; i++)
                {
                    var view = views[i];
                    Assert.Equal((view[0] + view[1]) / 2, (panes[i].XAxis.Scale.Min + panes[i].XAxis.Scale.Max) / 2, 6);
                    // A fifth followed by three times that leaves 0.6 of the span: a 100-unit axis
                    // goes to 20, then to 60. The middle stays where it was, checked to 6 places.
                    Assert.Equal((view[1] - view[0]) * 0.6, panes[i].XAxis.Scale.Max - panes[i].XAxis.Scale.Min, 6);
                    Assert.Equal((view[2] + view[3]) / 2, (panes[i].YAxis.Scale.Min + panes[i].YAxis.Scale.Max) / 2, 6);
                    Assert.Equal((view[3] - view[2]) * 0.6, panes[i].YAxis.Scale.Max - panes[i].YAxis.Scale.Min, 6);
                }
                // and back to each one's whole view
                buttons["tbtnZoomAll"].PerformClick();
                // Zoom all must bring every pane back to its exact starting scale bounds.
                Assert.Equal(views, panes.Select(pane => new[] { pane.XAxis.Scale.Min, pane.XAxis.Scale.Max, pane.YAxis.Scale.Min, pane.YAxis.Scale.Max }));
            }
        }

        [Fact]
        public void ADailyStatisticsRowsTimesAreWrittenToXmlAndReadBack()
        {
            var file = Path.GetTempFileName();
            try
            {
                // Writes 90 and 5 minutes to the temp file and reads them back into a new
                // ReportRow.
                Serializer.Serialize(file, new ReportRow { SummaryMoveTime = TimeSpan.FromMinutes(90), TimeOfEngineIdle = TimeSpan.FromMinutes(5) });
                var row = Serializer.Deserialize<ReportRow>(file);
                Assert.Equal(new[] { TimeSpan.FromMinutes(90), TimeSpan.FromMinutes(5) }, new[] { row.SummaryMoveTime, row.TimeOfEngineIdle });
            }
            finally
            {
                // Runs even when an assertion fails, so the temp file is removed either way.
                File.Delete(file);
            }
        }

        /// <summary>
        /// Treats doubles within 0.001 of each other as equal. GetHashCode returns 0 for every
        /// value, so values that are equal within the tolerance never land in different hash
        /// buckets.
        /// </summary>
        private class RoundedComparer : IEqualityComparer<double>
        {
            public bool Equals(double x, double y) { return Math.Abs(x - y) < 0.001; }
            public int GetHashCode(double obj) { return 0; }
        }
    }
}
