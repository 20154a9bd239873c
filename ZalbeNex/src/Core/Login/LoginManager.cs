using System.Linq;
using System.Windows.Forms;
using NLog;
using Scout.Common.Security.Authorization.Static;
using ZalbeNex.Common;
using ZalbeNex.Core.Properties;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Login;
using ZalbeNex.UI;

namespace ZalbeNex.Core.Login
{
    /// <summary>
    /// Lets the program's users in: the users are those of the settings (LoginManagerSettings), the
    /// one let in is kept for the session in SessionParameters.
    /// </summary>
    public class LoginManager : ILoginManager
    {
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly LoginManagerSettings _settings;

        public LoginManager(LoginManagerSettings settings)
        {
            _settings = settings;
        }

        public string CurrentUserName
        {
            get { return SessionParameters.User; }
        }

        public UserAccessRule CurrentUserAccessRule
        {
            get { return SessionParameters.UserRights; }
        }

        public void WriteInfoLog(string msg)
        {
            _logger.Info("{0}: {1}", CurrentUserName, msg);
        }

        /// <summary>
        /// Shows the login window until a user gives his password, and lets him in; false when the
        /// window is left. With the login manager off, nobody logs in and the answer is true.
        /// </summary>
        public bool Login()
        {
            if (!_settings.UseLoginManager)
            {
                return true;
            }
            using (var form = new LoginForm { Users = _settings.Users })
            {
                while (form.ShowDialog() == DialogResult.OK)
                {
                    if (Login(form.Login, form.Password))
                    {
                        return true;
                    }
                    MessageBoxAdv.Show(Resources.LoginManager_Login_InvalidPassword, Resources.LoginManager_Login_Error, MessageBoxButtons.OK);
                }
            }
            return false;
        }

        /// <summary>
        /// Lets the named user in when the password is his.
        /// </summary>
        public bool Login(string name, string password)
        {
            var user = _settings.Users.FirstOrDefault(u => u.Name == name);
            if (user == null || (user.Password ?? string.Empty) != password)
            {
                _logger.Warn("Login of {0} refused", name);
                return false;
            }
            SessionParameters.User = user.Name;
            SessionParameters.UserRights = user.AccessRule;
            WriteInfoLog("logged in");
            return true;
        }
    }
}
