using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This interface represents a collection of Buildings.
    /// </summary>
    public interface IBuildingsCollection : ICollection
    {
        /// <summary>
        /// Typed access, so callers need not cast what ICollection enumerates.
        /// </summary>
        Building this[ int index ] { get; set; }

        void Add( Building pBuilding );

        /// <summary>
        /// Empties the list, which may be shared with its owner.
        /// </summary>
        void Clear();

    }   // End of interface IBuildingsCollection
}   // End of namespace
