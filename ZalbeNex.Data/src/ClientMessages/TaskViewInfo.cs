using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// A task given to drivers through the messenger: its number (the message service's code), when it was made and is
    /// due (UTC), the address and its coordinates, where it stands, what the dispatcher has not seen of it, its drivers
    /// and its messages.
    /// </summary>
    public class TaskViewInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Where a task stands (the service's task statuses, in their order and of their type, so that a status taken as
        /// an object is the service's too); a message that changes a task carries it as its MessageAdditional.
        /// </summary>
        public enum TaskStatus
        {
            Opened,
            Assigned,
            Started,
            Finished,
            Deleted
        }

        private TaskStatus _status;
        private TaskState _state;
        private MessageViewInfo _taskMessageInfo;

        public TaskViewInfo()
        {
            TaskWorkers = new ObservableCollection<UserViewInfo>();
            Messages = new ObservableCollection<MessageViewInfo>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime TaskDate { get; set; }

        public string Address { get; set; }

        public double AddressLatitude { get; set; }

        public double AddressLongitude { get; set; }

        public string TaskComment { get; set; }

        public int UserCode { get; set; }

        public TaskStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        public TaskState State
        {
            get { return _state; }
            set
            {
                _state = value;
                OnPropertyChanged("State");
            }
        }

        public ObservableCollection<UserViewInfo> TaskWorkers { get; private set; }

        public ObservableCollection<MessageViewInfo> Messages { get; private set; }

        /// <summary>
        /// The task as a mark on the map: its address at its coordinates.
        /// </summary>
        public MessageViewInfo TaskMessageInfo
        {
            get
            {
                return _taskMessageInfo ?? (_taskMessageInfo = new MessageViewInfo
                {
                    TaskId = Id,
                    Type = MessageViewInfo.MessageType.NewTask,
                    Date = TaskDate,
                    Latitude = AddressLatitude,
                    Longitude = AddressLongitude,
                    Text = Address,
                    Status = MessageStatus.Readed
                });
            }
        }

        /// <summary>
        /// Whether the task is shown on the map.
        /// </summary>
        public bool IsChecked
        {
            get { return TaskMessageInfo.IsChecked; }
            set { TaskMessageInfo.IsChecked = value; }
        }

        /// <summary>
        /// The time of day that the task is due at, local.
        /// </summary>
        public TimeSpan TaskTime
        {
            get { return TaskDate.ToLocalTime().TimeOfDay; }
        }

        /// <summary>
        /// The name of the task's first driver, by which the tasks are filtered.
        /// </summary>
        public string MainReceiver
        {
            get { return TaskWorkers.Where(u => u != null).Select(u => u.Name).FirstOrDefault() ?? string.Empty; }
        }

        /// <summary>
        /// The time of the task's last message, or when it was made.
        /// </summary>
        public DateTime LastChangeDate
        {
            get { return Messages.Count == 0 ? CreateDate : Messages.Max(m => m.Date); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
