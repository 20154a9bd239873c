/*
 * Lists fifteen period kinds, each with an explicit value from 0 to 14.
 */
namespace ZalbeNex.Reporting.ReportHelpers
{
    public enum PeriodType
    {
        /// <summary>
        /// Values are explicit, so reordering these lines keeps each number fixed.
        /// </summary>
        Move = 0,
        Tral = 1,
        Stop = 2,
        StopIdle = 3,
        ActiveWork = 4,
        MoveToUnloading = 5,
        WaitForUnloading = 6,
        Unloading = 7,
        MoveUnloading = 8,
        WorkUnloading = 9,
        Uturn = 10,
        NoGps = 11,
        Filling = 12,
        Draining = 13,
        Break = 14
    }
}
