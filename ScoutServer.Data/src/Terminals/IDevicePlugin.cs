using System;
using System.Collections.Generic;
using ScoutServer.Data.Databases;

namespace ScoutServer.Data.Terminals
{
    /// <summary>
    /// Delegate for device connected event
    /// </summary>
    /// <param name="device"></param>
    public delegate void TerminalConnectDelegate(Terminal device);

    /// <summary>
    /// Delegate for device disconnected  event
    /// </summary>
    /// <param name="device"></param>
    public delegate void TerminalDisconnectDelegate(Terminal device);

    /// <summary>
    /// Delegate for log message on device connection 
    /// </summary>
    /// <param name="device"></param>
    /// <param name="msg"></param>
    public delegate void TerminalLogDelegate(Terminal device, string msg);

    /// <summary>
    /// Delegate for all of terminal data receiving
    /// </summary>
    public delegate bool HandleTerminalDataDelegate(Terminal device, List<DatabasePack> dataList, int lastIndex);

    /// <summary>
    /// Networking transfor protocol
    /// </summary>
    public enum NetworkProtocol
    {        
        /// <summary>
        /// TCP protocol
        /// </summary>
        Tcp,
        
        /// <summary>
        /// User datagram protocol
        /// </summary>
        Udp,

        /// <summary>
        /// Ftp file transfor protocol
        /// </summary>
        Ftp
    }

    /// <summary>
    /// Contract for a device protocol plugin. One plugin handles one terminal protocol over one
    /// transport.
    /// </summary>
    public interface ITerminalProtocol
    {
        #region public properties

        /// <summary>
        /// An identifier for the protocol.
        /// </summary>
        int ProtocolId { get; set; }
        
        /// <summary>
        /// Protocol name
        /// </summary>
        string TerminalProtocolName { get; }

        /// <summary>
        /// The server that hosts this plugin.
        /// </summary>
        ScoutServer.Data.Interfaces.IServer Host { get; set; }
        #endregion
        
        #region public methods

        /// <summary>
        /// Handles client device tcp/ip connects
        /// </summary>
        void HandleConnection(TerminalServerConnection connection);
        /// <summary>
        /// Handles client device udp/ip connects
        /// </summary>        
        void HandleUdpConnection(UdpConnection connection);
        /// <summary>
        /// Handles client device ftp-files selfconnects
        /// </summary>
        /// <param name="settings"></param>
        void HandleFtpConnection(DeviceServerSettings settings);

        #endregion

        #region events
        /// <summary>
        /// throw after data recived
        /// </summary>
        event HandleTerminalDataDelegate OnHandleData;
        #endregion
        #region public properties

        /// <summary>
        /// The collection this plugin looks terminals up in.
        /// </summary>
        ScoutServer.Data.Terminals.TerminalCollection Terminals { get; set; }

        
        /// <summary>
        /// Type of transfor protocol that used by this plugin
        /// </summary>
        NetworkProtocol NetworkProtocol { get; set; }

        #endregion

        #region public methods


        /// <summary>
        /// checks the value of wether you accept a connection with the terminal, this method must be called after serial number was received!
        /// </summary>
        /// <returns></returns>
        bool AcceptConnection(Terminal terminal, TerminalServerConnection connection);

        /// <summary>
        /// informs the protocol what the terminal disconnected and the protocol can clean up itself. 
        /// this method must be called after the terminal was disconnected
        /// </summary>
        void TerminalDisconnected(Terminal terminal);

        /// <summary>
        /// Append string to logfile
        /// </summary>
        /// <param name="msg">Message to log</param>
        void WriteLog(Terminal terminal, string msg);
        #endregion
    }
}
