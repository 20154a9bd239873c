/*
 * A dialog for a new notified client, holding a description, a notification type, a mail address,
 * a phone number and a set of checked event rules. The caller fills the rule list through
 * FillRuleListBox before showing the dialog. Afterwards it reads the public text boxes,
 * SelectedNotificationType and SelectedRules. OK and cancel clicks are wired to OkButtonClick and
 * CancelButtonClick.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Events
{
    /// <summary>
    /// How a notified client is reached.
    /// </summary>
    public enum NotificationType
    {
        E_mail,
        SMS,
        All
    }

    /// <summary>
    /// A new notified client: its name, how it is reached (its mail, its phone) and the event rules
    /// it is notified of.
    /// </summary>
    public class EventsForm : DialogBaseForm
    {
        public TextBox clientDescriptionTextBox;
        public TextBox mailToTextBox;
        public TextBox phoneNumberTextBox;
        private readonly ComboBox _notificationTypeComboBox;
        private readonly CheckedListBox _rulesCheckedListBox;

        public EventsForm()
        {
            Text = "Новый получатель уведомлений";
            clientDescriptionTextBox = new TextBox { Name = "clientDescriptionTextBox", Location = new Point(120, 12), Width = 250 };
            _notificationTypeComboBox = new ComboBox { Name = "notificationTypeComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(120, 40), Width = 250 };
            // Items are the boxed enum values in declaration order, so index 0 is E_mail. The
            // getter's cast and the setter's equality match rely on the items being these values.
            _notificationTypeComboBox.Items.AddRange(Enum.GetValues(typeof(NotificationType)).Cast<object>().ToArray());
            // A selection is needed from the start: with none, SelectedItem is null and the
            // getter's unboxing cast would throw.
            _notificationTypeComboBox.SelectedIndex = 0;
            mailToTextBox = new TextBox { Name = "mailToTextBox", Location = new Point(120, 68), Width = 250 };
            phoneNumberTextBox = new TextBox { Name = "phoneNumberTextBox", Location = new Point(120, 96), Width = 250 };
            // Each rule is shown by its Name property, and CheckOnClick toggles its check with a
            // single click instead of select-then-click.
            _rulesCheckedListBox = new CheckedListBox { Name = "rulesCheckedListBox", Location = new Point(12, 146), Size = new Size(358, 140), DisplayMember = "Name", CheckOnClick = true };
            var okButton = new Button { Name = "okButton", Text = "OK", Location = new Point(214, 296) };
            var cancelButton = new Button { Name = "cancelButton", Text = "Отмена", Location = new Point(295, 296) };
            okButton.Click += OkButtonClick;
            cancelButton.Click += CancelButtonClick;
            Controls.AddRange(new Control[]
                {
                    new Label { Text = "Получатель", Location = new Point(12, 15), AutoSize = true }, clientDescriptionTextBox,
                    new Label { Text = "Уведомлять", Location = new Point(12, 43), AutoSize = true }, _notificationTypeComboBox,
                    new Label { Text = "E-mail", Location = new Point(12, 71), AutoSize = true }, mailToTextBox,
                    new Label { Text = "Телефон", Location = new Point(12, 99), AutoSize = true }, phoneNumberTextBox,
                    new Label { Text = "Правила", Location = new Point(12, 127), AutoSize = true }, _rulesCheckedListBox,
                    okButton, cancelButton
                });
            // Enter triggers OK and Escape triggers cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(382, 330);
        }

        public NotificationType SelectedNotificationType
        {
            get { return (NotificationType)_notificationTypeComboBox.SelectedItem; }
            set { _notificationTypeComboBox.SelectedItem = value; }
        }

        /// <summary>
        /// The rules checked in the list.
        /// </summary>
        public IEnumerable<GeoZoneEventRule> SelectedRules
        {
            // The cast is lazy, so it reads whatever is checked when it is enumerated, not when
            // the property is read. A FillRuleListBox call before enumeration yields nothing
            // checked.
            get { return _rulesCheckedListBox.CheckedItems.Cast<GeoZoneEventRule>(); }
        }

        public void FillRuleListBox(IEnumerable<GeoZoneEventRule> rules)
        {
            // Clearing also drops every check, so after a refill all rules start unchecked.
            _rulesCheckedListBox.Items.Clear();
            _rulesCheckedListBox.Items.AddRange(rules.Cast<object>().ToArray());
        }
    }
}
