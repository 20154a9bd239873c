using System.Collections.Generic;
using ZalbeNex.Common;

namespace ZalbeNex.Core.Login
{
    /// <summary>
    /// A user of the program, kept in the settings (LoginManagerSettings.Users): his name, password
    /// and access rule.
    /// </summary>
    public class User
    {
        public string Name { get; set; }

        public string Password { get; set; }

        public UserAccessRule AccessRule { get; set; }
    }

    /// <summary>
    /// The users the login window lists.
    /// </summary>
    public class UserCollection : List<User>
    {
    }
}
