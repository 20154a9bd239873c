/*
 * Holds Device objects in a list and finds them by identifier under the inherited SyncRoot lock.
 * Add, Remove, the indexer and the three lookups all take that lock. Each lookup scans only the
 * first ObjectCount entries, so ObjectCount has to be kept in step with the added items for
 * lookups to see them. SetData passes a device to any OnDataSet subscriber, and Initdatabases asks
 * every stored device to initialise its database.
 */
using System;
using System.Collections.Generic;
using ScoutServer.Data.Common;
using ScoutServer.Data.Terminals;

namespace ScoutServer.Data.Devices
{
    [Serializable]
    public class DeviceCollection : CollectionWithEvents
    {
        /// <summary>
        /// Upper bound on how many leading entries the lookups search; zero or a negative value
        /// makes every lookup return null.
        /// </summary>
        public int ObjectCount { get; set; }

        /// <summary>
        /// добавить обработчик или метод действия callback
        /// </summary>
        public event CollectionItemDataChange OnDataSet;

	    public void Add(Device device)
        {
            lock (SyncRoot)
            {
                // Links the device back to this collection before it becomes visible in the list.
                device.ParentList = this;
                this.List.Add(device);
            }
        }

        public Device this[int index]
        {
            get
            {
                Device val;
                // The lookups already hold SyncRoot when they call this indexer, and Monitor locks
                // are re-entrant, so this nested lock does not block them.
                lock (this.SyncRoot)
                {
                    val = (Device)this.List[index];
                }

                return val;
            }
            set
            {
                lock (this.SyncRoot)
                {
                    this.List[index] = value;
                }
            }

        }

        public void Remove(Device device)
        {
            lock (this.SyncRoot)
            {
                this.List.Remove(device);
            }
        }

        public Device GetClientDevice(string id)
        {
            Device ret = null;

            int count;
            int i;

            lock (this.SyncRoot)
            {
                count = this.Count;

                // Limits the scan to ObjectCount: with 10 stored devices and ObjectCount 4, only
                // indices 0 to 3 are checked.
                if (count > this.ObjectCount)
                    count = this.ObjectCount;

                for (i = 0; i < count; i++)
                {
                    // Matches on IdReplicator rather than Id, and the lowest matching index wins.
                    if (this[i].IdReplicator == id)
                    {
                        ret = this[i];
                        break;
                    }
                }
            }

            return ret;
        }

        public Device GetDevice(string id, ITerminalProtocol devicePlugin)
        {
            Device ret = null;            
            int count;
            int i;

            lock (this.SyncRoot)
            {
                count = this.Count;

                if (count > this.ObjectCount)
                    count = this.ObjectCount;

                for (i = 0; i < count; i++)
                {
                    // Protocol is compared through the interface by reference, so a device matches
                    // only when it holds this exact plugin instance.
                    if (this[i].Id == id && this[i].Protocol == devicePlugin)
                    {
                        ret = this[i];
                        break;
                    }
                }
            }
            return ret;
        }

        public void Initdatabases()
        {
            foreach (Device d in this)
            {
                d.InitDatabase();
            }
        }

        /// <summary>
        /// метод устанавливает данные
        /// </summary>
        public void SetData(Device device)
        {
            // With no subscriber nothing happens; otherwise each handler receives the device on
            // the calling thread.
            if (OnDataSet != null)
                OnDataSet(device);
        }

        public Device GetDevice(string id)
        {
            Device ret = null;
            int count;
            int i;

            lock (this.SyncRoot)
            {
                count = this.Count;

                if (count > this.ObjectCount)
                    count = this.ObjectCount;

                for (i = 0; i < count; i++)
                {
                    // Matches on Id alone, so if two protocols share an Id the device at the lower
                    // index is returned.
                    if (this[i].Id == id)
                    {
                        ret = this[i];
                        break;
                    }
                }
            }
            return ret;
        }
    }
}
