using System;

namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// A message of the messenger between the dispatcher and a vehicle's driver, as it is shown and reported:
    /// who sent it to whom, when, where the vehicle was, its text, its kind and what it adds (an answer, a task's state).
    /// </summary>
    public class MessageViewInfo
    {
        /// <summary>
        /// The kind of a message.
        /// </summary>
        public enum MessageType : byte
        {
            Incoming,
            Outgoing,
            OutToAll,
            News,
            CallMe,
            NewTask,
            MessageToDispatcherChat
        }

        /// <summary>
        /// What an outgoing message adds: no error, an answer, a task done, a target not reached.
        /// </summary>
        public enum MessageAdditionals : byte
        {
            NoError,
            OutTarget,
            AnswerYes,
            Performed
        }

        public MessageType Type { get; set; }

        public byte MessageAdditional { get; set; }

        public int SenderCode { get; set; }

        public int ReceiverCode { get; set; }

        public DateTime LocalDate { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Text { get; set; }
    }
}
