/*
 * Asks for the interval, in minutes, at which a vehicle's position is relayed by SMS. OK registers
 * the translation with the given relay, which raises its TranslationAdded event, and then writes
 * all of the relay's translations to the named file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.GSM
{
    /// <summary>
    /// Starts relaying a vehicle's position by SMS: every how many minutes, to the relay's phone;
    /// OK adds the translation and saves the relay's file.
    /// </summary>
    public class AddSmsTranslationForm : DialogBaseForm
    {
        private readonly SmsTranslator _smsTranslator;
        private readonly string _fileName;
        private readonly Vehicle _vehicle;
        private readonly NumericUpDown _intervalUpDown;

        public AddSmsTranslationForm(SmsTranslator smsTranslator, string fileName, Vehicle vehicle)
        {
            _smsTranslator = smsTranslator;
            _fileName = fileName;
            _vehicle = vehicle;
            Text = "Добавить перевод SMS: " + vehicle.GosNumber;
            // Starts from the vehicle's stored interval raised to at least 1 (0 becomes 1, 45
            // stays 45), or 30 when the vehicle has no Params. The box allows 1 to 1440 minutes, a
            // full day.
            _intervalUpDown = new NumericUpDown
                {
                    Name = "intervalUpDown", Minimum = 1, Maximum = 1440, Location = new Point(180, 40), Width = 80,
                    Value = vehicle.Params != null ? Math.Max(1, vehicle.Params.SmsTranslationInterval) : 30
                };
            var okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(100, 80) };
            var cancelButton = new Button { Name = "cancelButton", Text = "Отмена", Location = new Point(190, 80) };
            okButton.Click += OkButtonClick;
            cancelButton.Click += CancelButtonClick;
            Controls.AddRange(new Control[]
                {
                    new Label { Text = "Телефон: " + smsTranslator.Settings.RemotePhone, Location = new Point(12, 12), AutoSize = true },
                    new Label { Text = "Интервал, мин.", Location = new Point(12, 43), AutoSize = true }, _intervalUpDown,
                    okButton, cancelButton
                });
            // Enter and Escape press the OK and Cancel buttons.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(290, 120);
        }

        protected override void OkButtonClick(object sender, EventArgs e)
        {
            // The translation is added first so that the Save right after writes it to the file
            // too.
            _smsTranslator.AddSmsTranslation(_vehicle, (int)_intervalUpDown.Value);
            _smsTranslator.Save(_fileName);
            base.OkButtonClick(sender, e);
        }
    }
}
