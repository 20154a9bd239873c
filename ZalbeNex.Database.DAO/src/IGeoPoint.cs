namespace ZalbeNex.Database.DAO.Entities
{
    /// <summary>
    /// Interface точки геозоны
    /// </summary>
    public interface IGeoPoint
    {
        /// <summary>
        /// Составной ключ: 
        /// Id - порядковый номер,
        /// GeoZoneId - Id геозоны
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Геозона
        /// </summary>
        GeoZone GeoZone { get; set; }
        /// <summary>
        /// Широта
        /// </summary>
        double Lat { get; set; }
        /// <summary>
        /// Долгота
        /// </summary>
        double Lon { get; set; }
        /// <summary>
        /// Флаг удаления (не сохраняется в БД)
        /// </summary>
        bool IsDeleted { get; set; }
        /// <summary>
        /// Флаг изменения (не сохраняется в БД)
        /// </summary>
        bool IsChanged { get; set; }
        /// <summary>
        /// Writes this point to the given XML file path, and the method below reads a GeoPoint back
        /// from a path.
        /// </summary>
        void SerializeToFile(string pXMLFilePath);
        GeoPoint DeserializeFromFile(string pXMLFilePath);
    }
}
