using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Scout.Common.Data;
using Xunit;
using ZalbeNex.Core.StageControl;
using ZalbeNex.Data.Vehicles;

namespace ZoneMonitoring.Tests
{
    public class StageControlTests
    {
        private static readonly DateTime Start = new DateTime(2024, 5, 10, 8, 0, 0);

        /// <summary>
        /// 20 km eastwards at 55° north in 20 minutes, then a point with no fix (0, 0), which is no position.
        /// </summary>
        private static List<DatabasePack> TwentyKilometres()
        {
            var points = Enumerable.Range(0, 21).Select(km => TerminalTrack.Point(Start.AddMinutes(km), 55.0, 37.0 + km / 63.9655)).ToList();
            points.Add(TerminalTrack.Point(Start.AddMinutes(21), 0, 0));
            return points;
        }

        /// <summary>
        /// The stage control's rows of the vehicles: number, GPS stage, real stage.
        /// </summary>
        private static string[] Row(StageControlForm form)
        {
            using (form)
            {
                form.Show();
                var row = ((ListView)form.Controls.Find("lvwTransport", true).Single()).Items.Cast<ListViewItem>().Single();
                return row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
            }
        }

        /// <summary>
        /// The GPS stage goes on by the distance of the vehicle's track, the real stage by that times the vehicle's
        /// coefficient; the same track is not counted again when the stage control is opened again.
        /// </summary>
        [Fact]
        public void TheStagesGoOnByTheOdometerOverTheVehiclesTrackOnce()
        {
            var vehicle = TerminalTrack.NewVehicle(1, "A123BC");
            vehicle.Params.CalcStage = 1000;
            vehicle.Params.RealStage = 1200;
            vehicle.Params.K_Stage = 1.5;
            using (new TerminalTrack(vehicle, TwentyKilometres()))
            {
                var vehicles = new VehicleCollection { vehicle };
                var row = Row(new StageControlForm { Vehicles = vehicles, VehiclesFile = new VehicleParamsFile() });

                Assert.Equal("A123BC", row[0]);
                Assert.InRange(double.Parse(row[1], CultureInfo.InvariantCulture), 1019.5, 1020.5);
                Assert.InRange(double.Parse(row[2], CultureInfo.InvariantCulture), 1229.25, 1230.75);
                Assert.Equal(1.5 * (vehicle.Params.CalcStage - 1000), vehicle.Params.RealStage - 1200, 6);

                Assert.Equal(row, Row(new StageControlForm { Vehicles = vehicles, VehiclesFile = new VehicleParamsFile() }));
            }
        }
    }
}
