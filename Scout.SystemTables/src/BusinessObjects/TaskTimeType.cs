/*
 * Byte-backed with values one and two only, so zero has no name.
 */
namespace Scout.SystemTables.BusinessObjects
{
    public enum TaskTimeType : byte
    {
        NotUsed = 1,
        DayTime = 2
    }
}
