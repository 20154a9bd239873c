using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Reports;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options;
using Telerik.WinControls.UI;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Core.Reports;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// This is the options panel for the fuel-spent report. It fills Options, which is cast to
	/// TrucksFuelSpentReport below.
	/// </summary>
	public class FuelSpentReportView : BaseReportView2
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.NumericUpDown nudFilter;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.CheckBox chkBuildGraph;
		public System.Windows.Forms.CheckBox chkUseInternalEngineFlag;

		/// <summary>
		/// Создает экземпляр FuelSpentReportControl.
		/// </summary>
		public FuelSpentReportView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Проверяет параметры перед построением расхода топлива.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public override ValidationResult ValidateOptions()
		{
			return new ValidationResult { IsSuccess = true };
		}

		/// <summary>
		/// Обновляет параметры контрола отображения расхода топлива.
		/// </summary>
		public override void FillParams()
		{
			Options.BuildChart = chkBuildGraph.Checked;
			// Convert.ToInt32 rounds the decimal to the nearest integer, with ties going to even.
			// So 2.5 becomes 2 and 3.5 becomes 4.
			Options.MinimumFilterParameter = Convert.ToInt32(nudFilter.Value);

			var graphParams = new FuelReportGraphParams
			                  	{
			                  		Begin = BeginDateTimePicker.Value,
			                  		End = EndDateTimePicker.Value,
									UseInternalEngineFlag = chkUseInternalEngineFlag.Checked
			                  	};
			// Only checked vehicle nodes directly under group nodes whose Tag is a VehicleGroup
			// are kept, and only vehicles that have at least one fuel sensor with Use set.
			// Vehicles without such a sensor are dropped without notice.
			var vehicles = vehicleTreeView.Nodes.Where(groupNode => groupNode.Tag is VehicleGroup)
												.SelectMany(groupNode => groupNode.Nodes, (groupNode, vehicleNode) => new { groupNode, vehicleNode })
												.Where(a => a.vehicleNode.Checked)
												.Select(a => a.vehicleNode.Tag as Vehicle)
												.Where(vehicle => vehicle != null)
												.Select(vehicle => new { vehicle, sensor = (SensorBase)vehicle.SensorsSet.Sensors.OfType<FuelSensor>().FirstOrDefault(s => s.Use) })
												.Where(a => a.sensor != null)
												.Select(a => a.vehicle)
												.ToList();
			((TrucksFuelSpentReport)(Options)).AdditionalTruckParams.Clear();
			// Index 0 means raw data and 1 means filtered data. Any other index, including -1 when
			// nothing is selected, falls through to Noisefull.
			if (selectGraphTypeComboBox.SelectedIndex == 0)//расход топлива с графиком из исходных данных
			{
				graphParams.GraphCalculationMethod = GraphCalculationMethods.RawData;
			}
			else if (selectGraphTypeComboBox.SelectedIndex == 1)//расход топлива с графиком из фильтрованных данных
			{
				graphParams.GraphCalculationMethod = GraphCalculationMethods.FilteredData;
			}
			else
			{
				graphParams.GraphCalculationMethod = GraphCalculationMethods.Noisefull;
			}

			GraphParams graphParams2 = null;
			// Second graph parameters exist only when a chart is requested for the refueling
			// period type. Otherwise null is passed on.
			if (chkBuildGraph.Checked && Options.SelectedPeriodType == FuelPeriodType.Refueling)
			{
				// End is the end picker's value when ShowAll is set. Otherwise it is one day after
				// begin, so a begin of 10:00 gives an end of 10:00 on the next day.
				graphParams2 = new FuelReportGraphParams
				               	{
				               		ShowSpeed = false,
				               		ShowStage = false,
				               		ShowTime = false,
				               		Begin = BeginDateTimePicker.Value,
				               		End = Options.ShowAll ? EndDateTimePicker.Value : BeginDateTimePicker.Value.AddDays(1),
				               		UseInternalEngineFlag = chkUseInternalEngineFlag.Checked
				               	};
			}

			((TrucksFuelSpentReport)Options).AdditionalTruckParams = vehicles;//оставляем только те ТС, которые нужно строить
			// The filtered vehicle list is assigned before the graph parameters are handed over.
			Options.SetFuelReportParams(graphParams, graphParams2);
		}

		/// <summary>
		/// Освобождает все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемые ресурсы должны быть удалены; иначе ложно.</param>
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
			this.label1 = new System.Windows.Forms.Label();
			this.nudFilter = new System.Windows.Forms.NumericUpDown();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkBuildGraph = new System.Windows.Forms.CheckBox();
			this.chkUseInternalEngineFlag = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.nudFilter)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.nudFilter);
			this.groupBox1.Controls.Add(this.chkBuildGraph);
			this.groupBox1.Controls.Add(this.chkUseInternalEngineFlag);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			// 
			// FuelSpentReportView
			// 
			this.Controls.Add(this.groupBox1);
			((System.ComponentModel.ISupportInitialize)(this.nudFilter)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
