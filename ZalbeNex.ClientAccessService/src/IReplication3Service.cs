/*
 * Provides replicated terminal data as TerminalData sequences: for all terminals, for a given set,
 * as online data, or as current data selected by a serial array.
 */
namespace ZalbeNex.ClientAccessService
{
    using System.Collections.Generic;
    using ZalbeNex.Data.Terminals;
    using Scout.Common.Data;

    public interface IReplication3Service
    {
        IEnumerable<TerminalData> GetData();
        IEnumerable<TerminalData> GetData(IEnumerable<Terminal> terminals);

        IEnumerable<TerminalData> GetOnlineData(IEnumerable<Terminal> terminals);

        IEnumerable<TerminalData> UpdateCurrentData(string[] requestedTerminals);

        void StopReplication();
    }
}
