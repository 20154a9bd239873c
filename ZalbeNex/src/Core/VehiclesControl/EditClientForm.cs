/*
 * Builds its controls in code. FillData fills the list, checking the client's own vehicles and
 * leaving the free ones unchecked. OK reads the boxes back into a new VehicleClient, so the caller
 * should read VehicleClient only after OK, since it stays null until then.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.VehiclesControl
{
    /// <summary>
    /// A client of the stage control: the name, the mail addresses (separated by commas) and the vehicles
    /// mailed of, checked among those no other client has. OK gives the client in VehicleClient.
    /// </summary>
    public class EditClientForm : DialogBaseForm
    {
        private readonly TextBox _nameTextBox;
        private readonly TextBox _mailTextBox;
        private readonly CheckedListBox _vehiclesListBox;

        public EditClientForm()
        {
            Text = "Клиент";
            _nameTextBox = new TextBox { Name = "nameTextBox", Location = new Point(100, 12), Width = 220 };
            _mailTextBox = new TextBox { Name = "mailTextBox", Location = new Point(100, 40), Width = 220 };
            _vehiclesListBox = new CheckedListBox { Name = "vehiclesListBox", Location = new Point(100, 68), Size = new Size(220, 150), CheckOnClick = true };
            var okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(150, 230) };
            var cancelButton = new Button { Name = "cancelButton", Text = "Отмена", Location = new Point(240, 230) };
            okButton.Click += OkButtonClick;
            cancelButton.Click += CancelButtonClick;
            Controls.AddRange(new Control[]
                {
                    new Label { Text = "Клиент:", Location = new Point(12, 15), AutoSize = true }, _nameTextBox,
                    new Label { Text = "E-mail:", Location = new Point(12, 43), AutoSize = true }, _mailTextBox,
                    new Label { Text = "Транспорт:", Location = new Point(12, 71), AutoSize = true }, _vehiclesListBox,
                    okButton, cancelButton
                });
            // Enter presses OK and Esc presses Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(335, 265);
        }

        public VehicleClient VehicleClient { get; private set; }

        /// <summary>
        /// The client to edit (none for a new one), the vehicles no client has, and all the vehicles, where
        /// the client's own are found.
        /// </summary>
        public void FillData(VehicleClient client, VehicleCollection freeVehicles, VehicleCollection allVehicles)
        {
            // Items from an earlier fill are dropped, so the form can be filled again.
            _vehiclesListBox.Items.Clear();
            if (client != null)
            {
                _nameTextBox.Text = client.Name;
                _mailTextBox.Text = string.Join(", ", client.EMailList);
                // Only the client's numbers that allVehicles can find by GosNumber are listed, and
                // they are checked; with no allVehicles, none are listed.
                foreach (var number in client.Vehicles.Where(n => allVehicles != null && allVehicles.GetByGosNo(n) != null))
                {
                    _vehiclesListBox.Items.Add(number, true);
                }
            }
            // Free vehicles are listed by GosNumber and unchecked, after the client's own.
            foreach (var vehicle in freeVehicles)
            {
                _vehiclesListBox.Items.Add(vehicle.GosNumber, false);
            }
        }

        protected override void OkButtonClick(object sender, EventArgs e)
        {
            // A new client is made each time, so the one given to FillData is not changed.
            VehicleClient = new VehicleClient { Name = _nameTextBox.Text.Trim() };
            // Commas split the addresses and blank pieces are dropped: "a@b, ,c@d " gives two
            // addresses.
            VehicleClient.EMailList.AddRange(_mailTextBox.Text.Split(',').Select(m => m.Trim()).Where(m => m.Length > 0));
            // The checked items are the GosNumber strings added in FillData, so the cast to string
            // holds.
            VehicleClient.Vehicles.AddRange(_vehiclesListBox.CheckedItems.Cast<string>());
            base.OkButtonClick(sender, e);
        }
    }
}
