namespace ZalbeNex.Core.Views
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    using Forms;

    using ZalbeNex.Core.Interface;
    using ZalbeNex.Data;
    using ZalbeNex.Data.DeviceProfiles;
    using ZalbeNex.Data.DeviceProfiles.Sensors;
    using ZalbeNex.Data.General;
    using ZalbeNex.Data.Interfaces;
    using ZalbeNex.Data.Reports;
    using ZalbeNex.Reporting;
    using modules = ZalbeNex.Data.Terminals.TerminalModule;
    using common = ZalbeNex.Common;
    using sd = ZalbeNex.Data;
    using ZalbeNex.Core.Forms;

    /// <summary>
    /// Fuel sensor settings view.
    /// </summary>
    public class FuelSensorSettingsView : SensorSettingsBase
    {
        /// <summary>
        /// Класс данных описывающий состояние пинга питания
        /// </summary>
        private class PowerStateSignal
        {
            /// <summary>
            /// The private constructor means no code outside this class can create an instance, and
            /// this class creates none itself.
            /// </summary>
            private PowerStateSignal()
            {
            }
        }

        /// <summary>
        /// A sentinel type: one shared instance stands for "no sensor" so it can sit in a list next
        /// to real sensors and be told apart by reference.
        /// </summary>
        private class DoNotUseSensor
        {
            /// <summary>
            /// This is the only instance, so callers can test for it with a reference comparison
            /// instead of comparing text.
            /// </summary>
            public static readonly DoNotUseSensor DoNotUse = new DoNotUseSensor();

            /// <summary>
            /// This field is static and writable, so any code in this view can replace the label
            /// for every use of the sentinel.
            /// </summary>
            public static string Text;

            /// <summary>
            /// The private constructor keeps DoNotUse the only instance, so reference checks
            /// against it stay valid.
            /// </summary>
            private DoNotUseSensor()
            {
            }

            /// <summary>
            /// The static constructor runs once before the first use of the type, so Text is read
            /// from resources with the culture active at that moment; a later language change does
            /// not update it.
            /// </summary>
            static DoNotUseSensor()
            {
                // The text comes from the project's resources, so the label shown for "do not use"
                // follows the localized resource set.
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

        }
        #endregion
        /// <summary>
        /// Окошко для ввода дополнительных настроек
        /// </summary>
        public ZalbeNex.Core.Forms.FuelReportExtraSettingsForm ExtraSettingsForm
        {
            // The getter always returns null, so callers must handle a null form.
            get
            {
                return null;
            }
            // The setter discards its value; a later get still returns null.
            set
            {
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
        }

        /// <summary>
        /// Сохранить введенные параметры для топливного сенсора в ZalbeNex
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        private void SetExtaSettingsToVehicle(ZalbeNex.Data.DeviceProfiles.Sensors.FuelSensor sensor)
        {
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
        }

        /// <summary>
        /// The save sensors profile.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        private void SaveSensorsProfile(string fileName)
        {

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
        }

        /// <summary>
        /// The load sensors profile.
        /// </summary>
        /// <param name="fileName">
        /// The file name.
        /// </param>
        private void LoadSensorsProfile(string fileName)
        {
        }

        /// <summary>
        /// The fill params.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        private void FillParams(ZalbeNex.Data.DeviceProfiles.Sensors.FuelSensor sensor)
        {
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
        }

        /// <summary>
        /// Called when [chb ain checked changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ChbAinCheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The ain calibration click.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void AinCalibrationClick(object sender, EventArgs e)
        {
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
        }

        /// <summary>
        /// Called when [additional work sensor selected index changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void AdditionalConsumerWorkSensorSelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called when [additional consumer name text changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void AdditionalConsumerNameTextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checkboxes the use power sensor checked changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void CheckUsePowerSensorCheckedChanged(object sender, EventArgs e)
        {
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
        }

        /// <summary>
        /// Checkboxes the ain check state changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void ChbAinCheckStateChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The add and delete handlers are shared by the addAin1..addAin16 and
        /// deleteAin1..deleteAin16 buttons, so the sender is the only way to tell which row was
        /// clicked.
        /// </summary>
        private void AddAinClick(object sender, EventArgs e)
        {
        }

        private void DeleteAinClick(object sender, EventArgs e)
        {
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
        }

        #region Designer generated code

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
        }
        /// <summary>
        /// Each analog input N from 1 to 16 has a matching panelN, btnCalibrationAinN, tankSourceN,
        /// chbAinN, addAinN and deleteAinN. Code that finds controls by index relies on this
        /// numbering being complete and consistent.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button BuildTestReport;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCalibrationAin1;
        private System.Windows.Forms.ComboBox tankSource1;
        /// <summary>
        /// The chbAin checkboxes are public, unlike most controls here, so code outside this view
        /// can read or change them directly.
        /// </summary>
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
        /// <summary>
        /// This combo box is public, so other code can change the power sensor selection without
        /// going through this view's handlers.
        /// </summary>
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
        /// This is a field in the designer region; the ExtraSettingsForm property does not read or
        /// write it.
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
        /// The getter always returns true whatever was assigned, and the setter stores nothing.
        /// </summary>
        public bool EnableExtraSettings
        {
            get { return true; }
            set
            {
            }
        }
    }
}
