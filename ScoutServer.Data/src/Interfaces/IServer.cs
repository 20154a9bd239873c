/*
 * Describes the hosting server through its terminal and client collections, main database, start
 * and stop calls, and a track-recorder error counter.
 */
using ScoutServer.Data.Clients;
using ScoutServer.Data.Databases;
using ScoutServer.Data.Terminals;

namespace ScoutServer.Data.Interfaces
{
    /// <summary>
    /// IServer
    /// </summary>
    public interface IServer
    {
        int TrackRecorderErrors { get; set; }        

        /// <summary>
        /// Terminal protocol plugins reach this server through their Host property.
        /// </summary>
        TerminalCollection Terminals { get; }
        ClientCollection Clients { get; }
        MainDatabase Database { get; }

        /// <summary>
        /// Starts server
        /// </summary>
        void StartServer();
        
        /// <summary>
        /// Stops server
        /// </summary>
        void StopServer();
        Terminal AddNewTerminal(Terminal terminal, bool isCheckObjectCount);
        string[] GetScoutTerminals(Client client);
    }
}
