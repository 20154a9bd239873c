using ZalbeNex.Core.Login;

namespace ZalbeNex.Login
{
    /// <summary>
    ///  Настройки окна Login: whether users log in at start, and who they are.
    /// </summary>
    public class LoginManagerSettings
    {
        private UserCollection _users;

        public bool UseLoginManager { get; set; }

        public UserCollection Users
        {
            get
            {
                if (_users == null)
                {
                    _users = new UserCollection();
                }
                return _users;
            }
            set { _users = value; }
        }
    }
}
