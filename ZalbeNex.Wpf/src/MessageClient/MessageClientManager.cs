/*
 * Keeps a local SQLite-backed copy of the dispatcher's tasks, messages and users in step with a
 * message service, and exposes it to views as observable collections. CreateServiceWorker opens
 * the store for the current profile and reloads tasks and messages for the remembered date
 * intervals. It then attaches to a MessageServiceClientWorker, whose user, task and message events
 * are run through the Dispatcher, merged into the collections and written back to the store. Users
 * drives the derived Workers and UsersInMyGroup lists, and the terminal list from the plugin host
 * decides which terminal users and messages appear. The public methods forward sends to the worker
 * and read-state changes to the store. They rely on Storage and ClientWorker, which exist only
 * after Start or ClearDataBase has run.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using NLog;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ZalbeNex.MessageServiceClient;
using ZalbeNex.MessageServiceClient.ScoutMessageService;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.MessageClient.Database;
using Scout.Common.Libraries.MicrosoftUnity;
using ZalbeNex.Wpf.Properties;
using TaskStatus = ZalbeNex.MessageServiceClient.ScoutMessageService.TaskStatus;

#endregion

namespace ZalbeNex.Wpf.MessageClient
{

    /// <summary>
    /// Класс обслуживает подключение к серверу и управление таблицами.
    /// К нему обращаются представления, чтобы получить информацию из таблиц для отображения,
    /// а так же для записи сообщений и заданий
    /// </summary>
    public class MessageClientManager : ViewModelBase
    {
        #region Поля
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Server-side code of the current user. While it is 0 it counts as unknown, and incoming
        /// task messages from any sender then change the task's read state.
        /// </summary>
        private int _ownUserCode;
        /// <summary>
        /// Signature of OnMessageAdd. Its argument pairs the message with its task, or with null
        /// for a chat message.
        /// </summary>
        public delegate void OnMessageAddDelegate(MessageViewInfoWhithTask message);
        private bool _isConnected ;
        private bool _isInitFlag;
        private string _filterUserName;
        /// <summary>
        /// Readonly, so views always bind to the same instance; UsersCollectionChanged edits its
        /// contents in place.
        /// </summary>
        private readonly ObservableCollection<UserViewInfo> _usersInMyGroup = new ObservableCollection<UserViewInfo>();
        private UserViewInfo _ownUserInfo;
        /// <summary>
        /// Filled on the first read of Terminals and reused afterwards.
        /// </summary>
        private TerminalCollection _terminals;
        /// <summary>
        /// Written only by the Workers getter, which replaces it with a fresh collection on each
        /// read.
        /// </summary>
        private ObservableCollection<UserViewInfo> _messageUsers;
        /// <summary>
        /// The four bounds below hold the last intervals loaded for tasks and for messages, so a
        /// restart of the worker reloads the same ranges.
        /// </summary>
        private DateTime _beginTasksDateTime;
        private DateTime _endTasksDateTime;
        private DateTime _beginMessagesDateTime;
        private DateTime _endMessagesDateTime;
        private int _currentTabItemIndex;
        /// <summary>
        /// Combined feed of chat messages paired with null and new-task messages paired with their
        /// task, filled both from storage and from live messages.
        /// </summary>
        public ObservableCollection<MessageViewInfoWhithTask> MessagesToMessageList;
        #endregion

        #region События
        /// <summary>
        /// Событие возникает в моменты обновления признаков прочтения сообщений
        /// </summary>
        public event Action OnUpdateNewMessageState;

        /// <summary>
        /// Вызов событка об обновлении признака новых заданий и сообщений
        /// </summary>
        private void InvokeOnUpdateNewMessageState()
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null reference.
            Action handler = OnUpdateNewMessageState;
            if (handler != null)
            {
                handler();
            }
        }

        /// <summary>
        /// Событие возникает в момент добавления сообщений
        /// </summary>
        public event OnMessageAddDelegate OnMessageAdd;

        /// <summary>
        /// Вызов событка о добавлении сообщения
        /// </summary>
        /// <param name="message">Сообщение, которое было добавлено</param>
        private void InvokeOnMessageAdd(MessageViewInfoWhithTask message)
        {
            OnMessageAddDelegate handler = OnMessageAdd;
            if (handler != null)
            {
                handler(message);
            }
        }
        #endregion

        #region Свойства

        /// <summary>
        /// Settable shared instance; this class never assigns it, so whoever creates the manager
        /// decides what it holds.
        /// </summary>
        public static MessageClientManager Instance { get; set; }

        /// <summary>
        /// Проперти параметра IsInit, превращается в признак
        /// об инициализации компонентов для отображения данных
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
        /// Фильтр по имени пользователя для статусов
        /// </summary>
        public string FilterUserName
        {
            get { return _filterUserName; }
            set
            {
                _filterUserName = value;
                OnPropertyChanged("FilterUserName");
            }
        }
        /// <summary>
        /// Проперти ошибки(сбоя) связи с сервером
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
        /// Assigned by CreateServiceWorker and reset to null by RemoveServiceWorker; every
        /// forwarding method below depends on it being set.
        /// </summary>
        public MessageServiceClientWorker ClientWorker { get; private set; }
        /// <summary>
        /// Each task carries its stored and live messages in its Messages collection.
        /// </summary>
        public ObservableCollection<TaskViewInfo> Tasks { get; private set; }
        /// <summary>
        /// Dispatcher-chat messages only, from storage and from live messages alike.
        /// </summary>
        public ObservableCollection<MessageViewInfo> ChatMessages { get; private set; }
        /// <summary>
        /// Every visible message loaded from storage, whatever its type; live messages are not
        /// added here.
        /// </summary>
        public ObservableCollection<MessageViewInfo> Messages { get; private set; }
        /// <summary>
        /// Индекс текущей вкладки в представлении сообщений
        /// </summary>
        public int CurrentTabItemIndex
        {
            get { return _currentTabItemIndex; }
            set
            {
                _currentTabItemIndex = value;
                OnPropertyChanged("CurrentTabItemIndex");
            }
        }

        /// <summary>
        /// Пользователи, обладающие правами для работы с заданиями 
        /// </summary>
        public ObservableCollection<UserViewInfo> Workers
        {
            get
            {
                // Rebuilt on every read, so the result is a snapshot that later changes to Users
                // do not reach; for that reason UsersCollectionChanged raises a change
                // notification for Workers.
                _messageUsers = new ObservableCollection<UserViewInfo>();
                foreach (var user in Users)
                {
                    // Dispatchers are left out. Of the rest, a user with Id 0 is kept in every
                    // case, and any other user only when FindBySerial finds its Login (returns
                    // something other than -1); a terminal user whose Login is missing from the
                    // terminal list is dropped.
                    if (user.Type != UserViewInfo.UserType.Dispatcher)
                    {
                        if (user.Id == 0 || Terminals.FindBySerial(user.Login) != -1)
                        {
                            _messageUsers.Add(user);
                        }
                    }
                }
                return _messageUsers;
            }
        }
        /// <summary>
        /// Список пользователей в группе
        /// </summary>
        public ObservableCollection<UserViewInfo> UsersInMyGroup
        {
            get { return _usersInMyGroup; }
        }
        /// <summary>
        /// Информация о текущем пользователе
        /// </summary>
        public UserViewInfo OwnUserInfo
        {
            get { return _ownUserInfo; }
            set
            {
                _ownUserInfo = value;
                OnPropertyChanged("OwnUserInfo");
            }
        }
        /// <summary>
        /// Начальный интервал, за который производится получение списка сообщений
        /// Используется при инициализации представления сообщений и для получения
        /// сообщений
        /// </summary>
        public DateTime StartInterval { get; private set; }
        /// <summary>
        /// Конечный интервал, за который производится получение списка сообщений
        /// Используется при инициализации представления сообщений и для получения
        /// сообщений
        /// </summary>
        public DateTime EndInterval { get; private set; }

        /// <summary>
        /// Список всех пользователей
        /// </summary>
        public ObservableCollection<UserViewInfo> Users { get; private set; }

        /// <summary>
        /// Код пользователя из ScoutUserManager
        /// </summary>
        public int OwnUserCode
        {
            get { return _ownUserCode; }
            set
            {
                _ownUserCode = value;
                OnPropertyChanged("OwnUserCode");
                if (Users != null)
                {
                    // FirstOrDefault yields null when no user has this Id, so OwnUserInfo stays
                    // empty until a matching user arrives; ClientWorker_OnGetUserList sets it at
                    // that point.
                    OwnUserInfo = Users.FirstOrDefault(x => x.Id == _ownUserCode);
                }
            }
        }
        public TerminalCollection Terminals
        {
            get
            {
                // Resolved lazily from the container's IPluginHost on first use. The same
                // TerminalCollection reference is then returned on every later read.
                if (_terminals == null)
                {
                    var terminalList = IoC.Container.Resolve<IPluginHost>();
                    _terminals = terminalList.Terminals;
                }
                return _terminals;
            }
        }

        /// <summary>
        /// Проперти локального хранилища базы данных
        /// </summary>
        private SqLiteMessageClientStorage Storage { get; set; }
        #endregion

        #region Конструктор
        /// <summary>
        /// При создании коллекции тасков, сообщений и пользователей.
        /// </summary>
        public MessageClientManager()
        {
            try
            {
                // IsInitFlag is raised while the collections are built and lowered at the end. If
                // anything throws in between it stays true, since the catch only logs.
                IsInitFlag = true;
                ChatMessages = new ObservableCollection<MessageViewInfo>();
                Messages = new ObservableCollection<MessageViewInfo>();
                MessagesToMessageList = new ObservableCollection<MessageViewInfoWhithTask>();
                Tasks = new ObservableCollection<TaskViewInfo>();
                Users = new ObservableCollection<UserViewInfo>();
                // Hooked once here so every change to Users recomputes the group list; Dispose
                // detaches it.
                Users.CollectionChanged += UsersCollectionChanged;
                StartInterval = new DateTime(2011, 1, 1);
                // Today's local date plus 23:59:59, the last whole second of the day, so the
                // default range runs from the fixed start date to the end of the current day.
                EndInterval = DateTime.Now.Date.Add(new TimeSpan(23, 59, 59));
                // The remembered task and message ranges both start as this default until a view
                // loads a different interval.
                _beginMessagesDateTime = StartInterval;
                _beginTasksDateTime = StartInterval;
                _endTasksDateTime = EndInterval;
                _endMessagesDateTime = EndInterval;
                IsInitFlag = false;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
        #endregion

        #region Методы

        /// <summary>
        /// Запустить Worker
        /// </summary>
        public void Start()
        {
            // Start is a full restart: CreateServiceWorker first tears down any existing worker
            // and store before building new ones.
            CreateServiceWorker();
        }

        /// <summary>
        /// Остановить Worker
        /// </summary>
        public void Stop()
        {
            RemoveServiceWorker();
        }

        /// <summary>
        /// Инициализация коллекции задач, из хранилища. 
        /// </summary>
        /// <param name="startIntervalDate">Начальный интервал</param>
        /// <param name="endIntervalDate">Конечный интервал</param>
        public void InitializeTasksFromStorage(DateTime startIntervalDate, DateTime endIntervalDate)
        {
            try
            {
                // Remembered so that CreateServiceWorker reloads the same range on the next start.
                _beginTasksDateTime = startIntervalDate;
                _endTasksDateTime = endIntervalDate;

                // Cleared before reading, so if the storage call throws, Tasks stays empty and the
                // error is only logged.
                Tasks.Clear();
                var tasks = Storage.GetTasks(startIntervalDate, endIntervalDate);
                foreach (var task in tasks)
                {
                    // Each task gets its stored messages attached before it is added to Tasks, so
                    // a view never sees it half filled.
                    var collection = Storage.GetTaskMessages(task.Id);
                    foreach (var message in collection)
                    {
                        task.Messages.Add(message);
                    }
                    Tasks.Add(task);
                }

            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
        /// <summary>
        /// Инициализация коллекции сообщений, из хранилища. 
        /// </summary>
        /// <param name="startIntervalDate">Начальный интервал</param>
        /// <param name="endIntervalDate">Конечный интервал</param>
        public void InitializeMessagesFromStorage(DateTime startIntervalDate, DateTime endIntervalDate)
        {
            try
            {
                _beginMessagesDateTime = startIntervalDate;
                _endMessagesDateTime = endIntervalDate;
                // The arguments are also remembered, so CreateServiceWorker passes them back in
                // on the next start.
                var messages = Storage.GetMessages(startIntervalDate, endIntervalDate);
                // The three collections are cleared only after GetMessages has returned, so a call
                // that throws leaves their previous contents in place.
                ChatMessages.Clear();
                Messages.Clear();
                MessagesToMessageList.Clear();
                // Local cache of tasks looked up for NewTask messages, so several messages of one
                // task need only one GetTask call.
                var tasks = new List<TaskViewInfo>();
                foreach (var message in messages)
                {
                    // Messages from terminals missing from the terminal list are skipped entirely.
                    // Every other message goes to Messages, and only the two types below also
                    // reach ChatMessages or MessagesToMessageList.
                    if (IsMessageShowToDispacher(message))
                    {
                        Messages.Add(message);
                        switch (message.Type)
                        {
                            case MessageViewInfo.MessageType.MessageToDispatcherChat:
                                {
                                    ChatMessages.Add(message);
                                    MessagesToMessageList.Add(new MessageViewInfoWhithTask(message, null));
                                    break;
                                }
                            case MessageViewInfo.MessageType.NewTask:
                                TaskViewInfo task;

                                if (!tasks.Exists(x => x.Id == message.TaskId))
                                {
                                    // A task missing from storage is not cached, so later messages
                                    // with the same TaskId query again. The message is still
                                    // listed, paired with a null task.
                                    task = Storage.GetTask(message.TaskId);
                                    if (task != null)
                                        tasks.Add(task);
                                }
                                else
                                {
                                    task = tasks.Find(x => x.Id == message.TaskId);
                                }

                                MessagesToMessageList.Add(new MessageViewInfoWhithTask(message, task));
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error("InitializeMessagesFromStorage Произошла ошибка: " + ex);
            }
        }
        /// <summary>
        /// Инициализация переменной хранящей код текущего пользователя, из хранилища
        /// </summary>
        public void InitializeOwnUserCodeFromStorage()
        {
            try
            {
                // Goes through the OwnUserCode setter, so OwnUserInfo is looked up in Users at the
                // same time.
                OwnUserCode = Storage.GetOwnUserCode();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
        /// <summary>
        /// Проверка видит ли диспетчер сообщение
        /// </summary>
        /// <param name="message">Сообщение</param>
        /// <returns>Возвращает true, если сообщение можно показывать диспетчеру</returns>
        public bool IsMessageShowToDispacher(MessageViewInfo message)
        {
            try
            {
                // A message is hidden only when its sender is known, is a terminal, and its Login
                // is not found in the terminal list. A null sender or any other sender type is
                // shown, and an error during the check hides the message.
                if (message.Sender != null)
                    if (message.Sender.Type == UserViewInfo.UserType.Terminal)
                    {
                                if (Terminals.FindBySerial(message.Sender.Login) == -1)
                                {
                                    return false;
                                }
                    }


                return true;
            }
            catch (Exception ex)
            {
                _logger.Error("IsMessageShowToDispacher Произошла ошибка: " + ex);
                return false;
            }
        }
        /// <summary>
        /// Удаляет все записи из БД и добавляет запись об удалении
        /// </summary>
        public void ClearDataBase()
        {
            // Stop disposes the store, so a fresh one is opened here to read the largest stored
            // message id before the database is recreated.
            Stop();
            InitializeStorage();
            var lastMessageId = Storage.GetMaxMessageId();
            Storage.RecreateDatabase();
            // The marker record reuses that id, so the emptied store still holds a record carrying
            // the highest id seen. Start then runs CreateServiceWorker, which passes
            // GetMaxMessageId to the new worker.
            Storage.Write(new MessageViewInfo
                {
                    Id = lastMessageId,
                    Date = DateTime.Now.ToUniversalTime(),
                    Text = "Очистка БД"
                });
            // Start disposes this store again and rebuilds every collection from the emptied
            // database.
            Start();
        }

        /// <summary>
        /// Остановить Worker и вычистить его из памяти
        /// </summary>
        public void RemoveServiceWorker()
        {
            try
            {
                // The listed handlers are detached before Dispose, so the worker can no longer
                // call back into this manager through them.
                if (ClientWorker != null)
                {
                    ClientWorker.Stop();
                    ClientWorker.OnAddMessage -= ClientWorkerAddMessage;
                    ClientWorker.OnAddOrUpdateTask -= ClientWorkerAddOrUpdateTask;
                    ClientWorker.OnGetUserList -= ClientWorker_OnGetUserList;
                    ClientWorker.PropertyChanged -= ClientWorkerPropertyChanged;
                    ClientWorker.Dispose();
                    ClientWorker = null;
                    // Set directly because the PropertyChanged handler has just been removed and
                    // would not report the change.
                    IsConnected = false;
                }

                // The store is disposed, but the property keeps the disposed instance until
                // InitializeStorage assigns a new one.
                if (Storage != null)
                    Storage.Dispose();
            }
            catch (Exception ex)
            {
                _logger.Error("RemoveServiceWorker Произошла ошибка: " + ex);
            }
        }

        /// <summary>
        /// Инициализирует место хранения БД
        /// </summary>
        private void InitializeStorage()
        {
            // Resolved from the container on each call, unlike the cached Terminals.
            var terminalList = IoC.Container.Resolve<IPluginHost>();

            // Default relative path under the working directory, used when the host has no current
            // profile.
            var dbPath = Path.Combine("DB", "MessageClientStorage.db3");
            // Попробуем достать актуальный профиль
            var replicatorOptionsProfile = terminalList.CurrentProfile;

            if (replicatorOptionsProfile != null)
            {
                // Чистим от нежелательных символов
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                // Strips each character that is invalid in a file name from the profile
                // Description, so each profile gets its own file. For example, a Description of
                // "North/Main" becomes "NorthMain", giving DB\MessageClientStorage_NorthMain.db3.
                // Two descriptions that differ only in such characters share one file.
                var fileNameOnly = invalidFileNameChars.Aggregate(replicatorOptionsProfile.Description, (current, ch) => current.Replace(ch.ToString(), ""));
                // Собираем результирующий путь к БД
                dbPath = string.Format(@"DB\MessageClientStorage_{0}.db3", fileNameOnly);
            }
            // Opening a new store does not dispose an older one; both callers run
            // RemoveServiceWorker or Stop before this.
            Storage = new SqLiteMessageClientStorage(dbPath);
        }

        /// <summary>
        /// Создать и подключить Worker
        /// </summary>
        public void CreateServiceWorker()
        {
            // Tears down the previous worker and store and empties every collection before
            // anything is reloaded, so items from an earlier store are not mixed with the new
            // ones.
            RemoveServiceWorker();
            Tasks.Clear();
            ChatMessages.Clear();
            Messages.Clear();
            MessagesToMessageList.Clear();
            // Clearing Users raises UsersCollectionChanged, which empties UsersInMyGroup as well.
            Users.Clear();
            try
            {
                InitializeStorage();
                // Reads the stored own code now. Users is empty at this point, so OwnUserInfo
                // stays null until the user list arrives.
                InitializeOwnUserCodeFromStorage();
                // The largest message id in the local store is passed to the worker's constructor.
                var lastMessageId = Storage.GetMaxMessageId();

                ClientWorker = new MessageServiceClientWorker(lastMessageId);

                // The initial state is copied once and then kept current by
                // ClientWorkerPropertyChanged, which is attached next.
                IsConnected = ClientWorker.IsConnected;
                ClientWorker.PropertyChanged += ClientWorkerPropertyChanged;

                // Users was cleared above, so this check always passes here, and the entry built
                // from the ToAll resource strings becomes the first user on each start.
                if (Users.Count == 0)
                {
                    Users.Add(new ZalbeNex.Data.ClientMessages.UserViewInfo
                        {
                            Code = 0,
                            Login = Resources.MessageClientViewModel_MessageClientViewModel_ToAll,
                            Status = UserViewInfo.UserStatus.Free5,
                            Type = UserViewInfo.UserType.Terminal,
                            IsConnected = true,
                            Name = Resources.MessageClientViewModel_MessageClientViewModel_ToAll
                        });
                }
                // Stored tasks and messages are loaded before the add events are attached and the
                // worker is started. Both loaders clear their collections, so live items arriving
                // earlier would be wiped.
                InitializeTasksFromStorage(_beginTasksDateTime, _endTasksDateTime);


                InitializeMessagesFromStorage(_beginMessagesDateTime, _endMessagesDateTime);

                ClientWorker.OnAddMessage += ClientWorkerAddMessage;
                ClientWorker.OnAddOrUpdateTask += ClientWorkerAddOrUpdateTask;
                ClientWorker.OnGetUserList += ClientWorker_OnGetUserList;
                ClientWorker.OnGetOwnUserCode += ClientWorkerOnGetOwnUserCode;
                ClientWorker.Start();
            }
            catch (Exception ex)
            {
                // Failures are shown in a message box as well as logged, and every step after the
                // failing one is skipped.
                System.Windows.MessageBox.Show("При инициализации обработчика подключения к серверу возникла ошибка: " + ex, "Инициализация подключения к серверу", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Выполняется в момент когда был получен код пользователя из ScoutUserManager
        /// Код нужен для корректной работы с статусами прочтений
        /// </summary>
        /// <param name="userCode">код пользователя</param>
        private void ClientWorkerOnGetOwnUserCode(int userCode)
        {
            try
            {
                // The store write and the property change are run through the Dispatcher, as the
                // other list-changing handlers do, so views bound to OwnUserCode are updated on
                // its thread.
                Dispatcher.Invoke(new Action(() =>
                    {
                        Storage.SetOwnUserCode(userCode);
                        OwnUserCode = userCode;
                    }));


            }
            catch (Exception ex)
            {
                _logger.Error("ClientWorkerOnGetOwnUserCode Произошла ошибка: " + ex);
            }
        }
        /// <summary>
        /// Заполнение или обновление пользователей
        /// </summary>
        /// <param name="users"></param>
        private void ClientWorker_OnGetUserList(List<UserInfo> users)
        {
            // Merges the server's list into Users through the Dispatcher, matching each
            // UserInfo.Code against Id. An exception stops the rest of the batch.
            Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {

                        foreach (var user in users)
                        {
                            var viewUser = Users.FirstOrDefault(x => x.Id == user.Code);

                            if (viewUser == null)
                            {
                                // Type and Status are converted through their byte values, so the
                                // client enums must share numbering with the service enums. Adding
                                // to Users triggers UsersCollectionChanged.
                                viewUser = new UserViewInfo
                                    {
                                        Login = user.Login,
                                        Name = user.Name,
                                        Id = user.Code,
                                        Type = (UserViewInfo.UserType)(byte)user.Type,
                                        Status = (UserViewInfo.UserStatus)(byte)user.Status,
                                        IsConnected = user.IsConnected
                                    };

                                // Set here because OwnUserCode may already have been known before
                                // this user arrived.
                                if (viewUser.Id == OwnUserCode)
                                    OwnUserInfo = viewUser;

                                Users.Add(viewUser);
                            }
                            else
                                if ((byte) viewUser.Status != (byte) user.Status || viewUser.IsConnected != user.IsConnected ||
                                    viewUser.Name != user.Name)
                                {
                                    // Only Status, IsConnected and Name are refreshed for a known
                                    // user; a changed Login or Type is not taken over.
                                    viewUser.Status = (UserViewInfo.UserStatus) (byte) user.Status;
                                    viewUser.IsConnected = user.IsConnected;
                                    viewUser.Name = user.Name;
                                }
                            // Each user is written to storage whether or not anything changed.
                            Storage.Write(viewUser);
                        }
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("ClientWorker_OnGetUserList Произошла ошибка: " + ex);
                    }
                }));
        }

        /// <summary>
        /// Следит, за состоянием подключения к серверу
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientWorkerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                switch (e.PropertyName)
                {
                    case "IsConnected":
                        {
                            // ClientWorker is null after RemoveServiceWorker, and in that case the
                            // manager reports itself disconnected.
                            if (ClientWorker != null)
                                IsConnected = ClientWorker.IsConnected;
                            else
                                IsConnected = false;
                        }
                        break;
                    case "MainDbGuid":
                        {
                            // An empty local identifier is filled with the server's value. A
                            // different non-empty one causes the local database to be recreated; a
                            // matching one changes nothing.
                            if ((ClientWorker != null) && (ClientWorker.MainDbGuid != string.Empty))
                            {
                                if (Storage.BaseDbGuid == string.Empty)
                                {
                                    Storage.UpdateBaseDbIdentifikator(ClientWorker.MainDbGuid);
                                }
                                else
                                {
                                   if (Storage.BaseDbGuid != ClientWorker.MainDbGuid)
                                   {
                                       //Пересоздать БД
                                       Storage.RecreateDatabase();
                                   }
                                }
                            }
                        }
                        break;

                }
            }
            catch (Exception ex)
            {
                _logger.Error("ClientWorkerPropertyChanged Произошла ошибка: " + ex);
            }
        }

        /// <summary>
        /// Добавление или изменение таска 
        /// </summary>
        /// <param name="task">Задача</param>
        private void ClientWorkerAddOrUpdateTask(TaskInfo task)
        {
            // Данное свойство влияет на UI, поэтому его изменение должно быть в основном потоке
            Dispatcher.Invoke(new Action(() =>
                {
                    try
                    {
                        // A fresh view object is built from the server's task. Its Status goes
                        // through the byte value, so both TaskStatus enums must share numbering.
                        var taskView = new TaskViewInfo
                        {
                            Id = task.Code,
                            CreateDate = task.CreateDate,
                            Status = (TaskViewInfo.TaskStatus)(byte)task.Status,
                            Address = task.Address,
                            AddressLatitude = task.AddressLatitude,
                            AddressLongitude = task.AddressLongitude,
                            TaskDate = task.TaskDate
                        };
                        taskView.TaskWorkers.Clear();
                        // Worker codes are mapped to users already in Users. Codes with no
                        // matching user are dropped, so a task received before the user list shows
                        // fewer workers.
                        var users =
                            task.Workers.Select(code => Users.FirstOrDefault(x => x.Id == code)).Where(
                                user => user != null);
                        foreach (var user in users)
                        {
                            taskView.TaskWorkers.Add(user);

                        }

                        // An existing task is updated in place rather than replaced, so the
                        // instance held in Tasks and in MessageViewInfoWhithTask entries stays the
                        // same object.
                        var t = Tasks.FirstOrDefault(x => x.Id == task.Code);
                        if (t == null)
                        {
                            // A task not seen before is marked FullNew.
                            taskView.State = TaskState.FullNew;
                            Tasks.Add(taskView);
                        }
                        else
                        {
                            taskView.State = t.State;
                            taskView.UserCode = t.UserCode;
                            t.Address = taskView.Address;
                            t.AddressLatitude = taskView.AddressLatitude;
                            t.AddressLongitude = taskView.AddressLongitude;
                            t.CreateDate = taskView.CreateDate;
                            t.Id = taskView.Id;
                            // For an existing task, taskView.State was taken from the task above,
                            // so the read state the task had before is kept.
                            t.State = taskView.State;
                            t.Status = taskView.Status;
                            t.TaskDate = taskView.TaskDate;
                            // UserCode was taken from the existing task above, so it keeps its
                            // value.
                            t.UserCode = taskView.UserCode;
                            t.TaskWorkers.Clear();
                            foreach (var user in taskView.TaskWorkers)
                            {
                                t.TaskWorkers.Add(user);
                            }
                        }

                        // The fresh taskView is stored, not t. For an existing task it carries the
                        // state and UserCode held in memory.
                        Storage.Write(taskView);
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("ClientWorkerAddOrUpdateTask Произошла ошибка: " + ex);
                    }
                }));
        }

        /// <summary>
        /// Добавление сообщения
        /// </summary>
        /// <param name="message">Пришедшее сообщение</param>
        private void ClientWorkerAddMessage(MessageInfo message)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    // Every incoming message starts as New, and a null Text becomes an empty
                    // string.
                    var messageToStorage = new MessageViewInfo
                    {
                        Id = message.Code,
                        SenderCode = message.SenderCode,
                        ReceiverCode = message.ReceiverCode,
                        Text = message.Text ?? "",
                        Date = message.Date,
                        TaskId = message.TaskId,
                        Type = (MessageViewInfo.MessageType)(byte)message.Type,
                        Latitude = message.Latitude,
                        Longitude = message.Longitude,
                        Status = MessageStatus.New,
                        MessageAdditional = message.MessageAdditional
                    };
                    // Stays null for a hidden chat message, which then raises no OnMessageAdd.
                    MessageViewInfoWhithTask messageToInsert = null;
                    // Names are resolved against the current Users list, so users not yet received
                    // cannot be named.
                    messageToStorage.UpdateUserNames(Users);
                    var isTask = false;
                    // A non-zero TaskId routes the message to the first task in Tasks with that
                    // Id. If none is found, the message falls through to the chat path below as if
                    // it had no task.
                    if (message.TaskId != 0)
                    {
                        foreach (var task in Tasks)
                        {
                            if (task.Id == message.TaskId)
                            {
                                // The message is attached to the task whatever its type; the
                                // task's read state changes only for the four types below.
                                task.Messages.Add(messageToStorage);
                                switch (message.Type)
                                {
                                    case MessageType.MessageToDispatcher:
                                        {
                                            // Messages from the current user leave the task state
                                            // alone. With OwnUserCode 7, a message from sender 7
                                            // changes nothing and one from sender 12 sets
                                            // NewMessage; while OwnUserCode is 0, every such
                                            // message sets it.
                                            if (message.SenderCode != OwnUserCode || OwnUserCode == 0)
                                            {
                                                task.State = TaskState.NewMessage;
                                                Storage.Write(task);
                                            }
                                            break;
                                        }
                                    case MessageType.NewTask:
                                        {
                                            if (message.SenderCode != OwnUserCode || OwnUserCode == 0)
                                            {
                                                task.State = TaskState.FullNew;
                                                Storage.Write(task);
                                            }
                                            // Only NewTask messages of a known task join
                                            // MessagesToMessageList.
                                            MessagesToMessageList.Add(new MessageViewInfoWhithTask(messageToStorage, task));
                                            break;
                                        }
                                    case MessageType.TaskAdditional:
                                        {
                                            if (message.SenderCode != OwnUserCode || OwnUserCode == 0)
                                            {
                                                task.State = TaskState.FullNew;
                                                Storage.Write(task);
                                            }
                                            break;
                                        }
                                    case MessageType.UpdateTask:
                                        {

                                            if (message.SenderCode != OwnUserCode || OwnUserCode == 0)
                                            {
                                                task.State = TaskState.UpdateTask;
                                                Storage.Write(task);
                                            }
                                            break;
                                        }
                                }
                                // The break leaves the foreach, so at most one task receives the
                                // message.
                                isTask = true;
                                messageToInsert = new MessageViewInfoWhithTask(messageToStorage, task);
                                break;
                            }
                        }
                    }

                    if (!isTask)
                    {
                        // Hidden chat messages are added to no collection and raise no
                        // OnMessageAdd, but they are still written to storage below.
                        if (IsMessageShowToDispacher(messageToStorage))
                        {
                            // The current user's own chat messages are stored as already read;
                            // task messages keep New even when this user sent them.
                            if (messageToStorage.SenderCode == _ownUserCode && messageToStorage.Status == MessageStatus.New)
                                messageToStorage.Status = MessageStatus.Readed;
                            ChatMessages.Add(messageToStorage);
                            messageToInsert = new MessageViewInfoWhithTask(messageToStorage, null);
                            MessagesToMessageList.Add(messageToInsert);
                            InvokeOnMessageAdd(messageToInsert);
                        }
                    }
                    else
                    {
                        // Task messages raise OnMessageAdd whatever their type, although only
                        // NewTask ones were added to MessagesToMessageList.
                        InvokeOnMessageAdd(messageToInsert);
                    }
                    // Reached on the task, chat and hidden paths alike, so every processed message
                    // is stored.
                    Storage.Write(messageToStorage);

                    // Raised after the store write for every processed message, hidden ones
                    // included.
                    InvokeOnUpdateNewMessageState();
                }
                catch (Exception ex)
                {
                    _logger.Error("ClientWorkerAddMessage произошла ошибка: " + ex);
                }
            }));
        }

        /// <summary>
        /// Добавление и удаление пользователя из Группы
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UsersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Workers builds a new collection on each read, so raising this change is how views
            // pick up the new Users.
            OnPropertyChanged("Workers");
            var changedUsers = new List<UserViewInfo>();
            // Group members that have left Users are queued for removal first.
            changedUsers.AddRange(_usersInMyGroup.Where(u => !Users.Contains(u)));
            // The whole group is recalculated on every change. Users no longer in Users, your own
            // dispatcher entry and terminals that are not yours are collected for removal, and
            // all other users are added once.
            foreach (var user in Users)
            {
                switch(user.Type)
                {
                    case UserViewInfo.UserType.Dispatcher:
                        {
                            // With _ownUserCode 0 no dispatcher is excluded, since a user with Id
                            // 0 never counts as the current user's own entry.
                            if (user.Id != 0 && user.Id == _ownUserCode)
                            {
                                changedUsers.Add(user);
                                continue;
                            }
                            break;
                        }
                    case UserViewInfo.UserType.Terminal:
                        {
                            // A terminal entry with Id 0 is kept even when its Login is not in the
                            // terminal list.
                            if (user.Id != 0 && Terminals.FindBySerial(user.Login) == -1)
                            {
                                changedUsers.Add(user);
                                continue;
                            }
                            break;
                        }
                }
                // The Contains check keeps repeated recalculations from adding a member twice.
                if (!_usersInMyGroup.Contains(user))
                    _usersInMyGroup.Add(user);
            }
            // Removal happens after the loop; the Contains filter skips users that were queued but
            // were never in the group.
            foreach (var user in changedUsers.Where(user => _usersInMyGroup.Contains(user)))
            {
                _usersInMyGroup.Remove(user);
            }

            OnPropertyChanged("UsersInMyGroup");


        }
        #endregion

        #region Вспомогательные методы
        /// <summary>
        /// Изменяют признаки прочитанных сообщений
        /// </summary>
        public void MarkAllTasksAsReaded()
        {
            try
            {
                // Nothing is written when there are no tasks.
                if (Tasks == null || Tasks.Count == 0)
                    return;
                // The filter is lazy but only reads State, so setting State while iterating does
                // not alter the collection being enumerated.
                var newTasks = Tasks.Where(x => x.State != TaskState.Readed);
                foreach (var task in newTasks)
                {
                    task.State = TaskState.Readed;
                    // Tasks are persisted one at a time. An exception stops the loop and leaves
                    // the remaining tasks unread both in memory and in storage.
                    Storage.Write(task);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("MarkAllTasksAsReaded произошла ошибка: " + ex);
            }
        }
        /// <summary>
        /// Пометить все сообщения как прочитанные
        /// </summary>
        public void MarkAllMessagesAsReaded()
        {
            try
            {
                if (ChatMessages == null || ChatMessages.Count == 0)
                    return;
                // Only ChatMessages are marked; task messages and the rest of Messages keep their
                // status.
                var newMessages = ChatMessages.Where(x => x.Status != MessageStatus.Readed);
                foreach (var message in newMessages)
                {
                    message.Status = MessageStatus.Readed;
                    Storage.Write(message);
                }
                // Raised once after the loop, and only when there was at least one chat message.
                InvokeOnUpdateNewMessageState();
            }
            catch (Exception ex)
            {
                _logger.Error("MarkAllMessagesAsReaded произошла ошибка: " + ex);
            }
        }

        /// <summary>
        /// Отправляет сообщение на сервер
        /// </summary>
        /// <param name="message">Сообщение</param>
        public bool AddMessageToServer(MessageInfo message)
        {
            try
            {
                // Forwards to the worker. Before Start or after Stop, ClientWorker is null, and
                // the resulting exception is logged and reported as false.
                return ClientWorker.CreateMessage(message);
            }
            catch (Exception ex)
            {
                _logger.Error("AddMessageToServer произошла ошибка: " + ex);
                return false;
            }
        }

        /// <summary>
        /// Отправляет задачу на сервер
        /// </summary>
        /// <param name="task">Задача</param>
        /// <param name="message">Сообщение</param>
        /// <returns>Возвращает результат</returns>
        public bool AddTaskToServer(TaskInfo task, MessageInfo message)
        {
            try
            {
                // Same forwarding and failure handling as AddMessageToServer.
                return ClientWorker.CreateTask(task, message);
            }
            catch (Exception ex)
            {
                _logger.Error("AddTaskToServer произошла ошибка: " + ex);
                return false;
            }
        }

        /// <summary>
        /// Запись сообщения в локальное хранилище
        /// </summary>
        /// <param name="message">Сообщение</param>
        public void WriteMessageToStorage(MessageViewInfo message)
        {
            try
            {
                // Writes only to the local store; nothing is sent to the server.
                Storage.Write(message);
            }
            catch (Exception ex)
            {
                _logger.Error("WriteMessageToStorage произошла ошибка: " + ex);
            }
        }

        /// <summary>
        /// Установка статуса прочтения для задачи
        /// </summary>
        /// <param name="task">Задача</param>
        public void SetTaskReadState(TaskViewInfo task)
        {
            try
            {
                // Writes only when the state actually changes, so repeated calls leave storage
                // untouched.
                if (task.State != TaskState.Readed)
                {
                    task.State = TaskState.Readed;
                    Storage.Write(task);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("SetTaskReadState произошла ошибка: " + ex);
            }
        }

        /// <summary>
        /// Отправка статуса для задачи с идентификатором taskId
        /// </summary>
        /// <param name="taskId">Идентификатор задачи</param>
        /// <param name="taskStatus">Статус, кторый нужно проставить для задачи</param>
        /// <param name="messageInfo">Сообщение, которое необходимо отправить</param>
        /// <returns>Возвращает результат</returns>
        public bool SetTaskStatus(int taskId, TaskStatus taskStatus, MessageInfo messageInfo)
        {
            try
            {
                // Forwards to the worker and returns its result; any failure, including a missing
                // worker, is logged and returns false.
                return ClientWorker.SetTaskStatus(taskId, taskStatus, messageInfo);
            }
            catch (Exception ex)
            {
                _logger.Error("SetTaskReadSSetTaskStatustate произошла ошибка: " + ex);
                return false;
            }
        }
        /// <summary>
        /// Passes the task id, its new status, a message and the worker codes to the worker in one
        /// call; failures are logged and return false.
        /// </summary>
        public bool SetTaskToUsers(int taskId, TaskStatus taskStatus, MessageInfo messageInfo, ArrayOfInt workers)
        {
            try
            {
                return ClientWorker.SetTaskToUsers(taskId, taskStatus, messageInfo, workers);
            }
            catch (Exception ex)
            {
                _logger.Error("SetTaskReadSSetTaskStatustate произошла ошибка: " + ex);
                return false;
            }
        }

        /// <summary>
        /// События при уничтожении всего MessageClientManager
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Stop tears down the worker and the store. The Users handler is then detached, so
                // later changes to Users no longer affect the group list.
                Stop();
                Users.CollectionChanged -= UsersCollectionChanged;

            }
            catch (Exception ex)
            {
                _logger.Error("Dispose произошла ошибка: " + ex);
            }
        }
        #endregion
    }
}
