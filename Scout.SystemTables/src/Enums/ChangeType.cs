namespace Scout.SystemTables.Enums
{
    /// <summary>
    /// The change a repository writes to History; the values are the HistoryChangeTypes row ids,
    /// in step with BusinessObjects.HistoryChangeType.
    /// </summary>
    public enum ChangeType : byte
    {
        Insert,
        Update,
        Delete
    }
}
