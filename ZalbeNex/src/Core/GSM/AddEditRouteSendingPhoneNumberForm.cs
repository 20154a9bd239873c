/*
 * Edits the SMS relay's authorisation in a dialog. A check box and user name, password and domain
 * boxes start from the settings given. OK copies their current values into a new SecuritySettings
 * held in Security and leaves the given object unchanged. Security stays null until OK is pressed.
 */
using System;
using System.Windows.Forms;
using ZalbeNex.Data.Interfaces.Options;
using ZalbeNex.GSM;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.GSM
{
    /// <summary>
    /// The SMS relay's authorisation: whether it asks for a user name and password, and which. OK gives a
    /// new <see cref="Security"/>; the settings given are left as they are.
    /// </summary>
    public class AddEditRouteSendingPhoneNumberForm : DialogWithButtonsBaseForm
    {
        private readonly CheckBox chkAuthUserNamePassword;
        private readonly TextBox txtUserName;
        private readonly TextBox txtPassword;
        private readonly TextBox txtDomain;

        public AddEditRouteSendingPhoneNumberForm(ISecuritySettings security)
        {
            Text = "Авторизация";
            chkAuthUserNamePassword = new CheckBox { Name = "chkAuthUserNamePassword", Text = "Авторизация по имени и паролю", Dock = DockStyle.Top, Checked = security.AuthUserNamePassword };
            txtUserName = new TextBox { Name = "txtUserName", Dock = DockStyle.Top, Text = security.UserName };
            txtPassword = new TextBox { Name = "txtPassword", Dock = DockStyle.Top, Text = security.Password, PasswordChar = '*' };
            txtDomain = new TextBox { Name = "txtDomain", Dock = DockStyle.Top, Text = security.Domain };
            // Top-docked controls are added bottom-up because WinForms docks the last added one
            // first. The check box therefore ends up at the top and the domain box at the bottom,
            // with each caption label just above its box.
            BaseRadPanel.Controls.Add(txtDomain);
            BaseRadPanel.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Домен:" });
            BaseRadPanel.Controls.Add(txtPassword);
            BaseRadPanel.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Пароль:" });
            BaseRadPanel.Controls.Add(txtUserName);
            BaseRadPanel.Controls.Add(new Label { Dock = DockStyle.Top, Text = "Имя пользователя:" });
            BaseRadPanel.Controls.Add(chkAuthUserNamePassword);
            ClientSize = new System.Drawing.Size(320, 230);
        }

        /// <summary>
        /// The authorisation entered.
        /// </summary>
        public ISecuritySettings Security { get; private set; }

        protected override void OkButtonClick(object sender, EventArgs e)
        {
            // All four values are copied even when the check box is cleared, so the entered name
            // and password are kept alongside the flag.
            Security = new SecuritySettings
                {
                    AuthUserNamePassword = chkAuthUserNamePassword.Checked,
                    UserName = txtUserName.Text,
                    Password = txtPassword.Text,
                    Domain = txtDomain.Text
                };
            // Security is assigned before the base handler runs, so it is already set for whatever
            // that handler does next.
            base.OkButtonClick(sender, e);
        }
    }
}
