/*
 * Implements IReplicator with three stop methods that do nothing.
 */
namespace ZalbeNex.Data.Interfaces
{
    public class EmptyReplicator : IReplicator
    {
        public void Stop()
        {
        }

        public void StopReplication()
        {
        }

        public void StopDatabaseWrite()
        {
        }
    }
}
