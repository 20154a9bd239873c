/*
 * Edits one fuel-calculation sensor through up to sixteen input rows, each a panel holding an
 * enable box, a port combo, a coefficient spinner, an invert box, a calibration button and add and
 * delete buttons. The constructor fills the port combos with the analog sensor names and makes
 * sure the sensor has an input list and an Id. It then pushes the sensor's values into the
 * controls. From then on, each handler takes its row number from the digits in the sending
 * control's name and writes the change straight into AinCollection at that number minus one. Row 1
 * changes are also copied into the sensor's single-input fields. The density box and its check box
 * edit Density and IsCalulateDensity on the same sensor object.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Derives from SensorSettingsBase, whose OnVehicleChanged is raised by the port and
    /// coefficient handlers with the terminal's vehicle.
    /// </summary>
    public class FuelCalculationSensorSettings : SensorSettingsBase
    {
        /// <summary>
        /// The sensor being edited; every handler writes into this object as soon as a control
        /// changes, and the control has no separate apply step.
        /// </summary>
        private readonly FuelCalculationSesnor _sensor;
        /// <summary>
        /// Used for its Vehicle in change events and passed to FuelSensorForm when a row is
        /// calibrated.
        /// </summary>
        private readonly Terminal _terminal;

        public FuelCalculationSensorSettings(Terminal terminal, FuelCalculationSesnor sensor, AnalogSensorCollection analogSensors)
        {
            // Must run first, because every control field below is null until the designer code
            // creates it.
            InitializeComponent();

            _sensor = sensor;
            _terminal = terminal;

            // Only the first combo box is cleared; the others are filled once, so the control must
            // not be reused with a second collection.
            adcComboBox1.Items.Clear();
            // Every combo receives the same names in the same order, so a combo index means the
            // same analog sensor in every row and can be stored directly as AIN.
            foreach (AnalogSensor analogSensor in analogSensors)
            {
                adcComboBox1.Items.Add(analogSensor.Name);
                adcComboBox2.Items.Add(analogSensor.Name);
                adcComboBox3.Items.Add(analogSensor.Name);
                adcComboBox4.Items.Add(analogSensor.Name);
                adcComboBox5.Items.Add(analogSensor.Name);
                adcComboBox6.Items.Add(analogSensor.Name);
                adcComboBox7.Items.Add(analogSensor.Name);
                adcComboBox8.Items.Add(analogSensor.Name);
                adcComboBox9.Items.Add(analogSensor.Name);
                adcComboBox10.Items.Add(analogSensor.Name);
                adcComboBox11.Items.Add(analogSensor.Name);
                adcComboBox12.Items.Add(analogSensor.Name);
                adcComboBox13.Items.Add(analogSensor.Name);
                adcComboBox14.Items.Add(analogSensor.Name);
                adcComboBox15.Items.Add(analogSensor.Name);
                adcComboBox16.Items.Add(analogSensor.Name);
            }

            // A sensor with no inputs gets one built from the single-input fields DIN0 and K, so
            // every handler can index AinCollection[0].
            if (sensor.AinCollection == null)
            {
                sensor.AinCollection = new System.Collections.Generic.List<DrtInput>();
                // Enable = true matches chbAin1, which the designer creates already checked.
                sensor.AinCollection.Add(new DrtInput { AIN = sensor.DIN0, K = sensor.K, Enable = true});
            }
            else if(sensor.AinCollection.Count == 0)
            {
                sensor.AinCollection.Add(new DrtInput { AIN = sensor.DIN0, K = sensor.K, Enable = true});
            }
            // A new sensor receives an identity here so it can be told apart once it is written
            // back.
            if(sensor.Id == Guid.Empty)
            {
                sensor.Id = Guid.NewGuid();
            }
            // Runs after the list is guaranteed non-empty; setting control values fires their
            // change handlers, which write the same values back into the sensor.
            SetSettings(sensor);
        }

        /// <summary>
        /// Shows one panel per input in order; only the last shown row keeps its add and delete
        /// buttons, which the add and delete handlers keep true later.
        /// </summary>
        private void SetSettings(FuelCalculationSesnor s)
        {
            // Assigning Text runs txtBoxDensity_Changed, which rewrites the text and parses it
            // back into Density.
            txtBoxDensity.Text = _sensor.Density.ToString();
            // CheckedChanged fires only when the value differs from the current state, and that
            // handler is what shows or hides the density box and label.
            checkBoxDensity.Checked = _sensor.IsCalulateDensity;
            // i is 0-based over AinCollection while the control names are 1-based, hence i + 1 in
            // every lookup.
            for(var i = 0; i < s.AinCollection.Count; ++i)
            {
                // Find searches all children because the row panels sit inside InputsPanel; with
                // more than sixteen entries no "panel17" exists, and the [0] index throws.
                var panel = (Panel)this.Controls.Find("panel" + (i + 1), true)[0];
                panel.Visible = true;
                // With three entries, rows 1 and 2 lose their buttons and row 3 keeps them.
                if(s.AinCollection.Count - 1 != i)
                {
                    var buttonAdd = (Button)this.Controls.Find("btnAddAin" + (i + 1), true)[0];
                    var buttonDelete = (Button)this.Controls.Find("btnDeleteAin" + (i + 1), true)[0];
                    buttonDelete.Visible = false;
                    buttonAdd.Visible = false;
                }
                var checkBox = (CheckBox)(this.Controls.Find("chbAin" + (i + 1), true))[0];
                var adcCombobox = (ComboBox)this.Controls.Find("adcComboBox"+(i+1), true)[0];
                var nudK = (NumericUpDown)this.Controls.Find("nudK"+(i+1), true)[0];
                var checkBoxInvert = (CheckBox)this.Controls.Find("chBInvert" + (i+1), true)[0];

                // When the value changes, ChbAinChecked_Changed runs, sets the row's enabled state
                // and writes Enable back.
                checkBox.Checked = s.AinCollection[i].Enable;
                // AIN is used as a combo index; one that is not below the number of analog
                // sensors listed leaves no port selected.
                if (s.AinCollection[i].AIN < adcCombobox.Items.Count)
                    adcCombobox.SelectedIndex = s.AinCollection[i].AIN;
                // K must lie within the spinner's range (0 to 10,000,000, three decimals), or
                // setting Value throws.
                nudK.Value = (decimal)s.AinCollection[i].K;
                // Fires chBInvert_Changed when the value changes, which stores the same flag back.
                checkBoxInvert.Checked = s.AinCollection[i].Invert;
            }
        }

        /// <summary>
        /// Opens FuelSensorForm for the row's port and, on OK, copies the form's K into that row's
        /// spinner and entry.
        /// </summary>
        private void CalibrButtonClick(object sender, EventArgs e)
        {        
            FuelSensorForm form;
            // The constructor leaves the list non-empty, so the first branch is the usual one.
            if (_sensor.AinCollection != null && _sensor.AinCollection.Count > 0)
            {
                // Counts the row-number digits, e.g. two for "calibrBtn12", so Substring takes
                // exactly those characters.
                int count = ((Button)sender).Name.Count(char.IsDigit);
                // The input number is read from the button name after the 9-character prefix
                // "calibrBtn", so "calibrBtn12" gives 12; it is 1-based while AinCollection is
                // 0-based.
                var i = int.Parse(((Button)sender).Name.Substring(9, count));
                // The form receives the row's stored port index, so row 3 calibrates the port
                // chosen in adcComboBox3.
                form = new FuelSensorForm(_terminal, _sensor.AinCollection[i - 1].AIN);
            }
            else
            {
                // Without an input list, calibration falls back to DIN0; the OK branch then parses
                // the button name the same way.
                form = new FuelSensorForm(_terminal, _sensor.DIN0);
            }
            // Only an OK result applies anything; cancelling leaves the spinner and sensor
            // untouched.
            if (form.ShowDialog() == DialogResult.OK)
            {
				int count = ((Button)sender).Name.Count(char.IsDigit);
                var i = int.Parse(((Button)sender).Name.Substring(9, count));
                // The parsed number is 1-based, matching the suffix of the row's spinner name.
                var nudK = (NumericUpDown)this.Controls.Find("nudK"+i, true)[0];
                // Setting the spinner also fires nudK_ValueChanged, which already stores K and
                // raises the vehicle change event.
                nudK.Value = (decimal)form.K;
                if (_sensor.AinCollection != null && _sensor.AinCollection.Count > 0)
                {
                    _sensor.AinCollection[i - 1].K = form.K;
                    // Input 1 is mirrored into the sensor's single-input field K; the same
                    // mirroring for DIN0 and K is done in the combo and spinner handlers.
                    if (i == 1)
                    {
                        _sensor.K = form.K;
                    }
                }
                else
                {
                    // In the fallback only the single-input K is updated.
                    _sensor.K = form.K;
                }
            }
        }

        /// <summary>
        /// Runs for user picks and for the SelectedIndex assignments in SetSettings and
        /// AddAinBtn_Click, so the entry at i - 1 must already exist whenever a selection is set.
        /// </summary>
        private void AdcComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int count = ((ComboBox)sender).Name.Count(char.IsDigit);
            // Skips the 11-character prefix "adcComboBox"; renaming any control breaks this
            // parsing, and the digit count assumes no other digits appear in the name.
            var i = int.Parse(((ComboBox)sender).Name.Substring(11, count));
            // SelectedIndex is the position in the analog sensor list built in the constructor.
            _sensor.AinCollection[i - 1].AIN = ((ComboBox)sender).SelectedIndex;
            if(i == 1)
            {
                _sensor.DIN0 = ((ComboBox)sender).SelectedIndex;
            }
            // Only AIN and K changes are reported to the vehicle; the enable and invert handlers
            // only update the sensor.
            OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Raised for user edits, for SetSettings and AddAinBtn_Click assignments, and for
        /// calibration results.
        /// </summary>
        private void nudK_ValueChanged(object sender, EventArgs e)
        {
            int count = ((NumericUpDown)sender).Name.Count(char.IsDigit);
            // Skips the 4-character prefix "nudK", so "nudK3" maps to AinCollection[2].
            var i = int.Parse(((NumericUpDown)sender).Name.Substring(4, count));
            // The decimal spinner value is cast to double, e.g. 200.000 becomes 200.0.
            _sensor.AinCollection[i - 1].K = (double) ((NumericUpDown) sender).Value;
            if (i == 1)
            {
                _sensor.K = (double) ((NumericUpDown) sender).Value;
            }
            OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Keeps a row's other controls usable only while the row is enabled.
        /// </summary>
        private void ChbAinChecked_Changed(object sender, EventArgs e)
        {
            int count = ((CheckBox)sender).Name.Count(char.IsDigit);
            // Skips the 6-character prefix "chbAin"; the invert box's prefix "chBInvert" differs
            // only in case and length, so the two parsers are not interchangeable.
            var i = int.Parse(((CheckBox)sender).Name.Substring(6, count));
            // Looks the check box up by name; it is the same control as sender.
            var chbAin = (CheckBox)this.Controls.Find("chbAin" + i, true)[0];
            var calibrBtn = (Button)this.Controls.Find("calibrBtn" + i, true)[0];
            // Disabling a row also disables its calibration, coefficient, invert and input
            // controls, but the entry stays in the list.
            calibrBtn.Enabled = chbAin.Checked;
            var nudk = (NumericUpDown)this.Controls.Find("nudK" + i, true)[0];
            nudk.Enabled = chbAin.Checked;
            var checkBoxInvert = (CheckBox)this.Controls.Find("chBInvert" + i, true)[0];
            checkBoxInvert.Enabled = chbAin.Checked;
            var combobox = (ComboBox) this.Controls.Find("adcComboBox" + i, true)[0];
            combobox.Enabled = chbAin.Checked;
            _sensor.AinCollection[i - 1].Enable = chbAin.Checked;
        }

        /// <summary>
        /// Stores the row's invert flag; no vehicle change is raised here.
        /// </summary>
        private void chBInvert_Changed(object sender, EventArgs e)
        {
            int count = ((CheckBox)sender).Name.Count(char.IsDigit);
            // Skips the 9-character prefix "chBInvert", so "chBInvert16" gives 16.
            var i = int.Parse(((CheckBox)sender).Name.Substring(9, count));
            var chbInvert = (CheckBox) this.Controls.Find("chBInvert" + i, true)[0];
            _sensor.AinCollection[i - 1].Invert = chbInvert.Checked;
        }

        private void AddAinBtn_Click(object sender, EventArgs e)
        {
            int count = ((Button)sender).Name.Count(char.IsDigit);
            // Skips the 9-character prefix "btnAddAin"; only the last visible row shows its add
            // button, so the new row is always appended at index i.
            var i = int.Parse(((Button)sender).Name.Substring(9, count));
            // The current last row gives up its add and delete buttons so that only the new row
            // carries them.
            var addBtn = this.Controls.Find("btnAddAin"+i, true)[0];
            addBtn.Visible = false;
            var deleteBtn = this.Controls.Find("btnDeleteAin" + i, true)[0];
            deleteBtn.Visible = false;
            // i now names the new row; clicking btnAddAin3 shows panel4 and appends the entry that
            // becomes AinCollection[3].
            i++;
            var panelCur = this.Controls.Find("panel"+i, true)[0];
            panelCur.Visible = true;
            // Panels tagged "true" have not yet been shown; the first time one appears it is
            // shifted up by the current scroll offset so it lines up with the scrolled rows, and
            // its tag is then set to "false" so the shift happens only once.
            var shiftByScroll = (string)panelCur.Tag; //Used for workaround
            if(shiftByScroll == "true")
            {
                panelCur.Top -= InputsPanel.VerticalScroll.Value;
            }
            // From the fifth row on, the list scrolls to the bottom so the new row is in view; the
            // extra 72 pixels are clamped to Maximum.
            if(i >= 5)
            {
                InputsPanel.VerticalScroll.Value = InputsPanel.VerticalScroll.Maximum;
                InputsPanel.VerticalScroll.Value = Math.Min(InputsPanel.VerticalScroll.Value + 72, InputsPanel.VerticalScroll.Maximum);
            }
            // New inputs start disabled with K = 200 and AIN 0; the entry must be added before the
            // controls are set, because their change handlers write back into AinCollection[i-1].
            _sensor.AinCollection.Add(new DrtInput{K = 200});
            // Controls of the newly shown row, looked up after i was advanced.
            var chbAin = (CheckBox) this.Controls.Find("chbAin" + i, true)[0];
            var combobox = (ComboBox) this.Controls.Find("adcComboBox" + i, true)[0];
            var nudk = (NumericUpDown) this.Controls.Find("nudK" + i, true)[0];
            var chBInvert = (CheckBox) this.Controls.Find("chBInvert" + i, true)[0];
            // A fresh entry has Enable false, so a row that starts unchecked raises no change
            // event here.
            chbAin.Checked = _sensor.AinCollection[i-1].Enable;
            if (_sensor.AinCollection[i-1].AIN < combobox.Items.Count)
                combobox.SelectedIndex = _sensor.AinCollection[i-1].AIN;
            // K = 200 becomes 200.000, inside the spinner's range.
            nudk.Value = (decimal)_sensor.AinCollection[i-1].K;
            chBInvert.Checked = _sensor.AinCollection[i-1].Invert;
            // Set only after the scroll shift above has read the tag.
            panelCur.Tag = "false";
        }

        /// <summary>
        /// Hides the last row and removes its entry, making the row before it the last one.
        /// </summary>
        private void DeleteAin_Click(object sender, EventArgs e)
        {
            int count = ((Button)sender).Name.Count(char.IsDigit);
            // Skips the 12-character prefix "btnDeleteAin"; "btnDeleteAin3" gives i = 3, which
            // hides panel3 and then, after decrementing, removes AinCollection[2].
            var i = int.Parse(((Button)sender).Name.Substring(12, count));
            var panelCur = this.Controls.Find("panel" + i, true)[0];
            panelCur.Visible = false;
            i--;
            // Row 1 never gets its delete button back, so at least one input always remains.
            if(i != 1)
            {
                // The row above becomes the last row and gets its delete button back.
                var deleteBtn = this.Controls.Find("btnDeleteAin" + i, true)[0];
                deleteBtn.Visible = true;
            }
            // Its add button is restored in every case, including row 1.
            var addBtn = this.Controls.Find("btnAddAin" + i, true)[0];
            addBtn.Visible = true;
            // After the decrement, i equals the 0-based index of the hidden row, so this removes
            // the last entry and keeps the list aligned with the visible panels.
            _sensor.AinCollection.RemoveAt(i);
        }

        /// <summary>
        /// Subscribed to Load in InitializeComponent; all setup is done in the constructor, and the
        /// body is empty.
        /// </summary>
        private void FuelCalculationSensorSettings_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Normalizes the density text and parses it into Density on each edit.
        /// </summary>
        private void txtBoxDensity_Changed(object sender, EventArgs e)
        {
            // Both separators are normalized to a comma, so parsing relies on a culture whose
            // decimal separator is a comma.
            txtBoxDensity.Text = txtBoxDensity.Text.Replace('.', ',');
            // "12,5" splits into two parts and "12" into one; a count of three means two commas.
            var array = txtBoxDensity.Text.Split(',');
            // A lone comma is left unparsed so the user can keep typing.
            if (txtBoxDensity.Text != ",")
            {
                // Three parts means a second comma was just typed; the first comma is removed,
                // e.g. "1,2,3" becomes "12,3".
                if (array.Length == 3)
                {
                    var index = txtBoxDensity.Text.IndexOf(',');
                    // Assigning Text here can re-enter this handler; the nested pass finds the
                    // text already normalized.
                    txtBoxDensity.Text = txtBoxDensity.Text.Remove(index, 1);
                    if (txtBoxDensity.Text != ",")
                    {
                        // The comma check is repeated because removing the first comma from ",,"
                        // leaves ",".
                        _sensor.Density = Double.Parse(txtBoxDensity.Text);
                    }
                }
                else
                {
                    // Empty text, e.g. after deleting every character, leaves Density at its last
                    // parsed value.
                    if (!String.IsNullOrWhiteSpace(txtBoxDensity.Text))
                    {
                        // Keeps at most three fractional digits; "0,8505" loses its last character
                        // to become "0,850".
                        if (array.Count() > 1 && array[1].Length > 3)
                        {
                            // Only the last character is dropped, which is the digit just typed
                            // when the caret is at the end.
                            txtBoxDensity.Text = txtBoxDensity.Text.Remove(txtBoxDensity.Text.Length - 1);
                        }
                        _sensor.Density = Double.Parse(txtBoxDensity.Text);
                    }
                }
            }
            // Rewriting Text moves the caret to the start, so it is put back at the end.
            txtBoxDensity.SelectionStart = txtBoxDensity.Text.Length;
        }

        /// <summary>
        /// Filters typed characters before they reach TextChanged.
        /// </summary>
        private void txtBoxDensity_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Allows digits, comma, point and backspace (code 8); all other keys are swallowed.
            if (!(char.IsDigit(e.KeyChar) || e.KeyChar == ',' || e.KeyChar == '.') && e.KeyChar != 8)
            {
                // Handled = true keeps the character out of the box.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Shows the density input only while density calculation is switched on.
        /// </summary>
        private void checkBoxDensity_CheckedChanged(object sender, EventArgs e)
        {
            // Hiding the box does not clear Density; only the flag changes.
            txtBoxDensity.Visible = checkBoxDensity.Checked;
            labelDensity.Visible = checkBoxDensity.Checked;
            // Written after the visibility changes so the flag and the visible state always agree.
            _sensor.IsCalulateDensity = checkBoxDensity.Checked;
        }

        /// <summary>
        /// Disposes the designer container, then lets the base class release its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null unless the designer adds non-visual components, hence the
            // check.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Row 1's port combo; its selection is also copied into DIN0.
        /// </summary>
        private ComboBox adcComboBox1;
        private Button calibrBtn1;
        private NumericUpDown nudK1;
        private Label labelkImp1;
        /// <summary>
        /// Scrolling container for the sixteen row panels; AddAinBtn_Click reads and sets its
        /// vertical scroll offset.
        /// </summary>
        private Panel InputsPanel;
        /// <summary>
        /// Each row panel holds controls whose names end in the row number, which every handler
        /// parses; renaming one breaks that row.
        /// </summary>
        private Panel panel16;
        private ComboBox adcComboBox16;
        private Label label8;
        private NumericUpDown nudK16;
        private Button calibrBtn16;
        private Button btnDeleteAin16;
        private Button btnAddAin16;
        private CheckBox chBInvert16;
        private CheckBox chbAin16;
        private Panel panel15;
        private ComboBox adcComboBox15;
        private Label label9;
        private NumericUpDown nudK15;
        private Button calibrBtn15;
        private Button btnDeleteAin15;
        private Button btnAddAin15;
        private CheckBox chBInvert15;
        private CheckBox chbAin15;
        private Panel panel14;
        private ComboBox adcComboBox14;
        private Label label10;
        private NumericUpDown nudK14;
        private Button calibrBtn14;
        private Button btnDeleteAin14;
        private Button btnAddAin14;
        private CheckBox chBInvert14;
        private CheckBox chbAin14;
        private Panel panel13;
        private ComboBox adcComboBox13;
        private Label label11;
        private NumericUpDown nudK13;
        private Button calibrBtn13;
        private Button btnDeleteAin13;
        private Button btnAddAin13;
        private CheckBox chBInvert13;
        private CheckBox chbAin13;
        private Panel panel12;
        private ComboBox adcComboBox12;
        private Label label12;
        private NumericUpDown nudK12;
        private Button calibrBtn12;
        private Button btnDeleteAin12;
        private Button btnAddAin12;
        private CheckBox chBInvert12;
        private CheckBox chbAin12;
        private Panel panel11;
        private ComboBox adcComboBox11;
        private Label label13;
        private NumericUpDown nudK11;
        private Button calibrBtn11;
        private Button btnDeleteAin11;
        private Button btnAddAin11;
        private CheckBox chBInvert11;
        private CheckBox chbAin11;
        private Panel panel10;
        private ComboBox adcComboBox10;
        private Label label14;
        private NumericUpDown nudK10;
        private Button calibrBtn10;
        private Button btnDeleteAin10;
        private Button btnAddAin10;
        private CheckBox chBInvert10;
        private CheckBox chbAin10;
        private Panel panel9;
        private ComboBox adcComboBox9;
        private Label label15;
        private NumericUpDown nudK9;
        private Button calibrBtn9;
        private Button btnDeleteAin9;
        private Button btnAddAin9;
        private CheckBox chBInvert9;
        private CheckBox chbAin9;
        private Panel panel8;
        private ComboBox adcComboBox8;
        private Label label2;
        private NumericUpDown nudK8;
        private Button calibrBtn8;
        private Button btnDeleteAin8;
        private Button btnAddAin8;
        private CheckBox chbAin8;
        private Panel panel7;
        private ComboBox adcComboBox7;
        private Label label5;
        private NumericUpDown nudK7;
        private Button calibrBtn7;
        private Button btnDeleteAin7;
        private Button btnAddAin7;
        private CheckBox chBInvert7;
        private CheckBox chbAin7;
        private Panel panel6;
        private ComboBox adcComboBox6;
        private Label label6;
        private NumericUpDown nudK6;
        private Button calibrBtn6;
        private Button btnDeleteAin6;
        private Button btnAddAin6;
        private CheckBox chBInvert6;
        private CheckBox chbAin6;
        private Panel panel5;
        private ComboBox adcComboBox5;
        private Label label7;
        private NumericUpDown nudK5;
        private Button calibrBtn5;
        private Button btnDeleteAin5;
        private Button btnAddAin5;
        private CheckBox chBInvert5;
        private CheckBox chbAin5;
        private Panel panel3;
        private ComboBox adcComboBox3;
        private Label label21;
        private NumericUpDown nudK3;
        private Button calibrBtn3;
        private Button btnDeleteAin3;
        private Button btnAddAin3;
        private CheckBox chBInvert3;
        private CheckBox chbAin3;
        private Panel panel2;
        private ComboBox adcComboBox2;
        private Label label19;
        private NumericUpDown nudK2;
        private Button calibrBtn2;
        private Button btnDeleteAin2;
        private Button btnAddAin2;
        private CheckBox chBInvert2;
        private CheckBox chbAin2;
        private Button btnDeleteAin1;
        private Button btnAddAin1;
        private CheckBox chBInvert1;
        private CheckBox chbAin1;
        private CheckBox chBInvert8;
        private Panel panel4;
        private ComboBox adcComboBox4;
        private Label label16;
        private NumericUpDown nudK4;
        private Button calibrBtn4;
        private Button btnDeleteAin4;
        private Button btnAddAin4;
        private CheckBox chBInvert4;
        private CheckBox chbAin4;
        /// <summary>
        /// Row 1's panel; the designer tags it "true" like the other rows, although the scroll
        /// shift applies only to rows shown through AddAinBtn_Click.
        /// </summary>
        private Panel panel1;
        /// <summary>
        /// Density input, driven by txtBoxDensity_KeyPress and txtBoxDensity_Changed.
        /// </summary>
        private TextBox txtBoxDensity;
        /// <summary>
        /// Toggles density calculation and the visibility of txtBoxDensity and labelDensity.
        /// </summary>
        private CheckBox checkBoxDensity;
        private Label labelDensity;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FuelCalculationSensorSettings));
            this.adcComboBox1 = new System.Windows.Forms.ComboBox();
            this.calibrBtn1 = new System.Windows.Forms.Button();
            this.nudK1 = new System.Windows.Forms.NumericUpDown();
            this.labelkImp1 = new System.Windows.Forms.Label();
            this.InputsPanel = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.adcComboBox4 = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.nudK4 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn4 = new System.Windows.Forms.Button();
            this.btnDeleteAin4 = new System.Windows.Forms.Button();
            this.btnAddAin4 = new System.Windows.Forms.Button();
            this.chBInvert4 = new System.Windows.Forms.CheckBox();
            this.chbAin4 = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.chbAin1 = new System.Windows.Forms.CheckBox();
            this.chBInvert1 = new System.Windows.Forms.CheckBox();
            this.btnAddAin1 = new System.Windows.Forms.Button();
            this.btnDeleteAin1 = new System.Windows.Forms.Button();
            this.panel16 = new System.Windows.Forms.Panel();
            this.adcComboBox16 = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.nudK16 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn16 = new System.Windows.Forms.Button();
            this.btnDeleteAin16 = new System.Windows.Forms.Button();
            this.btnAddAin16 = new System.Windows.Forms.Button();
            this.chBInvert16 = new System.Windows.Forms.CheckBox();
            this.chbAin16 = new System.Windows.Forms.CheckBox();
            this.panel11 = new System.Windows.Forms.Panel();
            this.adcComboBox11 = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this.nudK11 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn11 = new System.Windows.Forms.Button();
            this.btnDeleteAin11 = new System.Windows.Forms.Button();
            this.btnAddAin11 = new System.Windows.Forms.Button();
            this.chBInvert11 = new System.Windows.Forms.CheckBox();
            this.chbAin11 = new System.Windows.Forms.CheckBox();
            this.panel15 = new System.Windows.Forms.Panel();
            this.adcComboBox15 = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.nudK15 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn15 = new System.Windows.Forms.Button();
            this.btnDeleteAin15 = new System.Windows.Forms.Button();
            this.btnAddAin15 = new System.Windows.Forms.Button();
            this.chBInvert15 = new System.Windows.Forms.CheckBox();
            this.chbAin15 = new System.Windows.Forms.CheckBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.adcComboBox3 = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.nudK3 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn3 = new System.Windows.Forms.Button();
            this.btnDeleteAin3 = new System.Windows.Forms.Button();
            this.btnAddAin3 = new System.Windows.Forms.Button();
            this.chBInvert3 = new System.Windows.Forms.CheckBox();
            this.chbAin3 = new System.Windows.Forms.CheckBox();
            this.panel14 = new System.Windows.Forms.Panel();
            this.adcComboBox14 = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.nudK14 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn14 = new System.Windows.Forms.Button();
            this.btnDeleteAin14 = new System.Windows.Forms.Button();
            this.btnAddAin14 = new System.Windows.Forms.Button();
            this.chBInvert14 = new System.Windows.Forms.CheckBox();
            this.chbAin14 = new System.Windows.Forms.CheckBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.adcComboBox13 = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nudK13 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn13 = new System.Windows.Forms.Button();
            this.btnDeleteAin13 = new System.Windows.Forms.Button();
            this.btnAddAin13 = new System.Windows.Forms.Button();
            this.chBInvert13 = new System.Windows.Forms.CheckBox();
            this.chbAin13 = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.adcComboBox2 = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.nudK2 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn2 = new System.Windows.Forms.Button();
            this.btnDeleteAin2 = new System.Windows.Forms.Button();
            this.btnAddAin2 = new System.Windows.Forms.Button();
            this.chBInvert2 = new System.Windows.Forms.CheckBox();
            this.chbAin2 = new System.Windows.Forms.CheckBox();
            this.panel12 = new System.Windows.Forms.Panel();
            this.adcComboBox12 = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.nudK12 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn12 = new System.Windows.Forms.Button();
            this.btnDeleteAin12 = new System.Windows.Forms.Button();
            this.btnAddAin12 = new System.Windows.Forms.Button();
            this.chBInvert12 = new System.Windows.Forms.CheckBox();
            this.chbAin12 = new System.Windows.Forms.CheckBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.adcComboBox10 = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.nudK10 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn10 = new System.Windows.Forms.Button();
            this.btnDeleteAin10 = new System.Windows.Forms.Button();
            this.btnAddAin10 = new System.Windows.Forms.Button();
            this.chBInvert10 = new System.Windows.Forms.CheckBox();
            this.chbAin10 = new System.Windows.Forms.CheckBox();
            this.panel9 = new System.Windows.Forms.Panel();
            this.adcComboBox9 = new System.Windows.Forms.ComboBox();
            this.label15 = new System.Windows.Forms.Label();
            this.nudK9 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn9 = new System.Windows.Forms.Button();
            this.btnDeleteAin9 = new System.Windows.Forms.Button();
            this.btnAddAin9 = new System.Windows.Forms.Button();
            this.chBInvert9 = new System.Windows.Forms.CheckBox();
            this.chbAin9 = new System.Windows.Forms.CheckBox();
            this.panel8 = new System.Windows.Forms.Panel();
            this.chBInvert8 = new System.Windows.Forms.CheckBox();
            this.adcComboBox8 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nudK8 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn8 = new System.Windows.Forms.Button();
            this.btnDeleteAin8 = new System.Windows.Forms.Button();
            this.btnAddAin8 = new System.Windows.Forms.Button();
            this.chbAin8 = new System.Windows.Forms.CheckBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.adcComboBox7 = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.nudK7 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn7 = new System.Windows.Forms.Button();
            this.btnDeleteAin7 = new System.Windows.Forms.Button();
            this.btnAddAin7 = new System.Windows.Forms.Button();
            this.chBInvert7 = new System.Windows.Forms.CheckBox();
            this.chbAin7 = new System.Windows.Forms.CheckBox();
            this.panel6 = new System.Windows.Forms.Panel();
            this.adcComboBox6 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.nudK6 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn6 = new System.Windows.Forms.Button();
            this.btnDeleteAin6 = new System.Windows.Forms.Button();
            this.btnAddAin6 = new System.Windows.Forms.Button();
            this.chBInvert6 = new System.Windows.Forms.CheckBox();
            this.chbAin6 = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.adcComboBox5 = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.nudK5 = new System.Windows.Forms.NumericUpDown();
            this.calibrBtn5 = new System.Windows.Forms.Button();
            this.btnDeleteAin5 = new System.Windows.Forms.Button();
            this.btnAddAin5 = new System.Windows.Forms.Button();
            this.chBInvert5 = new System.Windows.Forms.CheckBox();
            this.chbAin5 = new System.Windows.Forms.CheckBox();
            this.txtBoxDensity = new System.Windows.Forms.TextBox();
            this.checkBoxDensity = new System.Windows.Forms.CheckBox();
            this.labelDensity = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudK1)).BeginInit();
            this.InputsPanel.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK4)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK16)).BeginInit();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK11)).BeginInit();
            this.panel15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK15)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK3)).BeginInit();
            this.panel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK14)).BeginInit();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK13)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK2)).BeginInit();
            this.panel12.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK12)).BeginInit();
            this.panel10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK10)).BeginInit();
            this.panel9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK9)).BeginInit();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK8)).BeginInit();
            this.panel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK7)).BeginInit();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK6)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK5)).BeginInit();
            this.SuspendLayout();
            // 
            // adcComboBox1
            // 
            this.adcComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox1.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox1, "adcComboBox1");
            this.adcComboBox1.Name = "adcComboBox1";
            this.adcComboBox1.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // calibrBtn1
            // 
            resources.ApplyResources(this.calibrBtn1, "calibrBtn1");
            this.calibrBtn1.Name = "calibrBtn1";
            this.calibrBtn1.UseVisualStyleBackColor = true;
            this.calibrBtn1.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // nudK1
            // 
            this.nudK1.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK1, "nudK1");
            this.nudK1.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK1.Name = "nudK1";
            this.nudK1.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // labelkImp1
            // 
            resources.ApplyResources(this.labelkImp1, "labelkImp1");
            this.labelkImp1.Name = "labelkImp1";
            // 
            // InputsPanel
            // 
            resources.ApplyResources(this.InputsPanel, "InputsPanel");
            this.InputsPanel.Controls.Add(this.panel4);
            this.InputsPanel.Controls.Add(this.panel1);
            this.InputsPanel.Controls.Add(this.panel16);
            this.InputsPanel.Controls.Add(this.panel11);
            this.InputsPanel.Controls.Add(this.panel15);
            this.InputsPanel.Controls.Add(this.panel3);
            this.InputsPanel.Controls.Add(this.panel14);
            this.InputsPanel.Controls.Add(this.panel13);
            this.InputsPanel.Controls.Add(this.panel2);
            this.InputsPanel.Controls.Add(this.panel12);
            this.InputsPanel.Controls.Add(this.panel10);
            this.InputsPanel.Controls.Add(this.panel9);
            this.InputsPanel.Controls.Add(this.panel8);
            this.InputsPanel.Controls.Add(this.panel7);
            this.InputsPanel.Controls.Add(this.panel6);
            this.InputsPanel.Controls.Add(this.panel5);
            this.InputsPanel.Name = "InputsPanel";
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.adcComboBox4);
            this.panel4.Controls.Add(this.label16);
            this.panel4.Controls.Add(this.nudK4);
            this.panel4.Controls.Add(this.calibrBtn4);
            this.panel4.Controls.Add(this.btnDeleteAin4);
            this.panel4.Controls.Add(this.btnAddAin4);
            this.panel4.Controls.Add(this.chBInvert4);
            this.panel4.Controls.Add(this.chbAin4);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            this.panel4.Tag = "true";
            // 
            // adcComboBox4
            // 
            this.adcComboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox4.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox4, "adcComboBox4");
            this.adcComboBox4.Name = "adcComboBox4";
            this.adcComboBox4.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // nudK4
            // 
            this.nudK4.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK4, "nudK4");
            this.nudK4.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK4.Name = "nudK4";
            this.nudK4.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn4
            // 
            resources.ApplyResources(this.calibrBtn4, "calibrBtn4");
            this.calibrBtn4.Name = "calibrBtn4";
            this.calibrBtn4.UseVisualStyleBackColor = true;
            this.calibrBtn4.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin4
            // 
            this.btnDeleteAin4.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin4, "btnDeleteAin4");
            this.btnDeleteAin4.Name = "btnDeleteAin4";
            this.btnDeleteAin4.UseVisualStyleBackColor = true;
            this.btnDeleteAin4.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin4
            // 
            this.btnAddAin4.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin4, "btnAddAin4");
            this.btnAddAin4.Name = "btnAddAin4";
            this.btnAddAin4.UseVisualStyleBackColor = true;
            this.btnAddAin4.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert4
            // 
            resources.ApplyResources(this.chBInvert4, "chBInvert4");
            this.chBInvert4.Name = "chBInvert4";
            this.chBInvert4.UseVisualStyleBackColor = true;
            this.chBInvert4.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin4
            // 
            resources.ApplyResources(this.chbAin4, "chbAin4");
            this.chbAin4.Name = "chbAin4";
            this.chbAin4.UseVisualStyleBackColor = true;
            this.chbAin4.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.adcComboBox1);
            this.panel1.Controls.Add(this.labelkImp1);
            this.panel1.Controls.Add(this.chbAin1);
            this.panel1.Controls.Add(this.nudK1);
            this.panel1.Controls.Add(this.chBInvert1);
            this.panel1.Controls.Add(this.btnAddAin1);
            this.panel1.Controls.Add(this.calibrBtn1);
            this.panel1.Controls.Add(this.btnDeleteAin1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Tag = "true";
            // 
            // chbAin1
            // 
            resources.ApplyResources(this.chbAin1, "chbAin1");
            this.chbAin1.Checked = true;
            this.chbAin1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbAin1.Name = "chbAin1";
            this.chbAin1.UseVisualStyleBackColor = true;
            this.chbAin1.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // chBInvert1
            // 
            resources.ApplyResources(this.chBInvert1, "chBInvert1");
            this.chBInvert1.Name = "chBInvert1";
            this.chBInvert1.UseVisualStyleBackColor = true;
            this.chBInvert1.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // btnAddAin1
            // 
            this.btnAddAin1.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin1, "btnAddAin1");
            this.btnAddAin1.Name = "btnAddAin1";
            this.btnAddAin1.UseVisualStyleBackColor = true;
            this.btnAddAin1.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // btnDeleteAin1
            // 
            this.btnDeleteAin1.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin1, "btnDeleteAin1");
            this.btnDeleteAin1.Name = "btnDeleteAin1";
            this.btnDeleteAin1.UseVisualStyleBackColor = true;
            this.btnDeleteAin1.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // panel16
            // 
            this.panel16.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel16.Controls.Add(this.adcComboBox16);
            this.panel16.Controls.Add(this.label8);
            this.panel16.Controls.Add(this.nudK16);
            this.panel16.Controls.Add(this.calibrBtn16);
            this.panel16.Controls.Add(this.btnDeleteAin16);
            this.panel16.Controls.Add(this.btnAddAin16);
            this.panel16.Controls.Add(this.chBInvert16);
            this.panel16.Controls.Add(this.chbAin16);
            resources.ApplyResources(this.panel16, "panel16");
            this.panel16.Name = "panel16";
            this.panel16.Tag = "true";
            // 
            // adcComboBox16
            // 
            this.adcComboBox16.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox16.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox16, "adcComboBox16");
            this.adcComboBox16.Name = "adcComboBox16";
            this.adcComboBox16.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // nudK16
            // 
            this.nudK16.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK16, "nudK16");
            this.nudK16.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK16.Name = "nudK16";
            this.nudK16.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn16
            // 
            resources.ApplyResources(this.calibrBtn16, "calibrBtn16");
            this.calibrBtn16.Name = "calibrBtn16";
            this.calibrBtn16.UseVisualStyleBackColor = true;
            this.calibrBtn16.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin16
            // 
            this.btnDeleteAin16.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin16, "btnDeleteAin16");
            this.btnDeleteAin16.Name = "btnDeleteAin16";
            this.btnDeleteAin16.UseVisualStyleBackColor = true;
            this.btnDeleteAin16.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin16
            // 
            this.btnAddAin16.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin16, "btnAddAin16");
            this.btnAddAin16.Name = "btnAddAin16";
            this.btnAddAin16.UseVisualStyleBackColor = true;
            this.btnAddAin16.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert16
            // 
            resources.ApplyResources(this.chBInvert16, "chBInvert16");
            this.chBInvert16.Name = "chBInvert16";
            this.chBInvert16.UseVisualStyleBackColor = true;
            this.chBInvert16.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin16
            // 
            resources.ApplyResources(this.chbAin16, "chbAin16");
            this.chbAin16.Name = "chbAin16";
            this.chbAin16.UseVisualStyleBackColor = true;
            this.chbAin16.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel11
            // 
            this.panel11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel11.Controls.Add(this.adcComboBox11);
            this.panel11.Controls.Add(this.label13);
            this.panel11.Controls.Add(this.nudK11);
            this.panel11.Controls.Add(this.calibrBtn11);
            this.panel11.Controls.Add(this.btnDeleteAin11);
            this.panel11.Controls.Add(this.btnAddAin11);
            this.panel11.Controls.Add(this.chBInvert11);
            this.panel11.Controls.Add(this.chbAin11);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            this.panel11.Tag = "true";
            // 
            // adcComboBox11
            // 
            this.adcComboBox11.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox11.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox11, "adcComboBox11");
            this.adcComboBox11.Name = "adcComboBox11";
            this.adcComboBox11.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // nudK11
            // 
            this.nudK11.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK11, "nudK11");
            this.nudK11.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK11.Name = "nudK11";
            this.nudK11.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn11
            // 
            resources.ApplyResources(this.calibrBtn11, "calibrBtn11");
            this.calibrBtn11.Name = "calibrBtn11";
            this.calibrBtn11.UseVisualStyleBackColor = true;
            this.calibrBtn11.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin11
            // 
            this.btnDeleteAin11.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin11, "btnDeleteAin11");
            this.btnDeleteAin11.Name = "btnDeleteAin11";
            this.btnDeleteAin11.UseVisualStyleBackColor = true;
            this.btnDeleteAin11.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin11
            // 
            this.btnAddAin11.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin11, "btnAddAin11");
            this.btnAddAin11.Name = "btnAddAin11";
            this.btnAddAin11.UseVisualStyleBackColor = true;
            this.btnAddAin11.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert11
            // 
            resources.ApplyResources(this.chBInvert11, "chBInvert11");
            this.chBInvert11.Name = "chBInvert11";
            this.chBInvert11.UseVisualStyleBackColor = true;
            this.chBInvert11.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin11
            // 
            resources.ApplyResources(this.chbAin11, "chbAin11");
            this.chbAin11.Name = "chbAin11";
            this.chbAin11.UseVisualStyleBackColor = true;
            this.chbAin11.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel15
            // 
            this.panel15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel15.Controls.Add(this.adcComboBox15);
            this.panel15.Controls.Add(this.label9);
            this.panel15.Controls.Add(this.nudK15);
            this.panel15.Controls.Add(this.calibrBtn15);
            this.panel15.Controls.Add(this.btnDeleteAin15);
            this.panel15.Controls.Add(this.btnAddAin15);
            this.panel15.Controls.Add(this.chBInvert15);
            this.panel15.Controls.Add(this.chbAin15);
            resources.ApplyResources(this.panel15, "panel15");
            this.panel15.Name = "panel15";
            this.panel15.Tag = "true";
            // 
            // adcComboBox15
            // 
            this.adcComboBox15.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox15.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox15, "adcComboBox15");
            this.adcComboBox15.Name = "adcComboBox15";
            this.adcComboBox15.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // nudK15
            // 
            this.nudK15.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK15, "nudK15");
            this.nudK15.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK15.Name = "nudK15";
            this.nudK15.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn15
            // 
            resources.ApplyResources(this.calibrBtn15, "calibrBtn15");
            this.calibrBtn15.Name = "calibrBtn15";
            this.calibrBtn15.UseVisualStyleBackColor = true;
            this.calibrBtn15.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin15
            // 
            this.btnDeleteAin15.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin15, "btnDeleteAin15");
            this.btnDeleteAin15.Name = "btnDeleteAin15";
            this.btnDeleteAin15.UseVisualStyleBackColor = true;
            this.btnDeleteAin15.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin15
            // 
            this.btnAddAin15.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin15, "btnAddAin15");
            this.btnAddAin15.Name = "btnAddAin15";
            this.btnAddAin15.UseVisualStyleBackColor = true;
            this.btnAddAin15.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert15
            // 
            resources.ApplyResources(this.chBInvert15, "chBInvert15");
            this.chBInvert15.Name = "chBInvert15";
            this.chBInvert15.UseVisualStyleBackColor = true;
            this.chBInvert15.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin15
            // 
            resources.ApplyResources(this.chbAin15, "chbAin15");
            this.chbAin15.Name = "chbAin15";
            this.chbAin15.UseVisualStyleBackColor = true;
            this.chbAin15.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.adcComboBox3);
            this.panel3.Controls.Add(this.label21);
            this.panel3.Controls.Add(this.nudK3);
            this.panel3.Controls.Add(this.calibrBtn3);
            this.panel3.Controls.Add(this.btnDeleteAin3);
            this.panel3.Controls.Add(this.btnAddAin3);
            this.panel3.Controls.Add(this.chBInvert3);
            this.panel3.Controls.Add(this.chbAin3);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            this.panel3.Tag = "true";
            // 
            // adcComboBox3
            // 
            this.adcComboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox3.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox3, "adcComboBox3");
            this.adcComboBox3.Name = "adcComboBox3";
            this.adcComboBox3.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            // 
            // nudK3
            // 
            this.nudK3.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK3, "nudK3");
            this.nudK3.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK3.Name = "nudK3";
            this.nudK3.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn3
            // 
            resources.ApplyResources(this.calibrBtn3, "calibrBtn3");
            this.calibrBtn3.Name = "calibrBtn3";
            this.calibrBtn3.UseVisualStyleBackColor = true;
            this.calibrBtn3.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin3
            // 
            this.btnDeleteAin3.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin3, "btnDeleteAin3");
            this.btnDeleteAin3.Name = "btnDeleteAin3";
            this.btnDeleteAin3.UseVisualStyleBackColor = true;
            this.btnDeleteAin3.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin3
            // 
            this.btnAddAin3.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin3, "btnAddAin3");
            this.btnAddAin3.Name = "btnAddAin3";
            this.btnAddAin3.UseVisualStyleBackColor = true;
            this.btnAddAin3.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert3
            // 
            resources.ApplyResources(this.chBInvert3, "chBInvert3");
            this.chBInvert3.Name = "chBInvert3";
            this.chBInvert3.UseVisualStyleBackColor = true;
            this.chBInvert3.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin3
            // 
            resources.ApplyResources(this.chbAin3, "chbAin3");
            this.chbAin3.Name = "chbAin3";
            this.chbAin3.UseVisualStyleBackColor = true;
            this.chbAin3.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel14
            // 
            this.panel14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel14.Controls.Add(this.adcComboBox14);
            this.panel14.Controls.Add(this.label10);
            this.panel14.Controls.Add(this.nudK14);
            this.panel14.Controls.Add(this.calibrBtn14);
            this.panel14.Controls.Add(this.btnDeleteAin14);
            this.panel14.Controls.Add(this.btnAddAin14);
            this.panel14.Controls.Add(this.chBInvert14);
            this.panel14.Controls.Add(this.chbAin14);
            resources.ApplyResources(this.panel14, "panel14");
            this.panel14.Name = "panel14";
            this.panel14.Tag = "true";
            // 
            // adcComboBox14
            // 
            this.adcComboBox14.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox14.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox14, "adcComboBox14");
            this.adcComboBox14.Name = "adcComboBox14";
            this.adcComboBox14.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // nudK14
            // 
            this.nudK14.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK14, "nudK14");
            this.nudK14.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK14.Name = "nudK14";
            this.nudK14.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn14
            // 
            resources.ApplyResources(this.calibrBtn14, "calibrBtn14");
            this.calibrBtn14.Name = "calibrBtn14";
            this.calibrBtn14.UseVisualStyleBackColor = true;
            this.calibrBtn14.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin14
            // 
            this.btnDeleteAin14.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin14, "btnDeleteAin14");
            this.btnDeleteAin14.Name = "btnDeleteAin14";
            this.btnDeleteAin14.UseVisualStyleBackColor = true;
            this.btnDeleteAin14.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin14
            // 
            this.btnAddAin14.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin14, "btnAddAin14");
            this.btnAddAin14.Name = "btnAddAin14";
            this.btnAddAin14.UseVisualStyleBackColor = true;
            this.btnAddAin14.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert14
            // 
            resources.ApplyResources(this.chBInvert14, "chBInvert14");
            this.chBInvert14.Name = "chBInvert14";
            this.chBInvert14.UseVisualStyleBackColor = true;
            this.chBInvert14.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin14
            // 
            resources.ApplyResources(this.chbAin14, "chbAin14");
            this.chbAin14.Name = "chbAin14";
            this.chbAin14.UseVisualStyleBackColor = true;
            this.chbAin14.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel13
            // 
            this.panel13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel13.Controls.Add(this.adcComboBox13);
            this.panel13.Controls.Add(this.label11);
            this.panel13.Controls.Add(this.nudK13);
            this.panel13.Controls.Add(this.calibrBtn13);
            this.panel13.Controls.Add(this.btnDeleteAin13);
            this.panel13.Controls.Add(this.btnAddAin13);
            this.panel13.Controls.Add(this.chBInvert13);
            this.panel13.Controls.Add(this.chbAin13);
            resources.ApplyResources(this.panel13, "panel13");
            this.panel13.Name = "panel13";
            this.panel13.Tag = "true";
            // 
            // adcComboBox13
            // 
            this.adcComboBox13.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox13.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox13, "adcComboBox13");
            this.adcComboBox13.Name = "adcComboBox13";
            this.adcComboBox13.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // nudK13
            // 
            this.nudK13.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK13, "nudK13");
            this.nudK13.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK13.Name = "nudK13";
            this.nudK13.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn13
            // 
            resources.ApplyResources(this.calibrBtn13, "calibrBtn13");
            this.calibrBtn13.Name = "calibrBtn13";
            this.calibrBtn13.UseVisualStyleBackColor = true;
            this.calibrBtn13.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin13
            // 
            this.btnDeleteAin13.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin13, "btnDeleteAin13");
            this.btnDeleteAin13.Name = "btnDeleteAin13";
            this.btnDeleteAin13.UseVisualStyleBackColor = true;
            this.btnDeleteAin13.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin13
            // 
            this.btnAddAin13.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin13, "btnAddAin13");
            this.btnAddAin13.Name = "btnAddAin13";
            this.btnAddAin13.UseVisualStyleBackColor = true;
            this.btnAddAin13.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert13
            // 
            resources.ApplyResources(this.chBInvert13, "chBInvert13");
            this.chBInvert13.Name = "chBInvert13";
            this.chBInvert13.UseVisualStyleBackColor = true;
            this.chBInvert13.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin13
            // 
            resources.ApplyResources(this.chbAin13, "chbAin13");
            this.chbAin13.Name = "chbAin13";
            this.chbAin13.UseVisualStyleBackColor = true;
            this.chbAin13.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.adcComboBox2);
            this.panel2.Controls.Add(this.label19);
            this.panel2.Controls.Add(this.nudK2);
            this.panel2.Controls.Add(this.calibrBtn2);
            this.panel2.Controls.Add(this.btnDeleteAin2);
            this.panel2.Controls.Add(this.btnAddAin2);
            this.panel2.Controls.Add(this.chBInvert2);
            this.panel2.Controls.Add(this.chbAin2);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            this.panel2.Tag = "true";
            // 
            // adcComboBox2
            // 
            this.adcComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox2.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox2, "adcComboBox2");
            this.adcComboBox2.Name = "adcComboBox2";
            this.adcComboBox2.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // nudK2
            // 
            this.nudK2.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK2, "nudK2");
            this.nudK2.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK2.Name = "nudK2";
            this.nudK2.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn2
            // 
            resources.ApplyResources(this.calibrBtn2, "calibrBtn2");
            this.calibrBtn2.Name = "calibrBtn2";
            this.calibrBtn2.UseVisualStyleBackColor = true;
            this.calibrBtn2.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin2
            // 
            this.btnDeleteAin2.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin2, "btnDeleteAin2");
            this.btnDeleteAin2.Name = "btnDeleteAin2";
            this.btnDeleteAin2.UseVisualStyleBackColor = true;
            this.btnDeleteAin2.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin2
            // 
            this.btnAddAin2.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin2, "btnAddAin2");
            this.btnAddAin2.Name = "btnAddAin2";
            this.btnAddAin2.UseVisualStyleBackColor = true;
            this.btnAddAin2.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert2
            // 
            resources.ApplyResources(this.chBInvert2, "chBInvert2");
            this.chBInvert2.Name = "chBInvert2";
            this.chBInvert2.UseVisualStyleBackColor = true;
            this.chBInvert2.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin2
            // 
            resources.ApplyResources(this.chbAin2, "chbAin2");
            this.chbAin2.Name = "chbAin2";
            this.chbAin2.UseVisualStyleBackColor = true;
            this.chbAin2.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel12
            // 
            this.panel12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel12.Controls.Add(this.adcComboBox12);
            this.panel12.Controls.Add(this.label12);
            this.panel12.Controls.Add(this.nudK12);
            this.panel12.Controls.Add(this.calibrBtn12);
            this.panel12.Controls.Add(this.btnDeleteAin12);
            this.panel12.Controls.Add(this.btnAddAin12);
            this.panel12.Controls.Add(this.chBInvert12);
            this.panel12.Controls.Add(this.chbAin12);
            resources.ApplyResources(this.panel12, "panel12");
            this.panel12.Name = "panel12";
            this.panel12.Tag = "true";
            // 
            // adcComboBox12
            // 
            this.adcComboBox12.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox12.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox12, "adcComboBox12");
            this.adcComboBox12.Name = "adcComboBox12";
            this.adcComboBox12.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // nudK12
            // 
            this.nudK12.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK12, "nudK12");
            this.nudK12.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK12.Name = "nudK12";
            this.nudK12.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn12
            // 
            resources.ApplyResources(this.calibrBtn12, "calibrBtn12");
            this.calibrBtn12.Name = "calibrBtn12";
            this.calibrBtn12.UseVisualStyleBackColor = true;
            this.calibrBtn12.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin12
            // 
            this.btnDeleteAin12.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin12, "btnDeleteAin12");
            this.btnDeleteAin12.Name = "btnDeleteAin12";
            this.btnDeleteAin12.UseVisualStyleBackColor = true;
            this.btnDeleteAin12.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin12
            // 
            this.btnAddAin12.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin12, "btnAddAin12");
            this.btnAddAin12.Name = "btnAddAin12";
            this.btnAddAin12.UseVisualStyleBackColor = true;
            this.btnAddAin12.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert12
            // 
            resources.ApplyResources(this.chBInvert12, "chBInvert12");
            this.chBInvert12.Name = "chBInvert12";
            this.chBInvert12.UseVisualStyleBackColor = true;
            this.chBInvert12.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin12
            // 
            resources.ApplyResources(this.chbAin12, "chbAin12");
            this.chbAin12.Name = "chbAin12";
            this.chbAin12.UseVisualStyleBackColor = true;
            this.chbAin12.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel10
            // 
            this.panel10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel10.Controls.Add(this.adcComboBox10);
            this.panel10.Controls.Add(this.label14);
            this.panel10.Controls.Add(this.nudK10);
            this.panel10.Controls.Add(this.calibrBtn10);
            this.panel10.Controls.Add(this.btnDeleteAin10);
            this.panel10.Controls.Add(this.btnAddAin10);
            this.panel10.Controls.Add(this.chBInvert10);
            this.panel10.Controls.Add(this.chbAin10);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            this.panel10.Tag = "true";
            // 
            // adcComboBox10
            // 
            this.adcComboBox10.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox10.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox10, "adcComboBox10");
            this.adcComboBox10.Name = "adcComboBox10";
            this.adcComboBox10.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // nudK10
            // 
            this.nudK10.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK10, "nudK10");
            this.nudK10.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK10.Name = "nudK10";
            this.nudK10.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn10
            // 
            resources.ApplyResources(this.calibrBtn10, "calibrBtn10");
            this.calibrBtn10.Name = "calibrBtn10";
            this.calibrBtn10.UseVisualStyleBackColor = true;
            this.calibrBtn10.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin10
            // 
            this.btnDeleteAin10.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin10, "btnDeleteAin10");
            this.btnDeleteAin10.Name = "btnDeleteAin10";
            this.btnDeleteAin10.UseVisualStyleBackColor = true;
            this.btnDeleteAin10.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin10
            // 
            this.btnAddAin10.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin10, "btnAddAin10");
            this.btnAddAin10.Name = "btnAddAin10";
            this.btnAddAin10.UseVisualStyleBackColor = true;
            this.btnAddAin10.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert10
            // 
            resources.ApplyResources(this.chBInvert10, "chBInvert10");
            this.chBInvert10.Name = "chBInvert10";
            this.chBInvert10.UseVisualStyleBackColor = true;
            this.chBInvert10.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin10
            // 
            resources.ApplyResources(this.chbAin10, "chbAin10");
            this.chbAin10.Name = "chbAin10";
            this.chbAin10.UseVisualStyleBackColor = true;
            this.chbAin10.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel9
            // 
            this.panel9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel9.Controls.Add(this.adcComboBox9);
            this.panel9.Controls.Add(this.label15);
            this.panel9.Controls.Add(this.nudK9);
            this.panel9.Controls.Add(this.calibrBtn9);
            this.panel9.Controls.Add(this.btnDeleteAin9);
            this.panel9.Controls.Add(this.btnAddAin9);
            this.panel9.Controls.Add(this.chBInvert9);
            this.panel9.Controls.Add(this.chbAin9);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            this.panel9.Tag = "true";
            // 
            // adcComboBox9
            // 
            this.adcComboBox9.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox9.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox9, "adcComboBox9");
            this.adcComboBox9.Name = "adcComboBox9";
            this.adcComboBox9.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // nudK9
            // 
            this.nudK9.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK9, "nudK9");
            this.nudK9.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK9.Name = "nudK9";
            this.nudK9.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn9
            // 
            resources.ApplyResources(this.calibrBtn9, "calibrBtn9");
            this.calibrBtn9.Name = "calibrBtn9";
            this.calibrBtn9.UseVisualStyleBackColor = true;
            this.calibrBtn9.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin9
            // 
            this.btnDeleteAin9.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin9, "btnDeleteAin9");
            this.btnDeleteAin9.Name = "btnDeleteAin9";
            this.btnDeleteAin9.UseVisualStyleBackColor = true;
            this.btnDeleteAin9.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin9
            // 
            this.btnAddAin9.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin9, "btnAddAin9");
            this.btnAddAin9.Name = "btnAddAin9";
            this.btnAddAin9.UseVisualStyleBackColor = true;
            this.btnAddAin9.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert9
            // 
            resources.ApplyResources(this.chBInvert9, "chBInvert9");
            this.chBInvert9.Name = "chBInvert9";
            this.chBInvert9.UseVisualStyleBackColor = true;
            this.chBInvert9.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin9
            // 
            resources.ApplyResources(this.chbAin9, "chbAin9");
            this.chbAin9.Name = "chbAin9";
            this.chbAin9.UseVisualStyleBackColor = true;
            this.chbAin9.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel8
            // 
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.chBInvert8);
            this.panel8.Controls.Add(this.adcComboBox8);
            this.panel8.Controls.Add(this.label2);
            this.panel8.Controls.Add(this.nudK8);
            this.panel8.Controls.Add(this.calibrBtn8);
            this.panel8.Controls.Add(this.btnDeleteAin8);
            this.panel8.Controls.Add(this.btnAddAin8);
            this.panel8.Controls.Add(this.chbAin8);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            this.panel8.Tag = "true";
            // 
            // chBInvert8
            // 
            resources.ApplyResources(this.chBInvert8, "chBInvert8");
            this.chBInvert8.Name = "chBInvert8";
            this.chBInvert8.UseVisualStyleBackColor = true;
            this.chBInvert8.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // adcComboBox8
            // 
            this.adcComboBox8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox8.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox8, "adcComboBox8");
            this.adcComboBox8.Name = "adcComboBox8";
            this.adcComboBox8.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // nudK8
            // 
            this.nudK8.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK8, "nudK8");
            this.nudK8.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK8.Name = "nudK8";
            this.nudK8.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn8
            // 
            resources.ApplyResources(this.calibrBtn8, "calibrBtn8");
            this.calibrBtn8.Name = "calibrBtn8";
            this.calibrBtn8.UseVisualStyleBackColor = true;
            this.calibrBtn8.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin8
            // 
            this.btnDeleteAin8.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin8, "btnDeleteAin8");
            this.btnDeleteAin8.Name = "btnDeleteAin8";
            this.btnDeleteAin8.UseVisualStyleBackColor = true;
            this.btnDeleteAin8.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin8
            // 
            this.btnAddAin8.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin8, "btnAddAin8");
            this.btnAddAin8.Name = "btnAddAin8";
            this.btnAddAin8.UseVisualStyleBackColor = true;
            this.btnAddAin8.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chbAin8
            // 
            resources.ApplyResources(this.chbAin8, "chbAin8");
            this.chbAin8.Name = "chbAin8";
            this.chbAin8.UseVisualStyleBackColor = true;
            this.chbAin8.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel7
            // 
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Controls.Add(this.adcComboBox7);
            this.panel7.Controls.Add(this.label5);
            this.panel7.Controls.Add(this.nudK7);
            this.panel7.Controls.Add(this.calibrBtn7);
            this.panel7.Controls.Add(this.btnDeleteAin7);
            this.panel7.Controls.Add(this.btnAddAin7);
            this.panel7.Controls.Add(this.chBInvert7);
            this.panel7.Controls.Add(this.chbAin7);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            this.panel7.Tag = "true";
            // 
            // adcComboBox7
            // 
            this.adcComboBox7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox7.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox7, "adcComboBox7");
            this.adcComboBox7.Name = "adcComboBox7";
            this.adcComboBox7.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // nudK7
            // 
            this.nudK7.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK7, "nudK7");
            this.nudK7.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK7.Name = "nudK7";
            this.nudK7.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn7
            // 
            resources.ApplyResources(this.calibrBtn7, "calibrBtn7");
            this.calibrBtn7.Name = "calibrBtn7";
            this.calibrBtn7.UseVisualStyleBackColor = true;
            this.calibrBtn7.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin7
            // 
            this.btnDeleteAin7.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin7, "btnDeleteAin7");
            this.btnDeleteAin7.Name = "btnDeleteAin7";
            this.btnDeleteAin7.UseVisualStyleBackColor = true;
            this.btnDeleteAin7.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin7
            // 
            this.btnAddAin7.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin7, "btnAddAin7");
            this.btnAddAin7.Name = "btnAddAin7";
            this.btnAddAin7.UseVisualStyleBackColor = true;
            this.btnAddAin7.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert7
            // 
            resources.ApplyResources(this.chBInvert7, "chBInvert7");
            this.chBInvert7.Name = "chBInvert7";
            this.chBInvert7.UseVisualStyleBackColor = true;
            this.chBInvert7.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin7
            // 
            resources.ApplyResources(this.chbAin7, "chbAin7");
            this.chbAin7.Name = "chbAin7";
            this.chbAin7.UseVisualStyleBackColor = true;
            this.chbAin7.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel6
            // 
            this.panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel6.Controls.Add(this.adcComboBox6);
            this.panel6.Controls.Add(this.label6);
            this.panel6.Controls.Add(this.nudK6);
            this.panel6.Controls.Add(this.calibrBtn6);
            this.panel6.Controls.Add(this.btnDeleteAin6);
            this.panel6.Controls.Add(this.btnAddAin6);
            this.panel6.Controls.Add(this.chBInvert6);
            this.panel6.Controls.Add(this.chbAin6);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            this.panel6.Tag = "true";
            // 
            // adcComboBox6
            // 
            this.adcComboBox6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox6.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox6, "adcComboBox6");
            this.adcComboBox6.Name = "adcComboBox6";
            this.adcComboBox6.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // nudK6
            // 
            this.nudK6.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK6, "nudK6");
            this.nudK6.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK6.Name = "nudK6";
            this.nudK6.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn6
            // 
            resources.ApplyResources(this.calibrBtn6, "calibrBtn6");
            this.calibrBtn6.Name = "calibrBtn6";
            this.calibrBtn6.UseVisualStyleBackColor = true;
            this.calibrBtn6.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin6
            // 
            this.btnDeleteAin6.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin6, "btnDeleteAin6");
            this.btnDeleteAin6.Name = "btnDeleteAin6";
            this.btnDeleteAin6.UseVisualStyleBackColor = true;
            this.btnDeleteAin6.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin6
            // 
            this.btnAddAin6.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin6, "btnAddAin6");
            this.btnAddAin6.Name = "btnAddAin6";
            this.btnAddAin6.UseVisualStyleBackColor = true;
            this.btnAddAin6.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert6
            // 
            resources.ApplyResources(this.chBInvert6, "chBInvert6");
            this.chBInvert6.Name = "chBInvert6";
            this.chBInvert6.UseVisualStyleBackColor = true;
            this.chBInvert6.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin6
            // 
            resources.ApplyResources(this.chbAin6, "chbAin6");
            this.chbAin6.Name = "chbAin6";
            this.chbAin6.UseVisualStyleBackColor = true;
            this.chbAin6.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // panel5
            // 
            this.panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel5.Controls.Add(this.adcComboBox5);
            this.panel5.Controls.Add(this.label7);
            this.panel5.Controls.Add(this.nudK5);
            this.panel5.Controls.Add(this.calibrBtn5);
            this.panel5.Controls.Add(this.btnDeleteAin5);
            this.panel5.Controls.Add(this.btnAddAin5);
            this.panel5.Controls.Add(this.chBInvert5);
            this.panel5.Controls.Add(this.chbAin5);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            this.panel5.Tag = "true";
            // 
            // adcComboBox5
            // 
            this.adcComboBox5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox5.FormattingEnabled = true;
            resources.ApplyResources(this.adcComboBox5, "adcComboBox5");
            this.adcComboBox5.Name = "adcComboBox5";
            this.adcComboBox5.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // nudK5
            // 
            this.nudK5.DecimalPlaces = 3;
            resources.ApplyResources(this.nudK5, "nudK5");
            this.nudK5.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK5.Name = "nudK5";
            this.nudK5.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // calibrBtn5
            // 
            resources.ApplyResources(this.calibrBtn5, "calibrBtn5");
            this.calibrBtn5.Name = "calibrBtn5";
            this.calibrBtn5.UseVisualStyleBackColor = true;
            this.calibrBtn5.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // btnDeleteAin5
            // 
            this.btnDeleteAin5.Image = global::ZalbeNex.Data.Properties.Resources.del_16x16;
            resources.ApplyResources(this.btnDeleteAin5, "btnDeleteAin5");
            this.btnDeleteAin5.Name = "btnDeleteAin5";
            this.btnDeleteAin5.UseVisualStyleBackColor = true;
            this.btnDeleteAin5.Click += new System.EventHandler(this.DeleteAin_Click);
            // 
            // btnAddAin5
            // 
            this.btnAddAin5.Image = global::ZalbeNex.Data.Properties.Resources.add2_16x16;
            resources.ApplyResources(this.btnAddAin5, "btnAddAin5");
            this.btnAddAin5.Name = "btnAddAin5";
            this.btnAddAin5.UseVisualStyleBackColor = true;
            this.btnAddAin5.Click += new System.EventHandler(this.AddAinBtn_Click);
            // 
            // chBInvert5
            // 
            resources.ApplyResources(this.chBInvert5, "chBInvert5");
            this.chBInvert5.Name = "chBInvert5";
            this.chBInvert5.UseVisualStyleBackColor = true;
            this.chBInvert5.CheckedChanged += new System.EventHandler(this.chBInvert_Changed);
            // 
            // chbAin5
            // 
            resources.ApplyResources(this.chbAin5, "chbAin5");
            this.chbAin5.Name = "chbAin5";
            this.chbAin5.UseVisualStyleBackColor = true;
            this.chbAin5.CheckedChanged += new System.EventHandler(this.ChbAinChecked_Changed);
            // 
            // txtBoxDensity
            // 
            resources.ApplyResources(this.txtBoxDensity, "txtBoxDensity");
            this.txtBoxDensity.Name = "txtBoxDensity";
            this.txtBoxDensity.TextChanged += new System.EventHandler(this.txtBoxDensity_Changed);
            this.txtBoxDensity.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBoxDensity_KeyPress);
            // 
            // checkBoxDensity
            // 
            resources.ApplyResources(this.checkBoxDensity, "checkBoxDensity");
            this.checkBoxDensity.Name = "checkBoxDensity";
            this.checkBoxDensity.UseVisualStyleBackColor = true;
            this.checkBoxDensity.CheckedChanged += new System.EventHandler(this.checkBoxDensity_CheckedChanged);
            // 
            // labelDensity
            // 
            resources.ApplyResources(this.labelDensity, "labelDensity");
            this.labelDensity.Name = "labelDensity";
            // 
            // FuelCalculationSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelDensity);
            this.Controls.Add(this.checkBoxDensity);
            this.Controls.Add(this.txtBoxDensity);
            this.Controls.Add(this.InputsPanel);
            this.Name = "FuelCalculationSensorSettings";
            this.Load += new System.EventHandler(this.FuelCalculationSensorSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudK1)).EndInit();
            this.InputsPanel.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK4)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel16.ResumeLayout(false);
            this.panel16.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK16)).EndInit();
            this.panel11.ResumeLayout(false);
            this.panel11.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK11)).EndInit();
            this.panel15.ResumeLayout(false);
            this.panel15.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK15)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK3)).EndInit();
            this.panel14.ResumeLayout(false);
            this.panel14.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK14)).EndInit();
            this.panel13.ResumeLayout(false);
            this.panel13.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK13)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK2)).EndInit();
            this.panel12.ResumeLayout(false);
            this.panel12.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK12)).EndInit();
            this.panel10.ResumeLayout(false);
            this.panel10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK10)).EndInit();
            this.panel9.ResumeLayout(false);
            this.panel9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK9)).EndInit();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK8)).EndInit();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK7)).EndInit();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK6)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudK5)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
