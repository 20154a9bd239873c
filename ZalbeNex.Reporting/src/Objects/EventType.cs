/*
 * Lists five event kinds, numbered 0 to 4 in declaration order.
 */
namespace ZalbeNex.Reporting.Objects
{
    internal enum EventType
    {
        Move,
        Stop,
        Base,
        Storage,
        Break,
    }
}
