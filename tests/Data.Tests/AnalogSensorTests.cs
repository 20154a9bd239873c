using Xunit;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;

namespace Data.Tests
{
    public class AnalogSensorTests
    {
        private static AnalogSensor Sensor()
        {
            var sensor = new AnalogSensor { Enabled = true };
            sensor.CalibrationPoints.Add(new CalibrationPoint(100, 0));
            sensor.CalibrationPoints.Add(new CalibrationPoint(200, 50));
            sensor.CalibrationPoints.Add(new CalibrationPoint(400, 250));
            return sensor;
        }

        [Theory]
        [InlineData(150, 25)]   // between the first two points
        [InlineData(300, 150)]  // between the last two
        [InlineData(40, 0)]     // below the table: the first point's value
        [InlineData(500, 350)]  // above the table: the last segment goes on
        public void RawValueTurnsIntoValueThroughTheCalibrationPoints(double raw, double value)
        {
            Assert.Equal(value, Sensor().GetValue(raw), 6);
        }

        [Fact]
        public void DisabledSensorGivesZero()
        {
            AnalogSensor sensor = Sensor();
            sensor.Enabled = false;

            Assert.Equal(0, sensor.GetValue(150));
        }
    }
}
