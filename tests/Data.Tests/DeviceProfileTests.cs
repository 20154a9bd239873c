/*
 * Tests saving and loading device profiles, plus one motor-state calculation. Profiles() builds
 * two profiles but Terminals() knows only serial 1001, so every load is expected to keep just that
 * profile. The load tests cover a plain round trip, a missing main file read from the backup and
 * written back to the main path, and a damaged main file read from the backup. Each test deletes
 * the files that may be left beside its temp path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;

namespace Data.Tests
{
    public class DeviceProfileTests
    {
        private static DeviceProfileCollection Profiles()
        {
            var profile = new DeviceProfile("1001", 4, 4, 1023);
            // The point is read back at index 2, so this sensor already holds two calibration
            // points before it is added.
            profile.AnalogSensors[1].CalibrationPoints.Add(new CalibrationPoint(512, 60));
            // Built from the default set, so the loaded profile is expected to have the same
            // sensor types in the same order.
            profile.Sensors = new SensorCollection(SensorCollection.Default);
            profile.Sensors.GetSensor<TemperatureSensor>().AIN0 = 3;
            profile.Sensors.GetSensor<CleaningEquipmentSensor>().SensorType = CleaningEquipmentSensorType.Brush;
            var profiles = new DeviceProfileCollection();
            profiles.Add(profile);
            profiles.Add(new DeviceProfile("2002", 4, 4, 1023));
            return profiles;
        }

        private static TerminalCollection Terminals()
        {
            var terminals = new TerminalCollection();
            terminals.Add(new Terminal { SerialNo = "1001" });
            return terminals;
        }

        [Fact]
        public void SavedProfilesLoadBackWithTheirSensorsForTheTerminalsThereAre()
        {
            string path = Path.GetTempFileName();
            try
            {
                DeviceProfileCollection.Save(path, path, Profiles());

                DeviceProfileCollection loaded = DeviceProfileCollection.Load(path, Terminals());

                DeviceProfile profile = Assert.Single(loaded);
                Assert.Equal("1001", profile.TerminalSerial);
                Assert.Equal(SensorCollection.Default.Select(s => s.GetType()), profile.Sensors.Select(s => s.GetType()));
                Assert.Equal(3, profile.Sensors.GetSensor<TemperatureSensor>().AIN0);
                Assert.Equal(CleaningEquipmentSensorType.Brush, profile.Sensors.GetSensor<CleaningEquipmentSensor>().SensorType);
                Assert.Equal(60, profile.AnalogSensors[1].CalibrationPoints[2].OutputValue);
                Assert.Equal(4, profile.DigitalSensors.Count);
            }
            finally
            {
                File.Delete(path);
                File.Delete(path + ".backup");
                File.Delete(path + ".new");
            }
        }

        [Fact]
        public void WithoutItsFileTheProfilesComeFromTheBackupAndAreWrittenBack()
        {
            string path = Path.GetTempFileName();
            // Removes the empty file GetTempFileName created, so only the backup exists when Load
            // runs.
            File.Delete(path);
            try
            {
                DeviceProfileCollection.Save(path + ".backup", path + ".backup", Profiles());

                DeviceProfileCollection loaded = DeviceProfileCollection.Load(path, Terminals());

                Assert.Equal("1001", Assert.Single(loaded).TerminalSerial);
                Assert.Equal(path, loaded.Path);
                Assert.True(File.Exists(path));
            }
            finally
            {
                File.Delete(path);
                File.Delete(path + ".backup");
                File.Delete(path + ".backup.new");
            }
        }

        [Fact]
        public void WithItsFileDamagedTheProfilesComeFromTheBackup()
        {
            string path = Path.GetTempFileName();
            try
            {
                DeviceProfileCollection.Save(path + ".backup", path + ".backup", Profiles());
                // An unclosed root element, so the main file cannot be parsed.
                File.WriteAllText(path, "<DeviceProfileCollection");

                DeviceProfileCollection loaded = DeviceProfileCollection.Load(path, Terminals());

                Assert.Equal("1001", Assert.Single(loaded).TerminalSerial);
            }
            finally
            {
                File.Delete(path);
                File.Delete(path + ".backup");
                File.Delete(path + ".backup.new");
            }
        }

        [Fact]
        public void AFuelFlowSensorGivesTheEngineOneFlagAPoint()
        {
            var profile = new DeviceProfile("1001", 4, 4, 1023);
            profile.Sensors = new SensorCollection { new FuelCalculationSesnor { K = 1, AinCollection = new List<DrtInput>() } };
            var motor = new MotorSensor { WorkMode = MotorSensorWorkMode.FuelCalculationSensor, MinValue = 1 };
            // A pulse every six minutes, a gap longer than the sensor's five-minute window.
            var points = Enumerable.Range(0, 5).Select(i => new RoutePoint { DateTime = new DateTime(2015, 3, 2, 8, 6 * i, 0) }).ToList();
            // Each point reads 10 on input 0, above the motor's MinValue of 1. The points fall at
            // 8:00, 8:06, 8:12, 8:18 and 8:24, and all five are expected to be flagged.
            points.ForEach(p => p.Ain[0] = 10);

            Assert.Equal(new[] { true, true, true, true, true }, motor.GetStateArray(points, profile, MotorWorkType.Engine));
        }
    }
}
