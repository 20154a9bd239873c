/*
 * Service error codes, numbered implicitly from Ok at zero up to AuthorizationNeed at seven.
 */
namespace Scout.Common.Libraries.Utils
{
    public enum ServiceErrorCode
    {
        Ok = 0,
        WrongLoginPassword,
        InvalidIdentity,
        AccessDenies,
        InvalidId,
        DataError,
        InternalError,
        AuthorizationNeed
    }
}
