using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using NLog;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Mvvm.Core;
using Scout.Common.Libraries.MicrosoftUnity;

namespace ZalbeNex.Wpf.MessageClient
{
    /// <summary>
    /// Модель вида, интерпретирующая данные по пользователям.
    /// </summary>
    public class UsersViewModel : ViewModelBase, IDisposable
    {
        #region fields

        private List<UserViewInfoWithReport> _workersWithTasks;
        private ObservableCollection<TaskViewInfo> _tasks;
        private UserViewInfoWithReport _selectedUser;
        private bool _isInitFlag;

        private RelayCommand _selectUserCommand;
        #endregion // fields

        #region properties
        /// <summary>
        /// Признак инициализации терминалов.
        /// </summary>
        public bool IsInitFlag
        {
            get { return _isInitFlag; }
            set
            {
                _isInitFlag = value;
                OnPropertyChanged("IsInitFlag");
            }
        }

        /// <summary>
        /// Список работников после преобразования.
        /// </summary>
        public List<UserViewInfoWithReport> WorkersWithTasks
        {
            get { return _workersWithTasks; }
            set
            {
                _workersWithTasks = value;
                OnPropertyChanged("WorkersWithTasks");
            }
        }

        /// <summary>
        /// Уже назначенные задачи, которые будут использоваться при составлении отчета.
        /// </summary>
        public ObservableCollection<TaskViewInfo> Tasks
        {
            get { return _tasks; }
            set
            {
                _tasks = value;
                OnPropertyChanged("Tasks");
            }
        }

        /// <summary>
        /// Список терминалов, которые будут связываться через вид с картой.
        /// </summary>
        private TerminalCollection _terminals;
        public TerminalCollection Terminals
        {
            get
            {
                if (_terminals == null)
                {
                    // Для работы всех модулей экпортирован один экземпляр класса PluginHost
                    var pluginHost = IoC.Container.Resolve<IPluginHost>();
		            _terminals = pluginHost.Terminals;
                }

                return _terminals;
            }
        }
        #endregion // properties

        #region work with user
        /// <summary>
        /// Описатель события изменения состояния объекта.
        /// </summary>
        public delegate void SelectUserDelegate(object sender, EventArgs e);

        /// <summary>
        /// Событие выполняется при изменении состояния объекта.
        /// </summary>
        public event SelectUserDelegate SelectUser;

        /// <summary>
        /// Метод рассылает события изменения состояния объекта.
        /// </summary>
        protected virtual void OnSelectUser()
        {
            // The handler is copied to a local first so an unsubscribe on another thread between
            // the null check and the call cannot cause a NullReferenceException.
            var e = SelectUser;
            if (e != null)
            {
                e(this, EventArgs.Empty);
            }
        }
        #endregion // work with user

        #region work with terminal data
        /// <summary>
        /// Текущий пользователь.
        /// </summary>
        public UserViewInfoWithReport SelectedUser
        {
            get { return _selectedUser; }
            set
            {
                _selectedUser = value;
                OnPropertyChanged("SelectedUser");
            }
        }
        #endregion // work with terminal data

        #region constructors
        /// <summary>
        /// Ссылка на логгер.
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Конструктор класса модели вида.
        /// </summary>
        public UsersViewModel()
        {
            try
            {
                MessageClientManager manager = MessageClientManager.Instance;
                // Shares the manager's task collection rather than copying it.
                Tasks = manager.Tasks;
                FillWorkersWithTasksList();
                manager.PropertyChanged += MessageClientManagerPropertyChanged;

                // Exceptions during setup are logged only, so a failed construction leaves
                // WorkersWithTasks null and no subscription to the manager.
                IsInitFlag = false;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
        #endregion // constructors

        #region methods
        /// <summary>
        /// Метод-обработчик изменений свойств менеджера сообщений.
        /// </summary>
        private void MessageClientManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Workers":
                    // The whole list is rebuilt from scratch whenever the manager announces a
                    // change of workers; the selected user object is not carried over.
                    FillWorkersWithTasksList();
                    break;
            }
        }

        /// <summary>
        /// Метод заполняет список работников.
        /// </summary>
        private void FillWorkersWithTasksList()
        {
            // Every wrapper gets the same shared task collection, from which its report is made.
            WorkersWithTasks =
                MessageClientManager.Instance.Workers.Select(
                    user => new UserViewInfoWithReport(user)
                    {
                        Tasks = MessageClientManager.Instance.Tasks,
                    }).ToList();
        }
        #endregion // methods

        #region commands
        /// <summary>
        /// Команда, выбор пользователя списка.
        /// </summary>
        public ICommand SelectUserCommand { get { return _selectUserCommand ?? (_selectUserCommand = new RelayCommand(SelectUserCommandMethod)); } }

        /// <summary>
        /// Метод, выбор пользователя списка.
        /// </summary>
        private void SelectUserCommandMethod(object param)
        {
            // Anything other than a user wrapper, including null, is ignored; selecting a user
            // sets the manager's filter name, which the tasks view picks up.
            if (param is UserViewInfoWithReport)
            {
                MessageClientManager.Instance.FilterUserName = (param as UserViewInfoWithReport).User.Name;
            }
        }
        #endregion // commands

        #region destructor
        /// <summary>
        /// Метод освобождения ресурсов.
        /// </summary>
        public void Dispose()
        {
            // Removes the subscription made in the constructor so the singleton manager no longer
            // holds this instance.
            MessageClientManager.Instance.PropertyChanged -= MessageClientManagerPropertyChanged;
        }
        #endregion // destructor
    }
}
