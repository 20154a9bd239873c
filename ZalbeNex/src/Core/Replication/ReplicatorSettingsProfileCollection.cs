#region namespace imports

using System;
using System.Collections;

#endregion

namespace ZalbeNex.Core.Replication
{
    /// <summary>   Collection of replicator settings profiles. </summary>
    [Serializable]
    public class ReplicatorSettingsProfileCollection : CollectionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplicatorSettingsProfileCollection"/> class.
        /// </summary>
        public ReplicatorSettingsProfileCollection()
        {
        }

        /// <summary>
        /// Adds an item to the collection.
        /// </summary>
        /// <param name="value"> The value.</param>
        /// <returns> A ReplicatorSettingsProfile.</returns>
        public ReplicatorSettingsProfile Add(ReplicatorSettingsProfile value)
        {
            return default(ReplicatorSettingsProfile);
        }

        /// <summary>   Adds a range. </summary>
        /// <param name="values">   The values. </param>
        public void AddRange(ReplicatorSettingsProfile[] values)
        {
        }

        /// <summary>   Determines whether the specified value contains. </summary>
        /// <param name="value">    The value. </param>
        /// <returns>   True if the specified value contains, false if not. </returns>
        public bool Contains(ReplicatorSettingsProfile value)
        {
            return default(bool);
        }

        /// <summary>   Gets the index of the. </summary>
        /// <param name="value">    The value. </param>
        /// <returns>   The ReplicatorSettingsProfile. </returns>
        public int IndexOf(ReplicatorSettingsProfile value)
        {
            return default(int);
        }

        /// <summary>   Inserts. </summary>
        /// <param name="index">    Zero-based index of the. </param>
        /// <param name="value">    The value. </param>
        public void Insert(int index, ReplicatorSettingsProfile value)
        {
        }

        /// <summary>   Removes the given value. </summary>
        /// <param name="value">    The value. </param>
        public void Remove(ReplicatorSettingsProfile value)
        {
        }

        /// <summary>   Gets the this. </summary>
        /// <value> The this. </value>
        public ReplicatorSettingsProfile this[int index]
        {
            // The indexer has only a getter, so items cannot be replaced by index through it.
            get
            {
                return default(ReplicatorSettingsProfile);
            }
        }
    }
}
