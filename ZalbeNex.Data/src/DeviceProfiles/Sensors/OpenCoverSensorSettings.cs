/*
 * Settings panel for an OpenCoverSensor with two inputs: a checkbox that sets InnerSensor and a
 * combo box of digital sensor names whose selected position becomes DIN. The constructor builds
 * the controls, stores the sensor and loads its values into them. Each handler writes one value
 * back and raises OnVehicleChanged with SensorChanged and no vehicle.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using Telerik.WinControls.UI;

#endregion

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
	/// <summary>
	/// Класс описывающий настройки датчика открытия дверей
	/// </summary>
	public class OpenCoverSensorSettings : SensorSettingsBase
	{
		#region Constants and Fields

		/// <summary>
		/// Датчик для которого производится настройка
		/// </summary>
		private readonly OpenCoverSensor _sensor;

		/// <summary>
		/// Контейнер для элементов управления
		/// </summary>
		private System.ComponentModel.IContainer components;
		private RadCheckBox useInnerSensor;
		private RadLabel digitalLabel;
		private ComboBox digitalSensor;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="sensor"> Датчик </param>
		/// <param name="digitalSensors"> Коллекция датчиков дискретного типа предварительно используя которую можно выширить коллекцию, портов для выбора </param>
		public OpenCoverSensorSettings(OpenCoverSensor sensor, DigitalSensorCollection digitalSensors)
		{
			InitializeComponent();

			// _sensor must be set before SetSettings, since setting the controls there can run the
			// handlers that write into it.
			_sensor = sensor;
			SetSettings(digitalSensors);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Устанавливает настройки в датчик
		/// </summary>
		/// <param name="digitalSensors"> Коллекция датчиков дискретного типа </param>
		private void SetSettings(DigitalSensorCollection digitalSensors)
		{
			// Checking the box runs InnerSensorCheckedChanged, the only place the combo box gets
			// disabled. With InnerSensor false nothing changes and the combo stays enabled.
			useInnerSensor.Checked = _sensor.InnerSensor;
			foreach (DigitalSensor ds in digitalSensors)
			{
				digitalSensor.Items.Add(ds.Name);
			}
			// There is no range check here: DIN must lie from -1 to the item count minus one, or
			// SelectedIndex throws ArgumentOutOfRangeException.
			digitalSensor.SelectedIndex = _sensor.DIN;
		}

		/// <summary>
		/// Событие возникающие при промене состояния флага
		/// </summary>
		/// <param name="sender"> Объект вызвавший это событие </param>
		/// <param name="args"> Аргументы </param>
		private void InnerSensorCheckedChanged(object sender, StateChangedEventArgs args)
		{
			// The port choice is greyed out while the modem's own input is used, because
			// OpenCoverSensor.DecodeState then reads bit 0 and ignores DIN.
			digitalSensor.Enabled = !useInnerSensor.Checked;
			_sensor.InnerSensor = useInnerSensor.Checked;
			OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
		}

		/// <summary>
		/// Событие возникающие при изменении состояния выбранности
		/// </summary>
		/// <param name="sender"> Объект вызвавший это событие </param>
		/// <param name="e"> Аргументы </param>
		private void DigitalSensorChanged(object sender, EventArgs e)
		{
			// -1 is stored when no entry is selected.
			_sensor.DIN = digitalSensor.SelectedIndex;
			OnVehicleChanged(this, new VehicleChangedEventArgs(null, VehicleChangedType.SensorChanged));
		}

		/// <summary>
		/// Освобождение ресурсов
		/// </summary>
		/// <param name="disposing"> Если равен true будут удалены все объекты находящиеся внутри </param>
		protected override void Dispose(bool disposing)
		{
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpenCoverSensorSettings));
            this.useInnerSensor = new Telerik.WinControls.UI.RadCheckBox();
            this.digitalLabel = new Telerik.WinControls.UI.RadLabel();
            this.digitalSensor = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.useInnerSensor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitalLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // useInnerSensor
            // 
            resources.ApplyResources(this.useInnerSensor, "useInnerSensor");
            this.useInnerSensor.Name = "useInnerSensor";
            // 
            // 
            // 
            this.useInnerSensor.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("useInnerSensor.RootElement.Alignment")));
            this.useInnerSensor.RootElement.AngleTransform = ((float)(resources.GetObject("useInnerSensor.RootElement.AngleTransform")));
            this.useInnerSensor.RootElement.FlipText = ((bool)(resources.GetObject("useInnerSensor.RootElement.FlipText")));
            this.useInnerSensor.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("useInnerSensor.RootElement.Margin")));
            this.useInnerSensor.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("useInnerSensor.RootElement.Padding")));
            this.useInnerSensor.RootElement.Text = resources.GetString("useInnerSensor.RootElement.Text");
            this.useInnerSensor.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("useInnerSensor.RootElement.TextOrientation")));
            this.useInnerSensor.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.InnerSensorCheckedChanged);
            // 
            // digitalLabel
            // 
            resources.ApplyResources(this.digitalLabel, "digitalLabel");
            this.digitalLabel.Name = "digitalLabel";
            // 
            // 
            // 
            this.digitalLabel.RootElement.Alignment = ((System.Drawing.ContentAlignment)(resources.GetObject("digitalLabel.RootElement.Alignment")));
            this.digitalLabel.RootElement.AngleTransform = ((float)(resources.GetObject("digitalLabel.RootElement.AngleTransform")));
            this.digitalLabel.RootElement.FlipText = ((bool)(resources.GetObject("digitalLabel.RootElement.FlipText")));
            this.digitalLabel.RootElement.Margin = ((System.Windows.Forms.Padding)(resources.GetObject("digitalLabel.RootElement.Margin")));
            this.digitalLabel.RootElement.Padding = ((System.Windows.Forms.Padding)(resources.GetObject("digitalLabel.RootElement.Padding")));
            this.digitalLabel.RootElement.Text = resources.GetString("digitalLabel.RootElement.Text");
            this.digitalLabel.RootElement.TextOrientation = ((System.Windows.Forms.Orientation)(resources.GetObject("digitalLabel.RootElement.TextOrientation")));
            // 
            // digitalSensor
            // 
            this.digitalSensor.FormattingEnabled = true;
            resources.ApplyResources(this.digitalSensor, "digitalSensor");
            this.digitalSensor.Name = "digitalSensor";
            this.digitalSensor.SelectedIndexChanged += new System.EventHandler(this.DigitalSensorChanged);
            // 
            // OpenCoverSensorSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.digitalSensor);
            this.Controls.Add(this.digitalLabel);
            this.Controls.Add(this.useInnerSensor);
            this.Name = "OpenCoverSensorSettings";
            ((System.ComponentModel.ISupportInitialize)(this.useInnerSensor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.digitalLabel)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
