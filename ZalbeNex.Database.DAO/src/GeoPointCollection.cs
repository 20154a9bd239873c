/*
 * A non-generic collection wrapper around a list of GeoPoint that is exposed through
 * IGeoPointCollection and ICollection. The indexer, Add, Clear, enumeration and GetList all act on
 * one internal list, so changes made through any of them are seen by all the others.
 */
using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.Database.DAO.Entities
{
    [System.Serializable]
    public class GeoPointCollection : IGeoPointCollection, ICollection, IEnumerable
    {
        private IList<GeoPoint> _arrayInternal;

        public GeoPointCollection()
        {
            _arrayInternal = new List<GeoPoint>();
        }

        public GeoPointCollection(IList<GeoPoint> pSource)
        {
            // Keeps the caller's list itself rather than a copy, so later edits on either side are
            // shared; a null source becomes an empty list.
            _arrayInternal = pSource;
            if (_arrayInternal == null)
            {
                _arrayInternal = new List<GeoPoint>();
            }
        }

        public GeoPoint this[int index]
        {
            get { return _arrayInternal[index]; }
            set { _arrayInternal[index] = value; }
        }

        #region ICollection Members

        public int Count
        {
            get { return _arrayInternal.Count; }
        }

        public bool IsSynchronized
        {
            // No locking is done here; callers that share the collection across threads must lock
            // SyncRoot, which is the internal list.
            get { return false; }
        }

        public object SyncRoot
        {
            get { return _arrayInternal; }
        }

        public void CopyTo(System.Array array, int index)
        {
            // The array must really be a GeoPoint[]; any other array type throws
            // InvalidCastException from the cast.
            _arrayInternal.CopyTo((GeoPoint[])array, index);
        }



        #endregion

        #region IEnumerator Members

        public IEnumerator GetEnumerator()
        {
            return _arrayInternal.GetEnumerator();
        }

        #endregion

        public void Add(GeoPoint pGeoPoint)
        {
            _arrayInternal.Add(pGeoPoint);
        }

        public void Clear()
        {
            _arrayInternal.Clear();
        }

        /// <summary>
        /// Returns the live internal list, not a snapshot.
        /// </summary>
        public IList<GeoPoint> GetList()
        {
            return _arrayInternal;
        }
    }
}
