/*
 * Declares the callback type that reports a replicator server connection.
 */
using System.Net.Sockets;
using System.Security.Cryptography;
using ScoutServer.Data.Replication;
using System.Xml.Serialization;

namespace ScoutServer.Replicator
{
    public delegate void ReplicatorServer_ConectionHandler(ReplicatorServerConnection connection);
}
