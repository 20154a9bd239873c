/*
 * Lists email notification kinds, numbered implicitly 0 through 4 in declaration order.
 */
namespace ScoutServer.Core.Email
{
    public enum EmailMessageType
    {
        DatabaseError,
        FreeSpaceError,
        OffOnServer,
        WrongTerminal,
        LicenseExpired
    }
}
