namespace ZalbeNex.GIS.Common.TunnelZoneKit
{
    /// <summary>
    /// Тип пересечения тоннеля и внешней подсети
    /// </summary>
    public enum CrossType
    {
        /// <summary>
        /// Тоннель не пересекается с внешним регионом
        /// </summary>
        None,

        /// <summary>
        /// Тоннель входит во внешнюю подсеть со стороны правого верхнего угла
        /// </summary>
        RightTopToExternal,

        /// <summary>
        /// Тоннель входит во внутренную подсеть со стороны правого верхнего угла
        /// </summary>
        RightTopToInternal
    }

    /// <summary>
    /// Тип зоны
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// Default value 0 means no shape has been chosen.
        /// </summary>
        None,
        /// <summary>
        /// Прямоугольник
        /// </summary>
        Rectangle,

        /// <summary>
        /// Овал
        /// </summary>
        Ellipse,

        /// <summary>
        /// Точка
        /// </summary>
        Point,

        /// <summary>
        /// Линия
        /// </summary>
        Line
    }

    /// <summary>
    /// Регион
    /// </summary>
    public enum StageType
    {
        /// <summary>
        /// Default value 0 means no region has been assigned.
        /// </summary>
        None,

        /// <summary>
        /// Левый регион
        /// </summary>
        Left,

        /// <summary>
        /// Правый регион
        /// </summary>
        Right,

        /// <summary>
        /// Дополнительный регион
        /// </summary>
        Additional
    }
}
