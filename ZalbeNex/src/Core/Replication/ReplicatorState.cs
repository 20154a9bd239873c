/*
 * Run states of a replicator: stopped, paused, replicating, or online.
 */
namespace ZalbeNex.Core.Replication
{
    public enum ReplicatorState
    {
        Stopped,
        Pause,
        Replication,
        Online
    }
}
