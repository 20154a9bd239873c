using System;
using System.Collections.Generic;
using System.Linq;
using ZalbeNex.Core.Helpers;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Routes;
using ZalbeNex.Wpf.Controls;
using Brushes = System.Windows.Media.Brushes;

namespace ZalbeNex.Core.Forms
{
    /// <summary>
    /// A fuel level sensor on the WPF chart: its values along a track (as read, or through its calibration)
    /// and its calibration characteristic.
    /// </summary>
    public class FuelControl
    {
        private readonly AnalogSensor _sensor;

        public FuelControl(AnalogSensor sensor)
        {
            _sensor = sensor;
        }

        /// <summary>
        /// The sensor's graph of the kind chosen: its ADC values at the points, the fuel through its
        /// calibration, or its calibration characteristic; nothing for none.
        /// </summary>
        public static void ShowFuelGraph(GraphicControl graphicControl, List<RoutePoint> points, AnalogSensor sensor, Config config, ChartType chartType)
        {
            graphicControl.Clear();
            switch (chartType)
            {
                case ChartType.OriginalValues:
                    var adc = points.Select(point => new ChannelPoint(point, sensor.AIN)).ToList();
                    adc.ForEach(point => point.Value = point.InputValue);
                    graphicControl.AddChart(0, adc, "adc", Brushes.Blue, Resources.WpfCalibrationForm_btnBuild_Click_ADC);
                    break;
                case ChartType.CalibratedValues:
                    var fuel = points.Select(point => new ChannelPoint(point, sensor.AIN)).ToList();
                    fuel.ForEach(point => point.Value = point.OutputValue = GetCalibratedValue(point.InputValue, sensor.CalibrationPoints));
                    graphicControl.AddChart(0, fuel, "fuel", Brushes.Blue, Resources.WpfCalibrationForm_btnBuild_Click_Fuel);
                    break;
                case ChartType.CalibrationCharacteristic:
                    new FuelControl(sensor).DrawCalibrationCurve(graphicControl, 1, sensor.Name);
                    break;
            }
        }

        /// <summary>
        /// The value of an ADC reading through calibration points (linear between them, the last stretch
        /// carried on above them, the first point's value below it).
        /// </summary>
        public static double GetCalibratedValue(double adc, CalibrationPointCollection calibrations)
        {
            return new AnalogSensor { CalibrationPoints = calibrations, Enabled = true }.GetValue(adc);
        }

        /// <summary>
        /// The sensor's calibration characteristic, every pointsToDraw-th point: the value over the ADC (the
        /// ADC is each point's X value, and its time runs with the ADC).
        /// </summary>
        public void DrawCalibrationCurve(GraphicControl graphicControl, int pointsToDraw, string caption)
        {
            var step = Math.Max(1, pointsToDraw);
            var curve = _sensor.CalibrationPoints.Where((point, i) => i % step == 0)
                               .Select(point => new CustomChannelPoint(DateTime.Today.AddSeconds(point.InputValue), point.OutputValue, point.InputValue))
                               .ToList();
            graphicControl.AddChart(0, curve, "calibration", Brushes.Green, caption);
        }
    }
}
