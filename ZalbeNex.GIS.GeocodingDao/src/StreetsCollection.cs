/*
 * Wraps an IList<Street> as an ICollection and IStreetsCollection, passing every call to that
 * list. The constructor keeps the given list rather than copying it, and GetList returns the same
 * instance. Settlement.ColFkStreetsSettlements depends on this to let callers edit its stored
 * street list through a wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This object represents a collection of Streets.
    /// </summary>
    [global::System.Serializable]
    public class StreetsCollection : ICollection, IStreetsCollection
    {
        public StreetsCollection()
        {
            this._arrayInternal = new List<Street>();
        }

        public StreetsCollection( IList<Street> pSource )
        {
            // The source is stored without a copy; null becomes a fresh empty List, so later
            // members never meet a null list.
            this._arrayInternal = pSource;

            if ( this._arrayInternal == null )
            {
                this._arrayInternal = new List<Street>();
            }
        }


        public Street this[ int index ]
        {
            get
            {
                // Out-of-range indexes, negative or at Count and above, throw from the inner list.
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
                // The wrapped list is the lock object, the same instance GetList returns.
                return this._arrayInternal;
            }
        }

        public void CopyTo( Array array, int index )
        {
            // The array has to be a Street[]; other types throw InvalidCastException on the cast.
            this._arrayInternal.CopyTo( (Street[])array, index );
        }

        public IEnumerator GetEnumerator()
        {
            // The inner list's enumerator; changing the list while enumerating fails as on the
            // list.
            return this._arrayInternal.GetEnumerator();
        }

        public void Add( Street pStreet )
        {
            this._arrayInternal.Add( pStreet );
        }

        public void Clear()
        {
            this._arrayInternal.Clear();
        }

        public IList<Street> GetList()
        {
            // Live storage, not a copy: edits through the returned list are visible in this
            // collection.
            return this._arrayInternal;
        }

        #region Private Data

        private IList<Street> _arrayInternal;

        #endregion

    }   // End of class StreetsCollection
}   // End of namespace
