/*
 * Turns a bit-field reading from one analog input into a list of device error codes, gives each
 * code a localized description, and supplies a WinForms panel for choosing that input.
 * ErrorFlagsSensor holds the chosen position in PortNumer, and GetFlagsLine uses it to index an
 * array of analog values and tests one bit per ErrorType member. ErrorFlagsTypeExtensions maps
 * each ErrorType to its resource string. ErrorFlagsSensorSettings lists the analog sensor names,
 * shows PortNumer as the selected entry and writes the selection back, raising OnVehicleChanged
 * after each change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.Routes;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public class ErrorFlagsSensor: SensorBase
    {
        /// <summary>
        /// Read once, when the type is first used, and shared by every instance as its default
        /// Name.
        /// </summary>
        private static string _name = Properties.Resources.ErrorFlagsSensor;
        /// <summary>
        /// Being a byte, it can only hold positions 0 to 255; GetFlagsLine returns an empty line
        /// when it is not below the length of the value array.
        /// </summary>
        public byte PortNumer { get; set; }

        public ErrorFlagsSensor()
            :base()
        {
            Name = _name;
        }

        /// <summary>
        /// Returns the numbers of the set error bits, lowest first, each followed by "; ". Example:
        /// a reading of 9 (bits 0 and 3) gives "0; 3; ". Both an out-of-range PortNumer and a
        /// reading with no listed bit set give an empty string.
        /// </summary>
        public string GetFlagsLine(DeviceProfile profile,int[] aiValues)
        {
            if (PortNumer < aiValues.Length)
            {
                // All bits of the reading are kept.
                int errorFlagsValue = aiValues[PortNumer];

                List<ErrorType> errorFlags = new List<ErrorType>();
                StringBuilder errorFlagsLine = new StringBuilder();
                // Enum.GetValues returns the members sorted by value, so bits are tested from 0 up
                // to 24; bits above 24 are never reported.
                foreach (ErrorType t in Enum.GetValues(typeof(ErrorType)).Cast<ErrorType>().Where(item => (errorFlagsValue & (1 << (byte)item)) != 0))
                {
                    errorFlags.Add(t);
                    // The code is appended as its number, not its name or localized text;
                    // ToLocalizationString can turn a number cast back to ErrorType into text.
                    errorFlagsLine.Append((byte)t);
                    errorFlagsLine.Append("; ");
                }

                return errorFlagsLine.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Each member's value is the bit position it occupies in the flags reading, so member n
        /// corresponds to mask 1 &lt;&lt; n; for example, OpenCaseSensor = 8 matches 256.
        /// </summary>
        public enum ErrorType : byte
        {
            RealClockError              = 0,
            MainMemoryError             = 1,
            ReservMemoryError           = 2,
            OutputVoltageError          = 3,
            BattaryVoltageError         = 4,
            NavigationError             = 5,
            SystemModemError            = 6,
            AccelgageError              = 7,
            OpenCaseSensor              = 8,
            PortInputOutputError        = 9,
            CanError                    = 10,
            Rs485Error                  = 11,
            NavigationFixError          = 12,
            NavigationAntennaShort      = 13,
            ModemConnectError           = 14,
            ModemSimCheckError          = 15,
            ModemRegistrationError      = 16,
            ModemSmsError               = 17,
            ModemGprsError              = 18,
            ModemServerConnectError     = 19,
            ExtPwrShortError            = 20,
            OnewWireShortError          = 21,
            ModemInvalidStateError      = 22,
            MeashurelogError            = 23,
            MeashoreBacktimeError       = 24
        }
    }

    public static class ErrorFlagsTypeExtensions
    {
        /// <summary>
        /// Every declared member has its own case, so default is reached only for byte values
        /// outside 0 to 24, where Enum.ToString yields the number itself; for example,
        /// (ErrorType)30 gives "30".
        /// </summary>
        public static string ToLocalizationString(this ErrorFlagsSensor.ErrorType type)
        {
            switch (type)
            {
                case ErrorFlagsSensor.ErrorType.RealClockError:
                    return Data.Properties.Resources.StateFlagsPack_IsRealClockError;
                case ErrorFlagsSensor.ErrorType.MainMemoryError:
                    return Data.Properties.Resources.StateFlagsPack_IsMainMermoryError;
                case ErrorFlagsSensor.ErrorType.ReservMemoryError:
                    return Data.Properties.Resources.StateFlagsPack_IsReservMermoryError;
                case ErrorFlagsSensor.ErrorType.OutputVoltageError:
                    return Data.Properties.Resources.StateFlagsPack_OutputVoltageError;
                case ErrorFlagsSensor.ErrorType.BattaryVoltageError:
                    return Data.Properties.Resources.StateFlagsPack_BattaryVoltageError;
                case ErrorFlagsSensor.ErrorType.NavigationError:
                    return Data.Properties.Resources.StateFlagsPack_IsSystemNavigationError;
                case ErrorFlagsSensor.ErrorType.SystemModemError:
                    return Data.Properties.Resources.StateFlagsPack_IsSystemModemError;
                case ErrorFlagsSensor.ErrorType.AccelgageError:
                    return Data.Properties.Resources.StateFlagsPack_AccelgageError;
                case ErrorFlagsSensor.ErrorType.OpenCaseSensor:
                    return Data.Properties.Resources.StateFlagsPack_OpenCaseSensor;
                case ErrorFlagsSensor.ErrorType.PortInputOutputError:
                    return Data.Properties.Resources.StateFlagsPack_PortInputOutputError;
                case ErrorFlagsSensor.ErrorType.CanError:
                    return Data.Properties.Resources.StateFlagsPack_CanError;
                case ErrorFlagsSensor.ErrorType.Rs485Error:
                    return Data.Properties.Resources.StateFlagsPack_Rs485Error;
                case ErrorFlagsSensor.ErrorType.NavigationFixError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_NavigationFixError;
                case ErrorFlagsSensor.ErrorType.NavigationAntennaShort:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_NavigationAntennaShort;
                case ErrorFlagsSensor.ErrorType.ModemConnectError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_ModemConnectError;
                case ErrorFlagsSensor.ErrorType.ModemSimCheckError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_ModemSimCheckError;
                case ErrorFlagsSensor.ErrorType.ModemRegistrationError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_ModemRegistrationError;
                case ErrorFlagsSensor.ErrorType.ModemSmsError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_ModemSmsError;
                case ErrorFlagsSensor.ErrorType.ModemGprsError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_ModemGprsError;
                case ErrorFlagsSensor.ErrorType.ModemServerConnectError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_ModemServerConnectError;
                case ErrorFlagsSensor.ErrorType.ExtPwrShortError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_ExtPwrShortError;
                case ErrorFlagsSensor.ErrorType.OnewWireShortError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_OnewWireShortError;
                case ErrorFlagsSensor.ErrorType.ModemInvalidStateError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_ModemInvalidStateError;
                case ErrorFlagsSensor.ErrorType.MeashurelogError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_MeashurelogError;
                case ErrorFlagsSensor.ErrorType.MeashoreBacktimeError:
                    return Data.Properties.Resources.ErrorFlagsTypeExtensions_ToLocalizationString_MeashoreBacktimeError;
                default:
                    return type.ToString();
            }
        }
    }

    public class ErrorFlagsSensorSettings : SensorSettingsBase
    {
        private readonly ErrorFlagsSensor _sensor;
        private IContainer components;
        private Label label1;
        private ComboBox comboBoxPorts;

        /// <summary>
        /// The combo box list is rebuilt from the analog sensor names, so a position in it matches
        /// an analog sensor's position in that collection.
        /// </summary>
        public ErrorFlagsSensorSettings(ErrorFlagsSensor setSensor, AnalogSensorCollection analogSensors)
        {
            InitializeComponent();
            _sensor = setSensor;
            comboBoxPorts.Items.Clear();
            foreach (AnalogSensor analogSensor in analogSensors)
            {
                comboBoxPorts.Items.Add(analogSensor.Name);
            }
            // Because InitializeComponent already attached the change handler, selecting the
            // stored port here also writes the same value back and raises OnVehicleChanged.
            SetSettings(_sensor);
        }

        private void SetSettings(ErrorFlagsSensor s)
        {
            // A PortNumer that is not below the number of listed ports, for example any value
            // with no analog sensors, leaves no port selected.
            if (s.PortNumer < comboBoxPorts.Items.Count)
                comboBoxPorts.SelectedIndex = s.PortNumer;
        }

        private void ComboBoxDin0SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected position is narrowed to a byte and stored as the port that GetFlagsLine
            // reads.
            _sensor.PortNumer = (byte) comboBoxPorts.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ErrorFlagsSensorSettings));
            label1 = new Label();
            comboBoxPorts = new ComboBox();
            SuspendLayout();
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            comboBoxPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPorts.FormattingEnabled = true;
            resources.ApplyResources(comboBoxPorts, "comboBoxPorts");
            comboBoxPorts.Name = "comboBoxPorts";
            comboBoxPorts.SelectedIndexChanged += ComboBoxDin0SelectedIndexChanged;
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(label1);
            Controls.Add(comboBoxPorts);
            Name = "ErrorFlagsSensorSettings";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
