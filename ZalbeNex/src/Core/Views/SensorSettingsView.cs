/*
 * User control for editing a device profile's sensors. The analog and digital sensors sit in two
 * read-only grids, and the others sit in a sorted list with add and remove buttons above the
 * chosen sensor's settings view. FillTerminalSensorSettings loads a terminal's profile, and
 * UpdateView binds the grids to its analog and digital collections, binding them again whenever a
 * settings view raises VehicleChanged. Additions and removals change the profile object itself,
 * and nothing here saves it.
 */
using System;
using System.Windows.Forms;
using ZalbeNex.Core.Forms;
using ZalbeNex.Data.DeviceProfiles;
using ZalbeNex.Data.DeviceProfiles.Sensors;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.Views
{
	public partial class SensorSettingsView : SensorSettingsBase
	{
		/// <summary>
		/// The settings view shown in extraSensorsPanel, or null. It is replaced and disposed each
		/// time the chosen sensor changes.
		/// </summary>
		private SensorSettingsBase _sensorSettings;
		private DigitalSensorSettings _digitalSensorSettings;
		/// <summary>
		/// Set only by FillTerminalSensorSettings, and until then the add button does nothing.
		/// </summary>
		private DeviceProfile _profile;
		private Terminal _terminal;

		public Config Config { get; set; }

		public SensorSettingsView()
		{
			InitializeComponent();
		}

		private void ExtraSensorsToolStripComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			// A null selection clears the settings view and disables the remove button.
			FillExtraSensorSettings(extraSensorsToolStripComboBox.SelectedItem as SensorBase);
		}

		/// <summary>
		/// Shows the settings of the chosen sensor below the list: a fuel level sensor's and a tank sensor's inputs in
		/// FuelSensorSettingsView, any other kind's in its own view of ZalbeNex.Data (a kind without one shows nothing).
		/// </summary>
		private void FillExtraSensorSettings(SensorBase sb)
		{
			tsbRemoveSensor.Enabled = sb != null;
			// The old view goes first, so the panel holds at most one view, and none for a kind
			// that has no view. Remove still stays enabled for such a kind.
			if (_sensorSettings != null)
			{
				extraSensorsPanel.Controls.Remove(_sensorSettings);
				_sensorSettings.Dispose();
				_sensorSettings = null;
			}
			// The first matching test wins, so a kind derived from another listed kind must be
			// tested before it. DigitalSensorBase, tested last, takes any digital sensor not
			// matched above.
			if (sb is FuelSensor)
				_sensorSettings = new FuelSensorSettingsView((FuelSensor)sb, _terminal, Config);
			else if (sb is TankFuelSensor)
				_sensorSettings = new FuelSensorSettingsView((TankFuelSensor)sb, _terminal, Config);
			else if (sb is FuelCountingSensor)
				_sensorSettings = new FuelCountingSensorSettings(_terminal, (FuelCountingSensor)sb, _profile.AnalogSensors);
			else if (sb is FuelCalculationSesnor)
				_sensorSettings = new FuelCalculationSensorSettings(_terminal, (FuelCalculationSesnor)sb, _profile.AnalogSensors);
			else if (sb is AdditionalFuelSensor)
				_sensorSettings = new AdditionalFuelSensorSettings((AdditionalFuelSensor)sb, _profile.DigitalSensors);
			else if (sb is MotorSensor)
				_sensorSettings = new MotorSensorSettings(_terminal, (MotorSensor)sb, _profile.DigitalSensors);
			else if (sb is RevolutionSensor)
				_sensorSettings = new RevolutionSensorSettings((RevolutionSensor)sb);
			else if (sb is AgricultureSensor)
				_sensorSettings = new AgricultureSensorSettings((AgricultureSensor)sb, _profile.DigitalSensors, _profile.AnalogSensors);
			else if (sb is WorkDeviceSensor)
				_sensorSettings = new WorkDeviceSensorSettings((WorkDeviceSensor)sb, _profile.DigitalSensors);
			else if (sb is CleaningEquipmentSensor)
				_sensorSettings = new CleaningEquipmentSensorSettings((CleaningEquipmentSensor)sb, _profile.DigitalSensors);
			else if (sb is TruckSensor)
				_sensorSettings = new TruckSensorSettings((TruckSensor)sb, _profile.DigitalSensors);
			else if (sb is StatusSensor)
				_sensorSettings = new StatusSensorSettings((StatusSensor)sb, _profile.AnalogSensors);
			else if (sb is AlertButtonSensor)
				_sensorSettings = new AlertButtonSensorSettings((AlertButtonSensor)sb, _profile.DigitalSensors);
			else if (sb is OpenCoverSensor)
				_sensorSettings = new OpenCoverSensorSettings((OpenCoverSensor)sb, _profile.DigitalSensors);
			else if (sb is DigitalSensorBase)
				_sensorSettings = new DigitalSensorSettings((DigitalSensorBase)sb, _terminal.Vehicle);
			else
				return;
			_sensorSettings.Dock = DockStyle.Fill;
			_sensorSettings.VehicleChanged += SettingsVehicleChanged;
			extraSensorsPanel.Controls.Add(_sensorSettings);
			// docked last, so that it fills what the list's strip at the top leaves
			_sensorSettings.BringToFront();
		}

		private void SettingsVehicleChanged(object sender, VehicleChangedEventArgs e)
		{
			UpdateView();
		}

		/// <summary>
		/// Adds new sensors of the kinds chosen among all the program's sensors to the profile shown, each with
		/// settings of its own (a shallow copy of the listed sensor would share them).
		/// </summary>
		private void AddSensorToolStripButtonClick(object sender, EventArgs e)
		{
			if (_profile == null)
				return;
			using (var form = new SensorForm(SensorCollection.Default))
			{
				if (form.ShowDialog(this) != DialogResult.OK)
					return;
				foreach (var sensor in form.SelectedSensors)
				{
					// Each selected type needs a public parameterless constructor, and the new
					// sensor starts with whatever settings that constructor gives.
					var added = (SensorBase)Activator.CreateInstance(sensor.GetType());
					_profile.Sensors.Add(added);
					extraSensorsToolStripComboBox.Items.Add(added);
					// Setting SelectedItem raises SelectedIndexChanged, so the last sensor added
					// ends up chosen and shown.
					extraSensorsToolStripComboBox.SelectedItem = added;
				}
			}
		}

		private void DeleteSensorToolStripButtonClick(object sender, EventArgs e)
		{
			var sensor = extraSensorsToolStripComboBox.SelectedItem;
			if (sensor == null)
				return;
			extraSensorsToolStripComboBox.Items.Remove(sensor);
			_profile.Sensors.Remove((SensorBase)sensor);
			// Cleared explicitly so that no view of the removed sensor stays and the remove button
			// is disabled.
			FillExtraSensorSettings(null);
		}

		public void Clear()
		{
			// Only the display is reset. The profile and terminal fields keep their values, so a
			// later UpdateView binds the same profile again.
			ainRadGridView.DataSource = null;
			dinRadGridView.DataSource = null;
			extraSensorsToolStripComboBox.Items.Clear();
			FillExtraSensorSettings(null);
			_digitalSensorSettings = null;
		}

		public void FillVehicleSensorSettings(Vehicle vehicle)
		{
			Clear();
			if (vehicle == null)
				return;
			FillTerminalSensorSettings(vehicle.Terminal);
		}

		/// <summary>
		/// Shows the sensors of the terminal's device profile, which the view then edits, the first listed chosen.
		/// </summary>
		public void FillTerminalSensorSettings(Terminal terminal)
		{
			Clear();
			_terminal = terminal;
			// A null terminal, or a terminal without a profile, throws here or on the next line,
			// after the view has already been cleared.
			_profile = terminal.Profile;
			foreach (var sensor in _profile.Sensors)
				extraSensorsToolStripComboBox.Items.Add(sensor);
			if (extraSensorsToolStripComboBox.Items.Count > 0)
				extraSensorsToolStripComboBox.SelectedIndex = 0;
			UpdateView();
		}

		public void UpdateView()
		{
			if (_profile != null)
			{
				// With no profile, the sources keep the sensor types the designer gave them, so
				// the grids show no rows.
				analogSensorCollectionBindingSource.DataSource = _profile.AnalogSensors;
				digitalSensorCollectionBindingSource.DataSource = _profile.DigitalSensors;
			}
			ainRadGridView.DataSource = analogSensorCollectionBindingSource;
			dinRadGridView.DataSource = digitalSensorCollectionBindingSource;
		}

		private void AinRadGridViewCommandCellClick(object sender, EventArgs e)
		{
		}
	}
}
