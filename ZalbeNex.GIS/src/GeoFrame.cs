namespace ZalbeNex.GIS
{
    #region Classes (1)

    /// <summary>
    /// Geographic bounds of a map view, with south and west as the minimum edges and north and east
    /// as the maximum edges.
    /// </summary>
    public class GeoFrame
    {
        /// <summary>
        /// Масштаб
        /// </summary>
        public int Scale { get; set; }
        /// <summary>
        /// Южная граница
        /// </summary>
        public double SouthLat { get; set; }
        /// <summary>
        /// Западная граница
        /// </summary>
        public double WestLon { get; set; }
        /// <summary>
        /// Северная граница
        /// </summary>
        public double NorthLat { get; set; }
        /// <summary>
        /// Восточная грарница
        /// </summary>
        public double EastLon { get; set; }

        /// <summary>
        /// Text forms of the bounds. These are set separately from the numeric values, so the two
        /// can differ.
        /// </summary>
        public string SouthLanString { get; set; }
        public string WestLonString { get; set; }
        public string NorthLatString { get; set; }
        public string EastLonString { get; set; }
    }

    #endregion Classes
}
