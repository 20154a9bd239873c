/*
 * Builds its controls in code. Setting VehicleTO copies its stage, date and note into them. OK
 * reads them back into a fresh VehicleTO, which the getter then returns. Reading VehicleTO after
 * Cancel gives back the milestone that was set, unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.VehiclesControl
{
    /// <summary>
    /// A maintenance milestone of the stage control: its stage, date and note. OK gives a new milestone
    /// with them in VehicleTO; the one set before only fills the fields.
    /// </summary>
    public class EditTOForm : DialogBaseForm
    {
        private readonly NumericUpDown _stageUpDown;
        private readonly DateTimePicker _datePicker;
        private readonly TextBox _noteTextBox;
        private VehicleTO _vehicleTO;

        public EditTOForm()
        {
            Text = "Техническое обслуживание";
            // Maximum is int.MaxValue, so the cast to int in OK cannot overflow; the lower bound
            // is the control's default Minimum of 0.
            _stageUpDown = new NumericUpDown { Name = "stageUpDown", Maximum = int.MaxValue, Location = new Point(100, 12), Width = 120 };
            _datePicker = new DateTimePicker { Name = "datePicker", Format = DateTimePickerFormat.Short, Location = new Point(100, 40), Width = 120 };
            _noteTextBox = new TextBox { Name = "noteTextBox", Location = new Point(100, 68), Width = 200 };
            var okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(130, 100) };
            var cancelButton = new Button { Name = "cancelButton", Text = "Отмена", Location = new Point(220, 100) };
            okButton.Click += OkButtonClick;
            cancelButton.Click += CancelButtonClick;
            Controls.AddRange(new Control[]
                {
                    new Label { Text = "Этап:", Location = new Point(12, 15), AutoSize = true }, _stageUpDown,
                    new Label { Text = "Дата:", Location = new Point(12, 43), AutoSize = true }, _datePicker,
                    new Label { Text = "Примечание:", Location = new Point(12, 71), AutoSize = true }, _noteTextBox,
                    okButton, cancelButton
                });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(315, 135);
        }

        public VehicleTO VehicleTO
        {
            get { return _vehicleTO; }
            set
            {
                _vehicleTO = value;
                // The value must not be null, and its stage must lie in the box's range, since
                // NumericUpDown throws on a Value outside Minimum..Maximum.
                _stageUpDown.Value = value.Stage;
                // DateTime.MinValue marks a milestone with no date yet; in that case the box shows
                // today.
                _datePicker.Value = value.Date == DateTime.MinValue ? DateTime.Today : value.Date;
                _noteTextBox.Text = value.Note;
            }
        }

        protected override void OkButtonClick(object sender, EventArgs e)
        {
            // The picker's value may carry a time of day; .Date keeps midnight of that day.
            _vehicleTO = new VehicleTO { Stage = (int)_stageUpDown.Value, Date = _datePicker.Value.Date, Note = _noteTextBox.Text };
            base.OkButtonClick(sender, e);
        }
    }
}
