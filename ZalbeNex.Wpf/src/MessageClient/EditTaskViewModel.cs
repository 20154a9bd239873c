/*
 * A WPF view model for viewing and editing one task: it lets the user post a message to the task,
 * change its status, or assign it to drivers, and it closes the view through OnCloseView. It reads
 * shared state from the MessageClientManager singleton: the live user list, the user's own code,
 * and the server calls. It gets terminals from the IPluginHost resolved through IoC. The Task
 * property must be set before any command runs, because every command reads Task.Id. Dispose must
 * be called to detach the handler that this view model adds to the shared user collection.
 */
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
using ZalbeNex.MessageServiceClient.ScoutMessageService;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Data.ClientMessages.Converters;
using ZalbeNex.Data.Terminals;
using Action = System.Action;


namespace ZalbeNex.Wpf.MessageClient
{
  public class EditTaskViewModel : ViewModelBase, IDisposable
  {
    private RelayCommand _saveTaskCommand;
    private RelayCommand _addMessageCommand;
    private RelayCommand _changeStatusCommand;
    private RelayCommand _setToUserCommand;
    private ObservableCollection<UserViewInfo> _users;
    private string _inputText;
    private UserViewInfo _selectedUser;
    /// <summary>
    /// True only while the constructor runs; if the constructor throws, the flag stays true.
    /// </summary>
    private bool _isInitFlag;
    private TaskViewInfo _task;
    private readonly Logger _logger = LogManager.GetCurrentClassLogger();
    private List<TaskViewInfo.TaskStatus> _statuses;
    private TaskViewInfo.TaskStatus _currentStatus;
    /// <summary>
    /// Filled lazily by the Terminals getter and reused after that.
    /// </summary>
    private TerminalCollection _terminals;

    public event Action OnCloseView;

    private void InvokeOnCloseView()
    {
      var handler = OnCloseView;
      if (handler != null)
      {
        handler();
      }
    }

    /// <summary>
    /// The status choices are set once in the constructor, and the setter is private so bindings
    /// cannot replace them.
    /// </summary>
    public List<TaskViewInfo.TaskStatus> Statuses
    { 
      get { return _statuses; }
      private set
      {
        _statuses = value;
        OnPropertyChanged("Statuses");
      }
    }
    public TaskViewInfo.TaskStatus CurrentStatus
    { 
      get { return _currentStatus; }
      set
      {
        _currentStatus = value;
        OnPropertyChanged("CurrentStatus");
      }
    }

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
    /// The setter also raises a change for Workers, because Workers is computed from this
    /// collection.
    /// </summary>
    public ObservableCollection<UserViewInfo> Users
    { 
      get
      {
        return _users;
      }
      set
      {
        _users = value;
        OnPropertyChanged("Users");
        OnPropertyChanged("Workers");
      }
    }

    /// <summary>
    /// Resolves IPluginHost on first read and caches its terminal collection, so later reads skip
    /// the container.
    /// </summary>
    public TerminalCollection Terminals
    {
      get
      {
        if (_terminals == null)
        {
          var pluginHost = IoC.Container.Resolve<IPluginHost>();
          _terminals = pluginHost.Terminals;
        }
        return _terminals;
      }
    }

    /// <summary>
    /// Builds a new list on every read, with no caching. It keeps worker-type users with Id 0 no
    /// matter what. It drops any other worker whose Login is not found as a terminal serial, which
    /// FindBySerial reports as -1.
    /// </summary>
    public List<UserViewInfo> Workers
    {
      get
      {
        var result = _users.Where(s => s.Type == UserViewInfo.UserType.Worker).ToList();
        result.RemoveAll(x => (x.Id != 0 && Terminals.FindBySerial(x.Login) == -1));
        return result;
      }
    }

    public UserViewInfo SelectedUser
    {
      get { return _selectedUser; }
      set
      {
        _selectedUser = value;
        OnPropertyChanged("SelectedUser");
      }
    }

    /// <summary>
    /// Setting a task refreshes TaskAddress and copies the task's status into CurrentStatus; a null
    /// task leaves CurrentStatus unchanged.
    /// </summary>
    public TaskViewInfo Task
    {
      get { return _task; }
      set
      {
        _task = value;
        OnPropertyChanged("Task");
        OnPropertyChanged("TaskAddress");
        if (_task != null)
        {
          CurrentStatus = _task.Status;
        }
      }
    }

    public string InputText
    {
      get { return _inputText; }
      set
      {
        _inputText = value;
        OnPropertyChanged("InputText");
      }
    }


