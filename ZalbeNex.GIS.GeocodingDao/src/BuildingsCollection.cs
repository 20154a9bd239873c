/*
 * Wraps an IList<Building> behind the non-generic ICollection and IBuildingsCollection members,
 * forwarding every read and write to that one list. The list passed to the constructor is kept,
 * not copied, and GetList hands the same instance back. Street.ColFkBuildingsStreets relies on
 * this: it wraps its stored list and sees changes made through the wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This object represents a collection of Buildings.
    /// </summary>
    [global::System.Serializable]
    public class BuildingsCollection : ICollection, IBuildingsCollection
    {
        public BuildingsCollection()
        {
            this._arrayInternal = new List<Building>();
        }

        public BuildingsCollection( IList<Building> pSource )
        {
            // The caller's list is stored as is; a null source is replaced by an empty List, so
            // later calls never find a null list.
            this._arrayInternal = pSource;

            if ( this._arrayInternal == null )
            {
                this._arrayInternal = new List<Building>();
            }
        }


        public Building this[ int index ]
        {
            get
            {
                // Index checks come from the inner list; an index below 0 or at Count or above
                // throws there.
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
                // Returns the wrapped list itself, so locking on SyncRoot locks the same object
                // that GetList exposes.
                return this._arrayInternal;
            }
        }

        public void CopyTo( Array array, int index )
        {
            // The array must be a Building[]; any other array type makes this cast throw
            // InvalidCastException.
            this._arrayInternal.CopyTo( (Building[])array, index );
        }

        public IEnumerator GetEnumerator()
        {
            // The enumerator is the inner list's own, so changing the list while enumerating fails
            // as it would on the list.
            return this._arrayInternal.GetEnumerator();
        }

        public void Add( Building pBuilding )
        {
            this._arrayInternal.Add( pBuilding );
        }

        public void Clear()
        {
            this._arrayInternal.Clear();
        }

        public IList<Building> GetList()
        {
            // Returns the live inner list, not a copy; edits through it show up in this
            // collection.
            return this._arrayInternal;
        }

        #region Private Data

        private IList<Building> _arrayInternal;

        #endregion

    }   // End of class BuildingsCollection
}   // End of namespace
