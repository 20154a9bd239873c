/*
 * Builds moves-and-stops, speed, zones, driving style and fuel reports through their parameter
 * windows over tracks written to a TestTrack, and checks both the report contents and the windows'
 * refusals. The tracks lie along the 55° parallel: KmOfLongitude turns kilometres into degrees,
 * and Across makes zone rectangles between given kilometres of the way. Each test opens a
 * ReportWizardForm for a builder, sets controls on the view or answers the forms it opens through
 * Dialogs, and then passes the view to the manager's BuildReport. FuelReportWindow opens the fuel
 * report's wizard with the vehicle already chosen, and two fuel tests share it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Program.Tests;
using Scout.Common.Data;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.Reports.Views;
using ZalbeNex.Core.Views;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>
    /// Every test starts with the OwnProcess.Ran guard and skips its body when that returns true.
    /// </summary>
    public class ViewsTests
    {
        /// <summary>
        /// 1 km a minute eastwards at 55° north.
        /// </summary>
        private const double KmOfLongitude = 1 / 63.9655;

        /// <summary>
        /// A rectangle across the track's way from one km of it to another.
        /// </summary>
        private static GeoZone Across(int id, string name, double fromKm, double toKm)
        {
            // GroupId 1 ties the zone to the group with Id 1 that the tests build. With fromKm 4.5
            // and toKm 9.5, WestLon is 37 + 4.5/63.9655 ≈ 37.0704 and EastLon ≈ 37.1485, and the
            // band from 54.99 to 55.01 straddles the track at 55.0.
            return new GeoZone
                {
                    Id = id, GroupId = 1, Name = name, ShapeType = 0, SouthLat = 54.99, NorthLat = 55.01,
                    WestLon = 37.0 + fromKm * KmOfLongitude, EastLon = 37.0 + toKm * KmOfLongitude, Visible = 1
                };
        }

        /// <summary>
        /// 20 minutes at a stop, 20 km at 60 km/h eastwards, then 20 minutes at the stop it arrives at.
        /// </summary>
        private static List<DatabasePack> StopMoveStop()
        {
            // The longitude offset is minute - 20 clamped to 0..20: minute 10 gives 0 km, minute
            // 30 gives 10 km and minute 50 gives 20 km. Speed is 60 only for minutes 20 to 39.
            return Enumerable.Range(0, 61)
                .Select(minute => TestTrack.Point(minute, 55.0, 37.0 + Math.Min(Math.Max(minute - 20, 0), 20) * KmOfLongitude, minute >= 20 && minute < 40 ? 60 : 0))
                .ToList();
        }

        [Fact]
        public void AMovesAndStopsReportFromItsWindowsDefaultsListsTheVehiclesStops()
        {
            if (OwnProcess.Ran(this, nameof(AMovesAndStopsReportFromItsWindowsDefaultsListsTheVehiclesStops)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                track.Write(StopMoveStop());
                var manager = track.Form.ReportManager;
                // Only ReportWizardForm is passed and no answer is given.
                using (var dialogs = new Dialogs(null, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<MoviesAndStopsReportBuilder>().Single()))
                {
                    var view = Assert.IsType<MoviesAndStopsReportView>(wizard.View);
                    // the stops are what it is asked to list; their minimum stays as the window opens
                    ((CheckBox)typeof(MoviesAndStopsReportView).GetField("checkShowStops", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).Checked = true;
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    var report = manager.BuildReport(view);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    // GetRoutePeriods returns an untyped sequence, so it is cast and then filtered
                    // to stop periods.
                    var periods = ((MoviesAndStopsReportObject)report.ReportObject).VehicleReportObjects.Single().GetRoutePeriods().Cast<RoutePeriodBase>();
                    // Two stops are expected: the 20 minutes before moving and the 20 minutes
                    // after.
                    Assert.Equal(2, periods.OfType<RouteStopPeriod>().Count());
                }
            }
        }

        [Fact]
        public void TheSpeedViewsLimitsOf50And80CountAMoveAt60KmHAboveTheFirst()
        {
            if (OwnProcess.Ran(this, nameof(TheSpeedViewsLimitsOf50And80CountAMoveAt60KmHAboveTheFirst)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                track.Write(StopMoveStop());
                var manager = track.Form.ReportManager;
                using (var dialogs = new Dialogs(null, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<SpeedReportBuilder>().Single()))
                {
                    var view = Assert.IsType<SpeedReportView>(wizard.View);
                    // With limits of 50 and 80, the 60 km/h stretch exceeds only the first.
                    view.nudTopSpeed1.Value = 50;
                    view.nudTopSpeed2.Value = 80;
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    var report = manager.BuildReport(view);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    // Single on SpeedRoutes and on Routes asserts one vehicle and one speeding
                    // stretch.
                    var speeding = ((SpeedReportObject)report.ReportObject).SpeedRoutes.Single().Routes.Single();
                    Assert.Equal(60, speeding.MaxSpeed);
                    // The begin time may fall anywhere from minute 20 to minute 22, not only
                    // exactly at minute 20.
                    Assert.InRange(speeding.BeginDateTime, TestTrack.Start.AddMinutes(20), TestTrack.Start.AddMinutes(22));
                }
            }
        }

        [Fact]
        public void TheSpeedViewRefusesNoLimitsAndASecondLimitNotAboveTheFirst()
        {
            if (OwnProcess.Ran(this, nameof(TheSpeedViewRefusesNoLimitsAndASecondLimitNotAboveTheFirst)))
            {
                return;
            }
            // Dialogs wraps both builds, so its Seen gathers the message boxes of both refusals.
            using (var track = new TestTrack())
            using (var dialogs = new Dialogs(null, typeof(ReportWizardForm)))
            {
                var manager = track.Form.ReportManager;
                var builder = manager.Reports.OfType<SpeedReportBuilder>().Single();
                using (var wizard = new ReportWizardForm(manager, builder))
                {
                    var view = (SpeedReportView)wizard.View;
                    // No track is written; the first build is refused on the limits before any
                    // data is read, and BuildReport returns null.
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));
                    // as the window opens, with no limits saved
                    Assert.Null(manager.BuildReport(view));
                    view.nudTopSpeed1.Value = 80;
                    view.nudTopSpeed2.Value = 50;
                    // A second limit below the first is refused too, again with null.
                    Assert.Null(manager.BuildReport(view));
                    // Each refusal shows one MessageBoxForm, so two are seen in total.
                    Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm" }, dialogs.Seen);
                    // Neither refused attempt leaves a report form in the builder.
                    Assert.Empty(builder.ReportForms);
                }
            }
        }

        [Fact]
        public void TheZonesViewBuildsTheZonesReportForTheZonesChosenInItsPicker()
        {
            if (OwnProcess.Ran(this, nameof(TheZonesViewBuildsTheZonesReportForTheZonesChosenInItsPicker)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // 20 km in 20 minutes eastwards from 08:00 through two zones of the program, of which the
                // picker chooses the first
                track.Write(Enumerable.Range(0, 21).Select(minute => TestTrack.Point(minute, 55.0, 37.0 + minute * KmOfLongitude, 60)).ToList());
                var manager = track.Form.ReportManager;
                // The manager's zone groups are replaced, so the picker offers only these two
                // zones.
                manager.GeoZoneGroups = new List<GeoZoneGroup>
                    {
                        new GeoZoneGroup { Id = 1, Name = "Fields", Visible = 1, GeoZones = new List<GeoZone> { Across(7, "Field", 4.5, 9.5), Across(8, "Meadow", 12.5, 15.5) } }
                    };
                // Answers the zone picker by ticking Field and setting DialogResult to OK; any
                // other form that opens is closed.
                Action<Form> pickField = form =>
                    {
                        var picker = form as ReportZonesSelectionForm;
                        if (picker != null)
                        {
                            picker.zonesTreeControl.Nodes.Cast<Node>().Single(node => node.Text == "Field").Checked = true;
                            picker.DialogResult = DialogResult.OK;
                        }
                        else
                        {
                            form.Close();
                        }
                    };
                using (var dialogs = new Dialogs(pickField, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<ZonesReportBuilder>().Single()))
                {
                    var view = Assert.IsType<ZonesReportView>(wizard.View);
                    wizard.Show();
                    // The click opens the picker, and it must be the only window seen.
                    view.addZoneButton.PerformClick();
                    Assert.Equal(new[] { "ReportZonesSelectionForm" }, dialogs.Seen);
                    view.groupByVehicleCheckBox.Checked = true;
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    var report = manager.BuildReport(view);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    // ReportOptions holds the params taken from the view, and they must list just
                    // the picked zone.
                    Assert.Equal(new[] { "Field" }, ((ZonesReportParams)report.ReportOptions).ReportZones.Select(zone => zone.ZoneName));
                    var visit = ((ZonesReportObject)report.ReportObject).VehicleZoneReports.Single().ZoneFormulars.Single();
                    Assert.Equal("Field", visit.Zone.ZoneName);
                    // Minute 5 is the first point inside Field, at 5 km.
                    Assert.Equal(TestTrack.Start.AddMinutes(5), visit.InputDateTime);
                }
            }
        }

        [Fact]
        public void TheDrivingStyleViewBuildsTheReportOnTheDefaultScoresThatItShows()
        {
            if (OwnProcess.Ran(this, nameof(TheDrivingStyleViewBuildsTheReportOnTheDefaultScoresThatItShows)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // 20 km in 20 minutes, under the default profile's allowed speed
                track.Write(Enumerable.Range(0, 21).Select(minute => TestTrack.Point(minute, 55.0, 37.0 + minute * KmOfLongitude, 60)).ToList());
                var manager = track.Form.ReportManager;
                using (var dialogs = new Dialogs(null, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<DrivingStyleReportBuilder>().Single()))
                {
                    Assert.IsType<DrivingStyleReportView>(wizard.View);
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    // The report is built with the view as it opens; no control is changed first.
                    var report = manager.BuildReport(wizard.View);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    var scores = (DrivingStyleReportObject)report.ReportObject;
                    // the view shows the thresholds as fractions and gives them back in hundredths
                    Assert.Equal(90, scores.RequirementGood);
                    Assert.Equal(70, scores.RequirementSatisfactorily);
                    // The last result's TotalMark must be 100, to 3 decimal places.
                    Assert.Equal(100, scores.Results.Last().TotalMark, 3);
                }
            }
        }

        [Fact]
        public void TheDrivingStyleViewAddsAProfileToParametersGivenWithoutAProfileList()
        {
            if (OwnProcess.Ran(this, nameof(TheDrivingStyleViewAddsAProfileToParametersGivenWithoutAProfileList)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                var manager = track.Form.ReportManager;
                // A single zone is set for the profile editor's addAllButton to take.
                manager.GeoZoneGroups = new List<GeoZoneGroup>
                    {
                        new GeoZoneGroup { Id = 1, Name = "Fields", Visible = 1, GeoZones = new List<GeoZone> { Across(7, "Field", 4.5, 9.5) } }
                    };
                // the new profile's editor takes all the program's zones
                Action<Form> takeAllZones = form =>
                    {
                        // Inside the profile editor, addAllButton and then okButton are clicked;
                        // any other window that opens is closed.
                        if (form is DrivingStyleProfileEditor)
                        {
                            ((Button)form.Controls.Find("addAllButton", true).Single()).PerformClick();
                            ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                        }
                        else
                        {
                            form.Close();
                        }
                    };
                using (new Dialogs(takeAllZones, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<DrivingStyleReportBuilder>().Single()))
                {
                    var view = Assert.IsType<DrivingStyleReportView>(wizard.View);
                    wizard.Show();
                    // Profiles null is the case under test; these params are given to the view
                    // directly.
                    var options = new DrivingStyleReportParams { Profiles = null };
                    view.Options = options;

                    ((ToolStrip)view.Controls.Find("radCommandBar1", true).Single()).Items[0].PerformClick();
                    // After the command bar click, the same params object holds a list with one
                    // new profile, checked by its name.
                    Assert.Equal(new[] { "Профиль #1" }, options.Profiles.Select(profile => profile.Name));
                }
            }
        }

        /// <summary>
        /// The fuel control module's report, as the report manager lists it once the module is licensed, in its
        /// parameters window with the vehicle chosen in the window's tree.
        /// </summary>
        private static ReportWizardForm FuelReportWindow(TestTrack track)
        {
            // The builder comes from ReportBuilderFactory by name, and the caller disposes the
            // returned wizard.
            var wizard = new ReportWizardForm(track.Form.ReportManager, ReportBuilderFactory.GetBuilder("FuelReportBuilder"));
            wizard.Show();
            // The five-hour period covers the 301-minute tracks of the fuel tests.
            wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(5));
            var tree = Assert.IsType<FuelReportSettingsView>(wizard.View).treeViewVehicles;
            tree.SelectedNode = tree.Nodes.SelectMany(group => group.Nodes).Single(node => node.Value == track.Vehicle);
            return wizard;
        }

        [Fact]
        public void TheFuelViewBuildsTheFuelReportOnTheChosenVehiclesFuelSensor()
        {
            if (OwnProcess.Ran(this, nameof(TheFuelViewBuildsTheFuelReportOnTheChosenVehiclesFuelSensor)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // five hours at a stop, the level sensor on the first analog input reading 60 l down to 45 l
                var sensor = new FuelSensor();
                // Setting Ain on the first AinCollection entry ties the sensor to the first analog
                // input.
                sensor.Options.AinCollection[0].Ain = true;
                track.Vehicle.Terminal.Profile.Sensors.Add(sensor);
                // 60 - minute * 0.05 runs from 60 at minute 0 to 45 at minute 300; the cast to
                // ushort truncates, so minute 1 gives 59.
                track.Write(Enumerable.Range(0, 301).Select(minute => TestTrack.Point(minute, 55.0, 37.0, 0, (ushort)(60 - minute * 0.05))).ToList());
                using (new Dialogs(null, typeof(ReportWizardForm)))
                using (var wizard = FuelReportWindow(track))
                {
                    // Only a finished status is asserted for this report.
                    var report = track.Form.ReportManager.BuildReport(wizard.View);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                }
            }
        }

        [Fact]
        public void TheFuelTanksReportIsBuiltFromItsParameters()
        {
            if (OwnProcess.Ran(this, nameof(TheFuelTanksReportIsBuiltFromItsParameters)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // a tank's level on the first analog input: 500 l, of which 200 l are taken from the first hour on
                var tank = new TankFuelSensor();
                tank.Options.AinCollection[0].Ain = true;
                track.Vehicle.Terminal.Profile.Sensors.Add(tank);
                // minute - 60 is clamped to 0..10 and multiplied by 20: the level is 500 up to
                // minute 60, drops 20 each minute, and stays at 300 from minute 70.
                track.Write(Enumerable.Range(0, 301).Select(minute => TestTrack.Point(minute, 55.0, 37.0, 0, (ushort)(500 - Math.Min(Math.Max(minute - 60, 0), 10) * 20))).ToList());
                var manager = track.Form.ReportManager;
                // the fuel control module's report, as the manager lists it once the module is licensed
                using (new Dialogs(null, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(manager, ReportBuilderFactory.GetBuilder("FuelTanksReportBuilder")))
                {
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(5));
                    var report = manager.BuildReport(wizard.View);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    var drain = ((FuelTanksReportObject)report.ReportObject).Objects.Single().TankReport.Single().FuelFillingsDrainings.Single();
                    // The 200 l drain is accepted as a negative volume within 10 l either side.
                    Assert.InRange(drain.Volume, -210, -190);
                }
            }
        }

        [Fact]
        public void TheFuelViewsSensorSettingsShowTheChosenFuelSensorsSettingsAndSaveThem()
        {
            if (OwnProcess.Ran(this, nameof(TheFuelViewsSensorSettingsShowTheChosenFuelSensorsSettingsAndSaveThem)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                var sensor = new FuelSensor();
                track.Vehicle.Terminal.Profile.Sensors.Add(sensor);
                // Handles the settings window: it selects the fuel sensor, sets tank source and
                // input 1, clicks calibration (which brings up the message box), then clicks OK.
                // Any other form is simply closed.
                Action<Form> useTheFirstInput = form =>
                    {
                        if (!(form is SensorSettingsForm))
                        {
                            form.Close();
                            return;
                        }
                        // Switches the Telerik page view to the extra sensors page, then finds the
                        // sensor combo box by name.
                        var tabs = (Telerik.WinControls.UI.RadPageView)form.Controls.Find("tcVehicleSensors", true).Single();
                        tabs.SelectedPage = (Telerik.WinControls.UI.RadPageViewPage)tabs.Controls.Find("tpExtraSensors", false).Single();
                        var sensors = ((ToolStrip)form.Controls.Find("tsExtraSensors", true).Single()).Items["extraSensorsToolStripComboBox"];
                        ((ToolStripComboBox)sensors).SelectedItem = sensor;
                        var settings = Assert.IsType<FuelSensorSettingsView>(form.Controls.Find("FuelSensorSettingsView", true).Single());
                        ((ComboBox)settings.Controls.Find("tankSource1", true).Single()).SelectedIndex = 0;
                        ((CheckBox)settings.Controls.Find("chbAin1", true).Single()).Checked = true;
                        // the calibration window is WPF, which does not run here: a message says why
                        ((Button)settings.Controls.Find("btnCalibrationAin1", true).Single()).PerformClick();
                        ((Button)form.Controls.Find("okButton", true).Single()).PerformClick();
                    };
                using (var dialogs = new Dialogs(useTheFirstInput, typeof(ReportWizardForm)))
                using (var wizard = FuelReportWindow(track))
                {
                    ((Button)((Control)wizard.View).Controls.Find("SensorSettingsButton", true).Single()).PerformClick();
                    // The windows must appear in this order: the settings window first, then the
                    // message box.
                    Assert.Equal(new[] { "SensorSettingsForm", "MessageBoxForm" }, dialogs.Seen);
                }
                // The profiles are read back from the file the form keeps them in, and the file is
                // deleted before the assertion, so a failing check does not leave it behind.
                var profiles = track.Form.Profiles.Path;
                var saved = DeviceProfileCollection.Load(profiles, track.Form.Terminals).FindProfile(track.Vehicle.Terminal.SerialNo);
                File.Delete(profiles);
                // The first analog input ticked in the window must be set on the sensor loaded
                // from the file.
                Assert.True(saved.Sensors.GetSensor<FuelSensor>().Options.AinCollection[0].Ain);
            }
        }
    }
}
