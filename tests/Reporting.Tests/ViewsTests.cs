using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Crownwood.DotNetMagic.Controls;
using Program.Tests;
using Scout.Common.Data;
using ZalbeNex.Core.Forms;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Core.Reports.Views;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Data.Routes;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using Xunit;

namespace Reporting.Tests
{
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
                using (var dialogs = new Dialogs(null, typeof(ReportWizardForm)))
                using (var wizard = new ReportWizardForm(manager, manager.Reports.OfType<MoviesAndStopsReportBuilder>().Single()))
                {
                    var view = Assert.IsType<MoviesAndStopsReportView>(wizard.View);
                    // the stops are what it is asked to list; their minimum stays as the window opens
                    ((CheckBox)typeof(MoviesAndStopsReportView).GetField("checkShowStops", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view)).Checked = true;
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    var report = manager.BuildReport(view);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    var periods = ((MoviesAndStopsReportObject)report.ReportObject).VehicleReportObjects.Single().GetRoutePeriods().Cast<RoutePeriodBase>();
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
                    view.nudTopSpeed1.Value = 50;
                    view.nudTopSpeed2.Value = 80;
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    var report = manager.BuildReport(view);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    var speeding = ((SpeedReportObject)report.ReportObject).SpeedRoutes.Single().Routes.Single();
                    Assert.Equal(60, speeding.MaxSpeed);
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
            using (var track = new TestTrack())
            using (var dialogs = new Dialogs(null, typeof(ReportWizardForm)))
            {
                var manager = track.Form.ReportManager;
                var builder = manager.Reports.OfType<SpeedReportBuilder>().Single();
                using (var wizard = new ReportWizardForm(manager, builder))
                {
                    var view = (SpeedReportView)wizard.View;
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));
                    // as the window opens, with no limits saved
                    Assert.Null(manager.BuildReport(view));
                    view.nudTopSpeed1.Value = 80;
                    view.nudTopSpeed2.Value = 50;
                    Assert.Null(manager.BuildReport(view));
                    Assert.Equal(new[] { "MessageBoxForm", "MessageBoxForm" }, dialogs.Seen);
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
                manager.GeoZoneGroups = new List<GeoZoneGroup>
                    {
                        new GeoZoneGroup { Id = 1, Name = "Fields", Visible = 1, GeoZones = new List<GeoZone> { Across(7, "Field", 4.5, 9.5), Across(8, "Meadow", 12.5, 15.5) } }
                    };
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
                    view.addZoneButton.PerformClick();
                    Assert.Equal(new[] { "ReportZonesSelectionForm" }, dialogs.Seen);
                    view.groupByVehicleCheckBox.Checked = true;
                    wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));

                    var report = manager.BuildReport(view);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    Assert.Equal(new[] { "Field" }, ((ZonesReportParams)report.ReportOptions).ReportZones.Select(zone => zone.ZoneName));
                    var visit = ((ZonesReportObject)report.ReportObject).VehicleZoneReports.Single().ZoneFormulars.Single();
                    Assert.Equal("Field", visit.Zone.ZoneName);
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

                    var report = manager.BuildReport(wizard.View);
                    Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                    var scores = (DrivingStyleReportObject)report.ReportObject;
                    // the view shows the thresholds as fractions and gives them back in hundredths
                    Assert.Equal(90, scores.RequirementGood);
                    Assert.Equal(70, scores.RequirementSatisfactorily);
                    Assert.Equal(100, scores.Results.Last().TotalMark, 3);
                }
            }
        }
    }
}
