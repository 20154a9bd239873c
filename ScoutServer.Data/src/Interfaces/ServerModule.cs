/*
 * Base class for server modules that keeps on/off and stop flags for derived classes to act on.
 * Start and Stop only switch Enabled, and Shutdown only raises the protected _shutdown flag.
 * Handle is an empty virtual hook that subclasses override with their own work. Init ignores its
 * argument, and the host is assigned through ServerHost instead.
 */
using System.Threading;
using ScoutServer.Data;

namespace ScoutServer.Data.Interfaces
{
    /// <summary>
    /// модуль сервера
    /// </summary>
    public abstract class ServerModule : IServerModule
    {
        #region IServerModule Members

        /// <summary>
        /// флаг остановки нити
        /// </summary>
        protected bool _shutdown;

        /// <summary>
        /// признак включения
        /// </summary>
        private bool _enabled;
        public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }

        /// <summary>
        /// работает нить
        /// </summary>
        private bool isAlive;
        public bool IsAlive
        {
            get { return isAlive; }
        }

        /// <summary>
        /// инициализация модуля 
        /// </summary>
        public void Init(IServer host1)
        {
        }

        /// <summary>
        /// запуск модуля
        /// </summary>
        public void Start()
        {            
            // Enabled and _shutdown are independent: Stop clears Enabled without requesting
            // shutdown, and Start does not clear _shutdown.
            _enabled = true;            
        }

        /// <summary>
        /// остановка модуля
        /// </summary>
        public void Stop()
        {
            _enabled = false;            
        }

        public void Shutdown()
        {
            // Only raises the flag and waits for no thread, so a derived loop has to check
            // _shutdown itself to end.
            _shutdown = true;            
        }

        private readonly Thread _workThread;
        public Thread WorkThread
        {
            get { return _workThread; }
        }

        private IServer _host;
        public IServer ServerHost
        {
            get { return _host; }
            set { _host = value; }
        }

        /// <summary>
        /// The default does nothing, so a module that does not override it has no work.
        /// </summary>
        public virtual void Handle()
        {            
        }

        #endregion
    }
}
