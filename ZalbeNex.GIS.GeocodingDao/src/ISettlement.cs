using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This interface represents the properties and methods of a Settlement.
    /// </summary>
    public interface ISettlement
    {
        int SettlementId { set; get; }
        string Text { set; get; }
        double Lat1 { set; get; }
        double Lon1 { set; get; }
        double Lat2 { set; get; }
        double Lon2 { set; get; }
        double LatCx { set; get; }
        double LonCx { set; get; }
        /// <summary>
        /// Same data as FkStreetsSettlements. This form is used for XML, and reading it never
        /// returns null.
        /// </summary>
        StreetsCollection ColFkStreetsSettlements { set; get; }
        /// <summary>
        /// Raw list. It may be null until the wrapper property is read.
        /// </summary>
        IList<Street> FkStreetsSettlements { set; get; }
        bool IsDeleted { set; get; }
        bool IsChanged { set; get; }
    }   // End of interface ISettlement
}   // End of namespace
