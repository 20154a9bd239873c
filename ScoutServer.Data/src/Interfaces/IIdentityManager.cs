/*
 * Creates an identity from login credentials and looks it up again by string.
 */
namespace ScoutServer.Data.Interfaces
{
    public interface IIdentityManager
    {
        IClientIdentity Login(string login, string password);
        IClientIdentity GetIdentity(string identity);
    }
}
