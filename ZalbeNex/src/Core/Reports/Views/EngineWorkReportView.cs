using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Core.Forms;
using ZalbeNex.Data.Reports;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Core.Properties;
using ZalbeNex.Reporting.Options.Columns;
namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Форма для работы с параметрами для отчета о вкл. двигателей 2.0.
	/// </summary>
	public class EngineWorkReportView : BaseReportView
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button sensorSettingsButton;
		private System.Windows.Forms.TextBox txtIntervals;
		private System.Windows.Forms.CheckBox chbBuildGraph;
		private System.Windows.Forms.CheckBox chbBuildBars;
		/// <summary>
		/// This holds the EngineWorkReportParams instance that FillParams writes into.
		/// </summary>
		public System.Windows.Forms.BindingSource engineWorkReportParamsBindingSource;

		/// <summary>
		/// Параметры отчета о вкл. двигателей.
		/// </summary>
		public EngineWorkReportParams Options
		{
			// The property is write-only. The value is read back only through the binding source's
			// DataSource; the editors show its values.
			set
			{
				engineWorkReportParamsBindingSource.DataSource = value;
				txtIntervals.Text = value.Intervals;
				chbBuildGraph.Checked = value.BuildGraph;
				chbBuildBars.Checked = value.BuildBars;
			}
		}

		/// <summary>
		/// Создает экземпляр EngineWorkReportView.
		/// </summary>
		public EngineWorkReportView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Обновляет параметры контрола отображения отчета о вкл. двигателей.
		/// </summary>
		public override void FillParams()
		{
			var options = engineWorkReportParamsBindingSource.DataSource as EngineWorkReportParams;
			// If no params object has been assigned, DataSource is still the design-time type, the
			// cast gives null and nothing is filled.
			if (options == null)
				return;
			// The bands' bounds as typed, separated by ';': the report skips what is no number.
			options.Intervals = txtIntervals.Text;
			options.BuildBars = chbBuildBars.Checked;
			options.BuildGraph = chbBuildGraph.Checked;
		}

		/// <summary>
		/// Проверяет корректность параметров для построения отчета.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public override ValidationResult ValidateOptions()
		{
			return GetSelectedVehicle() == null
				? new ValidationResult(false, Resources.BaseReportView_NoVehicleSelected)
				: new ValidationResult(true, "");
		}

		/// <summary>
		/// Получает из контрола выбранное транспортное средство.
		/// </summary>
		private Vehicle GetSelectedVehicle()
		{
			var selectedNode = treeViewVehicles.SelectedNode;
			// This returns null when no node is selected or when the node's Value is not a Vehicle.
			return selectedNode != null ? selectedNode.Value as Vehicle : null;
		}

		/// <summary>
		/// Обработчик нажатия на кнопку "Редактировать настройки топливных датчиков"
		/// </summary>
		private void SensorSettingsButtonClick( object sender, EventArgs e )
		{
			var vehicle = GetSelectedVehicle();
			if (vehicle == null)
				return;
			using (var form = new SensorSettingsForm(vehicle.Terminal))
			{
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Обновляет входные параметры контрола в соответствии с транспортным средством.
		/// </summary>
		public override void SetParams(Vehicle vehicle, DateTime begin, DateTime end)
		{
			base.SetParams(vehicle, begin, end);
		}

		/// <summary>
		/// Освобождает используемые ресурсы.
		/// </summary>
		/// <param name="disposing">Значение true, если управляемые ресурсы должны быть удалены; иначе — значение false.</param>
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

		/// <summary>
		/// DataSource is set to a type first, so bindings can resolve property names before a real
		/// instance is assigned through Options.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.sensorSettingsButton = new System.Windows.Forms.Button();
			this.txtIntervals = new System.Windows.Forms.TextBox();
			this.chbBuildGraph = new System.Windows.Forms.CheckBox();
			this.chbBuildBars = new System.Windows.Forms.CheckBox();
			this.engineWorkReportParamsBindingSource = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.engineWorkReportParamsBindingSource)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.SuspendLayout();
			// 
			// engineWorkReportParamsBindingSource
			// 
			this.engineWorkReportParamsBindingSource.DataSource = typeof(EngineWorkReportParams);
			// 
			// sensorSettingsButton
			// 
			this.sensorSettingsButton.Location = new System.Drawing.Point(6, 20);
			this.sensorSettingsButton.Name = "sensorSettingsButton";
			this.sensorSettingsButton.Size = new System.Drawing.Size(100, 23);
			this.sensorSettingsButton.Text = "Датчики...";
			this.sensorSettingsButton.Click += new System.EventHandler(this.SensorSettingsButtonClick);
			// 
			// txtIntervals
			// 
			this.txtIntervals.Location = new System.Drawing.Point(6, 20);
			this.txtIntervals.Name = "txtIntervals";
			this.txtIntervals.Size = new System.Drawing.Size(276, 20);
			// 
			// chbBuildGraph
			// 
			this.chbBuildGraph.Location = new System.Drawing.Point(6, 44);
			this.chbBuildGraph.Name = "chbBuildGraph";
			this.chbBuildGraph.Size = new System.Drawing.Size(276, 20);
			this.chbBuildGraph.Text = "График оборотов";
			// 
			// chbBuildBars
			// 
			this.chbBuildBars.Location = new System.Drawing.Point(6, 66);
			this.chbBuildBars.Name = "chbBuildBars";
			this.chbBuildBars.Size = new System.Drawing.Size(276, 20);
			this.chbBuildBars.Text = "Диаграмма по интервалам";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.txtIntervals);
			this.groupBox1.Controls.Add(this.chbBuildGraph);
			this.groupBox1.Controls.Add(this.chbBuildBars);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 92);
			this.groupBox1.Text = "Интервалы оборотов, об/мин, через \";\"";
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.sensorSettingsButton);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(300, 50);
			// 
			// EngineWorkReportView
			// 
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox1);
			((System.ComponentModel.ISupportInitialize)(this.engineWorkReportParamsBindingSource)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox5.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