    /// <summary>
    /// A latitude of exactly 0.0 shows only the address text. Otherwise the coordinates are
    /// appended: address "A", latitude 55.7 and longitude 37.6 give "A (55.7,37.6)", formatted with
    /// the current culture.
    /// </summary>
    public string TaskAddress
    {
      get
      {
        if (_task == null) return "";
        if (Task.AddressLatitude == 0.0)
          return Task.Address;
        return string.Format("{0} ({1},{2})", Task.Address, Task.AddressLatitude, Task.AddressLongitude);
      }
    }

    /// <summary>
    /// Errors are logged, not rethrown, so a failed construction still yields an object whose Users
    /// may be null.
    /// </summary>
    public EditTaskViewModel()
    {
      try
      {
        IsInitFlag = true;
        Statuses = new List<TaskViewInfo.TaskStatus>
        {
          TaskViewInfo.TaskStatus.Started,
          TaskViewInfo.TaskStatus.Finished
        };

        var manager = MessageClientManager.Instance;

        Users = manager.Users;
        // This subscribes to the shared manager collection, so the view model stays reachable from
        // it until Dispose removes the handler.
        Users.CollectionChanged += Users_CollectionChanged;
        IsInitFlag = false;
      }
      catch (Exception ex)
      {
        _logger.Error(ex);
      }
    }

    /// <summary>
    /// Any add, remove or reset in the user list makes bindings re-read the computed Workers list.
    /// </summary>
    private void Users_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      OnPropertyChanged("Workers");
    }

    public void Dispose()
    {
      if (_users != null)
      {
        _users.CollectionChanged -= Users_CollectionChanged;
      }
    }

    public ICommand AddMessageCommand
    {
      get { return _addMessageCommand ?? (_addMessageCommand = new RelayCommand(param => AddMessage())); }
    }

