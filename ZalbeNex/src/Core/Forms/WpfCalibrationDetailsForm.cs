using System;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.ClientAccessService;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Terminals;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Forms
{
    /// <summary>
    /// The calibration table of a fuel level sensor in detail: its points (ADC and value), as the sensor
    /// holds them or as the tracking server has them for the terminal's device.
    /// </summary>
    public class WpfCalibrationDetailsForm : BaseForm
    {
        public WpfCalibrationDetailsForm()
        {
            Name = "WpfCalibrationDetailsForm";
            ClientSize = new System.Drawing.Size(320, 400);
            WpfCalibrationDetailsControl = new WpfCalibrationDetailsControl { Dock = DockStyle.Fill };
            Controls.Add(WpfCalibrationDetailsControl);
        }

        public WpfCalibrationDetailsControl WpfCalibrationDetailsControl { get; private set; }

        /// <summary>
        /// The sensor whose table is shown.
        /// </summary>
        public void SetData(AnalogSensor sensor)
        {
            WpfCalibrationDetailsControl.Sensor = sensor;
        }
    }

    /// <summary>
    /// The table of a sensor's calibration points.
    /// </summary>
    public class WpfCalibrationDetailsControl : UserControl
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly DataGridView _grid;

        public WpfCalibrationDetailsControl()
        {
            _grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, Name = "grid" };
            _grid.Columns.Add("Adc", "ADC");
            _grid.Columns.Add("Value", Resources.WpfCalibrationForm_btnBuild_Click_Fuel);
            Controls.Add(_grid);
        }

        /// <summary>
        /// The sensor the table belongs to.
        /// </summary>
        public AnalogSensor Sensor { get; set; }

        /// <summary>
        /// Shows the sensor's calibration points.
        /// </summary>
        public void SetAsensorData()
        {
            _grid.Rows.Clear();
            if (Sensor == null)
            {
                return;
            }
            foreach (var point in Sensor.CalibrationPoints)
            {
                _grid.Rows.Add(point.InputValue, point.OutputValue);
            }
        }

        /// <summary>
        /// The calibration table of the sensor's input that the tracking server keeps for the terminal's device
        /// becomes the sensor's calibration, and is shown; the user is told when it cannot be had.
        /// </summary>
        public void GetTerminalCalibrationTable(Terminal terminal, AnalogSensor sensor)
        {
            Sensor = sensor;
            Logger.Info("{0} {1}, AIN {2}", Resources.WpfCalibrationForm_LoadCalibrationTableFromServer, terminal.SerialNo, sensor.AIN);
            try
            {
                var config = Config.Instance;
                System.Collections.Generic.Dictionary<int, int> table;
                using (var service = AccessServiceFactory.CreateService(config.CurrentNetworkProfile, config.ProxySettings, config.ServiceSettings))
                {
                    table = service.LoadDeviceCalibrationTable(terminal.SerialNo, sensor.AIN);
                }
                if (table == null || table.Count == 0)
                {
                    MessageForm.Show(Resources.WpfCalibrationForm_NoCalibrationTableMessage, Text, MessageFormType.Warning);
                    return;
                }
                sensor.CalibrationPoints.Clear();
                foreach (var pair in table.OrderBy(pair => pair.Key))
                {
                    sensor.CalibrationPoints.Add(new CalibrationPoint(pair.Key, pair.Value));
                }
                SetAsensorData();
                MessageForm.Show(Resources.WpfCalibrationForm_LoadCalibrationTableFromServerSuccess, Text, MessageFormType.Information);
            }
            catch (Exception e)
            {
                Logger.Error(e, "The calibration table of {0} cannot be loaded", terminal.SerialNo);
                MessageForm.Show(string.Format(Resources.WpfCalibrationForm_LoadCalibrationTableFromServerError, terminal.SerialNo, e.Message,
                                               e.InnerException == null ? string.Empty : e.InnerException.Message),
                                 Text, MessageFormType.Error);
            }
        }
    }
}
