namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// Stored as a byte; the numbers are explicit and must stay fixed.
    /// </summary>
    public enum MessageStatus : byte
    {
        Created = 0,
        Sended = 1,
        Received = 2,
        Readed = 3
    }

    /// <summary>
    /// Readed is 0, so it is the default state.
    /// </summary>
    public enum TaskState : byte
    {
        Readed = 0,
        NewTask,
        AddedComments,
        WaitingStatusChange,
        StatusChanged
    }
}
