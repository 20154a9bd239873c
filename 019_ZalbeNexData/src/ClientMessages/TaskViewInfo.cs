using System;

namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// A task given to a driver through the messenger: its number, when it was made, the address and the comment.
    /// </summary>
    public class TaskViewInfo
    {
        /// <summary>
        /// Where a task stands; a message that changes a task carries it as its MessageAdditional.
        /// </summary>
        public enum TaskStatus : byte
        {
            Opened,
            Assigned,
            Started,
            Finished,
            Deleted
        }

        public int Id { get; set; }

        public DateTime CreateDate { get; set; }

        public string Address { get; set; }

        public string TaskComment { get; set; }
    }
}
