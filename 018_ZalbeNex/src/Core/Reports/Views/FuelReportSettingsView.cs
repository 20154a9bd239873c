using System;
using System.ComponentModel;
using System.Windows.Forms;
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
			// Options must already be set when this runs. Only the three graph flags are copied
			// from the checkboxes.
			ReportOptions.DrawSpeed = checkSpeed.Checked;
			ReportOptions.DrawTime = checkTime.Checked;
			ReportOptions.DrawStage = checkStage.Checked;
		}

		/// <summary>
		/// The fuel report's graph flags, which FillParams writes.
		/// </summary>
		public FuelReportGraphParams ReportOptions { get; set; }

		/// <summary>
		/// Проверяет параметры перед построением графиков.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public override ValidationResult ValidateOptions()
		{
			// This always reports success. No field or selection is checked.
			ValidationResult result = new ValidationResult();
			result.IsSuccess = true;
			return result;
		}

		void SensorSettingsButtonClick(object sender, EventArgs e)
		{
		}

		private ZalbeNex.Data.Vehicles.Vehicle GetSelectedVehicle()
		{
			return null;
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
			// SensorSettingsButton
			// 
			this.SensorSettingsButton.Click += new System.EventHandler(this.SensorSettingsButtonClick);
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
