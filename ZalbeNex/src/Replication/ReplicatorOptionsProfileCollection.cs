/*
 * A typed CollectionBase of ReplicatorOptionsProfile, the type of ReplicatorOptions.Profiles. Add,
 * Insert and Remove go through List, so CollectionBase's OnInsert and OnValidate hooks apply,
 * while AddRange uses InnerList and skips them. The indexer is read-only, so a profile is replaced
 * by Remove then Insert.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using ZalbeNex.Core.Replication;

namespace ZalbeNex.Replication
{
    [Serializable]
    public class ReplicatorOptionsProfileCollection : CollectionBase
    {

        public ReplicatorOptionsProfile Add(ReplicatorOptionsProfile value)
        {
            this.List.Add(value);

            // Returns its argument, so a caller can add a profile and keep a reference to it in
            // one step.
            return value;
        }

        public void AddRange(ReplicatorOptionsProfile[] values)
        {
            this.InnerList.AddRange(values);
        }

        // Contains

        public bool Contains(ReplicatorOptionsProfile value)
        {
            return this.List.Contains(value);
        }


        // IndexOf

        public int IndexOf(ReplicatorOptionsProfile value)
        {
            return this.List.IndexOf(value);
        }


        // Insert
        public void Insert(int index, ReplicatorOptionsProfile value)
        {
            this.List.Insert(index, value);
        }


        // Remove

        public void Remove(ReplicatorOptionsProfile value)
        {
            this.List.Remove(value);
        }


        // Item (indexer)
        public ReplicatorOptionsProfile this[int index]
        {
            get { return (ReplicatorOptionsProfile)(this.List[index]); }
        }

    }
}
