/*
 * Drives the zone-based reports end to end on a synthetic track. Each test writes one point per
 * minute along latitude 55°, installs geozone groups built by Polygon on the report manager, opens
 * a ReportWizardForm for one builder, sets the vehicle and period, builds the report and checks
 * its status or content. Polygon places rectangles across the track by kilometre, so the expected
 * entry and exit times follow from the minute index. Reaches checks the wizard's layout by
 * hit-testing the shown window. Each test body runs only when OwnProcess.Ran gives false.
 */
using System;
using System.Collections.Generic;
using Point = System.Drawing.Point;
using System.Linq;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Program.Tests;
using Scout.Common.Data;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.Reports.Views;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>
    /// Holds the km-to-longitude scale and the polygon and hit-test helpers that all four tests
    /// share.
    /// </summary>
    public class ZoneReportsTests
    {
        /// <summary>
        /// 1 km a minute eastwards at 55° north.
        /// </summary>
        private const double KmOfLongitude = 1 / 63.9655;

        /// <summary>
        /// A polygon of the program's zones (group 1) across the track's way from one km of it to another.
        /// </summary>
        private static GeoZone Polygon(int id, string name, double fromKm, double toKm)
        {
            // GroupId 1 matches the Id given to every GeoZoneGroup in these tests, and the point
            // list starts empty until the corners are added below.
            var zone = new GeoZone { Id = id, GroupId = 1, Name = name, Shape = GeoZoneShapeType.Polygon, Visible = 1 };
            // Corners go round the rectangle in order (south-west, north-west, north-east,
            // south-east) and span latitudes 54.99 to 55.01, so a track at exactly 55.0 lies
            // inside the band.
            foreach (var corner in new[] { new[] { 54.99, fromKm }, new[] { 55.01, fromKm }, new[] { 55.01, toKm }, new[] { 54.99, toKm } })
            {
                // Each km becomes degrees of longitude east of 37.0 through KmOfLongitude. For 4.5
                // km that is 37.0 + 4.5 / 63.9655 ≈ 37.0704, just west of the track's point at
                // minute 5 (≈ 37.0782). Each point also refers back to its zone.
                zone.GeoPoints.Add(new GeoPoint { Lat = corner[0], Lon = 37.0 + corner[1] * KmOfLongitude, GeoZone = zone });
            }
            return zone;
        }

        /// <summary>
        /// Whether a click at the middle of the control, in the window shown, reaches it (no other control lies over it).
        /// </summary>
        private static bool Reaches(Form window, Control control)
        {
            // The control's centre is taken in screen coordinates so that each level below can
            // convert it into its own client space.
            var point = control.PointToScreen(new Point(control.Width / 2, control.Height / 2));
            // The walk starts at the window. If no child lies under the point, the window itself
            // is the result, and the check fails unless the control is the window.
            Control reached = window;
            // Descends one level per pass, asking the current control for its visible child under
            // the same screen point, until none is found; the last control hit is the topmost one
            // there.
            for (var child = window.GetChildAtPoint(window.PointToClient(point), GetChildAtPointSkip.Invisible); child != null;
                 child = child.GetChildAtPoint(child.PointToClient(point), GetChildAtPointSkip.Invisible))
            {
                reached = child;
            }
            // A hit on a descendant of the control still counts as reaching it, such as an inner
            // part of a tree view. Anything else means another control covers the centre.
            return reached == control || control.Contains(reached);
        }

        [Fact]
        public void AZoneAddedInTheZonesWindowGivesTheTimesTheTrackEntersAndLeavesItsPolygon()
        {
            // Returns at once when OwnProcess.Ran gives true, so the body below runs only when it
            // gives false; every test in both classes opens with this check.
            if (OwnProcess.Ran(this, nameof(AZoneAddedInTheZonesWindowGivesTheTimesTheTrackEntersAndLeavesItsPolygon)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // 20 km in 20 minutes eastwards from 08:00, through the program's zone from its 5th to its 10th km
                track.Write(Enumerable.Range(0, 21).Select(minute => TestTrack.Point(minute, 55.0, 37.0 + minute * KmOfLongitude, 60)).ToList());
                var manager = track.Form.ReportManager;
                // Replacing the groups leaves exactly one zone, Field (id 7), for the picker to
                // offer. It spans km 4.5 to 9.5, so the track's points at minutes 5 to 9 lie
                // inside it.
                manager.GeoZoneGroups = new List<GeoZoneGroup>
                    {
                        new GeoZoneGroup { Id = 1, Name = "Fields", Visible = 1, GeoZones = new List<GeoZone> { Polygon(7, "Field", 4.5, 9.5) } }
                    };
                // Any form other than the zone picker is closed unanswered. In the picker, Single
                // requires exactly one node named Field; it is checked, and then the dialog is
                // accepted with OK.
                Action<Form> pickField = form =>
                    {
                        var picker = form as ReportZonesSelectionForm;
                        if (picker == null)
                        {
                            form.Close();
                            return;
                        }
                        picker.zonesTreeControl.Nodes.Cast<Node>().Single(node => node.Text == "Field").Checked = true;
                        picker.DialogResult = DialogResult.OK;
                    };
                // The handler is in place before the wizard is made, so any dialog opened from the
                // wizard, such as the add-zone click's, goes to pickField.
                using (var dialogs = new Dialogs(pickField, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<ZonesReportBuilder>().Single()))
                {
                    var view = (ZonesReportView)wizard.View;
                    // The wizard must be shown so that its controls have real screen positions for
                    // Reaches to hit-test.
                    wizard.Show();
                    // the window's zone buttons and grouping boxes lie beside the period and the vehicles, uncovered
                    Assert.All(new Control[] { view.addZoneButton, view.groupByVehicleCheckBox, view.vehiclesTreeView }, control => Assert.True(Reaches(wizard, control), control.Name));
                    // The add-zone click is where pickField answers the picker. Grouping by
                    // vehicle is what the single VehicleZoneReports entry read below relies on.
                    view.addZoneButton.PerformClick();
                    view.groupByVehicleCheckBox.Checked = true;
                    // The period from Start to one hour later takes in the whole 20-minute track.
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    var report = manager.BuildReport(view);
                    // The status message is passed as the failure text, so a failed build shows
                    // its reason.
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    var visit = ((ZonesReportObject)report.ReportObject).VehicleZoneReports.Single().ZoneFormulars.Single();
                    Assert.Equal("Field", visit.Zone.ZoneName);
                    // Entry is the first point inside the zone (minute 5, km 5 > 4.5) and exit is
                    // the first point past it (minute 10, km 10 > 9.5); minute 9, at km 9, is
                    // still inside.
                    Assert.Equal(new[] { TestTrack.Start.AddMinutes(5), TestTrack.Start.AddMinutes(10) }, new[] { visit.InputDateTime, visit.OutputDateTime });
                }
            }
        }

        [Fact]
        public void TheVoyagesAndDrivingStyleWindowsShowTheirZonePickersBesideThePeriodAndTheVehicles()
        {
            if (OwnProcess.Ran(this, nameof(TheVoyagesAndDrivingStyleWindowsShowTheirZonePickersBesideThePeriodAndTheVehicles)))
            {
                return;
            }
            using (var track = new TestTrack())
            using (new Dialogs(null, typeof(ReportWizardForm)))
            {
                var manager = track.Form.ReportManager;
                // Each wizard is disposed before the next one is made, so only one is shown at a
                // time.
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<DumpersVoyagesReportBuilder>().Single()))
                {
                    var view = (DumpersVoyagesReportView)wizard.View;
                    wizard.Show();
                    Assert.All(new Control[] { view.addZoneButton, view.clearListButton, view.vehiclesTreeView }, control => Assert.True(Reaches(wizard, control), control.Name));
                }
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<DrivingStyleReportBuilder>().Single()))
                {
                    var view = (DrivingStyleReportView)wizard.View;
                    wizard.Show();
                    // the profiles' page, whose bar adds a profile with its zones
                    var profiles = ((Control)view).Controls.Find("radCommandBar1", true).Single();
                    // The command bar is found by name anywhere in the view's control tree; Single
                    // fails if the name is missing or repeated.
                    Assert.All(new[] { profiles, view.vehiclesTreeView }, control => Assert.True(Reaches(wizard, control), control.Name));
                }
            }
        }

        [Fact]
        public void TheTechObjectsWorkReportIsBuiltWhenTheFuelLevelIsReadOnlyAfterThePeriod()
        {
            if (OwnProcess.Ran(this, nameof(TheTechObjectsWorkReportIsBuiltWhenTheFuelLevelIsReadOnlyAfterThePeriod)))
            {
                return;
            }
            using (var track = new TestTrack())
            using (new Dialogs(null, typeof(ReportWizardForm)))
            {
                // three hours in the field, its level sensor on the first analog input reading below its calibration for
                // the first hour and 50 l after it
                var profile = track.Vehicle.Terminal.Profile;
                // Enables the first analog input with two calibration points. The raw 0 written
                // for the first hour lies below both points' first values.
                profile.AnalogSensors[0].Enabled = true;
                profile.AnalogSensors[0].CalibrationPoints = new CalibrationPointCollection { new CalibrationPoint(100, 0), new CalibrationPoint(1000, 100) };
                // The fuel sensor reads the first analog input (Ain on index 0), the same input
                // that is calibrated above.
                var sensor = new FuelSensor();
                sensor.Options.AinCollection[0].Ain = true;
                sensor.Options.UseFuelDigitalSensor = true;
                sensor.Options.UseDigitalSensors = false;
                profile.Sensors.Add(sensor);
                // Raw 0 for minutes 0 to 60 and 500 from minute 61 to 180, all at longitude 37.0
                // with speed 0.
                track.Write(Enumerable.Range(0, 181).Select(minute => TestTrack.Point(minute, 55.0, 37.0, 0, (ushort)(minute <= 60 ? 0 : 500))).ToList());
                var manager = track.Form.ReportManager;
                // The Field polygon spans km -0.5 to 0.5, so every point at 37.0 lies inside it.
                manager.GeoZoneGroups = new List<GeoZoneGroup>
                    {
                        new GeoZoneGroup { Id = 1, Name = "Fields", Visible = 1, GeoZones = new List<GeoZone> { Polygon(7, "Field", -0.5, 0.5) } }
                    };
                // The builder is matched by its type name.
                var builder = manager.Reports.Single(report => report.GetType().Name == "TechObjectsWorkReportBuilder");
                ((TechObjectsWorkReportParams)manager.GetParams(builder)).ReportZonesSettings = new List<ZonesReportParamsZone>
                    {
                        new ZonesReportParamsZone { IdZone = 7, IdGroup = 1, ZoneName = "Field", ZoneRadius = -1 }
                    };
                // The zone settings are on the builder's params before the wizard is made. They
                // name the zone by IdZone 7 and IdGroup 1, the ids that the polygon and its group
                // carry.
                using (var wizard = new ReportWizardForm(manager, builder))
                {
                    // the report's hour is the first one
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    // The period ends at minute 60, so every reading in it is raw 0 and the 500
                    // readings come only after it; the build must still finish.
                    var report = manager.BuildReport(wizard.View);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                }
            }
        }

        [Fact]
        public void TheDumpersLoadReportTakesTheZonesAndTheGarageThatItsSavedSettingsName()
        {
            if (OwnProcess.Ran(this, nameof(TheDumpersLoadReportTakesTheZonesAndTheGarageThatItsSavedSettingsName)))
            {
                return;
            }
            using (var track = new TestTrack())
            using (var dialogs = new Dialogs(null, typeof(ReportWizardForm)))
            {
                // from the garage to the quarry, on to the dump and back, 1 km a minute with 10 minutes at each
                track.Write(Enumerable.Range(0, 90).Select(minute =>
                    {
                        // Km by minute: 0 for minutes 0–9 (garage), minute − 10 for 10–19, 10 for
                        // 20–29 (quarry), minute − 20 for 30–39, 20 for 40–49 (dump), 70 − minute
                        // for 50–69 (20 down to 1), then 0 again for 70–89. For example, minute 35
                        // is at km 15.
                        double km = minute < 10 ? 0 : minute < 20 ? minute - 10 : minute < 30 ? 10 : minute < 40 ? minute - 20 : minute < 50 ? 20 : minute < 70 ? 70 - minute : 0;
                        return TestTrack.Point(minute, 55.0, 37.0 + km * KmOfLongitude, minute % 20 < 10 && minute >= 10 && minute < 70 ? 60 : 0);
                    }).ToList());
                var manager = track.Form.ReportManager;
                manager.GeoZoneGroups = new List<GeoZoneGroup>
                    {
                        new GeoZoneGroup
                            {
                                // Each polygon is 1 km wide around a km where the track stays: 0,
                                // 10 and 20.
                                Id = 1, Name = "Mine", Visible = 1,
                                GeoZones = new List<GeoZone> { Polygon(1, "Garage", -0.5, 0.5), Polygon(2, "Quarry", 9.5, 10.5), Polygon(3, "Dump", 19.5, 20.5) }
                            }
                    };
                // the zones' settings as the reports' settings file keeps them: static zones (radius -1) by their ids
                var builder = manager.Reports.OfType<DumpersReportBuilder>().Single();
                // GetParams hands back the builder's params object, which is filled in place
                // before the wizard is made.
                var saved = (DumpersReportParams)manager.GetParams(builder);
                saved.ZoneSettings = new List<DumpersReportZone>
                    {
                        new DumpersReportZone { IdZone = 2, IdGroup = 1, ZoneName = "Quarry", ZoneRadius = -1, ZoneType = ZoneType.Loading, CargoType = Cargo.Ore },
                        new DumpersReportZone { IdZone = 3, IdGroup = 1, ZoneName = "Dump", ZoneRadius = -1, ZoneType = ZoneType.Unloading, CargoType = Cargo.Ore }
                    };
                // The garage is a static zone too, named by id 1 in group 1.
                saved.GarageSetings = new ZonesReportParamsZone { IdZone = 1, IdGroup = 1, ZoneName = "Garage", ZoneRadius = -1 };
                using (var wizard = new ReportWizardForm(manager, builder))
                {
                    // The wizard's view for this builder is the generic BaseReportView2.
                    Assert.IsType<BaseReportView2>(wizard.View);
                    // The two-hour period covers all 90 minutes of the track.
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(2));

                    var report = manager.BuildReport(wizard.View);
                    var options = (DumpersReportParams)report.ReportOptions;
                    // Zone names are joined with their type, in the order the saved settings list
                    // them.
                    Assert.Equal(new[] { "Quarry Loading", "Dump Unloading" }, options.Zones.Select(zone => zone.ZoneName + " " + zone.Type));
                    Assert.Equal("Garage", options.Garage.ZoneName);
                    // its voyages' totals name the cargo through WPF's IValueConverter, which Mono lacks: there it ends there
                    Assert.True(report.Status is FinishedReportStatus || report.Status.Message.Contains("System.Windows.Data.IValueConverter"), report.Status.Message);
                }
            }
        }
    }
}
