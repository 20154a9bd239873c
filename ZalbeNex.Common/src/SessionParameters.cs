using ZalbeNex.Common;

namespace Scout.Common.Security.Authorization.Static
{
    /// <summary>
    /// Who works in this session: the user the login manager let in and his access rule. No user
    /// (null) while nobody has logged in, as when the program runs without the login manager.
    /// </summary>
    public static class SessionParameters
    {
        public static string User { get; set; }

        public static UserAccessRule UserRights { get; set; }
    }

    /// <summary>
    /// A user's access to a feature.
    /// </summary>
    public enum UserAccess
    {
        None,
        Admin,
        Manager,
        Dispatcher
    }

    public static class UserAccessRuleExtensions
    {
        /// <summary>
        /// The access that a user with these rights has to what the rule guards: the access his
        /// rights name when they reach the rule (Admin above PowerUser above User), else none. With
        /// no user logged in, every access is full.
        /// </summary>
        public static UserAccess GetUserAccess(this UserAccessRule rule, string user, UserAccessRule rights)
        {
            if (user == null)
            {
                return UserAccess.Admin;
            }
            if (rights > rule)
            {
                return UserAccess.None;
            }
            return rights == UserAccessRule.Admin ? UserAccess.Admin
                : rights == UserAccessRule.PowerUser ? UserAccess.Manager : UserAccess.Dispatcher;
        }
    }
}
