/*
 * Polls a message service on its own thread and turns the results into events. Start launches a
 * loop that logs in once, fetches the main database GUID if none is set, and then, about every two
 * seconds, fetches the own user (until known), the user list, and messages newer than
 * `_lastMessageCode`. It raises task and message events for that batch and advances
 * `_lastMessageCode` to the batch's highest code. `CreateTask`, `CreateMessage` and `GetOwnUser`
 * share one pattern: when the first call returns false or null, they log in again and retry
 * exactly once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Threading;

using NLog;
using ZalbeNex.MessageServiceClient.ScoutMessageService;

namespace ZalbeNex.MessageServiceClient
{
    public class MessageServiceClientWorker : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Number of one-second ticks between polls of the service.
        /// </summary>
        private const int TimeOut = 2;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly MessageServiceClient _serviceClient;

        private bool _disposed;
        private bool _isStarted;

        /// <summary>
        /// Highest message code already handled; only messages after it are requested.
        /// </summary>
        private int _lastMessageCode;
        /// <summary>
        /// Empty means the GUID has not been fetched yet.
        /// </summary>
        private string _mainDbGuid = string.Empty;
        private bool _isConnected;

        public UserInfo OwnUser { get; set; }

        public string MainDbGuid
        {
            get
            {
                return _mainDbGuid;
            }
            set
            {
                _mainDbGuid = value;
                OnProperyChanged("MainDbGuid");
            }
        }
        
        public List<UserInfo> Users { get; private set; }

        public bool IsConnected
        {
            get
            {
                return _isConnected;
            }

            private set
            {
                _isConnected = value;
                OnProperyChanged("IsConnected");
            }
        }

        public event GetOwnUserCodeDelegate OnGetOwnUserCode;
        public event AddTaskDelegate OnAddOrUpdateTask;
        public event AddMessageDelegate OnAddMessage;

        public event GetUserList OnGetUserList;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnProperyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void InvokeOnGetOwnUserCode(int userCode)
        {
            if (OnGetOwnUserCode != null)
            {
                OnGetOwnUserCode(userCode);
            }
        }

        public void InvokeAddMessage(MessageInfo message)
        {
            if (OnAddMessage != null)
            {
                OnAddMessage(message);
            }
        }

        private void InvokeAddOrUpdateTask(TaskInfo task)
        {
            if (OnAddOrUpdateTask != null)
            {
                OnAddOrUpdateTask(task);
            }
        }

        private void InvokeGetUserList(List<UserInfo> users)
        {
            if (OnGetUserList != null)
            {
                OnGetUserList(users);
            }
        }

        /// <summary>
        /// `lastMessageCode` lets a caller resume after messages it already has; pass 0 or a known
        /// code.
        /// </summary>
        public MessageServiceClientWorker(int lastMessageCode)
        {
            _serviceClient = new MessageServiceClient();
            _disposed = false;
            _lastMessageCode = lastMessageCode;
            Users = new List<UserInfo>();
        }

        public void Start()
        {
            _isStarted = true;
            var watchThread = new Thread(MainWorkThread);
            watchThread.Start();
        }

        public void Stop()
        {
            _isStarted = false;
        }

        private void MainWorkThread()
        {
            // Login happens once, on the worker thread, before polling begins.
            IsConnected = _serviceClient.Login();

            // Only fetched when empty, so a GUID assigned before Start is kept.
            if (IsConnected && MainDbGuid == string.Empty)
            {
                MainDbGuid = _serviceClient.GetMainDbGuid();
            }

            // Trace: `i` starts at 2, so the first poll runs after two one-second sleeps. After a
            // successful poll `i` is reset to 2, giving a poll roughly every two seconds.
            var i = TimeOut;
            while (_isStarted)
            {
                if (i <= 0)
                {
                    try
                    {
                        if (OwnUser == null)
                        {
                            GetOwnUser();
                        }
                        var users = _serviceClient.GetUsers();
                        if (users != null)
                        {
                            InvokeGetUserList(users);
                        }

                        var messages = _serviceClient.GetMessages(_lastMessageCode);
                        // A null result is taken as a lost session. The worker logs in again and
                        // waits. `continue` skips both the decrement and the reset, so `i` stays
                        // at or below zero and the next pass polls at once.
                        if (messages == null)
                        {
                            IsConnected = _serviceClient.Login();
                            Thread.Sleep(1000);
                            continue;
                        }
                        if (messages.Count > 0)
                        {
                            // Example: codes 5, 7, 6 set `_lastMessageCode` to 7, so the next
                            // request starts after 7.
                            _lastMessageCode = messages.Max(x => x.Code);
                            foreach (var m in messages)
                            {
                                // A `TaskId` of 0 means no task. The task event fires before its
                                // message's event.
                                if (m.TaskId != 0)
                                {
                                    var task = _serviceClient.GetTask(m.TaskId);
                                    if (task != null)
                                    {
                                        InvokeAddOrUpdateTask(task);
                                    }
                                }
                                InvokeAddMessage(m);
                            }
                        }
                        i = TimeOut;
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("Ошибка в основном рабочем цикле Exception: {0}", ex.Message);
                    }
                }
                Thread.Sleep(1000);
                i--;

                // With no message subscriber the worker disposes itself; Dispose calls Stop, which
                // ends the loop at its next check.
                if (OnAddMessage == null)
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// Stamps the message with the own user's code when it is known. On a false result it
        /// re-logs in and retries once.
        /// </summary>
        public bool CreateTask(TaskInfo task, MessageInfo message)
        {
            if (OwnUser == null)
            {
                GetOwnUser();
            }
            if (OwnUser != null)
            {
                message.SenderCode = OwnUser.Code;
            }
            var result = _serviceClient.AddTask(task, message);
            if (result == false)
            {
                _serviceClient.Login();
                result = _serviceClient.AddTask(task, message);   
            }
            return result;
        }

        /// <summary>
        /// Passes straight through with no re-login retry, unlike `CreateTask` and `CreateMessage`.
        /// </summary>
        public bool SetTaskStatus(int id, TaskStatus status, MessageInfo message)
        {
            return _serviceClient.SetTaskStatus(id, status, message);
        }

        public bool SetTaskToUsers(int id, TaskStatus status, MessageInfo message, ArrayOfInt workers)
        {
            return _serviceClient.SetTaskToUsers(id, status, message, workers);
        }

        public bool CreateMessage(MessageInfo message)
        {
            var result = _serviceClient.AddMessage(message);
            if (result == false)
            {
                _serviceClient.Login();
                result = _serviceClient.AddMessage(message);
            }
            return result;
        }

        /// <summary>
        /// `OwnUser` is overwritten even when both attempts return null. The user-code event fires
        /// only for a non-null user.
        /// </summary>
        public UserInfo GetOwnUser()
        {
            var ownUser = _serviceClient.GetOwnUser();
            if (ownUser == null)
            {
                _serviceClient.Login();
                ownUser = _serviceClient.GetOwnUser();
            }
            OwnUser = ownUser;
            if (OwnUser != null)
            {
                InvokeOnGetOwnUserCode(OwnUser.Code);
            }
            return ownUser;
        }

        /// <summary>
        /// Stop and the `IsConnected` reset run on every call. The service client is disposed only
        /// on the first call.
        /// </summary>
        public void Dispose()
        {
            Stop();
            IsConnected = false;
            if (_disposed)
                return;
            _serviceClient.Dispose();
            _disposed = true;
        }
    }
}
