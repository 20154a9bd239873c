/*
 * Service call result codes: zero for success, 2xx for identity and access failures, 3xx for
 * server, user and unknown errors.
 */
namespace Scout.Common.Enums
{
    public enum ServiceResultCode
    {
        Ok = 0,
        InvalidIdentity = 201,
        NoGeneralAccess = 202,
        NoTerminalAccess = 203,
        InternalServerError = 300,
        InvalidUser = 301,
        UnknownError = 302
    }
}
