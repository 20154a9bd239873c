namespace ZalbeNex.Core.Login
{
    public enum UserAccessRule
    {
        Admin,
        PowerUser,
        User
    }
}
