using System;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.Views
{
	public partial class SensorSettingsView : SensorSettingsBase
	{
		private SensorSettingsBase _sensorSettings;
		private DigitalSensorSettings _digitalSensorSettings;

		public Config Config { get; set; }

		public SensorSettingsView()
		{
			InitializeComponent();
		}

		private void ExtraSensorsToolStripComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			FillExtraSensorSettings(extraSensorsToolStripComboBox.SelectedItem as SensorBase);
		}

		private void FillExtraSensorSettings(SensorBase sb)
		{
			// Remove is enabled only while an extra sensor is selected.
			tsbRemoveSensor.Enabled = sb != null;
		}

		private void SettingsVehicleChanged(object sender, VehicleChangedEventArgs e)
		{
			UpdateView();
		}

		private void AddSensorToolStripButtonClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Removing the item can leave no selection, so the remove button is disabled explicitly.
		/// </summary>
		private void DeleteSensorToolStripButtonClick(object sender, EventArgs e)
		{
			var sensor = extraSensorsToolStripComboBox.SelectedItem;
			if (sensor == null)
				return;
			extraSensorsToolStripComboBox.Items.Remove(sensor);
			FillExtraSensorSettings(null);
		}

		/// <summary>
		/// Unbinds both grids and drops the extra sensor list and cached settings.
		/// </summary>
		public void Clear()
		{
			ainRadGridView.DataSource = null;
			dinRadGridView.DataSource = null;
			extraSensorsToolStripComboBox.Items.Clear();
			_sensorSettings = null;
			_digitalSensorSettings = null;
		}

		/// <summary>
		/// A null vehicle leaves the view cleared with both grids unbound.
		/// </summary>
		public void FillVehicleSensorSettings(Vehicle vehicle)
		{
			Clear();
			if (vehicle == null)
				return;
			UpdateView();
		}

		/// <summary>
		/// Binds both grids to their designer binding sources; can be called again after Clear to
		/// rebind.
		/// </summary>
		public void UpdateView()
		{
			ainRadGridView.DataSource = analogSensorCollectionBindingSource;
			dinRadGridView.DataSource = digitalSensorCollectionBindingSource;
		}

		private void AinRadGridViewCommandCellClick(object sender, EventArgs e)
		{
		}
	}
}
