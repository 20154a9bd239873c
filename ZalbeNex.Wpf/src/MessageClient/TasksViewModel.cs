/*
 * Presents the task list of the shared MessageClientManager singleton and drives three overlay
 * panels: adding a task, viewing a task, and the list itself. The constructor takes the manager's
 * live Tasks collection and time window, then loads tasks for that window. From then on it mirrors
 * the manager's own user name and connection flag through the manager's PropertyChanged event. A
 * change of the manager's FilterUserName rebuilds the grid filter on the receiver column.
 * Selecting a task marks it read, opens the view panel and hands it to WorkWithMap. Removal sends
 * a Deleted status message through the manager and changes the local status only if the manager
 * reports success.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NLog;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Data.ClientMessages.Converters;
using ZalbeNex.MessageServiceClient.ScoutMessageService;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.Properties;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;


namespace ZalbeNex.Wpf.MessageClient
{
    /// <summary>
    /// ViewModel для задач.
    /// </summary>
    public class TasksViewModel : ViewModelBase
    {
        #region fields

        /// <summary>
        /// Each command field is filled lazily by its property getter on first access, so later
        /// calls return the same RelayCommand instance.
        /// </summary>
        private RelayCommand _showTaskCommand;
        private RelayCommand _markAllTasksAsReadedCommand;
        private RelayCommand _refreshTasksCommand;
        private RelayCommand _setAllCheckedCommand;
        private RelayCommand _setAllUncheckedCommand;

        private RelayCommand _addTaskCommand;
        private RelayCommand _removeTaskCommand;

        /// <summary>
        /// The ShowTaskCommand lambda reads this field when it executes, not when the command is
        /// created, so it always acts on the latest selection.
        /// </summary>
        private TaskViewInfo _currentTask;
        /// <summary>
        /// FilterByUser calls Clear and Add on this collection whenever the manager raises
        /// FilterUserName. It must be assigned before that happens.
        /// </summary>
        private FilterDescriptorCollection _tasksFilterDescriptors;
        /// <summary>
        /// The filter is built against this column. While it is null, FilterByUser leaves the list
        /// unfiltered.
        /// </summary>
        private GridViewDataColumn _tasksMainReceiverColumn;
        private string _ownUserName;
        private bool _isConnected;

        /// <summary>
        /// SetPanelVisible assigns the add and show panel flags. ListTaskVisibility is only set
        /// through its own property.
        /// </summary>
        private Visibility _addTaskViewVisibility;
        private Visibility _showTaskViewVisibility;
        private Visibility _listTaskVisibility;
        #endregion // fields

        /// <summary>
        /// Ссылка на логгер.
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #region properties
        /// <summary>
        /// Состояние задачи после удаления.
        /// </summary>
        public TaskViewInfo.TaskStatus DeleteTaskStatus
        {
            // Always returns the Deleted member, the same value RemoveTask assigns to a task after
            // the manager accepts the removal.
            get { return TaskViewInfo.TaskStatus.Deleted; }
        }

        /// <summary>
        /// Текущее время начала задач.
        /// </summary>
        public DateTime BeginTasksDateTime
        {
            // Backed by a dependency property whose default is DateTime.Now, taken once when the
            // static registration runs. The constructor overwrites it with the manager's interval
            // start.
            get { return (DateTime)GetValue(BeginTasksDateTimeProperty); }
            set { SetValue(BeginTasksDateTimeProperty, value); }
        }

        /// <summary>
        /// Текущее время конца задач.
        /// </summary>
        public DateTime EndTasksDateTime
        {
            get { return (DateTime)GetValue(EndTasksDateTimeProperty); }
            set { SetValue(EndTasksDateTimeProperty, value); }
        }

        /// <summary>
        /// Список исходящих задач.
        /// </summary>
        public ObservableCollection<TaskViewInfo> Tasks { get; private set; }

        /// <summary>
        /// Текущая задача.
        /// </summary>
        public TaskViewInfo CurrentTask
        {
            get { return _currentTask; }
            set
            {
                // The field is assigned before ShowTaskCommand runs because the command reads
                // _currentTask. Running it first would show the previous selection.
                _currentTask = value;

                if (ShowTaskCommand.CanExecute(null))
                {
                    ShowTaskCommand.Execute(null);
                }

                // The map is given the selection even when it is null, but a message is drawn only
                // for a non-null task.
                WorkWithMap.CurrentTask = _currentTask;

                if (_currentTask != null)
                {
                    WorkWithMap.ShowMessageOnMap(_currentTask.TaskMessageInfo);
                }

                // Raised last, after the panel switch and the map update have already happened.
                OnPropertyChanged("CurrentTask");
            }
        }

        /// <summary>
        /// Описания фильтров для задач.
        /// </summary>
        public FilterDescriptorCollection TasksFilterDescriptors
        {
            get { return _tasksFilterDescriptors; }
            set
            {
                _tasksFilterDescriptors = value;
                OnPropertyChanged("TasksFilterDescriptors");
            }
        }

        /// <summary>
        /// Ссылка на колонку "пользователь" в списке исходящих заданий.
        /// </summary>
        public GridViewDataColumn TasksMainReceiverColumn
        {
            get { return _tasksMainReceiverColumn; }
            set
            {
                _tasksMainReceiverColumn = value;
                OnPropertyChanged("TasksMainReceiverColumn");
            }
        }

        /// <summary>
        /// Описание имени пользователя, от лица которого идет работа в этом модуле.
        /// </summary>
        public string OwnUserName
        {
            get { return _ownUserName; }
            set
            {
                _ownUserName = value;
                OnPropertyChanged("OwnUserName");
            }
        }

        /// <summary>
        /// Подключен ли сервер к данному клиенту.
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                _isConnected = value;
                OnPropertyChanged("IsConnected");
            }
        }

        /// <summary>
        /// Видимость панели добавления задач.
        /// </summary>
        public Visibility AddTaskViewVisibility
        {
            get { return _addTaskViewVisibility; }
            set
            {
                _addTaskViewVisibility = value;
                OnPropertyChanged("AddTaskViewVisibility");
            }
        }

        /// <summary>
        /// Видимость панели с просмотром задачи.
        /// </summary>
        public Visibility ShowTaskViewVisibility
        {
            get { return _showTaskViewVisibility; }
            set
            {
                _showTaskViewVisibility = value;
                OnPropertyChanged("ShowTaskViewVisibility");
            }
        }

        /// <summary>
        /// Видимость панели со списком задач.
        /// </summary>
        public Visibility ListTaskVisibility
        {
            get { return _listTaskVisibility; }
            set
            {
                _listTaskVisibility = value;
                OnPropertyChanged("ListTaskVisibility");
            }
        }
        #endregion // properties

        #region constructors
        /// <summary>
        /// Конструктор вьюмодели.
        /// </summary>
        public TasksViewModel()
        {
            MessageClientManager manager = MessageClientManager.Instance;
            // Tasks is the manager's own collection, not a copy, so tasks the manager adds or
            // removes appear here without further work.
            Tasks = manager.Tasks;
            BeginTasksDateTime = manager.StartInterval;
            EndTasksDateTime = manager.EndInterval;
            // Runs after both dates are set, because the command passes BeginTasksDateTime and
            // EndTasksDateTime to InitializeTasksFromStorage.
            RefreshTasksCommand.Execute(null);

            // A missing OwnUserInfo gives an empty name rather than null. The handler below
            // applies the same rule when OwnUserInfo changes.
            OwnUserName = manager.OwnUserInfo == null ? "" : manager.OwnUserInfo.Name;
            IsConnected = manager.IsConnected;
            manager.PropertyChanged += MessageClientManagerPropertyChanged;

            // Starts with both overlay panels collapsed, so only the list shows.
            SetPanelVisible(PanelsTypes.ListTask);
        }
        #endregion // constructors

        #region methods
        /// <summary>
        /// Метод-обработчик изменения свойств в модели менеджера сообщений.
        /// </summary>
        private void MessageClientManagerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these three property names are handled, matched as exact strings. Any other
            // change raised by the manager is ignored here.
            switch (e.PropertyName)
            {
                case "OwnUserInfo":
                    OwnUserName = MessageClientManager.Instance.OwnUserInfo == null
                        ? ""
                        : MessageClientManager.Instance.OwnUserInfo.Name;
                    break;
                case "IsConnected":
                    IsConnected = MessageClientManager.Instance.IsConnected;
                    break;
                case "FilterUserName":
					// Rebuilds the receiver-column filter from the manager's new FilterUserName.
					FilterByUser();
					break;
            }
        }
        #endregion // methods

        #region commands


        /// <summary>
        /// Команда, отображающая задачу на карте.
        /// </summary>
        public ICommand ShowTaskCommand { get { return _showTaskCommand ?? (_showTaskCommand = new RelayCommand(param => ShowTask(_currentTask))); } }

        /// <summary>
        /// Метод, вызываемый при выборе элемента в списке.
        /// </summary>
        public void ShowTask(TaskViewInfo currentTask)
        {
            // A null task returns to the list panel. Clearing the selection therefore also closes
            // the view panel.
            if (currentTask != null)
            {
                // The read state is set through the manager before the view panel opens.
                MessageClientManager.Instance.SetTaskReadState(currentTask);
                SetPanelVisible(PanelsTypes.ShowTask);
            }
            else
            {
                SetPanelVisible(PanelsTypes.ListTask);
            }
        }

        /// <summary>
        /// Команда, отображающая окно добавления задачи.
        /// </summary>
        public ICommand AddTaskCommand { get { return _addTaskCommand ?? (_addTaskCommand = new RelayCommand(param => SetPanelVisible(PanelsTypes.AddTask))); } }

        /// <summary>
        /// Команда удаления задачи.
        /// </summary>
        public ICommand RemoveTaskCommand { get { return _removeTaskCommand ?? (_removeTaskCommand = new RelayCommand(param => RemoveTask(CurrentTask))); } }

        /// <summary>
        /// Метод удаления задачи.
        /// </summary>
        private void RemoveTask(TaskViewInfo task)
        {
            try
            {
                // A null task returns without asking anything or showing any message.
                if (task == null)
                {
                    return;
                }

                // The question text has the task Id inserted into the resource format. Any answer
                // other than Yes cancels before anything is sent.
                if (MessageBox.Show(
                        String.Format(Resources.TasksViewModel_RemoveTask_Question, task.Id),
                        Resources.TasksViewModel_RemoveTask_Caption,
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question)
                    != MessageBoxResult.Yes)
                {
                    return;
                }

                // A code of 0 is treated as an unknown own user. The method warns and stops before
                // any message is built.
                int senderCode = MessageClientManager.Instance.OwnUserCode;
                if (senderCode == 0)
                {
                    MessageBox.Show(
                        Resources.TasksViewModel_UnknownOwnUserInfo,
                        Resources.TasksViewModel_RemoveTask_Caption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);

                    return;
                }

                // The status message carries the current time in UTC, receiver code 0, the task Id
                // and the sender code. Its text is a resource prefix followed by the converter's
                // text for Deleted. MessageAdditional holds the numeric value of Deleted, so the
                // status travels as a number as well as text.
                MessageInfo messageForPassanger = new MessageInfo
                {
                    Date = DateTime.Now.ToUniversalTime(),
                    ReceiverCode = 0,
                    SenderCode = senderCode,
                    TaskId = task.Id,
                    Text = Resources.TasksViewModel_RemoveTask_SetStatus +
                        new TaskStatusTextConverter().Convert(TaskStatus.Deleted, typeof(TaskViewInfo.TaskStatus), null, null),
                    Type = MessageType.TaskStatus,
                    MessageAdditional = (int)TaskStatus.Deleted,
                };

                // A false result shows a warning and returns, so the local status stays as the
                // server has it.
                if (!MessageClientManager.Instance.SetTaskStatus(task.Id, TaskStatus.Deleted, messageForPassanger))
                {
                    MessageBox.Show(
                        Resources.TasksViewModel_RemoveTask_CantRemoveTask,
                        Resources.TasksViewModel_RemoveTask_Caption,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    return;
                }
                // Reached only after SetTaskStatus returned true, so the local Deleted status
                // follows the manager's result.
                task.Status = TaskViewInfo.TaskStatus.Deleted;
            }
            catch (Exception ex)
            {
                // Any exception from the dialog, the converter or the manager call shows the same
                // cannot-remove warning as a refused request, and the exception is then logged.
                MessageBox.Show(
                    Resources.TasksViewModel_RemoveTask_CantRemoveTask,
                    Resources.TasksViewModel_RemoveTask_Caption,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);

                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Переключает видимость панелей.
        /// </summary>
        /// <param name="type">Тип отображаемой панели.</param>
        public void SetPanelVisible(PanelsTypes type)
        {
            // A value that matches none of the cases leaves both flags unchanged, but the
            // notifications below are still raised.
            switch (type)
            {
                case PanelsTypes.AddTask:
                    AddTaskViewVisibility = Visibility.Visible;
                    ShowTaskViewVisibility = Visibility.Collapsed;
                    break;
                case PanelsTypes.ListTask:
                    AddTaskViewVisibility = Visibility.Collapsed;
                    ShowTaskViewVisibility = Visibility.Collapsed;
                    break;
                case PanelsTypes.ShowTask:
                    AddTaskViewVisibility = Visibility.Collapsed;
                    ShowTaskViewVisibility = Visibility.Visible;
                    break;
            }

            // All three panel properties are notified together after the switch, so bindings
            // re-read the whole panel state at once.
            OnPropertyChanged("AddTaskViewVisibility");
            OnPropertyChanged("ShowTaskViewVisibility");
            OnPropertyChanged("ListTaskVisibility");
        }



        /// <summary>
        /// Отметить все задачи как прочитанные.
        /// </summary>
        public ICommand MarkAllTasksAsReadedCommand { get { return _markAllTasksAsReadedCommand ?? (_markAllTasksAsReadedCommand = new RelayCommand(param => MessageClientManager.Instance.MarkAllTasksAsReaded())); } }

        /// <summary>
        /// Обновить список задач.
        /// </summary>
        public ICommand RefreshTasksCommand { get { return _refreshTasksCommand ?? (_refreshTasksCommand = new RelayCommand(param => MessageClientManager.Instance.InitializeTasksFromStorage(BeginTasksDateTime, EndTasksDateTime))); } }

        /// <summary>
        /// Отметить все задачи как отображенные на карте
        /// </summary>
        public ICommand SetAllCheckedCommand { get { return _setAllCheckedCommand ?? (_setAllCheckedCommand = new RelayCommand(SetAllChecked)); } }

        /// <summary>
        /// Отметить все задачи как не отображенные на карте
        /// </summary>
        public ICommand SetAllUncheckedCommand { get { return _setAllUncheckedCommand ?? (_setAllUncheckedCommand = new RelayCommand(SetAllUnchecked)); } }

        /// <summary>
        /// Устанавливает/проверяет все умные чек-боксы на checked.
        /// Param содержит условие проверки, которое возвращает true, если нужно проставить в true,
        /// иначе будет проверка только на не null
        /// </summary>
        private void SetAllChecked(object param)
        {
            // Map visibility updates are switched off while the flags change and back on
            // afterwards, followed by one UpdateVisibleObjects call. This lets the map refresh
            // once for the whole batch.
            WorkWithMap.CanUpdateVisibilityObjects = false;
            // A null parameter checks every task. A Predicate<object> sets each flag to the
            // predicate's result, so a task can be unchecked as well; for example, a predicate
            // that is true for one task leaves only that task checked. Any other parameter type
            // changes no flags, but the map still refreshes.
            if (param == null)
            {
                // Tasks without a TaskMessageInfo have no checkbox state and are skipped in both
                // branches.
                foreach (TaskViewInfo task in Tasks.Where(task => task.TaskMessageInfo != null))
                {
                    task.TaskMessageInfo.IsChecked = true;
                }
            }
            else if (param is Predicate<object>)
            {
                var predicate = (Predicate<object>)param;
                foreach (TaskViewInfo task in Tasks.Where(task => task.TaskMessageInfo != null))
                {
                    task.TaskMessageInfo.IsChecked = predicate(task);
                }
            }
            WorkWithMap.CanUpdateVisibilityObjects = true;
            WorkWithMap.UpdateVisibleObjects(null);
        }

        /// <summary>
        /// Устанавливает/проверяет все умные чек-боксы на unchecked
        /// </summary>
        private void SetAllUnchecked(object param)
        {
            // Same batching as SetAllChecked: updates are off during the loop, then one refresh.
            // The parameter is ignored.
            WorkWithMap.CanUpdateVisibilityObjects = false;
            foreach (TaskViewInfo task in Tasks.Where(task => task.TaskMessageInfo != null))
            {
                task.TaskMessageInfo.IsChecked = false;
            }
            WorkWithMap.CanUpdateVisibilityObjects = true;
            WorkWithMap.UpdateVisibleObjects(null);
        }

        #endregion // commands

        #region work with filters

        /// <summary>
        /// Метод устанаваливает фильтры исходящих задач по имени пользователя.
        /// </summary>
        private void FilterByUser()
        {
            // Clearing first means a new user filter replaces the previous one instead of stacking
            // on it.
            TasksFilterDescriptors.Clear();
            // When FilterUserName equals the literal "Всем", or the receiver column is not yet
            // set, no filter is added and all tasks show.
            if (MessageClientManager.Instance.FilterUserName != "Всем" &&
                TasksMainReceiverColumn != null)
            {
                // Создаем новый фильтр
                var cfd = new ColumnFilterDescriptor(TasksMainReceiverColumn);
                // An exact-equality match on the receiver column: with FilterUserName "user A",
                // only rows whose receiver value equals "user A" remain.
                cfd.FieldFilter.Filter1.Operator = FilterOperator.IsEqualTo;
                cfd.FieldFilter.Filter1.Value = MessageClientManager.Instance.FilterUserName;
                TasksFilterDescriptors.Add(cfd);
            }
            else
            {
                TasksFilterDescriptors.Clear();
            }
            // Runs in both branches, so every filter change switches the manager's current tab
            // index to 0.
            MessageClientManager.Instance.CurrentTabItemIndex = 0;
        }
        #endregion // work with filters

        #region dependency properties

        /// <summary>
        /// Внутреннее свойство, отображающее дату начала задач.
        /// </summary>
        public static readonly DependencyProperty BeginTasksDateTimeProperty = DependencyProperty.Register
            (
                "BeginTasksDateTime",
                typeof(DateTime),
                typeof(TasksViewModel),
                new UIPropertyMetadata(DateTime.Now)
            );

        /// <summary>
        /// Внутреннее свойство, отображающее дату конца задач.
        /// </summary>
        public static readonly DependencyProperty EndTasksDateTimeProperty = DependencyProperty.Register
            (
                "EndTasksDateTime",
                typeof(DateTime),
                typeof(TasksViewModel),
                new UIPropertyMetadata(DateTime.Now)
            );
        #endregion // dependency properties

        #region PanelsTypes

        /// <summary>
        /// Типы окон.
        /// </summary>
        public enum PanelsTypes : byte
        {
            /// <summary>
            /// Панель добавления задачи.
            /// </summary>
            AddTask,
            /// <summary>
            /// Панель со списком задач.
            /// </summary>
            ListTask,
            /// <summary>
            /// Панель просмотра задачи.
            /// </summary>
            ShowTask
            ,
        }
        #endregion // PanelsTypes
    }
}
