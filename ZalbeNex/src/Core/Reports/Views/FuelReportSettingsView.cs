using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Core.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Data.Reports;
using ZalbeNex.Core.Properties;
using ZalbeNex.Reporting.Options.Columns;
using ZalbeNex.UI;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Параметры контрола отображения графика расхода топлива.
	/// </summary>
	public class FuelReportSettingsView : BaseReportView
	{
		string fuelSensorNotSet;
		string noAnalogInputSet;		
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button SensorSettingsButton;
		private System.Windows.Forms.CheckBox checkTime;
		private System.Windows.Forms.CheckBox checkStage;
		private System.Windows.Forms.CheckBox checkSpeed;

		/// <summary>
		/// Создает экземпляр FuelReportSettingsControl.
		/// </summary>
		public FuelReportSettingsView()
		{
			InitializeComponent();
			// Both messages are built once here. Each starts with the vehicle-not-selected text,
			// followed by ", " and the specific reason.
			fuelSensorNotSet = Resources.BaseReportView_NoVehicleSelected + ", "	+ Resources.FuelReportSettingsView_FuelSensorNotSet;
			noAnalogInputSet = Resources.BaseReportView_NoVehicleSelected + ", " + Resources.FuelReportSettingsView_AnalogInputNotSet;
		}

		/// <summary>
		/// Обновляет параметры контрола отображения графика расхода топлива.
		/// </summary>
		public override void FillParams()
		{
			// Options must already be set when this runs: the three graph flags are copied from the
			// checkboxes, and the chosen vehicle's fuel sensor gives its settings.
			if (Options.Graphs == null)
				Options.Graphs = new FuelReportGraphParams();
			Options.Graphs.DrawSpeed = checkSpeed.Checked;
			Options.Graphs.DrawTime = checkTime.Checked;
			Options.Graphs.DrawStage = checkStage.Checked;
			var sensor = GetSelectedVehicle() == null ? null : FuelSensor.GetFuelSensor(GetSelectedVehicle());
			Options.ExtraSettings = sensor == null ? null : sensor.Options;
		}

		/// <summary>
		/// The fuel report's parameters, which FillParams writes.
		/// </summary>
		public FuelReportParams Options { get; set; }

		/// <summary>
		/// Проверяет параметры перед построением графиков.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public override ValidationResult ValidateOptions()
		{
			// The report needs a vehicle with a fuel sensor that reads at least one analog input.
			ValidationResult result = new ValidationResult();
			if (Options.ExtraSettings == null)
				result = new ValidationResult(false, fuelSensorNotSet);
			else if (!Options.ExtraSettings.AinCollection.Any(a => a.Ain))
				result = new ValidationResult(false, noAnalogInputSet);
			return result;
		}

		/// <summary>
		/// The sensor settings of the chosen vehicle's terminal.
		/// </summary>
		void SensorSettingsButtonClick(object sender, EventArgs e)
		{
			var vehicle = GetSelectedVehicle();
			if (vehicle == null)
				return;
			using (var form = new SensorSettingsForm(vehicle.Terminal))
			{
				form.ShowDialog();
			}
		}

		private ZalbeNex.Data.Vehicles.Vehicle GetSelectedVehicle()
		{
			return SelectedVehicle;
		}

		/// <summary>
		/// Releases the resources used by the System.Windows.Forms.ContainerControlEx.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release
		/// only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SensorSettingsButton = new System.Windows.Forms.Button();
			this.checkTime = new System.Windows.Forms.CheckBox();
			this.checkStage = new System.Windows.Forms.CheckBox();
			this.checkSpeed = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// SensorSettingsButton, checkTime, checkStage, checkSpeed: under the vehicles
			// 
			this.SensorSettingsButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.SensorSettingsButton.Name = "SensorSettingsButton";
			this.SensorSettingsButton.Text = "Датчики...";
			this.SensorSettingsButton.Click += new System.EventHandler(this.SensorSettingsButtonClick);
			this.checkTime.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.checkTime.Text = "График по времени";
			this.checkStage.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.checkStage.Text = "График по пробегу";
			this.checkSpeed.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.checkSpeed.Text = "График скорости";
			// 
			// FuelReportSettingsView
			// 
			this.Controls.Add(this.SensorSettingsButton);
			this.Controls.Add(this.checkTime);
			this.Controls.Add(this.checkStage);
			this.Controls.Add(this.checkSpeed);
			this.ResumeLayout(false);
		}
	}
}
