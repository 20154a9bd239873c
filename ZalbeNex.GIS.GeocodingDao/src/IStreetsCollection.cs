using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This interface represents a collection of Streets.
    /// </summary>
    public interface IStreetsCollection : ICollection
    {
        /// <summary>
        /// Typed indexer over a possibly shared list.
        /// </summary>
        Street this[ int index ] { get; set; }

        void Add( Street pStreet );

        /// <summary>
        /// Clears the inner list, which a Settlement may hold.
        /// </summary>
        void Clear();

    }   // End of interface IStreetsCollection
}   // End of namespace
