using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Core.Views
{
    /// <summary>
    /// The options' sensors page: a vehicle chosen above, the sensors of its terminal's device profile below
    /// (SensorSettingsView, which edits the profile; the dialog's OK saves the profiles).
    /// </summary>
    public class SensorsOptionsView : UserControl, IOptions
    {
        private readonly ComboBox vehiclesComboBox;
        private readonly SensorSettingsView sensorSettingsView;

        public SensorsOptionsView(IEnumerable<Vehicle> vehicles, Config config)
        {
            sensorSettingsView = new SensorSettingsView { Name = "sensorSettingsView", Dock = DockStyle.Fill, Config = config };
            vehiclesComboBox = new ComboBox { Name = "vehiclesComboBox", Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "GosNumber" };
            vehiclesComboBox.Items.AddRange(vehicles.Where(v => v.Terminal != null && v.Terminal.Profile != null).Cast<object>().ToArray());
            vehiclesComboBox.SelectedIndexChanged += (sender, e) => sensorSettingsView.FillVehicleSensorSettings((Vehicle)vehiclesComboBox.SelectedItem);
            Controls.Add(sensorSettingsView);
            Controls.Add(vehiclesComboBox);
            Size = new System.Drawing.Size(420, 500);
        }

        public bool IsChanged
        {
            get { return true; }
        }
    }
}
