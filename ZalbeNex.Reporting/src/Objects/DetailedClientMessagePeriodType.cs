/*
 * Three period kinds, Move, Stop and Break, numbered 0 to 2.
 */
namespace ZalbeNex.Reporting.Objects
{
    internal enum DetailedClientMessagePeriodType
    {
        Move,
        Stop,
        Break,
    }
}
