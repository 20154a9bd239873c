/*
 * Replicator contract with three separate calls: Stop, StopReplication and StopDatabaseWrite.
 */
namespace ZalbeNex.Data.Interfaces
{
	public interface IReplicator
	{
		void Stop();
		void StopReplication();
		void StopDatabaseWrite();
	}
}
