namespace Scout.SystemTables.BusinessObjects
{
    /// <summary>
    /// Bit flags in one byte: several deviations can be combined, for example 0x02 | 0x08 = 0x0A
    /// for an early visit with an overlong stop. VisitedOK is zero, so it means no flag is set and
    /// cannot be tested with HasFlag.
    /// </summary>
    public enum WayBillFactPointStatus : byte
    {
        /// <summary>
        /// Точка пройдена точно во времени
        /// </summary>
        VisitedOK = 0,
        /// <summary>
        /// Точка посещена не по порядку 
        /// </summary>
        VisitedOutOfOrder = 0x01,
        /// <summary>
        /// Точка посещена слишком рано
        /// </summary>
        VisitedEarlier = 0x02,
        /// <summary>
        /// Точка посещена слишком поздно
        /// </summary>
        VisitedLater = 0x04,
        /// <summary>
        /// Слишком долгая остановка
        /// </summary>
        ExcessStopTime = 0x08,
        /// <summary>
        /// Слишком короткая остановка
        /// </summary>
        LackStopTime = 0x10,
        /// <summary>
        /// Покинули контрольную зону
        /// </summary>
        ControlGeozoneLeft = 0x20,
        /// <summary>
        /// Вошли в контрольную зону
        /// </summary>
        ControlGeozoneEnter = 0x40,
        /// <summary>
        /// Точка не посещена
        /// </summary>
        NotVisited = 0x80
    }
}
