using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This interface represents a collection of Settlements.
    /// </summary>
    public interface ISettlementsCollection : ICollection
    {
        /// <summary>
        /// Typed indexer. The inner list may be shared.
        /// </summary>
        Settlement this[ int index ] { get; set; }

        void Add( Settlement pSettlement );

        /// <summary>
        /// Clears the inner list, which may be shared.
        /// </summary>
        void Clear();

    }   // End of interface ISettlementsCollection
}   // End of namespace
