using System.ComponentModel;

namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// A user of the messenger as the dispatcher sees it: a dispatcher, a driver (worker) or a terminal, its login
    /// (a terminal's and its driver's is the terminal's serial), name, status and whether it is connected. Id is the
    /// message service's code of the user (0 for the entry that stands for all).
    /// </summary>
    public class UserViewInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The service's user types, in its order.
        /// </summary>
        public enum UserType : byte
        {
            Dispatcher,
            Worker,
            Terminal
        }

        /// <summary>
        /// The service's user statuses, by their numbers; the only one named is a free driver's.
        /// </summary>
        public enum UserStatus : byte
        {
            Free5 = 5
        }

        private string _name;
        private UserStatus _status;
        private bool _isConnected;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }

        /// <summary>
        /// The service's name for Id.
        /// </summary>
        public int Code
        {
            get { return Id; }
            set { Id = value; }
        }

        public string Login { get; set; }

        public UserType Type { get; set; }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public UserStatus Status
        {
            get { return _status; }
            set
            {
                _status = value;
                OnPropertyChanged("Status");
            }
        }

        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                _isConnected = value;
                OnPropertyChanged("IsConnected");
            }
        }

        public override string ToString()
        {
            return Name;
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
