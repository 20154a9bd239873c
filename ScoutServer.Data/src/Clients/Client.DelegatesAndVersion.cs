using System;
using ScoutServer.Data.Terminals;
using ScoutServer.Data.BroadcastData;

namespace ScoutServer.Data.Clients
{
    /// <summary>
    /// Delegate for client connect/disconnect event
    /// </summary>
    /// <param name="client"></param>
    public delegate void ClientConnectHandler(Client client);

    /// <summary>
    /// Delegate for client log information event
    /// </summary>
    /// <param name="client"></param>
    /// <param name="msg"></param>
    public delegate void ClientLogHandler(Client client, string msg);

    /// <summary>
    /// Client version
    /// </summary>
    public enum ClientVersion
    {
        /// <summary>
        /// The numeric values are stored and compared, so keep them unchanged.
        /// </summary>
        Free = 0,
        Evaluate = 1,
        Diler = 2, 
        Standart = 3,
        Professional = 4,        
    }
}
