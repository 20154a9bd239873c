using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Core.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Data.Reports;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Core.Properties;
using ZalbeNex.Reporting.Options.Columns;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Контрол параметров отображения отчета "Отчет о потоке пассажиров"
	/// </summary>
	public class PassengersFlowReportView : BaseReportView
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox2;
		/// <summary>
		/// These fields are public, so code outside the class can read or change the sensor list
		/// and checkboxes directly.
		/// </summary>
		public System.Windows.Forms.ListView sensorsListView;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.CheckBox summCheckBox;
		public System.Windows.Forms.CheckBox buildSummGraphCheckBox;
		public System.Windows.Forms.CheckBox buildGraphCheckBox;
		private System.Windows.Forms.Button sensorSettingsButton;

		/// <summary>
		/// The report's parameters, which FillParams writes.
		/// </summary>
		public PassengersFlowReportParams Options { get; set; }

		/// <summary>
		/// Создает экземпляр PassengersFlowReportView
		/// </summary>
		public PassengersFlowReportView()
		{
			InitializeComponent();
			treeViewVehicles.SelectedNodeChanged += TreeViewVehiclesSelectedNodeChanged;
		}

		/// <summary>
		/// The list shows the passenger sensors of the vehicle just selected.
		/// </summary>
		private void TreeViewVehiclesSelectedNodeChanged( object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e )
		{
			sensorsListView.Items.Clear();
			if (SelectedVehicle == null)
				return;
			foreach (var sensor in SelectedVehicle.Terminal.Profile.Sensors.GetSensors<PassengerSensor>())
				sensorsListView.Items.Add(new ListViewItem(sensor.Name) { Tag = sensor });
		}

		private void CbxVehiclesSelectedIndexChanged( object sender, EventArgs e )
		{
		}

		/// <summary>
		/// Обновляет входные параметры в элементах контрола
		/// <see cref="PassengersFlowReportView"/> в соответствии с текущим транспортным средством.
		/// </summary>
		/// <param name="vehicle">Текущее транспортное средство.</param>
		public override void SetParams(Vehicle vehicle, DateTime begin, DateTime end)
		{
			base.SetParams(vehicle, begin, end);
		}

		/// <summary>
		/// The sensor settings of the chosen vehicle's terminal; the list then shows its passenger sensors anew.
		/// </summary>
		private void SensorSettingsButtonClick(object sender, EventArgs e)
		{
			if (SelectedVehicle == null)
				return;
			using (var form = new SensorSettingsForm(SelectedVehicle.Terminal))
			{
				form.ShowDialog();
			}
			TreeViewVehiclesSelectedNodeChanged(sender, null);
		}

		/// <summary>
		/// Обновляет параметры контрола отображения отчета о потоке пассажиров.
		/// </summary>
		public override void FillParams()
		{
			Options.Sensors = sensorsListView.CheckedItems.Cast<ListViewItem>().Select(item => (PassengerSensor)item.Tag).ToList();
			Options.SummSensors = summCheckBox.Checked;
			Options.BuildGraph = buildGraphCheckBox.Checked;
			Options.BuildSummGraph = buildSummGraphCheckBox.Checked;
		}

		/// <summary>
		/// Проверяет корректность параметров перед построением отчета
		/// о потоке пассажиров.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public override ValidationResult ValidateOptions()
		{
			if (SelectedVehicle == null)
				return new ValidationResult(false, Resources.BaseReportView_NoVehicleSelected);
			return sensorsListView.CheckedItems.Count == 0 ? new ValidationResult(false, Resources.BaseReportView_NoSensorSelected) : new ValidationResult(true, "");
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
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// groupBox2 is added before the top-docked groupBox1, so the sensor list docks below
		/// the options group (the vehicles' panel fills the rest).
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.sensorsListView = new System.Windows.Forms.ListView();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.summCheckBox = new System.Windows.Forms.CheckBox();
			this.buildSummGraphCheckBox = new System.Windows.Forms.CheckBox();
			this.buildGraphCheckBox = new System.Windows.Forms.CheckBox();
			this.sensorSettingsButton = new System.Windows.Forms.Button();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// sensorsListView
			// 
			this.sensorsListView.CheckBoxes = true;
			this.sensorsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sensorsListView.View = System.Windows.Forms.View.List;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.sensorsListView);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(300, 120);
			this.groupBox2.Text = "Датчики пассажиропотока";
			// 
			// summCheckBox
			// 
			this.summCheckBox.Location = new System.Drawing.Point(6, 20);
			this.summCheckBox.Name = "summCheckBox";
			this.summCheckBox.Size = new System.Drawing.Size(276, 20);
			this.summCheckBox.Text = "Суммировать датчики";
			// 
			// buildGraphCheckBox
			// 
			this.buildGraphCheckBox.Location = new System.Drawing.Point(6, 42);
			this.buildGraphCheckBox.Name = "buildGraphCheckBox";
			this.buildGraphCheckBox.Size = new System.Drawing.Size(276, 20);
			this.buildGraphCheckBox.Text = "Диаграмма по датчикам";
			// 
			// buildSummGraphCheckBox
			// 
			this.buildSummGraphCheckBox.Location = new System.Drawing.Point(6, 64);
			this.buildSummGraphCheckBox.Name = "buildSummGraphCheckBox";
			this.buildSummGraphCheckBox.Size = new System.Drawing.Size(276, 20);
			this.buildSummGraphCheckBox.Text = "Суммарная диаграмма";
			// 
			// sensorSettingsButton
			// 
			this.sensorSettingsButton.Location = new System.Drawing.Point(6, 88);
			this.sensorSettingsButton.Name = "sensorSettingsButton";
			this.sensorSettingsButton.Size = new System.Drawing.Size(100, 23);
			this.sensorSettingsButton.Text = "Датчики...";
			this.sensorSettingsButton.Click += new System.EventHandler(this.SensorSettingsButtonClick);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.summCheckBox);
			this.groupBox1.Controls.Add(this.buildSummGraphCheckBox);
			this.groupBox1.Controls.Add(this.buildGraphCheckBox);
			this.groupBox1.Controls.Add(this.sensorSettingsButton);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(300, 118);
			// 
			// PassengersFlowReportView
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
