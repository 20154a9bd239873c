using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZalbeNex.Data.DeviceProfiles.Sensors.Digital;
using ZalbeNex.Reporting.Base;
using ZalbeNex.Reporting.Options;
using ZalbeNex.Reporting.Options.Params;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Core.Properties;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Контрол для параметров отчета о цикловых датчиках.
	/// </summary>
	public class DiscreteSensorReportView : BaseReportView
	{
		/// <summary>
		/// This stays null unless something assigns it. Dispose checks for null before disposing
		/// it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox groupBox1;
		public System.Windows.Forms.CheckBox powerStateCheckBox;
		private System.Windows.Forms.GroupBox groupBox2;
		public System.Windows.Forms.ListView discreteSensorListView;

		/// <summary>
		/// The report's parameters, which FillParams writes.
		/// </summary>
		public DiscreteSensorsReportParams Options { get; set; }

		/// <summary>
		/// Создает экземпляр DiscreteSensorReportControl.
		/// </summary>
		public DiscreteSensorReportView()
		{
			InitializeComponent();
			treeViewVehicles.SelectedNodeChanged += SelectedNodeChanged;
		}

		/// <summary>
		/// The list shows the digital sensors of the vehicle just selected.
		/// </summary>
		void SelectedNodeChanged(object sender, Telerik.WinControls.UI.RadTreeViewEventArgs e)
		{
			if (SelectedVehicle != null)
				FillDiscreteSensorsList(SelectedVehicle.Terminal.Profile.DigitalSensors);
		}

		/// <summary>
		/// The report takes the sensors checked in the list and the power state box.
		/// </summary>
		public override void FillParams()
		{
			Options.DigitalSensors = new DigitalSensorCollection();
			foreach (ListViewItem item in discreteSensorListView.CheckedItems)
				Options.DigitalSensors.Add((DigitalSensor)item.Tag);
			Options.PowerPin = powerStateCheckBox.Checked;
		}

		private void FillDiscreteSensorsList( DigitalSensorCollection digitalSensorCollection )
		{
			// Old items are cleared so that switching vehicles leaves no sensors from the previous
			// one in the list.
			discreteSensorListView.Items.Clear();
			foreach (DigitalSensor sensor in digitalSensorCollection)
				discreteSensorListView.Items.Add(new ListViewItem(sensor.Name) { Tag = sensor });
		}

		/// <summary>
		/// Проверяет корректность параметров для построения отчета о цикловых датчиках.
		/// </summary>
		/// <returns>Результат проверки.</returns>
		public override ValidationResult ValidateOptions()
		{
			if (SelectedVehicle == null)
				return new ValidationResult(false, Resources.BaseReportView_NoVehicleSelected);
			return discreteSensorListView.CheckedItems.Count == 0 ? new ValidationResult(false, Resources.BaseReportView_NoSensorSelected) : new ValidationResult(true, "");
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
		/// groupBox2 is added before groupBox1. WinForms docks children in reverse order of adding,
		/// so the top-docked groupBox1 is laid out first, the list takes the bottom and the base
		/// view's period and vehicles fill the rest (filling too, the list would lie under them).
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.powerStateCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.discreteSensorListView = new System.Windows.Forms.ListView();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.powerStateCheckBox);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			// 
			// powerStateCheckBox
			// 
			this.powerStateCheckBox.Location = new System.Drawing.Point(6, 20);
			this.powerStateCheckBox.Size = new System.Drawing.Size(276, 20);
			this.powerStateCheckBox.Text = "Состояние питания";
			// 
			// discreteSensorListView
			// 
			this.discreteSensorListView.CheckBoxes = true;
			this.discreteSensorListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.discreteSensorListView.View = System.Windows.Forms.View.List;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.discreteSensorListView);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// DiscreteSensorReportView
			// 
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
