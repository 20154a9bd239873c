/*
 * Non-generic collection contract for GeoPoint items, adding typed indexing, Add and Clear to
 * ICollection.
 */
using System.Collections;

namespace ZalbeNex.Database.DAO.Entities
{
    public interface IGeoPointCollection : ICollection
    {
        #region Методы
        GeoPoint this[int index] { get; set; }
        void Add(GeoPoint pGeoPoint);
       void Clear();
        #endregion
    }
}
