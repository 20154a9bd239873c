/*
 * Shows and edits the fuel report options of one of a terminal's sensors, either a fuel sensor or
 * a tank sensor. The constructor used decides which one, and the Options property sends every read
 * and write to it. FillParams copies the options into the controls: sixteen analog-input rows
 * built by CreateAinRow, the ignition sensor list and the power checkbox, and, for a fuel sensor
 * only, the additional consumer fields. Each control's event handler writes its change straight
 * back into the options, and most of them raise OnVehicleChanged with SensorChanged.
 * ApplyVehicleChanges fills the controls again. A fuel sensor's options can also be saved to an
 * XML file and loaded from one.
 */
namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Forms;

    using System.IO;
    using System.Linq;
    using System.Xml.Serialization;
    using ZalbeNex.Data;
    using ZalbeNex.Data.DeviceProfiles;
    using ZalbeNex.Data.DeviceProfiles.Sensors;
    using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
    using ZalbeNex.Data.Vehicles;
    using ZalbeNex.Data.Interfaces;
    using ZalbeNex.Data.Reports;
    using ZalbeNex.Reporting;
    using common = ZalbeNex.Common;
    using sd = ZalbeNex.Data;
    using ZalbeNex.Core.Forms;
    using ZalbeNex.Core.Properties;

    /// <summary>
    /// Fuel sensor settings view: a fuel level sensor's, or a tank sensor's.
    /// </summary>
    public class FuelSensorSettingsView : SensorSettingsBase
    {
        /// <summary>
        /// Класс данных описывающий состояние пинга питания
        /// </summary>
        private class PowerStateSignal
        {
            private PowerStateSignal()
            {
            }
        }

        private class DoNotUseSensor
        {
            public static readonly DoNotUseSensor DoNotUse = new DoNotUseSensor();

            public static string Text;

            private DoNotUseSensor()
            {
            }

            static DoNotUseSensor()
            {
                // Runs once, before the class is first used, so Text holds the resource string
                // when FillParams puts it as the first item of the ignition sensor list.
                Text = Properties.Resources.DoNotUseSensor;
            }
        }
        #region Constants

        /// <summary>
        /// The padding height.
        /// </summary>
        private const int PaddingHeight = 6;

        #endregion

        #region Fields

        /// <summary>
        /// Used only when the calibration window fails to open.
        /// </summary>
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The _config.
        /// </summary>
        private Config _config;

        /// <summary>
        /// The _profile.
        /// </summary>
        private readonly sd::DeviceProfiles.DeviceProfile _profile;

        /// <summary>
        /// The _sensor.
        /// </summary>
        private readonly ZalbeNex.Data.DeviceProfiles.Sensors.FuelSensor _sensor;

        /// <summary>
        /// The tank sensor shown in place of a fuel sensor, or null.
        /// </summary>
        private readonly TankFuelSensor _tankSensor;

        /// <summary>
        /// The _object name.
        /// </summary>
        private readonly string _objectName;

        /// <summary>
        /// The _terminal.
        /// </summary>
        private readonly ZalbeNex.Data.Terminals.Terminal _terminal;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FuelSensorSettingsView"/> class.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="terminal">
        /// The terminal.
        /// </param>
        /// <param name="config">
        /// The config.
        /// </param>
        public FuelSensorSettingsView(
            ZalbeNex.Data.DeviceProfiles.Sensors.FuelSensor sensor,
            sd::Terminals.Terminal terminal,
            Config config)
        {
            // Must run first: it creates the controls and fills AinRows, and FillParams below
            // reads both.
            InitializeComponent();
            _sensor = sensor;
            _terminal = terminal;
            _config = config;
            // The profile supplies the analog and digital sensor lists shown in the combo boxes,
            // and the serial number is the default file name when saving.
            _profile = terminal.Profile;
            _objectName = terminal.SerialNo;
            // The additional consumer group is shown only for a sensor flagged as additional.
            groupAdditionalFuelConsumer.Visible = sensor.IsAdditional;
            // Passing the sensor, not null, makes FillParams also fill the additional consumer
            // fields.
            FillParams(sensor);
        }

        /// <summary>
        /// A tank sensor's settings: the inputs its level is read from, the ignition and power sensors and the
        /// extra settings, which are its own; a fuel sensor's file and the fuel report's options are not a tank's.
        /// </summary>
        public FuelSensorSettingsView(TankFuelSensor sensor, sd::Terminals.Terminal terminal, Config config)
        {
            InitializeComponent();
            _tankSensor = sensor;
            _terminal = terminal;
            _config = config;
            _profile = terminal.Profile;
            _objectName = terminal.SerialNo;
            groupAdditionalFuelConsumer.Visible = false;
            // These three buttons read or write _sensor's options, and _sensor stays null in this
            // constructor, so they are hidden.
            btnLoadExtraSettings.Visible = btnSaveExtraSettings.Visible = btnReportOptions.Visible = false;
            // With null, FillParams stops after the power controls, because a tank has no
            // additional consumer.
            FillParams(null);
        }
        #endregion

        /// <summary>
        /// The options edited: the fuel sensor's, or the tank sensor's.
        /// </summary>
        private ReportFuelOptions Options
        {
            // Each constructor sets exactly one of the two sensor fields, so a non-null tank
            // sensor decides the choice.
            get { return _tankSensor != null ? _tankSensor.Options : _sensor.Options; }
        }

        /// <summary>
        /// Окошко для ввода дополнительных настроек
        /// </summary>
        public ZalbeNex.Core.Forms.FuelReportExtraSettingsForm ExtraSettingsForm
        {
            get
            {
                return _extraSettingsForm;
            }
            set
            {
                _extraSettingsForm = value;
            }
        }
        #region Events Handling

        /// <summary>
        /// The show extra settings button click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void ShowExtraSettingsButtonClick(object sender, EventArgs e)
        {
            // A new form is made on every click over the current options and kept in the property,
            // because SetExtaSettingsToVehicle reads the edited options from it.
            ExtraSettingsForm = new FuelReportExtraSettingsForm(Options);
            if (ExtraSettingsForm.ShowDialog(this) == DialogResult.OK)
            {
                // The form's options are written back only when the dialog closes with OK. For a
                // tank the argument is null and the tank branch is taken instead.
                SetExtaSettingsToVehicle(_sensor);
            }
        }

        /// <summary>
        /// Сохранить введенные параметры для топливного сенсора в ZalbeNex
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        private void SetExtaSettingsToVehicle(ZalbeNex.Data.DeviceProfiles.Sensors.FuelSensor sensor)
        {
            // The form's options are cast to the options type of the sensor being edited:
            // ReportTankFuelOptions for a tank, ReportFuelSensorOptions for a fuel sensor. A
            // different type would throw InvalidCastException here.
            if (_tankSensor != null)
                _tankSensor.Options = (ReportTankFuelOptions)ExtraSettingsForm.Options;
            else
                sensor.Options = (ReportFuelSensorOptions)ExtraSettingsForm.Options;
            // Tells listeners the sensor changed. The event arguments carry no vehicle.
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// The save extra settings click. 
        /// </summary>
        /// <param name="sender">
        /// The sender. 
        /// </param>
        /// <param name="e">
        /// The e. 
        /// </param>
        private void SaveExtraSettingsClick(object sender, EventArgs e)
        {
            // The suggested name is the terminal's serial number plus ".xml", for example
            // "12345.xml".
            using (var dialog = new SaveFileDialog { Title = Resources.FuelSensorSettingsView_SaveSensorsTitle, Filter = "XML (*.xml)|*.xml", FileName = _objectName + ".xml" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SaveSensorsProfile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// The save sensors profile.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        private void SaveSensorsProfile(string fileName)
        {
            try
            {
                // FileMode.Create overwrites a file that already exists.
                using (var stream = new FileStream(fileName, FileMode.Create))
                {
                    // Only the fuel sensor's options are written. This handler's button is hidden
                    // for a tank, where _sensor is null.
                    new XmlSerializer(typeof(ReportFuelSensorOptions)).Serialize(stream, _sensor.Options);
                }
                MessageBox.Show(Resources.FuelSensorSettingsView_SaveExtraSettings, Resources.FuelSensorSettingsView_SaveSensorsTitle);
            }
            catch (Exception ex)
            {
                // Any exception from opening the file or serializing it ends up here. The user
                // sees it appended to the failure text, and nothing is rethrown.
                MessageBox.Show(Resources.FuelSensorSettingsView_SaveSensorsFault + " " + ex.Message, Resources.FuelSensorSettingsView_SaveSensorsFaulttitle);
            }
        }

        /// <summary>
        /// The load extra settings click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void LoadExtraSettingsClick(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Title = Resources.FuelSensorSettingsView_LoadSensorsTitle, Filter = "XML (*.xml)|*.xml" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    LoadSensorsProfile(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// The load sensors profile.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        private void LoadSensorsProfile(string fileName)
        {
            try
            {
                // FileMode.Open throws when the file is missing, and the catch below reports that.
                using (var stream = new FileStream(fileName, FileMode.Open))
                {
                    // The assignment runs only after deserialization succeeds, so a bad file
                    // leaves the current options in place.
                    _sensor.Options = (ReportFuelSensorOptions)new XmlSerializer(typeof(ReportFuelSensorOptions)).Deserialize(stream);
                }
                // Fills the controls again from the loaded options before notifying listeners, so
                // what the view shows matches what was loaded.
                FillParams(_sensor);
                OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
                MessageBox.Show(Resources.FuelSensorSettingsView_LoadExtraSettings, Resources.FuelSensorSettingsView_LoadSensorsTitle);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resources.FuelSensorSettingsView_LoadSensorsFault + " " + ex.Message, Resources.FuelSensorSettingsView_LoadSensorsFaultTitle);
            }
        }

        /// <summary>
        /// The fill params.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        private void FillParams(ZalbeNex.Data.DeviceProfiles.Sensors.FuelSensor sensor)
        {
            // Read once: every row and list below is filled from the same options object.
            var options = Options;
            // The analog sensor names in the profile's order, so a combo box index equals the
            // sensor's index in AnalogSensors. AinCalibrationClick relies on this.
            var analogInputs = _profile.AnalogSensors.Cast<AnalogSensor>().Select(a => (object)a.Name).ToArray();
            // AinCollection must hold an entry for each of the 16 rows, since it is indexed by row
            // number.
            for (int i = 0; i < AinRows.Length; i++)
            {
                var row = AinRows[i];
                var ain = options.AinCollection[i];
                // Cleared before refilling so that repeated calls, for example from
                // ApplyVehicleChanges, do not duplicate the items.
                row.TankSource.Items.Clear();
                row.TankSource.Items.AddRange(analogInputs);
                // A channel beyond the list leaves no selection: channel 5 with three analog
                // sensors gives -1. TankSourceSelectedIndexChanged ignores -1, so the stored
                // channel is kept.
                row.TankSource.SelectedIndex = ain.AinChannel < analogInputs.Length ? ain.AinChannel : -1;
                // Changing Checked raises ChbAinCheckedChanged, which stores the same flag back,
                // sets whether the row can be edited, and notifies listeners.
                row.Use.Checked = ain.Ain;
                // The first input is always shown; the others while they are used.
                row.Panel.Visible = i == 0 || ain.Ain;
            }
            // Item 0 is the "do not use" text, so digital sensor k sits at position k + 1.
            cbxDigitalSensor.Items.Clear();
            cbxDigitalSensor.Items.Add(DoNotUseSensor.Text);
            cbxDigitalSensor.Items.AddRange(_profile.DigitalSensors.Cast<object>().ToArray());
            // Example: FuelDigitalSensorIndex 2 with four digital sensors gives 5 items, 3 < 5, so
            // index 3 is selected. If UseFuelDigitalSensor is off or the index is out of range,
            // index 0 is chosen. A change of selection raises
            // CbxDigitalSensorSelectedIndexChanged, which then marks the sensor as not used.
            cbxDigitalSensor.SelectedIndex = options.UseFuelDigitalSensor && options.FuelDigitalSensorIndex + 1 < cbxDigitalSensor.Items.Count ? options.FuelDigitalSensorIndex + 1 : 0;
            checkUsePowerSensor.Checked = options.UsePowerStateSignal;
            // A tank sensor, or a null argument, has no additional consumer, so the rest is
            // skipped.
            if (sensor == null)
                return;
            additionalConsumerName.Text = sensor.AdditionalConsumerName;
            additionalConsumerWorkSensor.Items.Clear();
            additionalConsumerWorkSensor.Items.AddRange(_profile.DigitalSensors.Cast<object>().ToArray());
            // This list has no "do not use" item, so the stored number maps directly to a
            // position. A number past the end shows no selection.
            additionalConsumerWorkSensor.SelectedIndex = sensor.AdditionalConsumerSensor < additionalConsumerWorkSensor.Items.Count ? sensor.AdditionalConsumerSensor : -1;
        }

        /// <summary>
        /// The cbx digital sensor_ selected index changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void CbxDigitalSensorSelectedIndexChanged(object sender, EventArgs e)
        {
            // The first item is "do not use"; the others are the profile's digital sensors in order.
            Options.DoNotUseDigitalSensor = cbxDigitalSensor.SelectedIndex <= 0;
            // Example: position 3 gives use = true and index 2. Position 0 gives use = false and
            // index 0. Position -1, when the list is cleared, also gives index 0 through Math.Max.
            Options.UseFuelDigitalSensor = cbxDigitalSensor.SelectedIndex > 0;
            Options.FuelDigitalSensorIndex = Math.Max(0, cbxDigitalSensor.SelectedIndex - 1);
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// Called when [chb ain checked changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ChbAinCheckedChanged(object sender, EventArgs e)
        {
            // Every control in a row carries the row's index, 0 to 15, in Tag; CreateAinRow sets
            // it.
            var row = AinRows[(int)((Control)sender).Tag];
            Options.AinCollection[(int)row.Use.Tag].Ain = row.Use.Checked;
            // The input's combo box and calibration button can be used only while the input is
            // checked.
            row.TankSource.Enabled = row.Calibration.Enabled = row.Use.Checked;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// The calibration window of the row's analog input; where WPF cannot run, the user is told why and
        /// the log has the error.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AinCalibrationClick(object sender, EventArgs e)
        {
            var row = AinRows[(int)((Control)sender).Tag];
            // With no analog input chosen there is no sensor to calibrate, so the click does
            // nothing.
            if (row.TankSource.SelectedIndex < 0)
                return;
            try
            {
                // The combo box position is the sensor's index in the profile, because FillParams
                // fills the list in AnalogSensors order.
                ShowCalibration(_profile.AnalogSensors[row.TankSource.SelectedIndex]);
            }
            catch (Exception ex)
            {
                // Any exception from creating or showing the window is logged and shown to the
                // user, so a failure does not leave this view.
                Logger.Error(ex, "The calibration window cannot be opened");
                MessageBox.Show(ex.Message, Resources.FuelSensorSettingsView_Ain1CalibrationButtonClick_CalibrationChart);
            }
        }

        private void ShowCalibration(AnalogSensor analogSensor)
        {
            // Shown without blocking and owned by this view, with the terminal's vehicle and the
            // config passed on.
            new WpfCalibrationForm(Resources.FuelSensorSettingsView_Ain1CalibrationButtonClick_CalibrationChart, _terminal.Vehicle, analogSensor, true, _config).Show(this);
        }

        /// <summary>
        /// The tank source_ selected index changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void TankSourceSelectedIndexChanged(object sender, EventArgs e)
        {
            var tankSource = (ComboBox)sender;
            // -1, which occurs while the list is cleared or when nothing can be selected, is
            // skipped so the stored channel stays. This handler does not notify listeners.
            if (tankSource.SelectedIndex >= 0)
                Options.AinCollection[(int)tankSource.Tag].AinChannel = tankSource.SelectedIndex;
        }

        /// <summary>
        /// The btn report options click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void BtnReportOptionsClick(object sender, EventArgs e)
        {
            // Works only on the fuel sensor's options; the button is hidden for a tank. The using
            // block disposes the dialog after it closes.
            using (var form = new FuelReportParamsForm(_sensor.Options, _sensor.IsAdditional))
            {
                // Cancel leaves the options as they were.
                if (form.ShowDialog(this) != DialogResult.OK)
                    return;
                // Copies the dialog's five choices into the options one by one. The names differ
                // on each side, so the pairing here is the mapping.
                _sensor.Options.IncludeExtraOzkFormulars = form.BuildDebugReport;
                _sensor.Options.BuildDetailedWorkModesReport = form.BuildDetailedReport;
                _sensor.Options.BuildExtraGraphs = form.BuildExtraCharts;
                _sensor.Options.DetectDetailedFuelSpent = form.DetectDetailedFuelSpent;
                _sensor.Options.CalculateMoveAverageSpent = form.CalculateMoveAverageSpeed;
            }
        }

        /// <summary>
        /// Called when [additional work sensor selected index changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void AdditionalConsumerWorkSensorSelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 is stored when nothing is selected in the list.
            _sensor.AdditionalConsumerSensor = additionalConsumerWorkSensor.SelectedIndex;
        }

        /// <summary>
        /// Called when [additional consumer name text changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void AdditionalConsumerNameTextChanged(object sender, EventArgs e)
        {
            _sensor.AdditionalConsumerName = additionalConsumerName.Text;
        }

        /// <summary>
        /// Checkboxes the use power sensor checked changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CheckUsePowerSensorCheckedChanged(object sender, EventArgs e)
        {
            // Stored in whichever options Options returns, for a fuel sensor or a tank alike.
            Options.UsePowerStateSignal = checkUsePowerSensor.Checked;
            OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
        }

        /// <summary>
        /// The apply vehicle changes.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        public override void ApplyVehicleChanges(object sender, ZalbeNex.Data.Vehicles.VehicleChangedEventArgs e)
        {
            // A change made elsewhere (another view of the same profile) is shown again.
            FillParams(_sensor);
        }

        /// <summary>
        /// Checkboxes the ain check state changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ChbAinCheckStateChanged(object sender, EventArgs e)
        {
            // The sum of the inputs is drawn when more than one input is used.
            Options.AinSumm = Options.AinCollection.Count(a => a.Ain) > 1;
        }

        private void AddAinClick(object sender, EventArgs e)
        {
            // Shows the row after the clicked one. Example: the "+" of row 3 (Tag 2) shows row 4
            // (index 3). The "+" of row 16 does nothing.
            var next = (int)((Control)sender).Tag + 1;
            if (next < AinRows.Length)
                AinRows[next].Panel.Visible = true;
        }

        private void DeleteAinClick(object sender, EventArgs e)
        {
            var row = AinRows[(int)((Control)sender).Tag];
            // Unchecking raises the checkbox handlers, which clear the input's Ain flag, recompute
            // AinSumm and notify listeners, before the row is hidden.
            row.Use.Checked = false;
            // The first input stays shown.
            row.Panel.Visible = (int)row.Use.Tag == 0;
        }
        #endregion

        /// <summary>
        /// The dispose.
        /// </summary>
        /// <param name="disposing">
        /// The disposing.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when disposing and when one exists.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkUsePowerSensor = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbxDigitalSensor = new System.Windows.Forms.ComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnLoadExtraSettings = new System.Windows.Forms.Button();
            this.ExtraSettingsButton = new System.Windows.Forms.Button();
            this.btnSaveExtraSettings = new System.Windows.Forms.Button();
            this.btnReportOptions = new System.Windows.Forms.Button();
            this.groupAdditionalFuelConsumer = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.additionalConsumerName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.additionalConsumerWorkSensor = new System.Windows.Forms.ComboBox();
            this.BuildTestReport = new System.Windows.Forms.Button();
            CreateAinRow(1, out panel1, out chbAin1, out tankSource1, out btnCalibrationAin1, out addAin1, out deleteAin1);
            CreateAinRow(2, out panel2, out chbAin2, out tankSource2, out btnCalibrationAin2, out addAin2, out deleteAin2);
            CreateAinRow(3, out panel3, out chbAin3, out tankSource3, out btnCalibrationAin3, out addAin3, out deleteAin3);
            CreateAinRow(4, out panel4, out chbAin4, out tankSource4, out btnCalibrationAin4, out addAin4, out deleteAin4);
            CreateAinRow(5, out panel5, out chbAin5, out tankSource5, out btnCalibrationAin5, out addAin5, out deleteAin5);
            CreateAinRow(6, out panel6, out chbAin6, out tankSource6, out btnCalibrationAin6, out addAin6, out deleteAin6);
            CreateAinRow(7, out panel7, out chbAin7, out tankSource7, out btnCalibrationAin7, out addAin7, out deleteAin7);
            CreateAinRow(8, out panel8, out chbAin8, out tankSource8, out btnCalibrationAin8, out addAin8, out deleteAin8);
            CreateAinRow(9, out panel9, out chbAin9, out tankSource9, out btnCalibrationAin9, out addAin9, out deleteAin9);
            CreateAinRow(10, out panel10, out chbAin10, out tankSource10, out btnCalibrationAin10, out addAin10, out deleteAin10);
            CreateAinRow(11, out panel11, out chbAin11, out tankSource11, out btnCalibrationAin11, out addAin11, out deleteAin11);
            CreateAinRow(12, out panel12, out chbAin12, out tankSource12, out btnCalibrationAin12, out addAin12, out deleteAin12);
            CreateAinRow(13, out panel13, out chbAin13, out tankSource13, out btnCalibrationAin13, out addAin13, out deleteAin13);
            CreateAinRow(14, out panel14, out chbAin14, out tankSource14, out btnCalibrationAin14, out addAin14, out deleteAin14);
            CreateAinRow(15, out panel15, out chbAin15, out tankSource15, out btnCalibrationAin15, out addAin15, out deleteAin15);
            CreateAinRow(16, out panel16, out chbAin16, out tankSource16, out btnCalibrationAin16, out addAin16, out deleteAin16);
            this.SuspendLayout();
            // 
            // flowLayoutPanel1: the analog inputs, one row each
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Controls.AddRange(new System.Windows.Forms.Control[] { panel1, panel2, panel3, panel4, panel5, panel6, panel7, panel8, panel9, panel10, panel11, panel12, panel13, panel14, panel15, panel16 });
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Text = Resources.FuelSensorSettingsView_AnalogInput;
            this.groupBox1.Width = 420;
            // 
            // groupBox2: the power sensor
            // 
            this.checkUsePowerSensor.AutoSize = true;
            this.checkUsePowerSensor.Location = new System.Drawing.Point(10, 20);
            this.checkUsePowerSensor.Name = "checkUsePowerSensor";
            this.checkUsePowerSensor.Text = "Учитывать питание";
            this.checkUsePowerSensor.CheckedChanged += this.CheckUsePowerSensorCheckedChanged;
            this.label1.Location = new System.Drawing.Point(10, 46);
            this.label1.Size = new System.Drawing.Size(130, 18);
            this.label1.Text = "Датчик зажигания:";
            this.cbxDigitalSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxDigitalSensor.Location = new System.Drawing.Point(150, 43);
            this.cbxDigitalSensor.Name = "cbxDigitalSensor";
            this.cbxDigitalSensor.Size = new System.Drawing.Size(250, 21);
            this.cbxDigitalSensor.SelectedIndexChanged += this.CbxDigitalSensorSelectedIndexChanged;
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] { this.checkUsePowerSensor, this.label1, this.cbxDigitalSensor });
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(420, 76);
            this.groupBox2.Text = "Питание";
            // 
            // groupBox4: the extra settings of the fuel report
            // 
            this.btnLoadExtraSettings.AutoSize = true;
            this.btnLoadExtraSettings.Name = "btnLoadExtraSettings";
            this.btnLoadExtraSettings.Text = "Загрузить";
            this.btnLoadExtraSettings.Click += this.LoadExtraSettingsClick;
            this.ExtraSettingsButton.AutoSize = true;
            this.ExtraSettingsButton.Name = "ExtraSettingsButton";
            this.ExtraSettingsButton.Text = "Параметры";
            this.ExtraSettingsButton.Click += this.ShowExtraSettingsButtonClick;
            this.btnSaveExtraSettings.AutoSize = true;
            this.btnSaveExtraSettings.Name = "btnSaveExtraSettings";
            this.btnSaveExtraSettings.Text = "Сохранить";
            this.btnSaveExtraSettings.Click += this.SaveExtraSettingsClick;
            this.btnReportOptions.AutoSize = true;
            this.btnReportOptions.Name = "btnReportOptions";
            this.btnReportOptions.Text = "Отчёт";
            this.btnReportOptions.Click += this.BtnReportOptionsClick;
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.Controls.AddRange(new System.Windows.Forms.Control[] { this.ExtraSettingsButton, this.btnLoadExtraSettings, this.btnSaveExtraSettings, this.btnReportOptions });
            this.groupBox4.Controls.Add(this.flowLayoutPanel3);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(420, 56);
            this.groupBox4.Text = "Дополнительные настройки";
            // 
            // groupAdditionalFuelConsumer
            // 
            this.label2.Size = new System.Drawing.Size(130, 18);
            this.label2.Text = "Потребитель:";
            this.additionalConsumerName.Name = "additionalConsumerName";
            this.additionalConsumerName.Size = new System.Drawing.Size(250, 20);
            this.additionalConsumerName.TextChanged += this.AdditionalConsumerNameTextChanged;
            this.label3.Size = new System.Drawing.Size(130, 18);
            this.label3.Text = "Датчик работы:";
            this.additionalConsumerWorkSensor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.additionalConsumerWorkSensor.Name = "additionalConsumerWorkSensor";
            this.additionalConsumerWorkSensor.Size = new System.Drawing.Size(250, 21);
            this.additionalConsumerWorkSensor.SelectedIndexChanged += this.AdditionalConsumerWorkSensorSelectedIndexChanged;
            this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel4.Controls.AddRange(new System.Windows.Forms.Control[] { this.label2, this.additionalConsumerName, this.label3, this.additionalConsumerWorkSensor });
            this.groupAdditionalFuelConsumer.Controls.Add(this.flowLayoutPanel4);
            this.groupAdditionalFuelConsumer.Name = "groupAdditionalFuelConsumer";
            this.groupAdditionalFuelConsumer.Size = new System.Drawing.Size(420, 80);
            this.groupAdditionalFuelConsumer.Text = "Дополнительный потребитель";
            // 
            // BuildTestReport
            // 
            this.BuildTestReport.AutoSize = true;
            this.BuildTestReport.Name = "BuildTestReport";
            this.BuildTestReport.Text = "Тестовый отчёт";
            this.BuildTestReport.Visible = false;
            // 
            // flowLayoutPanel2: the groups, one below the other
            // 
            this.flowLayoutPanel2.AutoScroll = true;
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel2.WrapContents = false;
            this.flowLayoutPanel2.Controls.AddRange(new System.Windows.Forms.Control[] { this.groupBox1, this.groupBox2, this.groupBox4, this.groupAdditionalFuelConsumer, this.BuildTestReport });
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            // 
            // FuelSensorSettingsView
            // 
            this.Controls.Add(this.flowLayoutPanel2);
            this.Name = "FuelSensorSettingsView";
            this.Size = new System.Drawing.Size(440, 500);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The controls of one analog input's row, N from 1 to 16, with N - 1 in each one's Tag: its use, the
        /// input it reads, its calibration, and the buttons that show the next row or take this one away.
        /// </summary>
        private void CreateAinRow(int n, out Panel panel, out CheckBox use, out ComboBox tankSource, out Button calibration, out Button add, out Button delete)
        {
            // Each control gets Tag n - 1, for example Tag 0 for n = 1, so the shared handlers can
            // find the row and its entry in AinCollection.
            panel = new Panel { Name = "panel" + n, Size = new System.Drawing.Size(400, 28), Tag = n - 1 };
            use = new CheckBox { Name = "chbAin" + n, Text = n.ToString(), Location = new System.Drawing.Point(3, 5), Size = new System.Drawing.Size(45, 18), Tag = n - 1 };
            tankSource = new ComboBox { Name = "tankSource" + n, DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(50, 3), Size = new System.Drawing.Size(200, 21), Tag = n - 1 };
            calibration = new Button { Name = "btnCalibrationAin" + n, Text = "...", Location = new System.Drawing.Point(255, 2), Size = new System.Drawing.Size(40, 23), Tag = n - 1 };
            add = new Button { Name = "addAin" + n, Text = "+", Location = new System.Drawing.Point(300, 2), Size = new System.Drawing.Size(40, 23), Tag = n - 1 };
            delete = new Button { Name = "deleteAin" + n, Text = "-", Location = new System.Drawing.Point(345, 2), Size = new System.Drawing.Size(40, 23), Tag = n - 1 };
            // Each checkbox has two handlers: one stores the input's Ain flag, the other
            // recomputes AinSumm from all the flags.
            use.CheckedChanged += ChbAinCheckedChanged;
            use.CheckStateChanged += ChbAinCheckStateChanged;
            tankSource.SelectedIndexChanged += TankSourceSelectedIndexChanged;
            calibration.Click += AinCalibrationClick;
            add.Click += AddAinClick;
            delete.Click += DeleteAinClick;
            panel.Controls.AddRange(new Control[] { use, tankSource, calibration, add, delete });
            // AinRows is filled here, so FillParams and the handlers can index it only after
            // InitializeComponent has run.
            AinRows[n - 1] = new AinRow { Panel = panel, Use = use, TankSource = tankSource, Calibration = calibration };
        }

        /// <summary>
        /// The rows of the analog inputs, by the input's index.
        /// </summary>
        private readonly AinRow[] AinRows = new AinRow[16];

        /// <summary>
        /// Keeps a row's controls that are read later. The add and delete buttons are left out
        /// because their handlers need only their Tag.
        /// </summary>
        private class AinRow
        {
            public Panel Panel;
            public CheckBox Use;
            public ComboBox TankSource;
            public Button Calibration;
        }
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button BuildTestReport;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCalibrationAin1;
        private System.Windows.Forms.ComboBox tankSource1;
        public System.Windows.Forms.CheckBox chbAin1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnCalibrationAin2;
        private System.Windows.Forms.ComboBox tankSource2;
        public System.Windows.Forms.CheckBox chbAin2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Button btnCalibrationAin3;
        private System.Windows.Forms.ComboBox tankSource3;
        public System.Windows.Forms.CheckBox chbAin3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btnCalibrationAin4;
        private System.Windows.Forms.ComboBox tankSource4;
        public System.Windows.Forms.CheckBox chbAin4;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Button btnCalibrationAin5;
        private System.Windows.Forms.ComboBox tankSource5;
        public System.Windows.Forms.CheckBox chbAin5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Button btnCalibrationAin6;
        private System.Windows.Forms.ComboBox tankSource6;
        public System.Windows.Forms.CheckBox chbAin6;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Button btnCalibrationAin7;
        private System.Windows.Forms.ComboBox tankSource7;
        public System.Windows.Forms.CheckBox chbAin7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Button btnCalibrationAin8;
        private System.Windows.Forms.ComboBox tankSource8;
        public System.Windows.Forms.CheckBox chbAin8;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Button btnCalibrationAin9;
        private System.Windows.Forms.ComboBox tankSource9;
        public System.Windows.Forms.CheckBox chbAin9;
        private System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.Button btnCalibrationAin10;
        private System.Windows.Forms.ComboBox tankSource10;
        public System.Windows.Forms.CheckBox chbAin10;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.Button btnCalibrationAin11;
        private System.Windows.Forms.ComboBox tankSource11;
        public System.Windows.Forms.CheckBox chbAin11;
        private System.Windows.Forms.Panel panel12;
        private System.Windows.Forms.Button btnCalibrationAin12;
        private System.Windows.Forms.ComboBox tankSource12;
        public System.Windows.Forms.CheckBox chbAin12;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.Button btnCalibrationAin13;
        private System.Windows.Forms.ComboBox tankSource13;
        public System.Windows.Forms.CheckBox chbAin13;
        private System.Windows.Forms.Panel panel14;
        private System.Windows.Forms.Button btnCalibrationAin14;
        private System.Windows.Forms.ComboBox tankSource14;
        public System.Windows.Forms.CheckBox chbAin14;
        private System.Windows.Forms.Panel panel15;
        private System.Windows.Forms.Button btnCalibrationAin15;
        private System.Windows.Forms.ComboBox tankSource15;
        public System.Windows.Forms.CheckBox chbAin15;
        private System.Windows.Forms.Panel panel16;
        private System.Windows.Forms.Button btnCalibrationAin16;
        private System.Windows.Forms.ComboBox tankSource16;
        public System.Windows.Forms.CheckBox chbAin16;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkUsePowerSensor;
        private System.Windows.Forms.Label label1;
        public ComboBox cbxDigitalSensor;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnLoadExtraSettings;
        private System.Windows.Forms.Button ExtraSettingsButton;
        private System.Windows.Forms.Button btnSaveExtraSettings;
        private System.Windows.Forms.Button btnReportOptions;
        private System.Windows.Forms.GroupBox groupAdditionalFuelConsumer;
        private System.Windows.Forms.TextBox additionalConsumerName;
        private System.Windows.Forms.ComboBox additionalConsumerWorkSensor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// The window of the extra settings last shown (the ExtraSettingsForm property).
        /// </summary>
        private ZalbeNex.Core.Forms.FuelReportExtraSettingsForm _extraSettingsForm;
        private FlowLayoutPanel flowLayoutPanel3;
        private Button deleteAin1;
        private FlowLayoutPanel flowLayoutPanel4;
        private Button addAin1;
        private Button addAin2;
        private Button deleteAin2;
        private Button addAin3;
        private Button deleteAin3;
        private Button addAin4;
        private Button deleteAin4;
        private Button addAin5;
        private Button deleteAin5;
        private Button addAin6;
        private Button deleteAin6;
        private Button addAin7;
        private Button deleteAin7;
        private Button addAin8;
        private Button deleteAin8;
        private Button addAin9;
        private Button deleteAin9;
        private Button addAin10;
        private Button deleteAin10;
        private Button addAin11;
        private Button deleteAin11;
        private Button addAin12;
        private Button deleteAin12;
        private Button addAin13;
        private Button deleteAin13;
        private Button addAin14;
        private Button deleteAin14;
        private Button addAin15;
        private Button deleteAin15;
        private Button addAin16;
        private Button deleteAin16;

        #endregion
        /// <summary>
        /// Whether the extra settings can be shown, loaded and saved.
        /// </summary>
        public bool EnableExtraSettings
        {
            // Enabling or disabling the group applies to all four extra-settings buttons inside
            // it.
            get { return groupBox4.Enabled; }
            set
            {
                groupBox4.Enabled = value;
            }
        }
    }
}
