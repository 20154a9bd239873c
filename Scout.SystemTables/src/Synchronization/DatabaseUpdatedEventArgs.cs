using System;

namespace Scout.SystemTables.Synchronization
{
    /// <summary>
    /// Аргументы события обновления данных в базе
    /// </summary>
    public class DatabaseUpdatedEventArgs : EventArgs
    {
    }
}
