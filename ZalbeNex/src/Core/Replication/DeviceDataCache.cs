using System.Collections.Generic;
using Scout.Common.Data;
using System.Linq;

namespace ZalbeNex.Core.Replication
{
    /// <summary>
    /// Represents cache storage for device data.
    /// </summary>
    public class DeviceDataCache
    {
        /// <summary>
        /// The cache takes no lock itself. Callers sharing it across threads lock on SyncRoot,
        /// which stays null until set.
        /// </summary>
        private object _syncRoot;

        /// <summary>
        /// Datapacks storage cache.
        /// </summary>
        private LinkedList<DatabasePack> _cache;

        /// <summary>
        /// Maximum number of records in cache.
        /// </summary>
        private int _maxCount;

        /// <summary>
        /// Gets or sets SyncRoot object.
        /// </summary>
        public object SyncRoot
        {
            get { return _syncRoot; }
            set { _syncRoot = value; }
        }

        /// <summary>
        /// Get or sets maximum number of records in cache.
        /// </summary>
        public int MaxCount
        {
            get { return this._maxCount; }
            set 
            { 
                this._maxCount = value;
                // Lowering the limit trims at once, oldest first. Example: 5 entries and MaxCount
                // set to 3 drops the two oldest.
                while (this._cache.Count > this._maxCount)
                    this._cache.RemoveFirst();
            }
        }

        /// <summary>
        /// Gets number of packets in cache.
        /// </summary>
        public int Count
        {
            get
            {
                return this._cache.Count;
            }
        }

        /// <summary>
        /// Initializes device data cache object.
        /// </summary>
        /// <param name="max">Number for max records in cache.</param>
        public DeviceDataCache(int max)
        {
            this._maxCount = max;
            this._cache = new LinkedList<DatabasePack>();
        }

        /// <summary>
        /// Removes old data beyond max storage count.
        /// </summary>
        private void RemoveOldData()
        {
            // Called after each single AddLast, so the cache is at most one over the limit and one
            // removal restores it.
            if (this._cache.Count > this._maxCount)
                this._cache.RemoveFirst();
        }

        /// <summary>
        /// Removes data packets that are already held in the cache.
        /// </summary>
        /// <param name="list">No unique data.</param>
        /// <returns>Unique data packets.</returns>
        public List<DatabasePack> GetUniqueDatabasePacks(List<DatabasePack> list)
        {
            List<DatabasePack> uniqueData = new List<DatabasePack>();
            if (list == null)
                return uniqueData;

            foreach (DatabasePack pack in list)
            {
                // Linear scans using DatabasePack equality. Duplicates within the same incoming
                // list are dropped too. A repeat already cached is not moved, so eviction follows
                // first insertion. A null list gives an empty result.
                if (this._cache.Contains(pack) || uniqueData.Contains(pack))
                    continue;

                uniqueData.Add(pack);
                this._cache.AddLast(pack);
                this.RemoveOldData();
            }

            return uniqueData;
        }
    }
}