    /// <summary>
    /// Sends the typed text as a task message to receiver 0, with the date in UTC. Whitespace-only
    /// input and an unknown own user code (0) are rejected with a warning before any server call.
    /// </summary>
    private void AddMessage()
    {
      if (InputText == null || InputText.Trim().Length == 0)
      {
        System.Windows.MessageBox.Show("Невозможно отправить пустое сообщение!", "Добавление сообщения",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }
      var ownUserCode = MessageClientManager.Instance.OwnUserCode;
      if (ownUserCode == 0)
      {
        System.Windows.MessageBox.Show("Не удалось определить информацию о собственном пользователе", "Добавление сообщения", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }

      try
      {
        var success = MessageClientManager.Instance.AddMessageToServer(new MessageInfo
        {
          Date = DateTime.Now.ToUniversalTime(),
          ReceiverCode = 0,
          SenderCode = ownUserCode,
          Text = InputText,
          Type = MessageType.TaskMessage,
          TaskId = Task.Id
        });
        // The input is cleared only after the server reports success, so the text survives a
        // failed send and can be retried.
        if (success)
        {
          InputText = "";
        }
        else
        {
          System.Windows.MessageBox.Show("Не удалось добавить сообщение к задаче. Отсутствует подключение к серверу.", "Добавление сообщения к задаче",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show("Не удалось добавить сообщение к задаче. Возможно отсутствует подключение к серверу.", "Добавление сообщения к задаче",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);
        _logger.Error(ex);
      }
    }

    public ICommand ChangeStatusCommand
    {
      get
      {
        return _changeStatusCommand ?? (_changeStatusCommand = new RelayCommand(ChangeStatus));
      }
    }

    public ICommand SetToUserCommand
    {
      get
      {
        return _setToUserCommand ?? (_setToUserCommand = new RelayCommand(SetToUser));
      }
    }

    /// <summary>
    /// Assigns the task after three checks: the own user code must be known, a user must be
    /// selected, and that user must still be in the freshly computed Workers list.
    /// </summary>
    private void SetToUser(object param)
    {
      var ownUserCode = MessageClientManager.Instance.OwnUserCode;
      if (ownUserCode == 0)
      {
        System.Windows.MessageBox.Show("Не удалось определить информацию о собственном пользователе", "Изменение статуса", MessageBoxButton.OK,
          MessageBoxImage.Exclamation);
        return;
      }

      if (SelectedUser == null || !Workers.Contains(SelectedUser))
      {
        System.Windows.MessageBox.Show("Выберите исполнителя!", "Добавление сообщения",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }

      try
      {
        var users = new ArrayOfInt();

        // A selected Id of 0 expands to every non-zero worker. With Workers of ids {0, 5, 7},
        // users becomes [5, 7], while the message ReceiverCode stays 0.
        if (SelectedUser.Id == 0)
        {
          users.AddRange(Workers.Where(worker => worker.Id != 0).Select(worker => worker.Id));
        }
        else
        {
          users.Add(SelectedUser.Id);
        }

        // This can only happen when the Id-0 entry is the only worker. It returns before the view
        // is closed.
        if (users.Count == 0)
        {
          System.Windows.MessageBox.Show("Отсутствуют исполнители в списке исполнителей!", "Создание задачи",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);
          return;
        }

        var message = new MessageInfo
        {
          Date = DateTime.Now.ToUniversalTime(),
          ReceiverCode = SelectedUser.Id,
          SenderCode = ownUserCode,
          TaskId = Task.Id,
          Text = "Задача назначена водителю: " + SelectedUser.Name,
          Type = MessageType.TaskSetToUser
        };

        var success = MessageClientManager.Instance.SetTaskToUsers(Task.Id, TaskStatus.Assigned, message, users);
        if (!success)
        {
          System.Windows.MessageBox.Show("Не удалось назначить задачу водителю. Возможно отсутствует подключение к серверу.", "Назначение задачи пользователю", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
        else
        {
          // On success, the task's local worker list is rebuilt from the sent ids so that the view
          // matches the server without reloading.
          CurrentStatus = TaskViewInfo.TaskStatus.Assigned;
          Task.TaskWorkers.Clear();
          foreach (var workerId in users)
          {
            Task.TaskWorkers.Add(Workers.FirstOrDefault(x => x.Id == workerId));
          }
        }
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show("Не удалось назначить задачу водителю. Возможно отсутствует подключение к серверу.", "Назначение задачи пользователю", MessageBoxButton.OK,
          MessageBoxImage.Exclamation);
        _logger.Error(ex);
      }


      // Reached after success, after server failure, and after a caught exception. It is skipped
      // only by the early validation returns.
      InvokeOnCloseView();
    }

    /// <summary>
    /// The command parameter must be a boxed TaskViewInfo.TaskStatus. Its numeric value is sent
    /// both as MessageAdditional and, through the cast, as the service's TaskStatus, so the two
    /// enums must share numeric values.
    /// </summary>
    private void ChangeStatus(object param)
    {
      if (param == null || !(param is TaskViewInfo.TaskStatus))
      {
        System.Windows.MessageBox.Show("Не удалось определить статус", "Изменение статуса",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        return;
      }
      var ownUserCode = MessageClientManager.Instance.OwnUserCode;
      if (ownUserCode == 0)
      {
        System.Windows.MessageBox.Show("Не удалось определить информацию о собственном пользователе", "Изменение статуса",
          MessageBoxButton.OK,
          MessageBoxImage.Exclamation);
        return;
      }

      try
      {
        var message = new MessageInfo
        {
          Date = DateTime.Now.ToUniversalTime(),
          ReceiverCode = 0,
          SenderCode = ownUserCode,
          TaskId = Task.Id,
          Text = "Установлен статус: " + new TaskStatusTextConverter().Convert(param, typeof(TaskViewInfo.TaskStatus), null, null),
          Type = MessageType.TaskStatusChanged,
          MessageAdditional = (int)param
        };
        var success = MessageClientManager.Instance.SetTaskStatus(Task.Id, (TaskStatus)param, message);
        if (!success)
        {
          System.Windows.MessageBox.Show(
            "Не удалось изменить статус задачи. Возможно отсутствует подключение к серверу.",
            "Изменение статуса задачи",
            MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }
        else
        {
          // CurrentStatus changes only when the server confirms the update.
          CurrentStatus = (TaskViewInfo.TaskStatus)param;
        }
        // Because this sits inside the try, the view closes after success or a reported failure,
        // but stays open when an exception is caught.
        InvokeOnCloseView();
      }
      catch (Exception ex)
      {
        System.Windows.MessageBox.Show(
          "Не удалось изменить статус задачи. Возможно отсутствует подключение к серверу.",
          "Изменение статуса задачи",
          MessageBoxButton.OK, MessageBoxImage.Exclamation);
        _logger.Error(ex);
      }
    }

    public ICommand SaveTaskCommand
    {
      get { return _saveTaskCommand ?? (_saveTaskCommand = new RelayCommand(param => SaveTask())); }
    }

    /// <summary>
    /// Saving makes no server call; it only asks the view to close.
    /// </summary>
    private void SaveTask()
    {
      InvokeOnCloseView();
    }
  }
}
