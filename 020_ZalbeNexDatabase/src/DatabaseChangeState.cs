namespace ZalbeNex.Database
{
    /// <summary>
    /// Result of checking or changing the database schema.
    /// </summary>
    public enum DatabaseChangeState
    {
        Unchanged,
        Updated,
        Changed
    }
}
