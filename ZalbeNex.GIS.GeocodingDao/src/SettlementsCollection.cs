/*
 * Presents an IList<Settlement> as an ICollection and ISettlementsCollection, sending every call
 * through to that list. The constructor's list is used as the storage itself, with no copy, and
 * GetList returns it. Every wrapper over one list and the list itself therefore share the same
 * contents.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This object represents a collection of Settlements.
    /// </summary>
    [global::System.Serializable]
    public class SettlementsCollection : ICollection, ISettlementsCollection
    {
        public SettlementsCollection()
        {
            this._arrayInternal = new List<Settlement>();
        }

        public SettlementsCollection( IList<Settlement> pSource )
        {
            // The given list is kept as is; a null argument is replaced by a new empty List, so
            // the field is never null afterwards.
            this._arrayInternal = pSource;

            if ( this._arrayInternal == null )
            {
                this._arrayInternal = new List<Settlement>();
            }
        }


        public Settlement this[ int index ]
        {
            get
            {
                // Bounds are checked by the inner list; index -1, or Count itself, throws from
                // there.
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
                // Returns the inner list, so locking on SyncRoot and working with GetList involve
                // the same object.
                return this._arrayInternal;
            }
        }

        public void CopyTo( Array array, int index )
        {
            // The target must be a Settlement[]; any other array type throws InvalidCastException
            // at the cast.
            this._arrayInternal.CopyTo( (Settlement[])array, index );
        }

        public IEnumerator GetEnumerator()
        {
            // The inner list's enumerator; changing the list mid-enumeration fails as it would on
            // the list itself.
            return this._arrayInternal.GetEnumerator();
        }

        public void Add( Settlement pSettlement )
        {
            this._arrayInternal.Add( pSettlement );
        }

        public void Clear()
        {
            this._arrayInternal.Clear();
        }

        public IList<Settlement> GetList()
        {
            // Returns the live storage rather than a copy, so changes through it are visible here.
            return this._arrayInternal;
        }

        #region Private Data

        private IList<Settlement> _arrayInternal;

        #endregion

    }   // End of class SettlementsCollection
}   // End of namespace
