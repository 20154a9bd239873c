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
	/// This is the options panel for the fuel-spent report. It fills Options.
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
		/// The report's parameters, which FillParams writes.
		/// </summary>
		public FuelSpentReportParams Options { get; set; }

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
			Options.BuildGraphs = chkBuildGraph.Checked;
			// Convert.ToInt32 rounds the decimal to the nearest integer, with ties going to even.
			// So 2.5 becomes 2 and 3.5 becomes 4.
			Options.ResampleFilter = Convert.ToInt32(nudFilter.Value);
			Options.UseInternalEngineFlag = chkUseInternalEngineFlag.Checked;
			// The report takes the checked vehicles as the manager gives them, and itself tells of
			// those without a fuel consumption sensor.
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
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 20);
			this.label1.Text = "Фильтр сглаживания";
			// 
			// nudFilter
			// 
			this.nudFilter.Location = new System.Drawing.Point(212, 18);
			this.nudFilter.Name = "nudFilter";
			this.nudFilter.Size = new System.Drawing.Size(70, 20);
			// 
			// chkBuildGraph
			// 
			this.chkBuildGraph.Location = new System.Drawing.Point(6, 44);
			this.chkBuildGraph.Name = "chkBuildGraph";
			this.chkBuildGraph.Size = new System.Drawing.Size(276, 20);
			this.chkBuildGraph.Text = "Графики расхода топлива";
			// 
			// chkUseInternalEngineFlag
			// 
			this.chkUseInternalEngineFlag.Location = new System.Drawing.Point(6, 66);
			this.chkUseInternalEngineFlag.Name = "chkUseInternalEngineFlag";
			this.chkUseInternalEngineFlag.Size = new System.Drawing.Size(276, 20);
			this.chkUseInternalEngineFlag.Text = "Внутренний флаг работы двигателя";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.nudFilter);
			this.groupBox1.Controls.Add(this.chkBuildGraph);
			this.groupBox1.Controls.Add(this.chkUseInternalEngineFlag);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 92);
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
