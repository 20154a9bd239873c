namespace ZalbeNex.Database
{
    /// <summary>
    /// Result of KnownDatabases.CreateDb.
    /// </summary>
    public enum CreateDbResult
    {
        Ok,
        Error
    }
}
