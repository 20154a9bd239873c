/*
 * Bundles what the replicator server tracks for one accepted TCP client: its handler, socket,
 * serving thread, remote address and protocol version. The constructor sets only the handler and
 * client, and the other properties are filled in by callers.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ScoutServer.Data.Interfaces;
using ScoutServer.Replicator;

namespace ScoutServer.Data.Replication
{
    public class ReplicatorServerConnection
    {             
        public Thread HandleThread { get; set; }

        public ReplicatorServer_ConectionHandler ConnectionHandler { get; set; }

        public TcpClient TcpClient { get; set; }

        public IPAddress IpAddress { get; set; }

        public string ProtocolVersion { get; set; }


        public ReplicatorServerConnection(ReplicatorServer_ConectionHandler handler, TcpClient set_tcpClient)
        {            
            ConnectionHandler = handler;
            TcpClient = set_tcpClient;
        }

        public void Close()
        {            
            // Closes only the underlying socket and skips a missing client or socket; HandleThread
            // is not touched.
            if (TcpClient != null && TcpClient.Client != null)
                TcpClient.Client.Close();
        }
    }
}
