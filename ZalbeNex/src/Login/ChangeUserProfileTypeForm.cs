/*
 * Dialog that shows a user's access rule as one of three radio buttons and returns the rule the
 * user picks.
 */
using System.Windows.Forms;
using ZalbeNex.Common;
using ZalbeNex.Core.Login;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Login
{
    public partial class ChangeUserProfileTypeForm : BaseForm
    {
        private User user;

        public User User
        {
            get { return user; }
            // Assigning User checks the radio button for the user's AccessRule right away, so a
            // null user throws NullReferenceException inside SetUserType.
            set { user = value; SetUserType(); }
        }

        private void SetUserType()
        {
            // A rule other than these three cases checks no button, and the buttons keep whatever
            // state they had.
            switch (user.AccessRule)
            {
                case UserAccessRule.Supervisor:
                    rbtnAdministrator.Checked = true;
                    break;
                case UserAccessRule.Boss:
                    rbtnBoss.Checked = true;
                    break;
                case UserAccessRule.Dispatcher:
                    rbtnDispatcher.Checked = true;
                    break;
            }
        }

        public string UserProfileName
        {
            set { lblUserProfileName.Text = value; }
        }

        public UserAccessRule UserType
        {
            get
            {
                if (this.rbtnAdministrator.Checked) return UserAccessRule.Supervisor;
                if (this.rbtnBoss.Checked) return UserAccessRule.Boss;
                if (this.rbtnDispatcher.Checked) return UserAccessRule.Dispatcher;
                // With no button checked the result is Dispatcher, the same as when the Dispatcher
                // button is checked, so callers cannot tell the two apart.
                return UserAccessRule.Dispatcher;
            }
        }

        public ChangeUserProfileTypeForm()
        {
            InitializeComponent();
        }
    }
}
