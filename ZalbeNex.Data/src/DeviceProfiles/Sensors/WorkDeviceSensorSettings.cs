/*
 * Edits one WorkDeviceSensor in place through a settings panel. The constructor fills the
 * digital-input list from the given collection and the work-type list, then pads the sensor's
 * InfoWorkDevice list and shows the stored values through SetSettings. Each work type keeps its
 * own width and norm in an InfoWorkDevice entry. The combo and text handlers find the entry whose
 * WorkType matches the sensor's current WorkType, write the edited value there and copy it onto
 * the sensor. Every handler then raises OnVehicleChanged with SensorChanged, so listeners hear of
 * each edit.
 */
using System;
using System.Globalization;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Properties;
using ZalbeNex.Data.Vehicles;
using Telerik.WinControls.UI;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    public partial class WorkDeviceSensorSettings : SensorSettingsBase
    {
        /// <summary>
        /// The sensor being edited; every handler writes straight into it, so changes land on it as
        /// they are made.
        /// </summary>
        private readonly WorkDeviceSensor _sensor;
        /// <summary>
        /// digitalSensors only supplies display names; the Din chosen later is a position in this
        /// collection's enumeration order.
        /// </summary>
        public WorkDeviceSensorSettings(WorkDeviceSensor sensor, DigitalSensorCollection digitalSensors)
        {
            InitializeComponent();

            _sensor = sensor;

            // Clearing drops the items the designer loaded from resources, so the list holds only
            // the names added below.
            dinComboBox.Items.Clear();
            foreach (DigitalSensor digitalSensor in digitalSensors)
            {
                dinComboBox.Items.Add(digitalSensor.Name);
            }

            // The handlers cast the combo index straight to WorkDeviceSensorType and back, so the
            // code relies on item i standing for enum value i; any new item has to keep that
            // order.
            sensorTypeComboBox.Items.Clear();
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Plow, WorkDeviceSensorType.Plow));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Harrow, WorkDeviceSensorType.Harrow));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Seeder, WorkDeviceSensorType.Seeder));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Sprinkler, WorkDeviceSensorType.Sprinkler));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Soil, WorkDeviceSensorType.Soil));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Grain, WorkDeviceSensorType.Grain));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Propash, WorkDeviceSensorType.Propash));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Picker, WorkDeviceSensorType.Picker));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Discing, WorkDeviceSensorType.Discing));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_PlantingPotatoes, WorkDeviceSensorType.PlantingPotatoes));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Chizelevanie, WorkDeviceSensorType.Chizelevanie));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Cultivation, WorkDeviceSensorType.Cultivation));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Pressing, WorkDeviceSensorType.Pressing));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Tedding, WorkDeviceSensorType.Tedding));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Prikatovanie, WorkDeviceSensorType.Prikatovanie));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_Mowing, WorkDeviceSensorType.Mowing));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_MowingWithRefinement, WorkDeviceSensorType.MowingWithRefinement));
            sensorTypeComboBox.Items.Add(new ListItem(Resources.WorkDeviceSensor_SelectionOfGrinding, WorkDeviceSensorType.SelectionOfGrinding));

            // The Find calls in SetSettings and the handlers run on this list, so it must exist
            // before they do.
            if (_sensor.InfoWorkDevice == null)
            {
                _sensor.InfoWorkDevice = new System.Collections.Generic.List<InfoWorkDevice>();
            }

            // An empty list gets one entry for each of the 18 types, with only WorkType set, in
            // the same order as the combo. The result has 18 entries, so the 9-entry branch below
            // does not also run.
            if (_sensor.InfoWorkDevice.Count == 0)
            {
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Plow });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Harrow });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Seeder });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Sprinkler });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Soil });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Grain });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Propash });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Picker });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.Discing });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice() { WorkType = WorkDeviceSensorType.PlantingPotatoes });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Chizelevanie });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Cultivation });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Pressing });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Tedding });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Prikatovanie });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Mowing });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.MowingWithRefinement });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.SelectionOfGrinding });
            }

            // A list of exactly 9 entries gains the nine later types and reaches 18. Its first
            // nine are taken to be Plow through Discing. A list of any other length is left as it
            // is.
            if (_sensor.InfoWorkDevice.Count == 9)
            {
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.PlantingPotatoes });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Chizelevanie });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Cultivation });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Pressing });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Tedding });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Prikatovanie });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.Mowing });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.MowingWithRefinement });
                _sensor.InfoWorkDevice.Add(new InfoWorkDevice { WorkType = WorkDeviceSensorType.SelectionOfGrinding });
            }

            // Runs after the list is complete, because SetSettings looks up the entry for the
            // sensor's current WorkType.
            SetSettings(_sensor);
        }

        /// <summary>
        /// The designer has already wired the change handlers. Setting SelectedIndex or Text here
        /// therefore fires them when the value differs, and they write back to _sensor and raise
        /// OnVehicleChanged.
        /// </summary>
        private void SetSettings(WorkDeviceSensor sensor)
        {
            // Din is used directly as a list position; ComboBox throws ArgumentOutOfRangeException
            // if it is below -1 or not less than the item count.
            dinComboBox.SelectedIndex = sensor.Din;
            var infoWorkDevice = sensor.InfoWorkDevice.Find(p => (p.WorkType == sensor.WorkType));

            // ToString follows the current culture. In a dot-decimal culture 1.5 shows as "1.5",
            // and WidthToolsTextChanged turns it into "1,5" and parses it back to 1.5.
            this.widthTools.Text = infoWorkDevice.WidthTools.ToString();
            normSpent.Text = infoWorkDevice.NormSpent.ToString();
            // Set last: its handler reloads both boxes from the entry for WorkType, which is the
            // same entry read above.
            sensorTypeComboBox.SelectedIndex = (int)sensor.WorkType;
        }

        private void DinComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored as the position in the digital sensor collection passed to the constructor.
            _sensor.Din = dinComboBox.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        private void SensorTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // WorkType is updated before the boxes are refilled. The TextChanged handlers fired by
            // those assignments then find the new type's entry; in the other order they would
            // store the shown values into the previous type's entry.
            _sensor.WorkType = (WorkDeviceSensorType)sensorTypeComboBox.SelectedIndex;

            var infoWorkDevice = _sensor.InfoWorkDevice.Find(p => (p.WorkType == _sensor.WorkType));
            _sensor.WidthTools = infoWorkDevice.WidthTools;

            widthTools.Text = infoWorkDevice.WidthTools.ToString();
            normSpent.Text = infoWorkDevice.NormSpent.ToString();

            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Text that does not parse, such as an empty box, leaves the stored width unchanged, but
        /// the change event is still raised.
        /// </summary>
        private void WidthToolsTextChanged(object sender, EventArgs e)
        {
            RadTextBox radTextBox = (RadTextBox)sender;
            // Dots become commas, so both keys give the same separator. The text is parsed with
            // the comma as the decimal mark, whatever the current culture. Assigning Text here
            // re-enters this handler, and the nested pass has no dots
            // left to replace.
            radTextBox.Text = radTextBox.Text.Replace('.', ',');
            // Looks up the entry for the type currently selected in sensorTypeComboBox.
            var infoWorkDevice = _sensor.InfoWorkDevice.Find(p => (p.WorkType == _sensor.WorkType));
            string[] textWidthTools = radTextBox.Text.Split(new char[] { ',' });

            // A lone comma stays in the box unparsed, so the user can go on to type, for example,
            // ",5".
            if (radTextBox.Text != ",")
            {
                float value;
                // Three parts mean two commas, and the last one is dropped: "1,5," becomes "1,5"
                // and parses as 1.5.
                if (textWidthTools.Length == 3)
                {
                    // Two commas from the middle of a number are also merged: "1,2,3" becomes
                    // "1,23" and parses as 1.23. The assignment re-enters this handler with two
                    // parts, which stores the value; this outer pass then parses the same text
                    // again.
                    int index = radTextBox.Text.LastIndexOf(',');
                    radTextBox.Text = radTextBox.Text.Remove(index, 1);

                    if (TryParseValue(radTextBox.Text, out value))
                    {
                        infoWorkDevice.WidthTools = value;
                        _sensor.WidthTools = infoWorkDevice.WidthTools;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(radTextBox.Text))
                {
                    // A blank box skips parsing, so clearing it keeps the previous stored width.
                    if (TryParseValue(radTextBox.Text, out value))
                    {
                        infoWorkDevice.WidthTools = value;
                        _sensor.WidthTools = infoWorkDevice.WidthTools;
                    }
                }
            }

            // Puts the caret after the last character once Text has been reassigned, so typing
            // continues at the end.
            radTextBox.SelectionStart = radTextBox.Text.Length;
            // Raised on every text change, whether or not a value was stored.
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Applies the same steps as WidthToolsTextChanged to NormSpent, again in the entry for the
        /// current work type.
        /// </summary>
        private void NormSpent_TextChanged(object sender, EventArgs e)
        {
            RadTextBox radTextBox = (RadTextBox)sender;
            // The same dot-to-comma step as WidthToolsTextChanged; the nested call from this
            // assignment finds no dots left.
            radTextBox.Text = radTextBox.Text.Replace('.', ',');
            var infoWorkDevice = _sensor.InfoWorkDevice.Find(p => (p.WorkType == _sensor.WorkType));
            string[] textWidthTools = radTextBox.Text.Split(new char[] { ',' });

            if (radTextBox.Text != ",")
            {
                float value;
                // For example, "2,5," loses its trailing comma and becomes "2,5", which parses as
                // 2.5.
                if (textWidthTools.Length == 3)
                {
                    int index = radTextBox.Text.LastIndexOf(',');
                    radTextBox.Text = radTextBox.Text.Remove(index, 1);

                    if (TryParseValue(radTextBox.Text, out value))
                    {
                        infoWorkDevice.NormSpent = value;
                        _sensor.NormSpent = infoWorkDevice.NormSpent;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(radTextBox.Text))
                {
                    if (TryParseValue(radTextBox.Text, out value))
                    {
                        infoWorkDevice.NormSpent = value;
                        _sensor.NormSpent = infoWorkDevice.NormSpent;
                    }
                }
            }

            radTextBox.SelectionStart = radTextBox.Text.Length;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Parses with a comma decimal separator, whatever the thread culture. NumberStyles.Float
        /// allows surrounding whitespace, a leading sign and an exponent, but no thousands
        /// grouping. So "1,5" gives 1.5, while "1.5" fails; the handlers replace dots before
        /// calling this.
        /// </summary>
        private static bool TryParseValue(string text, out float value)
        {
            NumberFormatInfo format = new NumberFormatInfo { NumberDecimalSeparator = "," };
            return float.TryParse(text, NumberStyles.Float, format, out value);
        }

        /// <summary>
        /// Setting Handled drops the keystroke. Only digits, comma, dot and character 8 (backspace)
        /// get through, so a minus sign or an exponent letter cannot be typed.
        /// </summary>
        private void Number_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (!Char.IsDigit(e.KeyChar) && e.KeyChar != ',' && e.KeyChar != '.' && e.KeyChar != 8)
            {
                e.Handled = true;
            }
        }
    }
}
