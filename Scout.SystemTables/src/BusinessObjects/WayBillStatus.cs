namespace Scout.SystemTables.BusinessObjects
{
    /// <summary>
    /// Byte codes start at 1; zero is not a named status.
    /// </summary>
    public enum WayBillStatus : byte
    {
        /// <summary>
        /// Запланирован
        /// </summary>
        Planned = 1,
        /// <summary>
        /// Выполняется
        /// </summary>
        Actual = 2,
        /// <summary>
        /// Ожидает подтверждения
        /// </summary>
        Awaiting = 3,
        /// <summary>
        /// Закрыт
        /// </summary>
        Closed = 4
    }
}
