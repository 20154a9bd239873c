/*
 * Checks the fuel report's totals and its finding of fillings and drains against made-up fuel
 * level tracks. The FuelReport helper writes five hours of minute points to a TestTrack,
 * calibrates the first analog input so that a raw value of ten times the litres reads back as
 * those litres, and builds the module's report through ReportBuilderFactory by builder name. Three
 * tests feed that helper different level curves. One test calls
 * FuelReportTotalsBuilder.CalculateTotals directly on hand-made levels and periods, and another
 * builds the tanks report over one hour. Every test but the totals one returns at once when
 * OwnProcess.Ran reports true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Program.Tests;
using Scout.Common.Data;
using Scout.Interfaces;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Builders;
using ZalbeNex.Reporting.Objects;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Reporting.ReportHelpers;
using ZalbeNex.Reports.Fuel;
using Xunit;

namespace Reporting.Tests
{
    public class FuelReportTests
    {
        /// <summary>
        /// What the fuel report finds while the vehicle stands five hours with its engine on (no ignition input),
        /// its level sensor on the first analog input (10 a litre) reading the levels given a minute.
        /// </summary>
        private static FuelReportResults FuelReport(Func<int, double> litres)
        {
            using (var track = new TestTrack())
            {
                var profile = track.Vehicle.Terminal.Profile;
                var input = profile.AnalogSensors[0];
                input.Enabled = true;
                // Raw 0 maps to 0 and raw 1000 to 100, so the raw values written below (litres
                // times 10) read back as litres: 50 l is written as 500.
                input.CalibrationPoints = new CalibrationPointCollection { new CalibrationPoint(0, 0), new CalibrationPoint(1000, 100) };
                var sensor = new FuelSensor();
                // The sensor reads analog input 0 through AinCollection[0]. This same Options
                // object is passed below as the report's ExtraSettings, so these flags are the
                // ones the builder sees.
                sensor.Options.AinCollection[0].Ain = true;
                sensor.Options.UseFuelDigitalSensor = true;
                sensor.Options.UseDigitalSensors = false;
                profile.Sensors.Add(sensor);
                // There are 301 points, minutes 0 to 300, so the last one lies on the report's
                // five-hour end. The cast to ushort drops fractions: 49.85 l at minute 3 becomes
                // raw 498.
                track.Write(Enumerable.Range(0, 301).Select(m => TestTrack.Point(m, 55.0, 37.0, 0, (ushort)(litres(m) * 10))).ToList());

                // the fuel control module's report, which its licence check keeps out of the list
                var report = ReportBuilderFactory.GetBuilder("FuelReportBuilder").Build(new FuelReportParams
                    {
                        Vehicle = track.Vehicle, BeginDateTime = TestTrack.Start, EndDateTime = TestTrack.Start.AddHours(5),
                        ExtraSettings = sensor.Options, Graphs = new FuelReportGraphParams()
                    });
                // The status message is the failure text, so a report that did not finish says
                // why.
                Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
                return ((FuelReportObject)report.ReportObject).Results;
            }
        }

        [Fact]
        public void ALevelRiseWithoutAFillingInTheLastButOnePeriodAddsNothingToTheLastPeriodsSpending()
        {
            // the level noisily rises from 50 to 55 l in the first hour, then falls to 45 l in the second
            var start = new DateTime(2024, 5, 10, 10, 0, 0);
            // Five readings ten minutes apart run from 10:00 to 10:40, then four from 11:10 to
            // 11:40. The 55 l peak falls in the first period, and the second period's first
            // reading is 50 l.
            var levels = new[] { 50.0, 51, 52, 53, 55 }.Select((l, i) => new AvgFuelZag1(start.AddMinutes(i * 10), l))
                .Concat(new[] { 50.0, 48, 46, 45 }.Select((l, i) => new AvgFuelZag1(start.AddMinutes(70 + i * 10), l))).ToList();
            var periods = new List<IFuelPeriod>
                {
                    new ReportRow { BeginDateTime = start, EndDateTime = start.AddHours(1) },
                    new ReportRow { BeginDateTime = start.AddHours(1), EndDateTime = start.AddHours(2) }
                };
            // Only the periods' FuelSpent values are checked afterwards; the results object passed
            // in is thrown away.
            new FuelReportTotalsBuilder { AllowSpentAtStops = true }.CalculateTotals(periods, levels, StopFuelSpentType.SensorValues, new FuelReportResults());
            // The second period's 5 l is the fall from 50 l at 11:10 to 45 l at 11:40, not a 10 l
            // fall from the 55 l peak. The first period's rise gives 0 rather than a negative
            // spending.
            Assert.Equal(new[] { 0.0, 5.0 }, periods.Select(period => period.FuelSpent));
        }

        [Fact]
        public void AFuelReportFindsARefuellingAndADrain()
        {
            // When OwnProcess.Ran returns true the test ends here, and the body below does not
            // run.
            if (OwnProcess.Ran(this, nameof(AFuelReportFindsARefuellingAndADrain)))
            {
                return;
            }
            // 50 l spent at 3 l an hour, 40 l filled at 1 h, 30 l drained at 3 h
            var events = FuelReport(m => 50 - m * 0.05 + (m >= 60 ? Math.Min(m - 60, 5) * 8 : 0) - (m >= 180 ? Math.Min(m - 180, 5) * 6 : 0)).FuelFillings;
            Assert.Equal(2, events.Count);
            var refuelling = events.Single(e => e.Volume > 0);
            var drain = events.Single(e => e.Volume < 0);
            // The ranges leave room for where the detector places each event within its
            // five-minute ramp. The refuelling must lie in 60–75 min and 35–45 l, the drain in
            // 180–195 min and −35 to −25 l.
            Assert.InRange(refuelling.Dt, TestTrack.Start.AddMinutes(60), TestTrack.Start.AddMinutes(75));
            Assert.InRange(refuelling.Volume, 35, 45);
            Assert.InRange(drain.Dt, TestTrack.Start.AddMinutes(180), TestTrack.Start.AddMinutes(195));
            Assert.InRange(drain.Volume, -35, -25);
        }

        [Fact]
        public void AFlatFuelLevelHasNoRefuellingNorDrain()
        {
            if (OwnProcess.Ran(this, nameof(AFlatFuelLevelHasNoRefuellingNorDrain)))
            {
                return;
            }
            // A constant 50 l, raw 500 on every point, must give no event of either kind.
            Assert.Empty(FuelReport(m => 50).FuelFillings);
        }

        [Fact]
        public void AFuelReportGivesTheFuelAtTheStartAndAtTheEndOfThePeriod()
        {
            if (OwnProcess.Ran(this, nameof(AFuelReportGivesTheFuelAtTheStartAndAtTheEndOfThePeriod)))
            {
                return;
            }
            // 60 l spent at 3 l an hour
            var fuel = FuelReport(m => 60 - m * 0.05);
            // At minute 0 the level is 60 l; at minute 300 it is 60 − 300 × 0.05 = 45 l. Each
            // bound allows 1 l either way.
            Assert.InRange(fuel.BeginVolume, 59, 61);
            Assert.InRange(fuel.EndVolume, 44, 46);
        }

        [Fact]
        public void AFuelTanksReportIsBuiltWhenTheTankSensorReadsBelowItsCalibration()
        {
            if (OwnProcess.Ran(this, nameof(AFuelTanksReportIsBuiltWhenTheTankSensorReadsBelowItsCalibration)))
            {
                return;
            }
            using (var track = new TestTrack())
            {
                // a tank on the first analog input, calibrated from 100 on, whose sensor reads 0 the whole hour
                track.Vehicle.Terminal.Profile.AnalogSensors[0].CalibrationPoints = new CalibrationPointCollection { new CalibrationPoint(100, 0), new CalibrationPoint(1000, 100) };
                // The tank reads input 0 through AinCollection[0], like the level sensor in
                // FuelReport, but here the input's Enabled flag is not set.
                var tank = new TankFuelSensor();
                tank.Options.AinCollection[0].Ain = true;
                track.Vehicle.Terminal.Profile.Sensors.Add(tank);
                // This writes 61 points over the hour, with no analog value given to
                // TestTrack.Point.
                track.Write(Enumerable.Range(0, 61).Select(m => TestTrack.Point(m, 55.0, 37.0, 0)).ToList());

                var report = ReportBuilderFactory.GetBuilder("FuelTanksReportBuilder").Build(new FuelTanksReportParams
                    {
                        Vehicles = new List<ZalbeNex.Data.Vehicles.Vehicle> { track.Vehicle }, BeginDateTime = TestTrack.Start,
                        EndDateTime = TestTrack.Start.AddHours(1), Graphs = new FuelReportGraphParams()
                    });
                // Only checks that the report finishes, not any of its values.
                Assert.True(report.Status is FinishedReportStatus, report.Status.Message);
            }
        }
    }
}
