namespace ZalbeNex.Database
{
    /// <summary>
    /// Result of checking or changing the database schema.
    /// </summary>
    public enum DatabaseChangeState
    {
        Unchanged,
        // the options dialog's name for a state with no change recorded
        Nothing = Unchanged,
        Updated,
        Changed
    }
}
