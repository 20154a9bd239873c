namespace ZalbeNex.GIS.Common
{
    /// <summary>
    /// Режим отрисовки геозоны
    /// </summary>
    public enum GeoZoneDrawMode
    {
        /// <summary>
        /// Обычная геозона
        /// </summary>
        Normal,

        /// <summary>
        /// Выбранная геозона
        /// </summary>
        Select,

        /// <summary>
        /// Редактируемая геозона
        /// </summary>
        Edit,

        /// <summary>
        /// Добавляемая геозона
        /// </summary>
        Add
    }
}
