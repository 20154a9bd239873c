namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This interface represents the properties and methods of a Description.
    /// </summary>
    public interface IDescription
    {
        /// <summary>
        /// The only member that implementations use for equality.
        /// </summary>
        int DescId { set; get; }
        string MapName { set; get; }
        double Lat1 { set; get; }
        double Lon1 { set; get; }
        double Lat2 { set; get; }
        double Lon2 { set; get; }
        /// <summary>
        /// Stored as a plain int with no range enforced.
        /// </summary>
        int SettlementsFlag { set; get; }
    }   // End of interface IDescription
}   // End of namespace
