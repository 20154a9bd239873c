/*
 * Keeps a list of terminals on top of CollectionWithEvents, together with license and object-limit
 * counters. Add, Remove, the indexer and the serial-id lookups lock SyncRoot. The serial-id
 * lookups scan only the first TotalObjectscount entries, so they never find terminals beyond that
 * position. SetData raises OnDataSet to report a terminal's changed data. GetById and the
 * enumerator do not hold the lock across their loops.
 */
using System.Collections;
using System.Collections.Generic;
using ScoutServer.Data.Devices;
using ScoutServer.Data.Common;
using NLog;

namespace ScoutServer.Data.Terminals
{
    public class TerminalCollection : CollectionWithEvents, IEnumerable<Terminal>
    {
        private CollectionItemDataChange _OnDataSet = null;


        /// <summary>
        /// Hides the base event with its own backing delegate. Handlers added through a
        /// TerminalCollection reference are raised only by SetData. Handlers added through a
        /// CollectionWithEvents reference reach the hidden base event instead.
        /// </summary>
        public new event CollectionItemDataChange OnDataSet
        {
            add
            {
                _OnDataSet += value;
            }
            remove
            {
                _OnDataSet -= value;
            }
        }


        public int StandardUsedUniversalLicensesCount { get; set; }

        public int StandardLicensesCount { get; set; }

        public int UniversalLicensesCount { get; set; }

        public int MaxStandardObjectsCount { get; set; }

        public int MaxUniversalObjectsCount { get; set; }

        /// <summary>
        /// Serves as the scan cap for the serial-id lookups. For example, 10 standard plus 5
        /// universal objects means only the first 15 terminals are searched.
        /// </summary>
        public int TotalObjectscount
        {
            get
            {
                return MaxStandardObjectsCount + MaxUniversalObjectsCount;
            }
        }

        public TerminalCollection() 
        {

        }

        public void Add(Terminal terminal)
        {
            lock (SyncRoot)
            {
                // Sets the back-reference before the terminal becomes visible in the list.
                terminal.ParentList = this;
                List.Add(terminal);
            }            
        }

        public Terminal this[int index]
        {
            get
            {
                Terminal terminal;
                // Monitor locks are reentrant, so the lookups can call this indexer while they
                // already hold SyncRoot.
                lock (SyncRoot)
                {
                    terminal = (Terminal)List[index];
                }                
                return terminal;
            }
            set
            {
                lock (SyncRoot)
                {
                    List[index] = value;
                }
            }
        }

        public void Remove(Terminal terminal)
        {
            lock (SyncRoot)
            {
                List.Remove(terminal);
            }
        }

        public Terminal GetClientDevice(string id)
        {
            Terminal res = null;

            lock (SyncRoot)
            {
                int cnt = Count;

                // If the list is longer than the limit, the scan stops at the limit. With 20
                // terminals and a total of 15, indices 15 to 19 are skipped. A total of zero finds
                // nothing.
                if (cnt > this.TotalObjectscount)
                {
                    cnt = this.TotalObjectscount;
                }

                for (int i = 0; i < cnt; i++)
                {
                    // Matches on SerialIdForReplicator, not SerialId, and returns the first match
                    // or null.
                    if (this[i].SerialIdForReplicator == id)
                    {
                        res = this[i];
                        break;
                    }
                }        
            }

            return res;
        }

        public Terminal GetDevice(string id, ITerminalProtocol devicePlugin)
        {
            Terminal res = null;
            lock (SyncRoot)
            {
                int cnt = Count;
                if (cnt > this.TotalObjectscount)
                    cnt = this.TotalObjectscount;

                for (int i = 0; i < cnt; i++)
                {
                    // Requires both the serial id and the protocol reference to match, so equal
                    // serials under different plugins are told apart.
                    if (this[i].SerialId == id && this[i].Protocol == devicePlugin)
                    {
                        res = this[i];
                        break;
                    }
                }        
            }   
            return res;
        }

        public void SetData(Terminal terminal)
        {
            if (_OnDataSet != null) 
                _OnDataSet(terminal);
        }

        public Terminal GetDevice(string id)
        {
            Terminal res = null;
            lock (SyncRoot)
            {
                int cnt = Count;
                if (cnt > this.TotalObjectscount)
                {
                    cnt = this.TotalObjectscount;
                }
                
                for (int i = 0; i < cnt; i++)
                {
                    if (this[i].SerialId == id)
                    {
                        res = this[i];
                        break;
                    }
                }        
            }
            return res;
        }

        public void Remove(ScoutServer.Data.Devices.Device terminal)
        {
            lock (SyncRoot)
            {
                List.Remove(terminal);
            }
        }

        public Terminal GetById(int id)
        {
            // Unlike the serial lookups, this scans every entry with no cap. Only each indexer
            // read takes the lock, not the loop as a whole.
            int cnt = Count;

            for (int i = 0; i < cnt; i++)
            {
                Terminal t = this[i];

                if (t.TerminalId == id)
                {
                    return t;
                }
            }
            return null;
        }

        #region IEnumerable<Terminal> Members

        /// <summary>
        /// Yields items lazily, without holding SyncRoot for the whole iteration.
        /// </summary>
        public IEnumerator<Terminal> GetEnumerator()
        {
            foreach (Terminal term in List)
            {
                yield return term;
            }
        }

        #endregion

        public void AddRange(List<Terminal> terminals)
        {
            lock (SyncRoot)
            {
                foreach (Terminal t in terminals)
                {
                    // Unlike Add, this leaves each terminal's ParentList as it was.
                    List.Add(t);
                }
            }
        }
    }
}
