/*
 * Typed list of ReplicatorServerConnection objects. Add and Remove lock on the object held in Sync
 * at the time of the call, while the indexer takes no lock.
 */
using System.Collections;
using ScoutServer.Data;
using ScoutServer.Data.Replication;

namespace ScoutServer.Replicator
{
    public class ReplicatorServerConnectionCollection : CollectionBase
    {
        public object Sync
        {
            get { return sync; }
            set { sync = value; }
        }

        public ReplicatorServerConnection this[int index]
        {
            get { return (ReplicatorServerConnection) List[index]; }
            set { List[index] = value; }
        }

        public void Add(ReplicatorServerConnection conn)
        {
            lock (sync)
            {
                List.Add(conn);
            }
        }

        public void Remove(ReplicatorServerConnection conn)
        {
            lock (sync)
            {
                // CollectionBase's List.Remove throws ArgumentException for a missing item, so
                // this IndexOf check makes removing an unknown connection do nothing.
                if (List.IndexOf(conn) >= 0)
                {
                    List.Remove(conn);
                }
            }
        }

        private object sync = new object ();
    }
}
