namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// Whether the dispatcher has read a message (a message of his own is stored as read); stored as a byte.
    /// </summary>
    public enum MessageStatus : byte
    {
        New = 0,
        Readed = 1
    }

    /// <summary>
    /// What the dispatcher has not yet seen of a task: nothing (Readed, the default), the whole task (new, or with data
    /// added), a new message in it, or its status changed by a driver.
    /// </summary>
    public enum TaskState : byte
    {
        Readed = 0,
        FullNew,
        NewMessage,
        UpdateTask
    }
}
