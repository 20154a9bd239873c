/*
 * Settings panel that shows a fuel-counting sensor's values in controls and writes every edit
 * straight back to the sensor. The constructor builds the controls and lists the analog sensors by
 * name in adcComboBox, so a list position is a port number. It then loads the sensor's values.
 * Each change handler stores one value in the sensor and raises OnVehicleChanged with
 * SensorChanged for the terminal's vehicle. The calibration button takes K from a FuelSensorForm
 * opened on the terminal and the stored port.
 */
namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
    using ZalbeNex.Data.Properties;
    using ZalbeNex.Data.Terminals;
    using ZalbeNex.Data.Vehicles;

    /// <summary>
    /// Класс описывающий настройки датчика уровня топлива
    /// </summary>
    public class FuelCountingSensorSettings : SensorSettingsBase
    {
        #region Constants and Fields

        /// <summary>
        /// Датчик для которого производится настройка
        /// </summary>
        private readonly FuelCountingSensor _sensor;

        /// <summary>
        /// Терминал
        /// </summary>
        private readonly Terminal _terminal;

        /// <summary>
        /// Контейнер для элементов управления
        /// </summary>
        private System.ComponentModel.IContainer components;

        private Label label4;
        private GroupBox groupBox1;
        private Label label1;
        private NumericUpDown minSpentNumericUpDown;
        private Label label3;
        private NumericUpDown maxSpentNumericUpDown;
        /// <summary>
        /// Coefficient K with three decimal places; Minimum stays at the default 0 and Maximum is
        /// 10000000.
        /// </summary>
        private NumericUpDown nudK;
        private Label label7;
        private Label label2;
        private Button calibrButton;
        /// <summary>
        /// Drop-down list of analog sensor names; the chosen position is stored as DIN0.
        /// </summary>
        private ComboBox adcComboBox;
		private CheckBox ignoreIfMoveCheckBox;

		#endregion

        #region Constructors and Destructors

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="terminal"> Терминал </param>
        /// <param name="sensor"> Датчик </param>
        /// <param name="analogSensors"> Коллекция аналоговых датчиков предварительно используя которую можно выширить коллекцию портов для выбора</param>
        public FuelCountingSensorSettings(Terminal terminal, FuelCountingSensor sensor, AnalogSensorCollection analogSensors)
        {
            InitializeComponent();

            // _sensor and _terminal have to be set before SetSettings, because the handlers wired
            // in InitializeComponent run when SetSettings changes control values and use both
            // fields.
            _sensor = sensor;
            _terminal = terminal;
            adcComboBox.Items.Clear();

            // Items are added in collection order, so index n in the list is the nth analog
            // sensor.
            foreach (AnalogSensor ds in analogSensors)
            {
                adcComboBox.Items.Add(ds.Name);
            }
            SetSettings(sensor);
        }

        #endregion

        #region Methods

		/// <summary>
		/// Устанавливает настройки в датчик
		/// </summary>
		/// <param name="s"> Датчик </param>
		private void SetSettings(FuelCountingSensor s)
		{
			// A DIN0 that is not below the number of listed analog sensors leaves the selection
			// empty, since setting SelectedIndex to it would throw.
			adcComboBox.SelectedIndex = s.DIN0 < adcComboBox.Items.Count ? s.DIN0 : -1;
			// NumericUpDown throws ArgumentOutOfRangeException for values outside its Minimum and
			// Maximum, so K, MaxSpent and MinSpent must lie between 0 and 10000000. Each
			// assignment that changes a control runs its handler, which writes the value back and
			// raises OnVehicleChanged.
			nudK.Value = (decimal)_sensor.K;
			maxSpentNumericUpDown.Value = (decimal)_sensor.MaxSpent;
			minSpentNumericUpDown.Value = (decimal)_sensor.MinSpent;
			ignoreIfMoveCheckBox.Checked = _sensor.IgnoreIfMove;
		}

        /// <summary>
        /// Событие возникающие при нажатии на кнопку
        /// </summary>
        /// <param name="sender"> Объект вызвавший это событие </param>
        /// <param name="e"> Аргументы </param>
        private void CalibrButtonClick(object sender, EventArgs e)
        {
            var form = new FuelSensorForm(_terminal, _sensor.DIN0);
            // Cancelling the dialog leaves K unchanged.
            if (form.ShowDialog() == DialogResult.OK)
            {
                    // Setting nudK runs nudK_ValueChanged, which stores the decimal-converted
                    // value and raises the change notice. The next line then stores form.K as
                    // returned, which also covers the case where nudK already held that value and
                    // no event fired.
                    nudK.Value = (decimal)form.K;
                    _sensor.K = form.K;
            }
        }

        /// <summary>
        /// Событие возникающие при изменении выбранного порта
        /// </summary>
        /// <param name="sender"> Объект вызвавший это событие </param>
        /// <param name="e"> Аргументы </param>
        private void AdcComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that -1 is then stored in DIN0.
            _sensor.DIN0 = adcComboBox.SelectedIndex;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
        }

        private void nudK_ValueChanged(object sender, EventArgs e)
        {
            _sensor.K = (double)nudK.Value;
            OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
        }

		private void maxSpentNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			_sensor.MaxSpent = (int)maxSpentNumericUpDown.Value;
			OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
		}

		private void minSpentNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			_sensor.MinSpent = (int)minSpentNumericUpDown.Value;
			OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
		}

		private void ignoreIfMoveCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_sensor.IgnoreIfMove = ignoreIfMoveCheckBox.Checked;
			OnVehicleChanged(this, new VehicleChangedEventArgs(_terminal.Vehicle, VehicleChangedType.SensorChanged));
		}

        /// <summary>
        /// Освобождение ресурсов
        /// </summary>
        /// <param name="disposing"> Если равен true будут удалены все объекты находящиеся внутри </param>
        protected override void Dispose(bool disposing)
        {
            // components is checked for null before disposal; base disposal runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализация компонентов ( необходим для дизайнера )
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FuelCountingSensorSettings));
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.minSpentNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.maxSpentNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.nudK = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.calibrButton = new System.Windows.Forms.Button();
            this.adcComboBox = new System.Windows.Forms.ComboBox();
            this.ignoreIfMoveCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minSpentNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSpentNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudK)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label4.Name = "label4";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.minSpentNumericUpDown);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.maxSpentNumericUpDown);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label1.Name = "label1";
            // 
            // minSpentNumericUpDown
            // 
            resources.ApplyResources(this.minSpentNumericUpDown, "minSpentNumericUpDown");
            this.minSpentNumericUpDown.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.minSpentNumericUpDown.Name = "minSpentNumericUpDown";
            this.minSpentNumericUpDown.ValueChanged += new System.EventHandler(this.minSpentNumericUpDown_ValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label3.Name = "label3";
            // 
            // maxSpentNumericUpDown
            // 
            resources.ApplyResources(this.maxSpentNumericUpDown, "maxSpentNumericUpDown");
            this.maxSpentNumericUpDown.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.maxSpentNumericUpDown.Name = "maxSpentNumericUpDown";
            this.maxSpentNumericUpDown.ValueChanged += new System.EventHandler(this.maxSpentNumericUpDown_ValueChanged);
            // 
            // nudK
            // 
            resources.ApplyResources(this.nudK, "nudK");
            this.nudK.DecimalPlaces = 3;
            this.nudK.Maximum = new decimal(new int[] {
            10000000,
            0,
            0,
            0});
            this.nudK.Name = "nudK";
            this.nudK.ValueChanged += new System.EventHandler(this.nudK_ValueChanged);
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label7.Name = "label7";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.label2.Name = "label2";
            // 
            // calibrButton
            // 
            resources.ApplyResources(this.calibrButton, "calibrButton");
            this.calibrButton.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.calibrButton.Name = "calibrButton";
            this.calibrButton.UseVisualStyleBackColor = true;
            this.calibrButton.Click += new System.EventHandler(this.CalibrButtonClick);
            // 
            // adcComboBox
            // 
            resources.ApplyResources(this.adcComboBox, "adcComboBox");
            this.adcComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.adcComboBox.FormattingEnabled = true;
            this.adcComboBox.Name = "adcComboBox";
            this.adcComboBox.SelectedIndexChanged += new System.EventHandler(this.AdcComboBoxSelectedIndexChanged);
            // 
            // ignoreIfMoveCheckBox
            // 
            resources.ApplyResources(this.ignoreIfMoveCheckBox, "ignoreIfMoveCheckBox");
            this.ignoreIfMoveCheckBox.ImageKey = global::ZalbeNex.Data.Properties.Resources.OpenCoverSensor_Passive;
            this.ignoreIfMoveCheckBox.Name = "ignoreIfMoveCheckBox";
            this.ignoreIfMoveCheckBox.UseVisualStyleBackColor = true;
            this.ignoreIfMoveCheckBox.CheckedChanged += new System.EventHandler(this.ignoreIfMoveCheckBox_CheckedChanged);
            // 
            // FuelCountingSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ignoreIfMoveCheckBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.nudK);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.calibrButton);
            this.Controls.Add(this.adcComboBox);
            this.Name = "FuelCountingSensorSettings";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.minSpentNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.maxSpentNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudK)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
