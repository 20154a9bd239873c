/*
 * Talks to the message service over WCF for one dispatcher profile. The constructor takes the
 * current profile from the IoC container and builds a plain-HTTP client for its host and the
 * configured port. Login then stores the identity string that every other call sends with its
 * request; until Login runs, that identity is null. Each public method forwards to the generated
 * proxy and turns failures into a logged null or false. MessageServiceClientWorker reads that as a
 * lost session and logs in again. Dispose aborts the proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Unity;
using NLog;
using Scout.Common.Libraries.MicrosoftUnity;
using ZalbeNex.Data;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.MessageServiceClient.ScoutMessageService;
using ScoutServer.MessageCompressor;

namespace ZalbeNex.MessageServiceClient
{
    /// <summary>
    /// Собственный класс клиента, выполняющий вход в сервис,
    /// при последующих обращениях используется личный идентификатор для определения профиля обратившегося
    /// Добавляет в сервис задания и сообщения.
    /// </summary>
    public class MessageServiceClient : IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Идентификатор,уникально определяющий
        /// обратившегося к сервису
        /// </summary>
        private string _identity;

        /// <summary>
        /// Класс-обертка сервиса.
        /// </summary>
        private readonly ScoutMessageServiceClient _service;

        /// <summary>
        /// Штатный логгер NLog.
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region Private Properties

        /// <summary>
        /// Профиль аккаунта (доступные подключения).
        /// </summary>
        private IReplicatorOptionsProfile Profile { get; set; }

        #endregion

        #region Constructors

        public MessageServiceClient()
        {
            var trackDispatcherExplorer = IoC.Container.Resolve<IPluginHost>();
            ServiceSettings serviceSettings = IoC.Container.Resolve<IConfig>().ServiceSettings;
            //для старта необходимо ввести адрес, на котором запущен сервис и данные пользователя.
            Profile = trackDispatcherExplorer.CurrentProfile;
            // Without a current profile there is no host, login or password to use, so
            // construction fails before any proxy exists.
            if (Profile == null)
            {
                throw new InvalidOperationException();
            }
            string url = string.Format("http://{0}:{1}/ScoutServer.Services/ScoutMessageService", Profile.Host, serviceSettings.ScoutMessageServicePort);
            EndpointAddress address = new EndpointAddress(url);
            
            ICollection<BindingElement> bindingElements = new List<BindingElement>();
            HttpTransportBindingElement bindingElement = new HttpTransportBindingElement();
            //добавляем к кодированию механизм сжатия
            GZipMessageEncodingBindingElement gZipMessageEncoding = new GZipMessageEncodingBindingElement();
            bindingElements.Add(gZipMessageEncoding);
            bindingElements.Add(bindingElement);
            // Security is off, so the login and password travel as plain HTTP. In buffered mode
            // WCF needs MaxBufferSize equal to MaxReceivedMessageSize, so both are raised to
            // Int32.MaxValue together to allow large lists. Every timeout is two minutes.
            BasicHttpBinding binding = new BasicHttpBinding(BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = Int32.MaxValue,
                MaxBufferSize = Int32.MaxValue,
                TransferMode = TransferMode.Buffered,
                CloseTimeout = TimeSpan.FromMinutes(2),
                OpenTimeout = TimeSpan.FromMinutes(2),
                ReceiveTimeout = TimeSpan.FromMinutes(2),
                SendTimeout = TimeSpan.FromMinutes(2),
            }
            ;
            // The proxy is created once here and reused by every call. Nothing in this class
            // reopens it after a fault; it is only aborted in Dispose.
            _service = new ScoutMessageServiceClient(binding, address);
        }

        #endregion

        #region Public Methods

 /// <summary>
        /// Получает список заданий от сервера.
        /// </summary>
        public List<TaskInfo> GetTasks(DateTime dateFrom, DateTime dateTo)
        {
            try
            {
                TaskInfo[] messages = _service.GetTasks(dateFrom, dateTo, _identity);
                // A null array stays null, so a null result means either no answer or a failure.
                // An empty array gives an empty list.
                return messages == null ? null : messages.ToList();
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось получить актуальные задания с сервера FaultException: {0}", e.Reason);
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось получить актуальные задания с сервера Exception: {0}", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Получает информацию о задании от сервера.
        /// </summary>
        public TaskInfo GetTask(int taskId)
        {
            try
            {
                // Whatever the service gives is returned as is, which may be null; the worker
                // skips the task event for a null task.
                return _service.GetTaskByCode(taskId, _identity);
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось получить информацию о задаче с сервера FaultException: {0}", e.Reason);
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось получить информацию о задаче с сервера Exception: {0}", ex.Message);
                return null;
            }
        }


        /// <summary>
        /// Авторизуется на сервере.
        /// </summary>
        public bool Login()
        {
            try
            {
                    // Success is any identity other than the empty string. The identity is stored
                    // even when it is empty, and that value is then sent by every later call until
                    // the next Login.
                    _identity = _service.Login(UserType.Dispatcher, Profile.Login, Profile.Password);
                    return _identity != string.Empty;
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось залогиниться на сервер FaultException: {0}", e.Reason);
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось залогиниться на сервер Exception: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The worker passes the highest message code it has already handled and moves it forward
        /// after each batch. A null result makes the worker log in again.
        /// </summary>
        public List<MessageInfo> GetMessages(int lastMessageCode)
        {
            try
            {
                MessageInfo[] messages = _service.GetMessagesByCode(lastMessageCode, _identity);
                return messages == null ? null : messages.ToList();
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось получить сообщения с сервера FaultException: {0}", e.Reason);
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось получить сообщения с сервера Exception: {0}", ex.Message);
                return null;
            }
        }

        public List<UserInfo> GetUsers()
        {
            try
            {
                UserInfo[] messages = _service.GetContactList(_identity);
                return messages == null ? null : messages.ToList();
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось получить сообщения с сервера FaultException: {0}", e.Reason);
                // Unlike the other methods, a service fault is logged and rethrown to the caller.
                // The worker's polling loop catches it in its general handler, leaves its counter
                // at zero or below, and retries the poll a second later.
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось получить сообщения с сервера Exception: {0}", ex.Message);
                // Any other exception still gives null, which the worker treats as no user list
                // for this round.
                return null;
            }
        }

        /// <summary>
        /// Добавляет задание на сервер.
        /// </summary>
        public bool AddTask(TaskInfo task, MessageInfo message)
        {
            try
            {
                // A false from the service and a caught failure both return false, so CreateTask
                // in the worker cannot tell them apart and retries once after a new login.
                return _service.AddTask(task, message, _identity);
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось создать задание FaultException: {0}", e.Reason);
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось создать задание Exception: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Устанавливает статус задания на сервере.
        /// </summary>
        public bool SetTaskStatus(int id, TaskStatus status, MessageInfo message)
        {
            try
            {
                // The worker forwards this call without a retry, so a lapsed session reaches its
                // caller as false.
                return _service.SetTaskState(id, status, message, _identity);
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось создать задание FaultException: {0}", e.Reason);
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось создать задание Exception: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Назначает задание пользователям на сервере.
        /// </summary>
        public bool SetTaskToUsers(int id, TaskStatus status, MessageInfo message, ArrayOfInt workers)
        {
            try
            {
                // workers carries the user codes to assign. As with SetTaskStatus, the worker
                // makes no retry after a new login.
                return _service.SetTaskToUser(id, status, message, workers, _identity);
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось создать задание FaultException: {0}", e.Reason);
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось создать задание Exception: {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Добавляет сообщения на сервер.
        /// </summary>
        public bool AddMessage(MessageInfo message)
        {
            try
            {
                // The service takes a batch, so the single message is wrapped in a one-element
                // array.
                return _service.AddMessage(new[] { message }, _identity);
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось создать сообщение FaultException: {0}", e.Reason);
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось создать сообщение Exception: {0}", ex.Message);
                return false;
            }
        }


        /// <summary>
        /// Получает информацию о своей записи на сервере.
        /// </summary>
        public UserInfo GetOwnUser()
        {
            try
            {
                // A null result, whether from the service or from a failure, makes the worker log
                // in again and ask once more.
                return _service.GetOwnUser(_identity);
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось получить информацию о собственном пользователе FaultException: {0}", e.Reason);
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось информацию о собственном пользователе Exception: {0}", ex.Message);
                return null;
            }
        }

        public string GetMainDbGuid()
        {
            try
            {
                // The worker asks for this only after a successful login, and only when it holds
                // no value yet.
                return _service.GetDbGuid(_identity);
            }
            catch (FaultException e)
            {
                _logger.Error("Не удалось получить Guid БД на сервере FaultException: {0}", e.Reason);
                return null;
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось информацию Guid БД на сервере Exception: {0}", ex.Message);
                return null;
            }
        }



        /// <summary>
        /// Освобождает ресурсы, занятые клиентом.
        /// </summary>
        public void Dispose()
        {
            if (_service == null)
            {
                return;
            }
            // Abort drops the channel at once instead of a graceful Close, so it neither waits on
            // nor throws from a faulted connection. Calls still running on the worker thread then
            // fail inside their own handlers and are logged there.
            _service.Abort();
        }

        #endregion
    }
}
