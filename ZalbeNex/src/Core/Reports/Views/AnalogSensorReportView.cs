using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Data.DeviceProfiles.Sensors.Analog;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Options.Params;
using NLog;
using ZalbeNex.Core.Properties;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Контрол для параметров отчета о показаниях аналоговых датчиков.
	/// </summary>
	public class AnalogSensorReportView : BaseReportView
	{
		/// <summary>
		/// The logger is taken per instance, named after this class, before InitializeComponent
		/// runs.
		/// </summary>
		private readonly Logger _logger;
		/// <summary>
		/// This is the message for the case where no sensor is checked. It is reset every time the
		/// sensor list is refilled.
		/// </summary>
		private string noSensorValidationFaultText;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label8;
		public System.Windows.Forms.CheckBox standAloneGraphsCheckBox;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.ListView analogSensorListView;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.CheckBox sumCheckBox;

		/// <summary>
		/// The report's parameters, which FillParams writes.
		/// </summary>
		public AnalogSensorsReportParams Options { get; set; }

		/// <summary>
		/// Создает экземпляр AnalogSensorReportControl.
		/// </summary>
		public AnalogSensorReportView()
		{
			_logger = LogManager.GetCurrentClassLogger();
			InitializeComponent();
			treeViewVehicles.SelectedNodeChanged += SelectedNodeChanged;
		}

		/// <summary>
		/// The list shows the analog sensors of the vehicle just selected.
		/// </summary>
		void SelectedNodeChanged(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
		{
			if (SelectedVehicle != null)
				FillAnalogSensorsList(SelectedVehicle.Terminal.Profile.AnalogSensors);
		}

		/// <summary>
		/// Обновляет параметры контрола отображения отчета о показаниях аналоговых датчиков.
		/// </summary>
		public override void FillParams()
		{
			// The sensors are taken anew, so repeated calls do not keep sensors from an earlier
			// selection.
			Options.AnalogSensors = analogSensorListView.CheckedItems.Cast<ListViewItem>().Select(item => (AnalogSensor)item.Tag).ToList();
			Options.SummaryGraph = sumCheckBox.Checked;
		}

		private void FillAnalogSensorsList( AnalogSensorCollection aSensors )
		{
			// Old items are removed before refilling, so calling this twice for the same vehicle
			// does not duplicate sensors.
			analogSensorListView.Items.Clear();
			foreach (AnalogSensor sensor in aSensors)
				analogSensorListView.Items.Add(new ListViewItem(sensor.Name) { Tag = sensor });
			noSensorValidationFaultText = Resources.BaseReportView_NoSensorSelected;
		}

		private void AnalogSensorListViewItemChecked(object sender, ItemCheckedEventArgs e)
		{
		}

		/// <summary>
		/// Проверяет корректность параметров для построения отчета о показаниях аналоговых датчиков.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public override ValidationResult ValidateOptions()
		{
			if (SelectedVehicle == null)
				return new ValidationResult(false, Resources.BaseReportView_NoVehicleSelected);
			return analogSensorListView.CheckedItems.Count == 0 ? new ValidationResult(false, noSensorValidationFaultText) : new ValidationResult(true, "");
		}
		
		/// <summary>
		/// Releases the resources used by the System.Windows.Forms.ContainerControlEx.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release
		/// only unmanaged resources.
		/// </param>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Layout is suspended on each container while children are added and resumed at the end,
		/// so docking is computed once. groupBox1 fills whatever space is left after groupBox2
		/// docks to the top.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.standAloneGraphsCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.analogSensorListView = new System.Windows.Forms.ListView();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.sumCheckBox = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// analogSensorListView
			// 
			this.analogSensorListView.CheckBoxes = true;
			this.analogSensorListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.analogSensorListView.View = System.Windows.Forms.View.List;
			this.analogSensorListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.AnalogSensorListViewItemChecked);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.analogSensorListView);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// standAloneGraphsCheckBox
			// 
			this.standAloneGraphsCheckBox.Location = new System.Drawing.Point(6, 20);
			this.standAloneGraphsCheckBox.Name = "standAloneGraphsCheckBox";
			this.standAloneGraphsCheckBox.Size = new System.Drawing.Size(276, 20);
			this.standAloneGraphsCheckBox.Text = "Отдельные графики";
			// 
			// sumCheckBox
			// 
			this.sumCheckBox.Location = new System.Drawing.Point(6, 42);
			this.sumCheckBox.Name = "sumCheckBox";
			this.sumCheckBox.Size = new System.Drawing.Size(276, 20);
			this.sumCheckBox.Text = "Суммарный график";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.standAloneGraphsCheckBox);
			this.groupBox2.Controls.Add(this.sumCheckBox);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(300, 68);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.groupBox2);
			this.panel1.Controls.Add(this.label8);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(300, 190);
			// 
			// AnalogSensorReportView
			// 
			this.Controls.Add(this.panel1);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Индикатор использования расчета суммарного графика по выбранным каналам.
		/// </summary>
		public CheckBox SumCheckBox
		{
			// The setter only replaces the field. The new checkbox is not added to groupBox2, and
			// the old one stays on screen.
			get { return sumCheckBox; }
			set { sumCheckBox = value; }
		}
	}
}
