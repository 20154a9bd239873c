/*
 * Byte-backed: all points visited is one, time is over is two.
 */
namespace Scout.SystemTables.BusinessObjects
{
    public enum WayBillClosureCondition : byte
    {
        AllPointsVisited = 1,
        TimeIsOver = 2
    }
}
