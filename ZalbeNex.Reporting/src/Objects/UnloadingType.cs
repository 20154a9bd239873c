/*
 * Marks an operation as unloading, value 0, or loading, value 1.
 */
namespace ZalbeNex.Reporting.Objects
{
    public enum UnloadingType
    {
        Unloading = 0,
        Loading = 1
    }
}
