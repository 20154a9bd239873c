using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This interface represents a collection of Descriptions.
    /// </summary>
    public interface IDescriptionCollection : ICollection
    {
        /// <summary>
        /// Typed indexer over a list that may be shared with its source.
        /// </summary>
        Description this[ int index ] { get; set; }

        void Add( Description pDescription );

        /// <summary>
        /// Clears the inner list, which may be shared.
        /// </summary>
        void Clear();

    }   // End of interface IDescriptionCollection
}   // End of namespace
