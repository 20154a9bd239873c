/*
 * Login dialog that lists users in a tree and returns the selected user's name and the typed
 * password.
 */
using System.Windows.Forms;
using ZalbeNex.UI.Forms;

namespace ZalbeNex.Core.Login
{
    public partial class LoginForm : DialogBaseForm
    {
        private UserCollection _users;

        public UserCollection Users 
        { 
            // Each user adds one node with image index 0; nodes already in the tree, including
            // ones loaded from resources, stay, so setting Users twice lists users twice.
            set 
            {
                _users = value; 

                foreach(User user in _users)
                    tcUsers.Nodes.Add(new Crownwood.DotNetMagic.Controls.Node(user.Name, 0));
            } 
        }

        public string Login
        {
            get
            {
                // Null when nothing is selected; with several nodes selected, the first one wins.
                return tcUsers.SelectedNodes.Count>0? tcUsers.SelectedNodes[0].Text : null;
            }
        }

        public string Password
        {
            get
            {
                return txtPassword.Text;
            }
        }

        public LoginForm()
        {
            InitializeComponent();
        }

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            // A key with KeyValue 13 in the password box clicks Login, whose OK DialogResult then
            // closes the dialog.
            if (e.KeyValue == 13)
                this.btnLogin.PerformClick();
        }
    }
}
