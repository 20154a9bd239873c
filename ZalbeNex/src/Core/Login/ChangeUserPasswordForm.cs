/*
 * Dialog that shows a profile name and returns both password entries exactly as typed; it never
 * compares them, so callers must check Password against PasswordConfirm.
 */
using System.Windows.Forms;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Login
{
    public partial class ChangeUserPasswordForm : DialogBaseForm
    {
        public string UserProfileName
        {
            set { lblUserProfileName.Text = value; }
        }

        public string Password
        {
            get { return txtPassword.Text; }
        }

        public string PasswordConfirm
        {
            get { return txtPasswordConfirm.Text; }
        }

        public ChangeUserPasswordForm()
        {
            InitializeComponent();
        }
    }
}
