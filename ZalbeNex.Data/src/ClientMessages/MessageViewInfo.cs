using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// A message of the messenger between the dispatcher and a vehicle's driver, as it is shown and reported:
    /// who sent it to whom, when, where the vehicle was, its text, its kind and what it adds (an answer, a task's state).
    /// Id is the message service's code of the message, TaskId its task's (0 for none), Date the time in UTC.
    /// </summary>
    public class MessageViewInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The kind of a message. The message service's kind is taken by its number (a chat message is 0, a new task 1,
        /// a call request 6); the device messages' kinds stand after the service's.
        /// </summary>
        public enum MessageType : byte
        {
            MessageToDispatcherChat = 0,
            NewTask = 1,
            CallMe = 6,
            Incoming = 8,
            Outgoing,
            OutToAll,
            News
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

        private MessageStatus _status;
        private bool _isChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }

        public int TaskId { get; set; }

        public MessageType Type { get; set; }

        public int MessageAdditional { get; set; }

        public int SenderCode { get; set; }

        public int ReceiverCode { get; set; }

        public DateTime Date { get; set; }

        public DateTime LocalDate
        {
            get { return Date.ToLocalTime(); }
            set { Date = value.ToUniversalTime(); }
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Text { get; set; }

        public MessageStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Whether the message is marked to be shown on the map.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        public UserViewInfo Sender { get; set; }

        public UserViewInfo Receiver { get; set; }

        public string SenderName
        {
            get { return Sender == null ? string.Empty : Sender.Name; }
        }

        public string ReceiverName
        {
            get { return Receiver == null ? string.Empty : Receiver.Name; }
        }

        /// <summary>
        /// Finds the sender and the receiver among the users by their codes.
        /// </summary>
        public void UpdateUserNames(IEnumerable<UserViewInfo> users)
        {
            Sender = users.FirstOrDefault(u => u.Id == SenderCode);
            Receiver = users.FirstOrDefault(u => u.Id == ReceiverCode);
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
