/*
 * Keeps Firm objects in a CollectionBase, with a cast-checked indexer, Add returning the new
 * position, and GetById returning the first firm whose FirmId matches, or null.
 */
using System;
using System.Collections;

namespace ScoutServer.Data.Firms
{
    public class FirmCollection : CollectionBase
    {
        public Firm this[int index]
        {
            get
            {
                return (Firm)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        public int Add(Firm value)
        {
            return (this.List.Add(value));
        }

        public void Remove(Firm device)
        {
            this.List.Remove(device);
        }

        public Firm GetById(Int32 id)
        {
            for (int i = 0; i < this.Count; i++)
            {
                // Linear scan in list order, so with duplicate ids the lowest index wins.
                if (this[i].FirmId == id)
                {
                    return this[i];
                }
            }
            return null;
        }
    }
}
