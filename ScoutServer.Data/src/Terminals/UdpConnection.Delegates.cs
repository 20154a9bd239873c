/*
 * Declares the callback type that passes on a UDP connection.
 */
using System.Net.Sockets;
using NLog;

namespace ScoutServer.Data.Terminals
{
    public delegate void UdpConnectionHandler(UdpConnection connection);
    
}
