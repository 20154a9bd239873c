/*
 * Keeps a list of ClientDevice objects. Every member takes a lock on SyncRoot before touching
 * List, so adds, removals and lookups by Id from different threads run one at a time. FindIndex,
 * Exists and Delete each find a device by a linear scan for the first element whose Id equals the
 * given id.
 */
using ScoutServer.Data.Common;

namespace ScoutServer.Data.Clients
{
    public class ClientDeviceCollection : CollectionWithEvents
    {
        public ClientDeviceCollection()
        {
        }

        public void Add(ClientDevice value)
        {
            lock (SyncRoot)
            {
                List.Add(value);
            }
        }

        public ClientDevice this[int index]
        {
            get
            {
                ClientDevice d = null;
                lock (SyncRoot)
                {
                    d = List[index] as ClientDevice;
                }
                return d;
            }
            set
            {
                lock (SyncRoot)
                {
                    List[index] = value;
                }
            }

        }

        public void Remove(object value)
        {
            lock (SyncRoot)
            {
                List.Remove(value);
            }
        }

        /// <summary>
        /// Returns the index of the first device whose Id equals id, or -1 when none matches or the
        /// list is empty.
        /// </summary>
        public int FindIndex(string id)
        {
            int r = -1;
            lock (SyncRoot)
            {
                for (int i = 0; i <   Count; i++)
                {
                    if (this[i].Id == id)
                    {
                        r = i;
                        break;
                    }
                }
            }

            return r;
        }

        public void Delete(string id)
        {
            // The lookup and RemoveAt share one lock on SyncRoot, so another caller that locks it
            // cannot shift the list between them. FindIndex and the indexer lock SyncRoot again on
            // the same thread, which a C# lock allows. Only the first matching device is removed,
            // and an unknown id changes nothing.
            lock (SyncRoot)
            {
                int index = FindIndex(id);

                if (index >= 0)
                {
                    RemoveAt(index);
                }
            }
        }

        public bool Exists(string id)
        {
            bool r = false;

            lock (SyncRoot)
            {
                int c = Count;
                for (int i = 0; i < c; i++)
                {
                    if (this[i].Id == id)
                    {
                        r = true;
                        break;
                    }
                }
            }

            return r;
        }
    }
}
