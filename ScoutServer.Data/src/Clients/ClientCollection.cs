/*
 * Holds the server's Client objects in a collection built on CollectionWithEvents and finds them
 * by position, by login, by login with a password check, or by description. Each lookup scans in
 * order, returns the first match, and returns null when nothing matches. GetClient and
 * GetClientByDescription hold SyncRoot while they scan, but the login indexer does not. The
 * DataSet event stores its handlers in a private field that its add and remove accessors update
 * without a lock.
 */
using System;
using System.Threading;

using ScoutServer.Data.Common;
using ScoutServer.Common.Helpers;

namespace ScoutServer.Data.Clients
{
    [Serializable]
    public class ClientCollection : CollectionWithEvents
    {
        #region Events

        private ScoutServer.Data.Common.CollectionItemDataChange dataSetHandler = null;
        public event CollectionItemDataChange DataSet
        {
            add
            {
                CollectionItemDataChange prevHandler;
                CollectionItemDataChange newHandler;

                // Read the current handler list, build a new one, and store it only if the field
                // still holds what was read; if another thread changed it in between, the loop
                // tries again, so no concurrent subscription is lost.
                do
                {
                    prevHandler = dataSetHandler;
                    newHandler = (CollectionItemDataChange)Delegate.Combine(prevHandler, value);
                }
                while (Interlocked.CompareExchange(ref dataSetHandler, newHandler, prevHandler) != prevHandler);
            }
            remove
            {
                CollectionItemDataChange prevHandler;
                CollectionItemDataChange newHandler;

                // Same compare-and-swap retry as in add, so two threads unsubscribing at once
                // cannot overwrite each other's change.
                do
                {
                    prevHandler = dataSetHandler;
                    newHandler = (CollectionItemDataChange)Delegate.Remove(prevHandler, value);
                }
                while (Interlocked.CompareExchange(ref dataSetHandler, newHandler, prevHandler) != prevHandler);
            }
        }

        #endregion Events

        public Client Add(Client value)
        {
            this.List.Add(value);
            return value;
        }
        public void AddRange(Client[] values)
        {
            // Each element goes through Add, so duplicates and nulls in the array are stored as
            // given; a null array throws.
            foreach(Client cl in values)
            {
                this.Add(cl);
            }
        }
        public bool Contains(Client value)
        {
            return this.List.Contains(value);
        }
        public int IndexOf(Client value)
        {
            return this.List.IndexOf(value);
        }
        public void Insert(int index, Client value)
        {
            this.List.Insert(index, value);
        }
        public void Remove(Client value)
        {
            this.List.Remove(value);
        }

        public Client this[int index]
        {
            get
            {
                // The as cast gives null instead of throwing when the element is not a Client.
                return this.List[index] as Client;
            }
        }
        public Client this[string login]
        {
            get
            {
                Client retVal = null;
                // This lookup takes no lock and returns the first Client whose Login equals the
                // argument exactly, or null.
                for (int i = 0; i < this.Count; i++)
                {
                    if (this[i].Login == login)
                    {
                        retVal = this[i];
                        break;
                    }
                }
                return retVal;
            }
        }

        public Client GetClient(string login, string password)
        {
            Client retVal = null;
            lock (this.SyncRoot)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    // Login is checked first, so Verify runs only for a matching login; a null
                    // password throws at ToCharArray.
                    if (this[i].Login == login && this[i].Password.Verify(password.ToCharArray()))
                    {
                        retVal = this[i];
                        break;
                    }
                }
            }
            return retVal;
        }

        public Client GetClientByDescription(string decription)
        {
            Client retVal = null;
            lock (this.SyncRoot)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    // Exact, case-sensitive string comparison; the first matching description
                    // wins.
                    if (this[i].Description == decription)
                    {
                        retVal = this[i];
                        break;
                    }
                }
            }
            return retVal;
        }
    }
}
