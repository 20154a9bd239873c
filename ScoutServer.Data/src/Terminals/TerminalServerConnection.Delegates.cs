/*
 * Declares callbacks for a changed connection count and for a new terminal server connection.
 */
using NLog;
using System.Net.Sockets;
using ScoutServer.Common;

namespace ScoutServer.Data.Terminals
{
    public delegate void ConnectionCountChangedDelegate(int count);

    public delegate void DeviceServerConectionHandller(TerminalServerConnection connection);


}
