namespace MapIO.MapskFormat
{
    /// <summary>
    /// Byte-sized object tags numbered from 15 upwards in declaration order.
    /// </summary>
    enum ObjectTypes : byte
    {
        /* Экстернал */

        /* Координаты и города */
        Poi = 15,

        /* Общие эктернал объекты */
        Polygon,
        /// <summary>
        /// Numbered 17, following Poi = 15 and Polygon = 16.
        /// </summary>
        Polyline,

        /* Адресные объекты */
        Countries,
        Regions,
        Cities
    }
}
