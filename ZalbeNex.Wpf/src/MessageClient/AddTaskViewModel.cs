using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NLog;
using Scout.Common.Libraries.MicrosoftUnity;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Data.Terminals;
using ZalbeNex.GIS.Interface;
using ZalbeNex.MessageServiceClient.ScoutMessageService;
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.Wpf.MessageClient
{
    /// <summary>
    /// Form for creating a task for one worker or for all workers. The address is either typed in
    /// or taken from a map click. Dispose must be called to detach from the static map control.
    /// </summary>
    public class AddTaskViewModel : ViewModelBase, IDisposable
    {
        #region Private
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private RelayCommand _addTaskCommand;
        private RelayCommand _addressFromMapCommand;

        private ObservableCollection<UserViewInfo> _users;

        private string _addressLatitude;
        private string _addressLongitude;
        private string _address;
        private DateTime _taskDate;

        private string _comments;
        private UserViewInfo _selectedWorker;
        private bool _mapAddressTextInputMode;
        private bool _isInitFlag;
        private TimeSpan _taskTime;
        #endregion Private


        #region Events
        public event Action OnCloseView; 
        #endregion Events
         

        #region Public Properties
        /// <summary>
        /// Static, so every instance shares one map control. It is resolved only together with
        /// GisManager, the first time it is needed.
        /// </summary>
        public static IMapControl MapControl { get; set; }
        
        public bool IsInitFlag
        {
            get { return _isInitFlag; }
            set
            {
                _isInitFlag = value;
                OnPropertyChanged("IsInitFlag");
            }
        }

        private string _selectedWorkerName;

        public string SelectedWorkerName
        {
            get { return _selectedWorkerName; }
            set
            {
                _selectedWorkerName = value;
                OnPropertyChanged("SelectedWorkerName");
            }
        }

        public ObservableCollection<UserViewInfo> Users
        {
            get { return _users; }
            set
            {
                // Moves the change handler to the new collection so the old one stops raising
                // Workers notifications.
                if (_users != null)
                {
                    _users.CollectionChanged -= UsersCollectionChanged;
                }

                _users = value; 

                if (_users != null)
                {
                    _users.CollectionChanged += UsersCollectionChanged;
                }

                OnPropertyChanged("Users");
                // Workers is derived from Users, so it must be re-announced whenever Users is
                // replaced.
                OnPropertyChanged("Workers");
            }
        }

        private void UsersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            OnPropertyChanged("Workers");
        }

        private TerminalCollection _terminals;
        public TerminalCollection Terminals
        {
            get
            {
                // Resolved lazily on first use and cached for the lifetime of the view model.
                if (_terminals == null)
                {
                    var host = IoC.Container.Resolve<IPluginHost>();
                    _terminals = host.Terminals;
                }

                return _terminals;

            }

        }

        /// <summary>
        /// Rebuilt on every read. Keeps users of type Worker that have a terminal with their login
        /// as serial. An entry with Id 0 is always kept, because AddTask treats it as "all
        /// workers".
        /// </summary>
        public List<UserViewInfo> Workers
        {
            get
            {
                List<UserViewInfo> users = _users.Where(s => s.Type == UserViewInfo.UserType.Worker).ToList();

                users.RemoveAll(x =>
                {
                    if (x.Id == 0) return false;
                    return Terminals.FindBySerial(x.Login) == -1;
                });
                return users;
            }
        }
        public UserViewInfo SelectedWorker
        {
            get { return _selectedWorker; }
            set
            {
                _selectedWorker = value;
                OnPropertyChanged("SelectedWorker");
            }
        }

        public string AddressLatitude
        {
            get { return _addressLatitude; }
            set
            {
                _addressLatitude = value;
                OnPropertyChanged("AddressLatitude");
            }
        }

        public string AddressLongitude
        {
            get { return _addressLongitude; }
            set
            {
                _addressLongitude = value;
                OnPropertyChanged("AddressLongitude");
            }
        }

        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        public DateTime TaskDate
        {
            get { return _taskDate; }
            set
            {
                _taskDate = value;
                OnPropertyChanged("TaskDate");
            }
        }

        public TimeSpan TaskTime
        {
            get { return _taskTime; }
            set
            {
                _taskTime = value;
                OnPropertyChanged("TaskTime");
            }
        }

        /// <summary>
        /// Static and resolved once. Later instances reuse the same manager and map control.
        /// </summary>
        public static IGisManager GisManager { get;set; }


        public bool MapAddressTextInputMode
        {
            get { return _mapAddressTextInputMode; }
            set
            {
                _mapAddressTextInputMode = value;
                OnPropertyChanged("MapAddressTextInputMode");
            }
        }

        public string Comments
        {
            get { return _comments; }
            set
            {
                _comments = value;
                OnPropertyChanged("Comments");
            }
        }
        #endregion Public Properties 
 
        public AddTaskViewModel()
        {
            try
            {
                // IsInitFlag stays true while the constructor sets the initial values. If anything
                // throws, it stays true and the error is only logged.
                IsInitFlag = true;
                MessageClientManager msManager = MessageClientManager.Instance;  

                Users = msManager.Users;

                TaskDate = DateTime.Now.Date;
                // The default task time is 12:00 on today's date.
                TaskTime = new TimeSpan(12, 0, 0);

                if (GisManager == null)
                {
                    GisManager = IoC.Container.Resolve<IGisManager>(); 
                    MapControl = GisManager.CurrentMapControl;
                }

                if (MapControl != null)
                {
                    MapControl.MouseAction += MapControlMouseAction;
                    // Text input is the starting mode. Map clicks are ignored until
                    // AddressFromMapCommand switches to map picking.
                    MapAddressTextInputMode = true;
                }
                ClearFields();
                 
                
                IsInitFlag = false;


            }
            catch (Exception e)
            {
                _logger.Error(e);
            } 
        }

        public void ClearFields()
        {
            Address = "";
            AddressLatitude = "";
            AddressLongitude = "";
            Comments = "";
            SelectedWorker = null;
            // Placeholder text shown while no worker is chosen.
            SelectedWorkerName = "Выберите исполнителя";
        }

        #region Bind Commands
        
        public ICommand AddressFromMapCommand
        {
            get
            {
                return _addressFromMapCommand ?? (_addressFromMapCommand = new RelayCommand(param =>
                {
                    MapAddressTextInputMode = !MapAddressTextInputMode; 
                }));
            }
        }

         

        private void MapControlMouseAction(object sender, MouseActionEventArgs e)
        {
            // In text input mode, map clicks must not overwrite the typed address.
            if (MapAddressTextInputMode) return;

            switch (e.action)
            {
                case GIS_MouseAction.GIS_LButtonUp:
                case GIS_MouseAction.GIS_LButtonDblClk:

                    double x, y;
                    MapControl.Dev2Geo(e.x, e.y, out x, out y);
                    // ToString and the TryParse in AddTask both use the current culture, so the
                    // decimal separator round-trips.
                    AddressLatitude = x.ToString();
                    AddressLongitude = y.ToString();
                    Address = GisManager.GetPointAddress(x, y, false); 
                    // A single click picks the address and returns to text input. A double click
                    // keeps map picking active.
                    if (e.action == GIS_MouseAction.GIS_LButtonUp)
                    {
                        MapAddressTextInputMode = true;
                    }

                    break;
            }
        }

        public ICommand AddTaskCommand
        {
            get
            {
                return _addTaskCommand ?? (_addTaskCommand = new RelayCommand(param =>
                {
                    AddTask(); 
                }));
            }
        }

         

        private void AddTask()
        {
            try
            {
                double latitude;
                // Empty or unparseable coordinates become 0.
                if (!double.TryParse(AddressLatitude, out latitude))
                {
                    latitude = 0;
                }

                double longitude;
                if (!double.TryParse(AddressLongitude, out longitude))
                {
                    longitude = 0;
                }

                // When both coordinates are exactly 666, no task is created. The user is asked to
                // confirm clearing stored tasks and messages instead.
                if (latitude == 666 && longitude == 666)
                {
                    if (MessageBox.Show("Действительно удалить предыдущие задачи и сообщения?", "", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                    {
                        MessageClientManager.Instance.ClearDataBase();
                    }
                    return;
                }

                int senderId = MessageClientManager.Instance.OwnUserCode;

                // A sender code of 0 means the own user is unknown, so no task is sent.
                if (senderId == 0)
                {
                    MessageBox.Show("Не удалось определить информацию о собственном пользователе", "Создание задачи", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                // The selected worker must still be present in the current Users collection.
                if (SelectedWorker == null || !Users.Contains(SelectedWorker))
                {
                    MessageBox.Show("Выберите исполнителя!", "Создание задачи", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                var workers = new ArrayOfInt();

                // Id 0 fans out to every worker with a non-zero Id in Workers.
                if (SelectedWorker.Id == 0)
                {
                    workers.AddRange(Workers.Where(worker => worker.Id != 0).Select(worker => worker.Id));
                }
                else
                {
                    workers.Add(SelectedWorker.Id);
                }

                // This can happen when "all workers" is chosen but no worker has a matching
                // terminal.
                if (workers.Count == 0)
                {
                    MessageBox.Show("Отсутствуют исполнители в списке исполнителей!", "Создание задачи", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                MessageClientManager msManager = MessageClientManager.Instance;
                
                // TaskDate is the chosen day at midnight plus TaskTime. For example, day at 00:00
                // plus 12:00:00 gives noon local time, which is then converted to UTC.
                var task = new TaskInfo()
                {
                    Status = TaskStatus.Created,
                    CreateDate = DateTime.Now.ToUniversalTime(),
                    TaskDate = TaskDate.Date.AddTicks(_taskTime.Ticks).ToUniversalTime(),
                    Address = Address,
                    AddressLatitude = latitude,
                    AddressLongitude = longitude,
                    Workers = workers
                };
                var messageInfo = new MessageInfo()
                {
                    SenderCode = senderId,
                    Date = DateTime.Now.ToUniversalTime(),
                    Text = Comments,
                    ReceiverCode = SelectedWorker.Id
                };

                var result = msManager.AddTaskToServer(task, messageInfo);

                if (!result)
                {
                    MessageBox.Show("Не удалось добавить задачу. Возможно отсутствует подключение к серверу.", "Добавление задачи задачи", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }

                ClearFields();  

                if (OnCloseView != null) OnCloseView();

            }
            catch (Exception e)
            {
                MessageBox.Show("Не удалось добавить задачу. Возможно отсутствует подключение к серверу.", "Добавление задачи задачи", MessageBoxButton.OK, MessageBoxImage.Warning);
                _logger.Error(e);
            }

        }

        #endregion Bind Commands

        public void Dispose()
        {
            if (MapControl != null)
            {
                MapControl.MouseAction -= MapControlMouseAction;
            } 
            if (_users != null)
            {
                _users.CollectionChanged -= UsersCollectionChanged;
            }
        }
    }
}
