/*
 * Non-generic collection contract for GeoZoneEventRule items, extending ICollection with a typed
 * read-write indexer, Add and Clear.
 */
using System.Collections;

namespace ZalbeNex.Database.DAO.Entities
{
    public interface IGeoZoneEventRuleCollection : ICollection
    {
        #region Свойства
        GeoZoneEventRule this[int index] { get; set; }

        #endregion

        #region Методы
        void Add(GeoZoneEventRule pGeoZoneEventRule);

        void Clear();
        #endregion
    }
}
