/*
 * Edits a motor sensor's settings for a terminal. Two drop-down lists choose how work and the
 * work/idle mode are determined, two text boxes hold a limitation value and a minimum value, and
 * radio buttons set the vehicle type. The constructor fills both lists in a fixed order: built-in
 * mode names, then the profile's fuel calculation sensors, then the digital sensors. The
 * index-to-mode arithmetic in SetSettings and in both SelectedIndexChanged handlers relies on that
 * order. _isInit stays true while SetSettings loads the sensor into the controls, and later list
 * and text box changes are written to the MotorSensor and raise OnVehicleChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;

using ZalbeNex.Data.Properties;
using ZalbeNex.Data.Terminals;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public partial class MotorSensorSettings : SensorSettingsBase
    {
        /// <summary>
        /// Heights of the work/idle group box without and with the limitation panel, and the gap
        /// kept between that group and the engine data button; see SetWorkModeLimitationVisiblity.
        /// </summary>
        private const int WorkIdleMinHeight = 65;
        private const int WorkIdleMaxHeight = 95;
        private const int DistanceBetweenGroups = 9;

        /// <summary>
        /// Unit captions shown next to the limitation value, indexed by the work/idle list position
        /// capped at 3; entry 0 is empty, so the first list entry shows no unit.
        /// </summary>
        private readonly string[] _limitationTypes = { string.Empty, Resources.MotorSensorSettings_TurnPerMin, Resources.MotorSensorSettings_KmPerHour, Resources.MotorSensorSettings_LiterPerHour };
        /// <summary>
        /// Unit captions for the minimum value, indexed by the work list position capped at 2.
        /// </summary>
        private readonly string[] _limitTypes = { string.Empty, Resources.MotorSensorSettings_TurnPerMin, Resources.MotorSensorSettings_LiterPerHour };
        private readonly MotorSensor _sensor;
        private readonly Terminal _terminal;
        
        /// <summary>
        /// True from construction until SetSettings has filled the controls. The list handlers
        /// check it so that loading a sensor neither writes back to it nor raises OnVehicleChanged;
        /// the radio button handlers do not check it.
        /// </summary>
        private bool _isInit;
        private readonly bool _hasVehicle;
        /// <summary>
        /// Number of fuel calculation sensors in the profile at construction. Both lists place
        /// those sensors right after the built-in names, so every digital input index is shifted by
        /// this count.
        /// </summary>
        private int countDrt;

        /// <summary>
        /// Snapshot of the profile's fuel calculation sensors in list order; position k-1 here is
        /// fuel calculation sensor number k in NumberDrt and NumberActiveDrt.
        /// </summary>
        private List<FuelCalculationSesnor> FuelCalculationSesnors { get; set; }

        public MotorSensorSettings(Terminal terminal, MotorSensor setSensor, DigitalSensorCollection digitalSensors)
        {
            InitializeComponent();

            _sensor = setSensor;
            _terminal = terminal;
            // Set before any list is filled or selected, because assigning SelectedIndex below
            // fires the handlers.
            _isInit = true;
            _hasVehicle = _terminal.Vehicle != null;
            var drtSensors = _terminal.Profile.Sensors.GetSensors<FuelCalculationSesnor>();
            FuelCalculationSesnors = new List<FuelCalculationSesnor>();
            FuelCalculationSesnors.AddRange(drtSensors);
            countDrt = drtSensors.Count;
            determineWorkModeType.Items.Clear();
            determineWork.Items.Clear();
            foreach (var item in MotorSensor.WorkModeTypeNames)
                determineWorkModeType.Items.Add(item);
            foreach (var item in drtSensors)
                determineWorkModeType.Items.Add(item.Name);
            foreach (var item in MotorSensor.WorkTypeNames)
                determineWork.Items.Add(item);
            foreach (var item in drtSensors)
                determineWork.Items.Add(item.Name);
            // Each digital sensor is appended to both lists, so its position past the built-in
            // names and fuel sensors equals its input number, stored as DIN0 or Din1.
            foreach (DigitalSensor it in digitalSensors)
            {
                determineWork.Items.Add(it.Name);
                determineWorkModeType.Items.Add(it.Name);
            }
            SetSettings(_sensor);
            // Shows the limitation panel only when the loaded work/idle selection is past index 0
            // and is a built-in mode or a fuel calculation sensor, not a digital input.
            SetWorkModeLimitationVisiblity(determineWorkModeType.SelectedIndex > 0 && determineWorkModeType.SelectedIndex < MotorSensor.WorkModeTypeNames.Length + countDrt);
            _isInit = false;
        }

        private void SetSettings(MotorSensor s)
        {
            // Digital input n maps to index n + WorkTypeNames.Length + countDrt; fuel calculation
            // sensor k maps to k + 1 (0 when k is no longer in the profile); other modes use the
            // enum value as the index.
            var drtId = s.DrtId;
            // Assigning this index fires DetermineWorkSelectedIndexChanged, which rewrites
            // NumberDrt and DrtId even during init; that is why DrtId was read into drtId first.
            // Example: DIN0 = 1, WorkTypeNames of length 2 and countDrt = 3 give index 6.
            determineWork.SelectedIndex = s.WorkMode == MotorSensorWorkMode.DigitalSensor ? s.DIN0 + MotorSensor.WorkTypeNames.Length + countDrt : s.WorkMode == MotorSensorWorkMode.FuelCalculationSensor ? (s.NumberDrt > 0 && s.NumberDrt <= countDrt ? s.NumberDrt + 1 : 0) : ((int)s.WorkMode);
            // Same mapping for the work/idle list, except fuel calculation sensor k maps to k + 2
            // (0 when k is no longer in the profile).
            determineWorkModeType.SelectedIndex = s.WorkModeType == MotorSensorWorkMode.DigitalSensor ? s.Din1 + MotorSensor.WorkModeTypeNames.Length + countDrt : s.WorkModeType == MotorSensorWorkMode.FuelCalculationSensor ? (s.NumberActiveDrt > 0 && s.NumberActiveDrt <= countDrt ? s.NumberActiveDrt + 2 : 0) : ((int)s.WorkModeType);
            // Re-resolves a fuel calculation work mode by its stored Id rather than its number,
            // because the profile's list may now differ. A missing Id or an empty profile list
            // falls back to NoDetermine, and an empty Id keeps the number-based index.
            if (s.WorkMode == MotorSensorWorkMode.FuelCalculationSensor)
            {
                if (countDrt == 0)
                {
                    determineWork.SelectedIndex = 0;
                    s.WorkMode = MotorSensorWorkMode.NoDetermine;
                }
                else if (drtId != Guid.Empty)
                {
                    var drtSensor = FuelCalculationSesnors.Find(p => p.Id == drtId);
                    if (drtSensor == null)
                    {
                        determineWork.SelectedIndex = 0;
                        s.WorkMode = MotorSensorWorkMode.NoDetermine;
                    }
                    else
                    {
                        int i = FuelCalculationSesnors.FindIndex(e => e.Id == drtSensor.Id);
                        // Stores the current position of the sensor for the work list.
                        s.NumberDrt = i + 1;
                        determineWork.SelectedIndex = s.NumberDrt + 1;
                    }
                }
            }
            // Same re-resolution for the work/idle selection; its handler does not touch
            // DrtActiveId during init, so the sensor's value can be read directly here.
            if (s.WorkModeType == MotorSensorWorkMode.FuelCalculationSensor)
            {
                if (countDrt == 0)
                {
                    determineWorkModeType.SelectedIndex = 0;
                    s.WorkModeType = MotorSensorWorkMode.NoDetermine;
                }
                else if (s.DrtActiveId != Guid.Empty)
                {
                    var drtSensor = FuelCalculationSesnors.Find(p => p.Id == s.DrtActiveId);
                    if (drtSensor == null)
                    {
                        determineWorkModeType.SelectedIndex = 0;
                        s.WorkModeType = MotorSensorWorkMode.NoDetermine;
                    }
                    else
                    {
                        int i = FuelCalculationSesnors.FindIndex(e => e.Id == drtSensor.Id);
                        s.NumberActiveDrt = i + 1;
                        determineWorkModeType.SelectedIndex = s.NumberActiveDrt + 2;
                    }
                }
            }

            var vehicle = _terminal.Vehicle;
            limitationValue.Text = s.LimitationValue.ToString();
            minValue.Text = s.MinValue.ToString();
            if (_hasVehicle)
            {
                // A sensor that already carries engine data pushes it onto the vehicle; afterwards
                // the sensor takes the vehicle's engine data.
                if (s.EngineData != null)
                    vehicle.Params.EngineData = s.EngineData;

                s.EngineData = vehicle.Params.EngineData;
                // Checking a radio button fires its CheckedChanged handler, which writes the
                // vehicle type back, raises OnVehicleChanged and enables or disables the work/idle
                // list, so a Transport vehicle resets that list to index 0. Any other vehicle type
                // leaves all three unchecked.
                switch (s.EngineData.VehicleType)
                {
                    case VehicleType.DiselElectroStation: 
                        rbDES.Checked = true; 
                        break;
                    case VehicleType.Special:
                        rbSpecial.Checked = true; 
                        break;
                    case VehicleType.Transport:
                        rbTransport.Checked = true; 
                        break;
                }
            }
            else
                rbTransport.Checked = true;
        }
        /// <summary>
        /// Updates the limitation unit caption and then, outside init, maps the list index to a
        /// MotorSensorWorkMode and stores it. With countDrt = 2, indices 3 and 4 map to value 3
        /// (index 4 gives NumberActiveDrt 2, the second fuel sensor), index 5 and above map to
        /// value 4, and indices 0 to 2 map to themselves.
        /// </summary>
        private void DetermineWorkModeTypeSelectedIndexChanged(object sender, EventArgs e)
        {
            // Kept so the caption can be restored if the choice is rejected below.
            var lt = limitationType.Text;
            // Set even during init so the caption matches the loaded selection; indices 4 and
            // above reuse the last unit, and digital inputs get no caption.
            limitationType.Text = determineWorkModeType.SelectedIndex > -1 && determineWorkModeType.SelectedIndex < MotorSensor.WorkModeTypeNames.Length + countDrt ? _limitationTypes[determineWorkModeType.SelectedIndex >= 4 ? 3 : determineWorkModeType.SelectedIndex] : "";
            if (_isInit)
                return;

            var workModeType = (MotorSensorWorkMode)(determineWorkModeType.SelectedIndex >= 3 + countDrt ? 4 : determineWorkModeType.SelectedIndex > 2 && determineWorkModeType.SelectedIndex <= countDrt + 2 ? 3 : determineWorkModeType.SelectedIndex);
            if (workModeType == MotorSensorWorkMode.FuelCalculationSensor)
            {
                _sensor.NumberActiveDrt = determineWorkModeType.SelectedIndex - 2;
                _sensor.DrtActiveId = FuelCalculationSesnors[_sensor.NumberActiveDrt - 1].Id;
            }
            else
            {
                _sensor.NumberActiveDrt = 0;
                _sensor.DrtActiveId = Guid.Empty;
            }

            // A mode whose required sensor is missing from the profile is rejected. CannotUse
            // resets the list to index 0, which fires this handler again when the index changes,
            // and only then is the old caption put back.
            if (!IsSelectedSensorExists(workModeType))
            {
                CannotUse(determineWorkModeType);
                limitationType.Text = lt;
                return;
            }

            _sensor.WorkModeType = workModeType;
            SetWorkModeLimitationVisiblity(determineWorkModeType.SelectedIndex > 0 && determineWorkModeType.SelectedIndex < MotorSensor.WorkModeTypeNames.Length + countDrt);
            // The digital input number is the index minus the built-in names and fuel sensors
            // listed before it.
            if (_sensor.WorkModeType == MotorSensorWorkMode.DigitalSensor)
                _sensor.Din1 = determineWorkModeType.SelectedIndex - MotorSensor.WorkModeTypeNames.Length - countDrt;

            OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Same scheme for the work list, whose fuel sensors start at index 2. With countDrt = 2,
        /// indices 2 and 3 map to value 3 with NumberDrt = index - 1, index 4 and above map to
        /// value 4, and 0 or 1 map to themselves.
        /// </summary>
        private void DetermineWorkSelectedIndexChanged(object sender, EventArgs e)
        {
            limitType.Text = determineWork.SelectedIndex > -1 && determineWork.SelectedIndex < MotorSensor.WorkTypeNames.Length + countDrt ? _limitTypes[determineWork.SelectedIndex >= 3 ? 2 : determineWork.SelectedIndex] : "";
            var workMode = (MotorSensorWorkMode)(determineWork.SelectedIndex > 1 + countDrt ? 4 : determineWork.SelectedIndex > 1 && determineWork.SelectedIndex <= countDrt + 1 ? 3 : determineWork.SelectedIndex);
            if (workMode == MotorSensorWorkMode.FuelCalculationSensor)
            {
                _sensor.NumberDrt = determineWork.SelectedIndex - 1;
                _sensor.DrtId = FuelCalculationSesnors[_sensor.NumberDrt - 1].Id;
            }
            else
            {
                _sensor.NumberDrt = 0;
                _sensor.DrtId = Guid.Empty;
            }
            // The minimum value applies only to modes other than digital input and no
            // determination, so its box is disabled for those two.
            var enabled = workMode != MotorSensorWorkMode.DigitalSensor && workMode != MotorSensorWorkMode.NoDetermine;
            minValueLabel.Enabled = enabled;
            minValue.Enabled = enabled;

            if (_isInit)
                return;

            // By this point NumberDrt and DrtId have already been updated for the rejected choice;
            // CannotUse then selects index 0, which fires this handler again.
            if (!IsSelectedSensorExists(workMode))
            {
                CannotUse(determineWork);
                return;
            }

            _sensor.WorkMode = workMode;
            // DIN0 is -1 for any non-digital mode; for a digital input it is the index minus the
            // entries listed before the digital inputs.
            _sensor.DIN0 = _sensor.WorkMode == MotorSensorWorkMode.DigitalSensor ? determineWork.SelectedIndex - MotorSensor.WorkTypeNames.Length - countDrt : -1;

            // With index 0 selected, the work/idle group is disabled and reset to index 0, which
            // runs DetermineWorkModeTypeSelectedIndexChanged if the index changes.
            workIdleGroupBox.Enabled = determineWork.SelectedIndex > 0;
            if (!workIdleGroupBox.Enabled)
                determineWorkModeType.SelectedIndex = 0;

            OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Tells the user the chosen item cannot be used, naming it from the list's current text,
        /// and falls back to the first item.
        /// </summary>
        private static void CannotUse(ListControl sender)
        {
            MessageBox.Show(string.Format(Resources.MotorSensorSettings_CannotUse_NotSetted, sender.Text), Resources.MotorSensorSettings_CannotUse_Sensor);
            sender.SelectedIndex = 0;
        }

        /// <summary>
        /// Only fuel calculation and tachometer modes need a sensor of that type in the profile;
        /// every other mode is accepted.
        /// </summary>
        private bool IsSelectedSensorExists(MotorSensorWorkMode mode)
        {
            switch (mode)
            {
                case MotorSensorWorkMode.FuelCalculationSensor:
                    return _terminal.Profile.Sensors.GetSensor<FuelCalculationSesnor>() != null;
                case MotorSensorWorkMode.TachometerSensor:
                    return _terminal.Profile.Sensors.GetSensor<TachometerSensor>() != null;
            }

            return true;
        }

        /// <summary>
        /// Resizes the work/idle group for the limitation panel and keeps the engine data button 9
        /// pixels below it. Example: with the group at Y = 100 and the panel shown, the button
        /// moves to 100 + 9 + 95 = 204.
        /// </summary>
        private void SetWorkModeLimitationVisiblity(bool visible)
        {
            workModeLimitationPanel.Visible = visible;
            workIdleGroupBox.Height = visible ? WorkIdleMaxHeight : WorkIdleMinHeight;
            btnEngineData.Location = new System.Drawing.Point(btnEngineData.Location.X, workIdleGroupBox.Location.Y + DistanceBetweenGroups + workIdleGroupBox.Height);
        }

        /// <summary>
        /// Stores the limitation value when the box loses focus; text that does not parse as a
        /// double in the current culture is stored as 0.
        /// </summary>
        private void LimitationValueLeave(object sender, EventArgs e)
        {
            double value;
            double.TryParse(limitationValue.Text, out value);
            _sensor.LimitationValue = value;

            OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Opens the engine data dialog on the vehicle's engine data; without a vehicle the button
        /// does nothing.
        /// </summary>
        private void BtnEngineDataClick(object sender, EventArgs e)
        {
            if (_hasVehicle)
            {
                var engineSettings = new EngineDataSettings(_terminal.Vehicle.Params.EngineData);
                engineSettings.ShowDialog();
            }
        }

        /// <summary>
        /// Same parsing rule as LimitationValueLeave, applied to the minimum value.
        /// </summary>
        private void MinValueLeave(object sender, EventArgs e)
        {
            double value;
            double.TryParse(minValue.Text, out value);
            _sensor.MinValue = value;

            OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// CheckedChanged fires both when a button loses the check and when it gains it, so only
        /// the newly checked button acts. Special and diesel electric station enable the work/idle
        /// list, and Transport disables it.
        /// </summary>
        private void RbSpecialCheckedChanged(object sender, EventArgs e)
        {
            if (_hasVehicle && rbSpecial.Checked)
            {
                _terminal.Vehicle.Params.EngineData.VehicleType = VehicleType.Special;
                OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.VehicleParamsChanged));

                EnableWorkModeType(true);
            }
        }

        private void RbTransportCheckedChanged(object sender, EventArgs e)
        {
            if (_hasVehicle && rbTransport.Checked)
            {
                _terminal.Vehicle.Params.EngineData.VehicleType = VehicleType.Transport;
                OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.VehicleParamsChanged));

                EnableWorkModeType(false);
            }
        }

        private void RbDesCheckedChanged(object sender, EventArgs e)
        {
            if (_hasVehicle && rbDES.Checked)
            {
                _terminal.Vehicle.Params.EngineData.VehicleType = VehicleType.DiselElectroStation;
                OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.VehicleParamsChanged));

                EnableWorkModeType(true);
            }
        }

        /// <summary>
        /// Disabling first selects index 0, which fires DetermineWorkModeTypeSelectedIndexChanged
        /// and, outside init, stores that mode on the sensor; enabling leaves the selection as it
        /// is.
        /// </summary>
        private void EnableWorkModeType(bool enable)
        {
            if (!enable) 
                determineWorkModeType.SelectedIndex = 0;

            determineWorkModeType.Enabled = enable;
        }

        /// <summary>
        /// Released by the Dispose override in the designer part of this class when it is not null.
        /// </summary>
        private IContainer components = null;
    }
}
