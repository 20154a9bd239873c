/*
 * Holds the result of a replication fetch for one terminal: its id, the database packs returned
 * and whether the fetch is finished. Only Create can set these properties because their setters
 * are private.
 */
using System.Collections.Generic;
using ScoutServer.Data.Databases;

namespace ScoutServer.Data.Replication
{
    public class Response
    {
        public string TerminalId { get; private set; }
        public List<DatabasePack> Data { get; private set; }
        public bool IsFinished { get; private set; }

        public static Response Create(string terminalId, List<DatabasePack> data, bool isFinished)
        {
            var response = new Response();
            // Stores the given list reference itself.
            response.Data = data;
            response.TerminalId = terminalId;
            response.IsFinished = isFinished;

            return response;

        }
    }
}
