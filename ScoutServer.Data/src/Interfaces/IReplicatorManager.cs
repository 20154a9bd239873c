/*
 * Declares replication queries kept per identity string. A caller registers terminals for an
 * identity, pulls data with GetData or the online calls, and then clears or stops them.
 */
using System.Collections.Generic;
using ScoutServer.Data.Replication;

namespace ScoutServer.Data.Interfaces
{
    public interface IReplicatorManager
    {
        void RegisterQuery(string identity, List<RequestedTerminal> terminals);
        void ClearQuery(string identity);
        Response GetData(string identity);
        bool SetMaxPacksSize(string identity, int size);
        void BreakAllQueries();
        bool QueryIsRegistered(string identity);
        bool IsOnline(string identity);
        Response[] GetOnlineData(string identity, List<RequestedTerminal> terminals);
        Response[] GetOnlineData(string identity);
        /// <summary>
        /// Unlike the other data getters, this one takes no identity and works from the terminal
        /// list alone.
        /// </summary>
        Response[] GetCurrentData(List<RequestedTerminal> terminals);
        void StopOnlineMode(string identity);
        
    }
}
