using System;
using ZalbeNex.Data.Terminals;

namespace ZalbeNex.Core.Replication
{
    /// <summary>
    /// Pairs a terminal with the query carrying its data; the parameterless constructor leaves both
    /// null.
    /// </summary>
    [Serializable]
    public class ReplicatorDataEvent
    {
        private Terminal _terminal;
        private ReplicatorDataQuery  _query;

        public ReplicatorDataEvent()
        {
            
        }

        public ReplicatorDataEvent(Terminal terminal, ReplicatorDataQuery  query)
        {
            _terminal = terminal;
            _query = query;
        }

        public Terminal Terminal
        {
            get { return _terminal; }
            set { _terminal = value; }
        }

        public ReplicatorDataQuery  Query
        {
            get { return _query; }
            set { _query = value; }
        }
    }
}
