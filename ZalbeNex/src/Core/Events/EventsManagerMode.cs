/*
 * Chooses whether the events manager handles only sensor events or all of them.
 */
namespace ZalbeNex.Core.Events
{
    public enum EventsManagerMode
    {
        OnlySensors,
        All
    }
}
