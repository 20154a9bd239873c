namespace ZalbeNex.Data.DeviceProfiles.Sensors
{
    /// <summary>
    /// Values are implicit and follow declaration order from Plow = 0; inserting in the middle
    /// shifts every later value.
    /// </summary>
    public enum WorkDeviceSensorType
    {
        /// <summary>
        /// Плуг
        /// </summary>
        Plow = 0,

        /// <summary>
        /// Борона
        /// </summary>
        Harrow,

        /// <summary>
        /// Сеялка
        /// </summary>
        Seeder,

        /// <summary>
        /// Опрыскиватель
        /// </summary>
        Sprinkler,

        /// <summary>
        /// Внесения в почву
        /// </summary>
        Soil,

        /// <summary>
        /// Сбор зерна
        /// </summary>
        Grain,

        /// <summary>
        /// Поппашка
        /// </summary>
        Propash,

        /// <summary>
        /// Сбор хлопка
        /// </summary>
        Picker,

        /// <summary>
        /// Дискование
        /// </summary>
        Discing,

        /// <summary>
        /// Посадка картофеля
        /// </summary>
        PlantingPotatoes,

        /// <summary>
        /// Щелевание
        /// </summary>
        Chizelevanie,

        /// <summary>
        /// Культивация
        /// </summary>
        Cultivation,

        /// <summary>
        /// Прикатывание
        /// </summary>
        Pressing,

        /// <summary>
        /// Ворошение
        /// </summary>
        Tedding,

        /// <summary>
        /// Приткатывание
        /// </summary>
        Prikatovanie,

        /// <summary>
        /// Скашивание
        /// </summary>
        Mowing,

        /// <summary>
        /// Скашивание с доработкой
        /// </summary>
        MowingWithRefinement,

        /// <summary>
        /// Подбор и измельчение
        /// </summary>
        SelectionOfGrinding
    };
}
