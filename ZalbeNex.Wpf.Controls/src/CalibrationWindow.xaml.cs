/*
 * Loads the vehicle terminal's recorded track for the last 30 days and plots the first analog
 * input of each point on a stock chart when the window is built without the fuel-graph option. The
 * constructor stores the vehicle, its terminal and the sensors, then runs the build handler
 * itself, so the chart is filled before the window is shown. ChannelPoint adapts each route point
 * into the item type the chart's data set takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using AlvaTro.Windows.Stock.Data;

using ZalbeNex.Data;
using ZalbeNex.Data.Demo.Utils;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// Interaction logic for CalibrationWindow.xaml
    /// </summary>
    public partial class CalibrationWindow : Window
    {
        private readonly AnalogSensor _asensor;
        private readonly bool _buildFuelGraph;
        private readonly DigitalSensor _dsensor;
        private readonly Terminal _terminal;
        private readonly Vehicle _vehicle;

        /// <summary>
        /// Starts empty and is replaced on each build by the freshly loaded track.
        /// </summary>
        private List<RoutePoint> _points = new List<RoutePoint>();

        public CalibrationWindow(string formName,
                                 Vehicle setVehicle,
                                 AnalogSensor setAsensor,
                                 DigitalSensor setDsensor,
                                 bool setBuildFuelGraph)
        {
            InitializeComponent();
            _vehicle         = setVehicle;
            _asensor         = setAsensor;
            _dsensor         = setDsensor;
            // The terminal is read from the vehicle, so a null vehicle throws here.
            _terminal        = _vehicle.Terminal;
            _buildFuelGraph  = setBuildFuelGraph;
            var dt           = DateTime.Now;
            // Called directly with null event arguments, which the handler never reads, so opening
            // the window triggers the first build.
            btnBuild_Click(this, null);
        }

        private void btnBuild_Click(object sender, EventArgs e)
        {
            if (_buildFuelGraph == false)
            {
                // The range runs from 30 days before now up to now, both taken at call time.
                _points = DemoHelpService.LoadDataTrack(_terminal, DateTime.Now.AddDays(-30), DateTime.Now);

                // On an empty track the user sees a message and the method returns, leaving the
                // chart's current items untouched.
                if (_points.Count == 0)
                {
                    var msg = Properties.Resources.CalibrationWindow_btnBuild_Click_NoDataMsg;
                    MessageBox.Show(msg, Properties.Resources.CalibrationWindow_btnBuild_Click_NoData);
                    return;
                }

                // Every point is mapped with the "ADC0" key, so the chart plots the first analog
                // input as both input and output value.
                var chanPointList = _points.Select(pt => new ChannelPoint(pt, "ADC0")).ToList();
                
                // Only the chart's first data set is fed, and it must already exist.
                calibrationGraphicControl.StockChart.DataSets[0].ItemsSource = chanPointList;
            }
            else
            {
                BuildFuelGraph(_dsensor);
            }
        }

        private void BuildCurve(int channel)
        {
        }

        private void BuildFuelGraph(DigitalSensor ds)
        {
        }

        private void tbtnRemove_Click(object sender, EventArgs e)
        {
        }
    }

    /// <summary>
    /// Takes its date from the route point; with the key "ADC0" both values come from the first
    /// analog input, and any other key leaves them at zero.
    /// </summary>
    internal class ChannelPoint : IChannelPoint, IItem
    {
        public ChannelPoint(RoutePoint point, string value)
        {
            Date = point.DateTime;
            switch (value)
            {
                case "ADC0":
                    InputValue  = point.Ain[0];
                    OutputValue = point.Ain[0];
                    break;
                default:
                    break;
            }
        }

        public DateTime Date { get; set; }

        public double InputValue { get; set; }
        public double OutputValue { get; set; }

        /// <summary>
        /// Reads and writes pass straight through to InputValue, so the two always hold the same
        /// number.
        /// </summary>
        public double Value
        {
            get
            {
                return InputValue;
            }
            set
            {
                InputValue = value;
            }
        }
    }
}
