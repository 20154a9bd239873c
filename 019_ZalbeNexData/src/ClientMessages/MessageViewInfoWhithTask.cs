namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// A message with the task it belongs to; TaskInfo is null for a message of no task.
    /// </summary>
    public class MessageViewInfoWhithTask
    {
        public MessageViewInfo MessageInfo { get; set; }

        public TaskViewInfo TaskInfo { get; set; }
    }
}
