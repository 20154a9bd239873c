/*
 * The two states an event rule tracks: out of a zone or in it.
 */
namespace ZalbeNex.Core.Events
{
    public enum EventRuleState
    {
        OutOfZone,
        InZone
    }
}
