using System;
using System.Collections.Generic;
using System.Linq;
using Program.Tests;
using Scout.Common.Data;
using Scout.SystemTables.BusinessObjects;
using ZalbeNex.Core.Reports.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.GIS.Controls;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Objects;
using Xunit;

namespace Reporting.Tests
{
    /// <summary>
    /// The reports that read the program's map, the chosen vehicles by their groups, the state's date, or the
    /// park state's own vehicles, each built from its window over the track of the test's vehicle (A123BC, group East).
    /// </summary>
    public class GroupReportsTests
    {
        /// <summary>
        /// 1 km a minute eastwards at 55° north.
        /// </summary>
        private const double KmOfLongitude = 1 / 63.9655;

        /// <summary>
        /// 20 minutes at a stop, 20 km at 60 km/h eastwards, then 20 minutes at the stop it arrives at.
        /// </summary>
        private static List<DatabasePack> StopMoveStop()
        {
            return Enumerable.Range(0, 61)
                .Select(minute => TestTrack.Point(minute, 55.0, 37.0 + Math.Min(Math.Max(minute - 20, 0), 20) * KmOfLongitude, minute >= 20 && minute < 40 ? 60 : 0))
                .ToList();
        }

        /// <summary>
        /// The report of the builder of this name, built as its window's OK builds it, on the vehicle over the track's hour.
        /// </summary>
        private static ReportBaseObject Build(TestTrack track, string builderName)
        {
            var manager = track.Form.ReportManager;
            using (new Dialogs(null, typeof(ReportWizardForm)))
            using (var wizard = new ReportWizardForm(manager, manager.Reports.Single(r => r.GetType().Name == builderName)))
            {
                wizard.SetParams(track.Vehicle, TestTrack.Start, TestTrack.Start.AddHours(1));
                var report = manager.BuildReport(wizard.View);
                Assert.True(report.Status is FinishedReportStatus, builderName + ": " + report.Status.Message);
                return report.ReportObject;
            }
        }

        [Fact]
        public void TheDetailedMovesStopsAreAddressedByTheProgramsMap()
        {
            if (OwnProcess.Ran(this, nameof(TheDetailedMovesStopsAreAddressedByTheProgramsMap)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                track.Write(StopMoveStop());
                // a zone of the map's that names the place of the first stop
                var gis = (GisManager)track.Form.GisManager;
                gis.GeoZoneGroupCollection = new List<GeoZoneGroup>
                    {
                        new GeoZoneGroup
                            {
                                Name = "Places", IsAddressSearch = true,
                                GeoZones = new List<GeoZone> { new GeoZone { Name = "Depot", SouthLat = 54.99, NorthLat = 55.01, WestLon = 36.99, EastLon = 37.01, IsAddressSearch = true } }
                            }
                    };

                var moves = (DetailedMovesReportObject)Build(track, "DetailedMovesReportBuilder");
                var stops = moves.ReportPeriods.Where(p => p.Event.StartsWith("Стоянка")).Select(p => p.AddressInfo);
                Assert.Equal(new[] { "Depot", gis.GetPointAddress(55.0, 37.0 + 20 * KmOfLongitude, true) }, stops);
            }
        }

        [Fact]
        public void TheReportsOnGroupsListTheChosenVehicleUnderItsGroupAndTheStateOnesAreOnThePeriodsEnd()
        {
            if (OwnProcess.Ran(this, nameof(TheReportsOnGroupsListTheChosenVehicleUnderItsGroupAndTheStateOnesAreOnThePeriodsEnd)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // a fuel level sensor alone on the first analog input (10 a litre), reading 890 l
                var input = track.Vehicle.Terminal.Profile.AnalogSensors[0];
                input.Enabled = true;
                input.CalibrationPoints = new CalibrationPointCollection { new CalibrationPoint(0, 0), new CalibrationPoint(1000, 100) };
                var sensor = new FuelSensor();
                sensor.Options.AinCollection[0].Ain = true;
                track.Vehicle.Terminal.Profile.Sensors = new SensorCollection { sensor };
                track.Write(StopMoveStop().Select(point => { point.ADC0 = 8900; return point; }).ToList());
                var end = TestTrack.Start.AddHours(1);

                // its report object is internal to the reports, its groups' rows are not
                var state = Build(track, "ObjectCurrentStateReportBuilder");
                Assert.EndsWith("(состояние на " + end + ")", state.TabText);
                var group = ((List<ObjectGroupFormular>)state.GetType().GetProperty("ObjectGroups").GetValue(state, null)).Single();
                Assert.Equal("East", group.GroupName);
                Assert.Equal("A123BC", group.ReportData.Single().Name);
                Assert.Equal("890", group.ReportData.Single().FirstTankFuelLevel);

                var cleaning = (CleaningEquipmentReportObject)Build(track, "CleaningEquipmentReportBuilder");
                var cleaningGroup = cleaning.VehicleGroups.Single();
                Assert.Equal("East", cleaningGroup.GroupName);
                Assert.InRange(cleaningGroup.VehicleReportFormulars.Single(v => v.GosNumber == "A123BC").TotalStage, 19.5, 20.5);

                var tanker = (FuelTankerReportObject)Build(track, "FuelTankerReportBuilder");
                Assert.Equal("A123BC", tanker.ReportData.Single().Name);
                Assert.EndsWith("(состояние на " + end + ")", tanker.TabText);
            }
        }

        [Fact]
        public void TheParkStateGivesTheChosenVehiclesLastStopAsFreshOnThePeriodsEnd()
        {
            if (OwnProcess.Ran(this, nameof(TheParkStateGivesTheChosenVehiclesLastStopAsFreshOnThePeriodsEnd)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                track.Write(StopMoveStop());
                var park = (VehicleParkStateReportObject)Build(track, "VehicleParkStateReportBuilder");
                var row = park.ReportData.Single();
                Assert.Equal("A123BC", row.GosNumber);
                Assert.Equal("Стоянка", row.CurrentStateInfo);
                Assert.False(row.IsObsoleteData);
            }
        }
    }
}
