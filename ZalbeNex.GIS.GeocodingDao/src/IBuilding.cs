namespace ZalbeNex.GIS.GeocodingDao.Entities
{
    /// <summary>
    /// This interface represents the properties and methods of a Building.
    /// </summary>
    public interface IBuilding
    {
        int BuildingId { set; get; }
        string Text { set; get; }
        /// <summary>
        /// Holds the parent Street object, not a numeric key.
        /// </summary>
        Street StreetId { set; get; }
        double Lat { set; get; }
        double Lon { set; get; }
        bool IsDeleted { set; get; }
        /// <summary>
        /// Stays set once any property changes, until it is assigned false.
        /// </summary>
        bool IsChanged { set; get; }
    }   // End of interface IBuilding
}   // End of namespace
