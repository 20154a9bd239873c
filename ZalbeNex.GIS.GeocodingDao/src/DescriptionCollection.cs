/*
 * Exposes an IList<Description> through ICollection and IDescriptionCollection by passing each
 * call straight to that list. The list given to the constructor becomes the storage itself rather
 * than a copy, and GetList returns that same instance. As a result, several wrappers over one
 * list, and the list itself, all see the same contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This object represents a collection of Descriptions.
    /// </summary>
    [global::System.Serializable]
    public class DescriptionCollection : ICollection, IDescriptionCollection
    {
        public DescriptionCollection()
        {
            this._arrayInternal = new List<Description>();
        }

        public DescriptionCollection( IList<Description> pSource )
        {
            // The source list is stored without copying; null is swapped for a new empty List, so
            // no member has to test for null.
            this._arrayInternal = pSource;

            if ( this._arrayInternal == null )
            {
                this._arrayInternal = new List<Description>();
            }
        }


        public Description this[ int index ]
        {
            get
            {
                // Range checks are the inner list's: a negative index or one at Count or beyond
                // throws from the list.
                return this._arrayInternal[index];
            }
            set
            {
                this._arrayInternal[index] = value;
            }
        }

        public int Count
        {
            get
            {
                return this._arrayInternal.Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                // The wrapped list is the sync object, so a lock on SyncRoot guards the same
                // instance GetList returns.
                return this._arrayInternal;
            }
        }

        public void CopyTo( Array array, int index )
        {
            // Only a Description[] is accepted; other array types fail the cast with
            // InvalidCastException.
            this._arrayInternal.CopyTo( (Description[])array, index );
        }

        public IEnumerator GetEnumerator()
        {
            // Hands out the inner list's enumerator; modifying the list during enumeration fails
            // as it would on the list directly.
            return this._arrayInternal.GetEnumerator();
        }

        public void Add( Description pDescription )
        {
            this._arrayInternal.Add( pDescription );
        }

        public void Clear()
        {
            this._arrayInternal.Clear();
        }

        public IList<Description> GetList()
        {
            // The live inner list, not a snapshot; additions or removals through it appear in this
            // collection.
            return this._arrayInternal;
        }

        #region Private Data

        private IList<Description> _arrayInternal;

        #endregion

    }   // End of class DescriptionCollection
}   // End of namespace
