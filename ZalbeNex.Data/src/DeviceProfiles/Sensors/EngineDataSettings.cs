/*
 * Builds a two-column dialog in code, fills its text boxes and radio buttons from one engine data
 * object, and on OK copies every control's state back into that same object before the base
 * class's OK handling runs. The constructor lays out the controls first and loads the values
 * after, so the radio buttons already share their container when they are checked.
 */
using System;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Dialog for a vehicle's engine data: brand, serial and registration numbers, year of issue
    /// and the kind of object. OK writes the fields back into the data; Cancel leaves it as it was.
    /// </summary>
    public class EngineDataSettings : DialogWithButtonsBaseForm
    {
        /// <summary>
        /// The caller's object, edited in place rather than copied; the dialog keeps it for
        /// OkButtonClick.
        /// </summary>
        private readonly VehicleEngineData _engineData;
        private readonly TextBox _brand = new TextBox();
        private readonly TextBox _serialNumber = new TextBox();
        private readonly TextBox _issueYear = new TextBox();
        private readonly TextBox _regNumber = new TextBox();
        /// <summary>
        /// The three radio buttons go into the same table, so Windows Forms keeps at most one
        /// checked: if the data has more than one kind flag set, the last one loaded wins, and OK
        /// then writes the others back as false.
        /// </summary>
        private readonly RadioButton _transport = new RadioButton { Text = Properties.Resources.EngineDataSettings_Transport, AutoSize = true };
        private readonly RadioButton _special = new RadioButton { Text = Properties.Resources.EngineDataSettings_Special, AutoSize = true };
        private readonly RadioButton _station = new RadioButton { Text = Properties.Resources.EngineDataSettings_DiselElectroStation, AutoSize = true };

        public EngineDataSettings(VehicleEngineData engineData)
        {
            _engineData = engineData;
            Text = Properties.Resources.EngineDataSettings_Title;
            // Cells fill row by row in the order controls are added, so each AddRow call makes one
            // caption-and-box row and each radio button, spanning both columns, a row of its own.
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true, Padding = new Padding(6) };
            AddRow(table, Properties.Resources.EngineDataSettings_Brand, _brand);
            AddRow(table, Properties.Resources.EngineDataSettings_SerialNumber, _serialNumber);
            AddRow(table, Properties.Resources.EngineDataSettings_IssueYear, _issueYear);
            AddRow(table, Properties.Resources.EngineDataSettings_RegNumber, _regNumber);
            table.Controls.Add(_transport);
            table.SetColumnSpan(_transport, 2);
            table.Controls.Add(_special);
            table.SetColumnSpan(_special, 2);
            table.Controls.Add(_station);
            table.SetColumnSpan(_station, 2);
            BaseRadPanel.Controls.Add(table);
            ClientSize = new System.Drawing.Size(360, 250);

            _brand.Text = engineData.EngineBrand;
            _serialNumber.Text = engineData.EngineSerialNumber;
            _issueYear.Text = engineData.EngineIssueYear;
            _regNumber.Text = engineData.EngineRegNumber;
            _transport.Checked = engineData.IsTransportObject;
            _special.Checked = engineData.IsSpecialObject;
            _station.Checked = engineData.IsDiselElectroStationObject;
        }

        private static void AddRow(TableLayoutPanel table, string caption, TextBox box)
        {
            box.Width = 200;
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(box);
        }

        protected override void OkButtonClick(object sender, EventArgs e)
        {
            _engineData.EngineBrand = _brand.Text;
            _engineData.EngineSerialNumber = _serialNumber.Text;
            // The year stays text: it is copied as typed, with no check that it is a number.
            _engineData.EngineIssueYear = _issueYear.Text;
            _engineData.EngineRegNumber = _regNumber.Text;
            _engineData.IsTransportObject = _transport.Checked;
            _engineData.IsSpecialObject = _special.Checked;
            _engineData.IsDiselElectroStationObject = _station.Checked;
            base.OkButtonClick(sender, e);
        }
    }
}
