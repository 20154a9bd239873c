using ZalbeNex.Replication.Protocols;

namespace ZalbeNex.Core.Replication
{
    /// <summary>
    /// Common base for replication protocol implementations; it holds no state.
    /// </summary>
    public abstract class ReplicatorProtocolBase : IReplicatorProtocol
    {
		protected ReplicatorProtocolBase()
		{

		}
    }
}
