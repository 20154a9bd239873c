/*
 * Same three member names and values as the client message period enum.
 */
namespace ZalbeNex.Reporting.Objects
{
    internal enum DetailedMovesPeriodType
    {
        Move,
        Stop,
        Break,
    }
}
