/*
 * A non-generic collection wrapper around a list of GeoZoneEventRule that is exposed through
 * IGeoZoneEventRuleCollection and ICollection. The indexer, Add, Clear, enumeration and GetList
 * all work on the same internal list, so they always see each other's changes.
 */
using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.Database.DAO.Entities
{
    [System.Serializable]
    public class GeoZoneEventRuleCollection : IGeoZoneEventRuleCollection, ICollection, IEnumerable
    {
        private IList<GeoZoneEventRule> _arrayInternal;

        public GeoZoneEventRuleCollection()
        {
            _arrayInternal = new List<GeoZoneEventRule>();
        }

        public GeoZoneEventRuleCollection(IList<GeoZoneEventRule> pSource)
        {
            // Wraps the caller's list without copying it; null is replaced by a new empty list.
            _arrayInternal = pSource;
            if (_arrayInternal == null)
            {
                _arrayInternal = new List<GeoZoneEventRule>();
            }
        }

        public GeoZoneEventRule this[int index]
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
            // No locking is done here; callers synchronise on SyncRoot, the internal list, if they
            // need to.
            get { return false; }
        }

        public object SyncRoot
        {
            get { return _arrayInternal; }
        }

        public void CopyTo(System.Array array, int index)
        {
            // Only a GeoZoneEventRule[] is accepted; other array types throw InvalidCastException.
            _arrayInternal.CopyTo((GeoZoneEventRule[])array, index);
        }



        #endregion

        #region IEnumerator Members

        public IEnumerator GetEnumerator()
        {
            return _arrayInternal.GetEnumerator();
        }

        #endregion

        public void Add(GeoZoneEventRule pGeoZoneEventRule)
        {
            _arrayInternal.Add(pGeoZoneEventRule);
        }

        public void Clear()
        {
            _arrayInternal.Clear();
        }

        /// <summary>
        /// Returns the live internal list, so edits through it change this collection.
        /// </summary>
        public IList<GeoZoneEventRule> GetList()
        {
            return _arrayInternal;
        }
    }
}
