/*
 * Checks the discrete sensors, object messages and passenger flow reports, plus the sensor
 * settings window, against one-hour tracks written to a TestTrack, by asserting on the report
 * objects they produce. InputOn builds the track's points with the fourth digital input's bit set
 * in chosen minutes. FromItsWindow opens a ReportWizardForm, sets the period and the vehicle, lets
 * the test tick or click in the view, and then has the report manager build from that view. Some
 * tests call a builder's Build with hand-made params instead, to reach cases the window does not
 * set up. Each test returns early when OwnProcess.Ran returns true, before any window is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Program.Tests;
using Scout.Common.Data;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.Reports.Views;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>
    /// The reports on a vehicle's sensors and messages, from their windows as the report window builds them.
    /// </summary>
    public class SensorReportsTests
    {
        /// <summary>
        /// An hour at a stop, the fourth digital input (DIN 3) on in the minutes given.
        /// </summary>
        private static List<DatabasePack> InputOn(Func<int, bool> on)
        {
            // Range(0, 61) yields minutes 0 through 60 inclusive, so the track has 61 points
            // spanning exactly the hour from TestTrack.Start; the message count asserted later
            // relies on this 61.
            return Enumerable.Range(0, 61).Select(minute =>
                {
                    var point = TestTrack.Point(minute, 55.0, 37.0, 0);
                    // Bit 3 of DIO is the fourth digital input: 1 << 3 is 8, so an on minute
                    // stores 8 and any other minute stores 0, leaving every other input off.
                    point.DIO = (ushort)(on(minute) ? 1 << 3 : 0);
                    return point;
                }).ToList();
        }

        /// <summary>
        /// Builds the report from its window with the track's vehicle chosen in it, after the test has set up the
        /// view; no message box may be shown, but the windows that the test's own answer takes.
        /// </summary>
        private static ReportBaseObject FromItsWindow<TView>(TestTrack track, IReportBuilder builder, Action<TView> setUp, Action<Form> answer = null)
        {
            // Dialogs gets the test's answer and the two form types listed here; the names it
            // collects in Seen are checked below.
            using (var dialogs = new Dialogs(answer, typeof(ReportWizardForm), typeof(ReportViewForm)))
            using (var wizard = new ReportWizardForm(track.Form.ReportManager, builder))
            {
                // IsType both checks that the builder gave the wizard the expected view and casts
                // it so setUp can reach its controls.
                var view = Assert.IsType<TView>(wizard.View);
                wizard.Show();
                wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));
                var tree = ((BaseReportView)wizard.View).treeViewVehicles;
                // The tree holds group nodes whose children are vehicles; Single fails the test if
                // the track's vehicle is missing or sits in more than one group.
                tree.SelectedNode = tree.Nodes.SelectMany(group => group.Nodes).Single(node => node.Value == track.Vehicle);
                setUp(view);
                // Building from the view reads the parameters the window shows at this moment, so
                // setUp's changes must come before this call.
                var report = track.Form.ReportManager.BuildReport(wizard.View);
                // With an answer, the windows it handles are allowed; without one, any window seen
                // fails the test, and the message lists their names.
                Assert.True(answer != null || dialogs.Seen.Length == 0, string.Join(", ", dialogs.Seen));
                // Status.Message becomes the assertion text, so an empty or failed build reports
                // its reason.
                Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                return report.ReportObject;
            }
        }

        [Fact]
        public void TheDiscreteSensorsViewGivesTheReportTheChosenVehiclesInputCheckedInItsList()
        {
            // When OwnProcess.Ran returns true the body is skipped; every test in the class opens
            // with this guard.
            if (OwnProcess.Ran(this, nameof(TheDiscreteSensorsViewGivesTheReportTheChosenVehiclesInputCheckedInItsList)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // Minutes 10 to 19 are on, so the input switches on at minute 10 and off at minute
                // 20.
                track.Write(InputOn(minute => minute >= 10 && minute < 20));
                var builder = track.Form.ReportManager.Reports.OfType<DiscreteSensorsReportBuilder>().Single();
                // The list's items carry their DigitalSensor in Tag; only the one on DIN 3, the
                // input InputOn drives, is ticked.
                var report = (DiscreteSensorsReportObject)FromItsWindow<DiscreteSensorReportView>(track, builder,
                    view => view.discreteSensorListView.Items.Cast<ListViewItem>().Single(item => ((DigitalSensor)item.Tag).DIN == 3).Checked = true);
                // Two events are expected: the switch on 10 minutes after the start and the switch
                // off 20 minutes after it.
                Assert.Equal(new[] { TestTrack.Start.AddMinutes(10), TestTrack.Start.AddMinutes(20) }, report.EventsAtWork.Select(e => e.DateTime));
            }
        }

        [Fact]
        public void TheDiscreteSensorsReportOnATrackWithoutAFixIsEmpty()
        {
            if (OwnProcess.Ran(this, nameof(TheDiscreteSensorsReportOnATrackWithoutAFixIsEmpty)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // the track of the test above, but no point has a fix
                var points = InputOn(minute => minute >= 10 && minute < 20);
                // Only STAT1 differs from the previous test's track, so the empty status asserted
                // below comes from this change alone.
                points.ForEach(point => point.STAT1 = 0);
                track.Write(points);
                var builder = track.Form.ReportManager.Reports.OfType<DiscreteSensorsReportBuilder>().Single();
                // The window steps are written out here instead of calling FromItsWindow, because
                // that helper asserts a finished status and this test expects an empty one.
                using (new Dialogs(null, typeof(ReportWizardForm), typeof(ReportViewForm)))
                using (var wizard = new ReportWizardForm(track.Form.ReportManager, builder))
                {
                    var view = Assert.IsType<DiscreteSensorReportView>(wizard.View);
                    wizard.Show();
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));
                    var tree = view.treeViewVehicles;
                    tree.SelectedNode = tree.Nodes.SelectMany(group => group.Nodes).Single(node => node.Value == track.Vehicle);
                    view.discreteSensorListView.Items.Cast<ListViewItem>().Single(item => ((DigitalSensor)item.Tag).DIN == 3).Checked = true;
                    var report = track.Form.ReportManager.BuildReport(view);
                    // The input changes are still in the data, but the report must come out as
                    // EmptyReportStatus and not list them.
                    Assert.IsType<EmptyReportStatus>(report.Status);
                }
            }
        }

        [Fact]
        public void TheObjectReportWithAllMessagesTickedListsTheTracksMessages()
        {
            if (OwnProcess.Ran(this, nameof(TheObjectReportWithAllMessagesTickedListsTheTracksMessages)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // No input is ever on; the track is just 61 points at a stop.
                track.Write(InputOn(minute => false));
                var builder = track.Form.ReportManager.Reports.OfType<ObjectReportBuilder>().Single();
                // The showAllMessages box is looked up by name in the view's own Controls, not
                // through a typed field.
                var report = (MessagesReportObject)FromItsWindow<ObjectReportView>(track, builder, view => ((CheckBox)view.Controls["showAllMessages"]).Checked = true);
                // 61 is one message for each minute from 0 to 60.
                Assert.Equal(61, report.Messages.Count);
            }
        }

        [Fact]
        public void TheObjectReportsColumnsChosenInItsWindowReachTheReport()
        {
            if (OwnProcess.Ran(this, nameof(TheObjectReportsColumnsChosenInItsWindowReachTheReport)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                track.Write(InputOn(minute => false));
                var builder = track.Form.ReportManager.Reports.OfType<ObjectReportBuilder>().Single();
                // Handles the columns window that the button click opens: it unticks the Latitude
                // node and closes the window, so the click can return.
                Action<Form> hideTheLatitude = form =>
                    {
                        ((ReportColumnsSelectionForm)form).columnsTreeControl.Nodes.Cast<TreeNode>().Single(node => node.Text == "Latitude").Checked = false;
                        form.Close();
                    };
                // Clicking btnReportColumns opens a ReportColumnsSelectionForm, and
                // hideTheLatitude answers it before the report is built.
                var report = (MessagesReportObject)FromItsWindow<ObjectReportView>(track, builder, view => ((Button)view.Controls["btnReportColumns"]).PerformClick(), hideTheLatitude);
                // Latitude hidden while Longitude stays visible shows that only the unticked
                // column changed.
                Assert.False(report.ReportColumns.IsColumnVisible("Latitude"));
                Assert.True(report.ReportColumns.IsColumnVisible("Longitude"));
            }
        }

        [Fact]
        public void ThePassengersViewGivesTheReportThePassengerSensorCheckedInItsList()
        {
            if (OwnProcess.Ran(this, nameof(ThePassengersViewGivesTheReportThePassengerSensorCheckedInItsList)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // three passengers in, a pulse each on the fourth digital input
                track.Vehicle.Terminal.Profile.Sensors.Add(new PassengerSensor { SensorType = PassengerSensorType.Digital, Din = 3, CountSettings = PassengerSensorCountSettings.In });
                // Single-minute pulses at 10, 20 and 30, each rising and then falling, are
                // expected to count as three passengers in.
                track.Write(InputOn(minute => minute == 10 || minute == 20 || minute == 30));
                var builder = track.Form.ReportManager.Reports.OfType<PassengersFlowReportBuilder>().Single();
                // Items[0] is the passenger sensor added above; it has to be ticked for the report
                // to include it.
                var report = (PassengersFlowReportObject)FromItsWindow<PassengersFlowReportView>(track, builder, view => view.sensorsListView.Items[0].Checked = true);
                Assert.Equal(3, report.PassengerSensorFormulars.Single().TotalPassengers);
            }
        }

        [Fact]
        public void ThePassengersReportCountsAnAnalogSensorsPassengersFromItsInput()
        {
            if (OwnProcess.Ran(this, nameof(ThePassengersReportCountsAnAnalogSensorsPassengersFromItsInput)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // three passengers in, one in each of three messages of the first analog input
                track.Vehicle.Terminal.Profile.Sensors.Add(new PassengerSensor { SensorType = PassengerSensorType.Analog, Din = 0, CountSettings = PassengerSensorCountSettings.In });
                // Here the fifth argument of TestTrack.Point carries the analog reading: 1 at
                // minutes 10, 20 and 30, and 0 otherwise.
                track.Write(Enumerable.Range(0, 61).Select(minute => TestTrack.Point(minute, 55.0, 37.0, 0, (ushort)(minute == 10 || minute == 20 || minute == 30 ? 1 : 0))).ToList());
                var builder = track.Form.ReportManager.Reports.OfType<PassengersFlowReportBuilder>().Single();
                var report = (PassengersFlowReportObject)FromItsWindow<PassengersFlowReportView>(track, builder, view => view.sensorsListView.Items[0].Checked = true);
                Assert.Equal(3, report.PassengerSensorFormulars.Single().TotalPassengers);
            }
        }

        [Fact]
        public void ThePassengersReportCountsABothWaySensorsPassengersAtAStopWhereTheInSensorCountedNone()
        {
            if (OwnProcess.Ran(this, nameof(ThePassengersReportCountsABothWaySensorsPassengersAtAStopWhereTheInSensorCountedNone)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // three passengers on the both-way sensor at the first analog input, none on the in sensor at the second
                var all = new PassengerSensor { SensorType = PassengerSensorType.Analog, Din = 0, CountSettings = PassengerSensorCountSettings.All };
                var @in = new PassengerSensor { SensorType = PassengerSensorType.Analog, Din = 1, CountSettings = PassengerSensorCountSettings.In };
                track.Write(Enumerable.Range(0, 61).Select(minute => TestTrack.Point(minute, 55.0, 37.0, 0, (ushort)(minute == 10 || minute == 20 || minute == 30 ? 1 : 0))).ToList());
                var builder = track.Form.ReportManager.Reports.OfType<PassengersFlowReportBuilder>().Single();
                // Neither sensor is added to the vehicle's profile; they reach the builder only
                // through the Sensors list in these params.
                var built = builder.Build(new PassengersFlowReportParams
                    {
                        Vehicle = track.Vehicle, BeginDateTime = TestTrack.Start, EndDateTime = TestTrack.Start.AddHours(1),
                        Sensors = new List<PassengerSensor> { all, @in }
                    });
                Assert.True(built.Status is FinishedReportStatus, built.Status.Message);
                // The total of 3 comes from the both-way sensor, although the in sensor on input 1
                // saw nothing.
                Assert.Equal(3, ((PassengersFlowReportObject)built.ReportObject).TotalPassengers);
            }
        }

        [Fact]
        public void ThePassengersReportGivesEachDayItsOwnPassengersAfterDaysWithoutMessages()
        {
            if (OwnProcess.Ran(this, nameof(ThePassengersReportGivesEachDayItsOwnPassengersAfterDaysWithoutMessages)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // a passenger in on the first day, two more two days later; no message in between
                var sensor = new PassengerSensor { SensorType = PassengerSensorType.Digital, Din = 3, CountSettings = PassengerSensorCountSettings.In };
                track.Vehicle.Terminal.Profile.Sensors.Add(sensor);
                // Pulses at minutes 10 and 20 of the later hour, which the next line moves two
                // days ahead.
                var later = InputOn(minute => minute == 10 || minute == 20);
                // Only DateTime moves, so the later input pattern keeps its minutes within its own
                // hour.
                later.ForEach(point => point.DateTime = point.DateTime.AddDays(2));
                // The two hours are joined in time order: the first day's hour, then the later
                // hour.
                track.Write(InputOn(minute => minute == 10).Concat(later).ToList());
                var builder = track.Form.ReportManager.Reports.OfType<PassengersFlowReportBuilder>().Single();
                // The period runs from midnight of the start day across three days, covering both
                // hours and the empty day between them.
                var built = builder.Build(new PassengersFlowReportParams
                    {
                        Vehicle = track.Vehicle, BeginDateTime = TestTrack.Start.Date, EndDateTime = TestTrack.Start.Date.AddDays(3),
                        Sensors = new List<PassengerSensor> { sensor }
                    });
                Assert.True(built.Status is FinishedReportStatus, built.Status.Message);
                var days = ((PassengersFlowReportObject)built.ReportObject).PassengerSensorFormulars.Single().DayFormulars;
                // The day without messages gets no entry, so only two days are expected, with 1
                // and 2 passengers, labelled day.month.
                Assert.Equal(new[] { "10.05: 1", "12.05: 2" }, days.Select(day => day.Date.ToString("dd.MM") + ": " + day.PassengersCount));
            }
        }

        [Fact]
        public void AFuelFlowSensorsCoefficientSetInTheSensorsWindowLetsTheFuelTankerReportBeBuilt()
        {
            if (OwnProcess.Ran(this, nameof(AFuelFlowSensorsCoefficientSetInTheSensorsWindowLetsTheFuelTankerReportBeBuilt)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // a new flow sensor's coefficient is 0, which the fuel tanker report refuses
                var sensor = new FuelCountingSensor();
                // The sensor goes into the profile as constructed, with no settings changed here.
                track.Vehicle.Terminal.Profile.Sensors.Add(sensor);
                // Every point reads 100 through the fifth argument of Point, for the whole hour.
                track.Write(Enumerable.Range(0, 61).Select(minute => TestTrack.Point(minute, 55.0, 37.0, 0, 100)).ToList());
                // Runs inside the modal SensorSettingsForm: it picks the new sensor in the extra
                // sensors combo box and sets nudK to 10. The finally closes the window even if a
                // lookup throws, so ShowDialog can return.
                Action<Form> setTheCoefficient = form =>
                    {
                        try
                        {
                            // Controls.Find with true searches nested controls; the combo box is a
                            // ToolStrip item, so it is found by name in the strip's Items.
                            var sensors = ((ToolStrip)form.Controls.Find("tsExtraSensors", true).Single()).Items["extraSensorsToolStripComboBox"];
                            ((ToolStripComboBox)sensors).SelectedItem = sensor;
                            ((NumericUpDown)form.Controls.Find("nudK", true).Single()).Value = 10;
                        }
                        finally
                        {
                            form.Close();
                        }
                    };
                using (new Dialogs(setTheCoefficient))
                using (var window = new SensorSettingsForm(track.Vehicle.Terminal))
                {
                    window.ShowDialog();
                }
                // The fuel tanker params take vehicle groups, so the track's vehicle is wrapped in
                // a new group.
                var group = new VehicleGroup();
                group.Vehicles.Add(track.Vehicle);
                // This builder is looked up by name in ReportBuilderFactory, not taken from the
                // manager's Reports.
                var report = ReportBuilderFactory.GetBuilder("FuelTankerReportBuilder").Build(new FuelTankerReportParams
                    {
                        VehiclesGroups = new List<VehicleGroup> { group }, BeginDateTime = TestTrack.Start, EndDateTime = TestTrack.Start.AddHours(1)
                    });
                Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                // The vehicle's single row must find its fuel counting sensor once the window has
                // set its coefficient.
                Assert.True(((FuelTankerReportObject)report.ReportObject).ReportData.Single().IsFuelCalculateSensorPresent);
            }
        }

        [Fact]
        public void TheSensorsWindowOpenedAgainShowsASensorChosenAndAMotorSensorsSettings()
        {
            if (OwnProcess.Ran(this, nameof(TheSensorsWindowOpenedAgainShowsASensorChosenAndAMotorSensorsSettings)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // a motor sensor that an earlier opening of the window added
                var sensor = new MotorSensor();
                track.Vehicle.Terminal.Profile.Sensors.Add(sensor);
                // Captured by the answer so the selection can be asserted after the window has
                // closed.
                object chosen = null;
                Action<Form> chooseTheFourthInput = form =>
                    {
                        try
                        {
                            // Reads the combo box's selected item as the window opens, before
                            // anything is changed. If WorkTypeNames has n entries, indices 0 to
                            // n-1 are work types, and n + 3 picks the fourth digital input.
                            chosen = ((ToolStripComboBox)((ToolStrip)form.Controls.Find("tsExtraSensors", true).Single()).Items["extraSensorsToolStripComboBox"]).SelectedItem;
                            // the digital inputs are listed after the motor sensor's own ways of telling its work
                            ((ComboBox)form.Controls.Find("determineWork", true).Single()).SelectedIndex = MotorSensor.WorkTypeNames.Length + 3;
                        }
                        finally
                        {
                            form.Close();
                        }
                    };
                using (new Dialogs(chooseTheFourthInput))
                using (var window = new SensorSettingsForm(track.Vehicle.Terminal))
                {
                    window.ShowDialog();
                }
                // Same rather than Equal: the window must select the very sensor instance already
                // in the profile.
                Assert.Same(sensor, chosen);
                // Picking index WorkTypeNames.Length + 3 must set both the mode and DIN0 on the
                // sensor object itself, with 3 being the fourth input when counting from 0.
                Assert.Equal(MotorSensorWorkMode.DigitalSensor, sensor.WorkMode);
                Assert.Equal(3, sensor.DIN0);
            }
        }
    }
}
