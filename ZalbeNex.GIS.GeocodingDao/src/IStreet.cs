using System.Collections;
using System.Collections.Generic;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This interface represents the properties and methods of a Street.
    /// </summary>
    public interface IStreet
    {
        int StreetId { set; get; }
        string Text { set; get; }
        /// <summary>
        /// Holds the parent Settlement object.
        /// </summary>
        Settlement SettlmentId { set; get; }
        /// <summary>
        /// XML form of the building list. Reading it creates an empty list when there is none.
        /// </summary>
        BuildingsCollection ColFkBuildingsStreets { set; get; }
        /// <summary>
        /// Raw list. It may be null until the wrapper is read.
        /// </summary>
        IList<Building> FkBuildingsStreets { set; get; }
        bool IsDeleted { set; get; }
        bool IsChanged { set; get; }
    }   // End of interface IStreet
}   // End of namespace
