namespace ZalbeNex.Replication.Protocols
{
    /// <summary>
    /// The protocol a replicator speaks with the tracking server; its implementations derive from
    /// ReplicatorProtocolBase.
    /// </summary>
    public interface IReplicatorProtocol
    {
    }
}
