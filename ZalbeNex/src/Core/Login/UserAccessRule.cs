namespace ZalbeNex.Common
{
    /// <summary>
    /// A user's access level. Two sets of names stand for the same three levels.
    /// </summary>
    public enum UserAccessRule
    {
        Admin,
        PowerUser,
        User,
        Supervisor = Admin,
        Boss = PowerUser,
        Dispatcher = User
    }
}
