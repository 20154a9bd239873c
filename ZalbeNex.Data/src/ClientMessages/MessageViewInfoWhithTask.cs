namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// A message with the task it belongs to; TaskInfo is null for a message of no task.
    /// </summary>
    public class MessageViewInfoWhithTask
    {
        public MessageViewInfoWhithTask(MessageViewInfo messageInfo, TaskViewInfo taskInfo)
        {
            MessageInfo = messageInfo;
            TaskInfo = taskInfo;
        }

        public MessageViewInfo MessageInfo { get; set; }

        public TaskViewInfo TaskInfo { get; set; }

        /// <summary>
        /// Whether the message is shown on the map (its message's mark).
        /// </summary>
        public bool IsChecked
        {
            get { return MessageInfo.IsChecked; }
            set { MessageInfo.IsChecked = value; }
        }
    }
}
