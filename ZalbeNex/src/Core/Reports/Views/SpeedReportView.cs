/*
 * Shows and edits the speed report's parameters. Setting Options loads two speed limits and two
 * graph flags into the controls, and FillParams writes the controls back into that same object.
 * ValidateOptions judges the limits as the controls hold them. Options must be set before
 * FillParams, which writes through it.
 */
using ZalbeNex.Core.Properties;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options.Params;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Контрол для параметров отчета о превышениях скорости: the two speed limits and the graphs.
	/// </summary>
	public class SpeedReportView : BaseReportView2
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		public System.Windows.Forms.NumericUpDown nudTopSpeed1;
		public System.Windows.Forms.NumericUpDown nudTopSpeed2;
		public System.Windows.Forms.CheckBox chkBuildGraph;
		public System.Windows.Forms.CheckBox chkBuildBar;

		private SpeedReportParams _options;

		/// <summary>
		/// Создает экземпляр SpeedReportView.
		/// </summary>
		public SpeedReportView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The report's parameters: the controls show them, and FillParams writes them.
		/// </summary>
		public SpeedReportParams Options
		{
			get { return _options; }
			set
			{
				_options = value;
				// Both limit boxes run from 0 to 500, so a saved limit outside that range makes
				// this setter throw.
				nudTopSpeed1.Value = (decimal)_options.TopSpeed1;
				nudTopSpeed2.Value = (decimal)_options.TopSpeed2;
				chkBuildGraph.Checked = _options.BuildGraph;
				chkBuildBar.Checked = _options.BuildBar;
			}
		}

		/// <summary>
		/// Обновляет параметры отчета о превышениях скорости.
		/// </summary>
		public override void FillParams()
		{
			// This writes into the object the setter was given, so those parameters change in
			// place.
			Options.TopSpeed1 = (double)nudTopSpeed1.Value;
			Options.TopSpeed2 = (double)nudTopSpeed2.Value;
			Options.BuildGraph = chkBuildGraph.Checked;
			Options.BuildBar = chkBuildBar.Checked;
		}

		/// <summary>
		/// The first limit must be above zero and the second above the first.
		/// </summary>
		public override ValidationResult ValidateOptions()
		{
			// Limits of 60 and 90 pass. Limits of 90 and 90, or 0 and 40, are refused.
			if (nudTopSpeed1.Value <= 0 || nudTopSpeed2.Value <= nudTopSpeed1.Value)
			{
				return new ValidationResult(false, Resources.SpeedReportView_InvalidValue);
			}
			return new ValidationResult(true, "");
		}

		/// <summary>
		/// Освобождает все используемые ресурсы.
		/// </summary>
		/// <param name="disposing">истинно, если управляемые ресурсы должны быть удалены; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.nudTopSpeed1 = new System.Windows.Forms.NumericUpDown();
			this.nudTopSpeed2 = new System.Windows.Forms.NumericUpDown();
			this.chkBuildGraph = new System.Windows.Forms.CheckBox();
			this.chkBuildBar = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.nudTopSpeed1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTopSpeed2)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(6, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 20);
			this.label1.Text = "Первый предел скорости, км/ч";
			// 
			// nudTopSpeed1
			// 
			this.nudTopSpeed1.Location = new System.Drawing.Point(212, 18);
			this.nudTopSpeed1.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
			this.nudTopSpeed1.Name = "nudTopSpeed1";
			this.nudTopSpeed1.Size = new System.Drawing.Size(70, 20);
			this.nudTopSpeed1.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 46);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 20);
			this.label2.Text = "Второй предел скорости, км/ч";
			// 
			// nudTopSpeed2
			// 
			this.nudTopSpeed2.Location = new System.Drawing.Point(212, 44);
			this.nudTopSpeed2.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
			this.nudTopSpeed2.Name = "nudTopSpeed2";
			this.nudTopSpeed2.Size = new System.Drawing.Size(70, 20);
			this.nudTopSpeed2.TabIndex = 1;
			// 
			// chkBuildGraph
			// 
			this.chkBuildGraph.Location = new System.Drawing.Point(6, 70);
			this.chkBuildGraph.Name = "chkBuildGraph";
			this.chkBuildGraph.Size = new System.Drawing.Size(276, 20);
			this.chkBuildGraph.TabIndex = 2;
			this.chkBuildGraph.Text = "График скорости";
			// 
			// chkBuildBar
			// 
			this.chkBuildBar.Location = new System.Drawing.Point(6, 92);
			this.chkBuildBar.Name = "chkBuildBar";
			this.chkBuildBar.Size = new System.Drawing.Size(276, 20);
			this.chkBuildBar.TabIndex = 3;
			this.chkBuildBar.Text = "Диаграмма скоростей";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.nudTopSpeed1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.nudTopSpeed2);
			this.groupBox1.Controls.Add(this.chkBuildGraph);
			this.groupBox1.Controls.Add(this.chkBuildBar);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 118);
			// 
			// SpeedReportView
			// 
			this.Controls.Add(this.groupBox1);
			this.Name = "SpeedReportView";
			((System.ComponentModel.ISupportInitialize)(this.nudTopSpeed1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudTopSpeed2)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
