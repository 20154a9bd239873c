/*
 * Holds the per-connection state of a device's TCP session: the socket, the handler and thread
 * that serve it, a receive buffer with its byte count, and a timeout timer plus an event used to
 * signal reception. The timer's Elapsed handler closes the socket and sets RxByteEvent, so a
 * thread waiting on the event wakes even when no bytes arrive. CheckDataAvailable is a separate
 * polling path that uses OldDateTime and Timeout to detect silence.
 */
using System;
using System.Net.Sockets;
using System.Net;
using ScoutServer.Terminals;
using System.Timers;
using System.Threading;

namespace ScoutServer.Data.Terminals
{
    /// <summary>
    /// Класс соединения терминала с сервером
    /// </summary>
    public class TerminalServerConnection
    {
        #region Public Properties

        /// <summary>
        /// Поток обработки соединения
        /// </summary>
        public Thread HandleThread
        {
            get;
            set;
        } // HandleThread


        public DeviceServerConectionHandller ConnectionHandlerMethod
        {
            get;
            set;
        } // ConnectionHandlerMethod


        public TcpClient TcpClient
        {
            get;
            set;
        }


        /// <summary>
        /// IP-адрес подключения
        /// </summary>
        private IPAddress _ipAddress = IPAddress.None;
        public IPAddress IpAddress
        {
            get { return _ipAddress; } 
            set { _ipAddress = value; }
        } // IpAddress

        #region RX

        /// <summary>
        /// Таймер для ожидания приема байтов 
        /// от устройства
        /// </summary>
        public System.Timers.Timer RxTimeoutTimer
        {
            get;
            set;
        }


        public ManualResetEvent RxByteEvent
        {
            get;
            set;
        }


        /// <summary>
        /// Буфер для записи полученных
        /// байтов от устройства
        /// </summary>
        public byte[] RxBuffer
        {
            get;
            set;
        }


        public int RxCount
        {
            get;
            set;
        }

        #endregion


        #region TYPE_SERVER
        /// <summary>
        /// Дата и время подключения клиента к серверу
        /// </summary>
        public DateTime ConnectDateTime
        {
            get;
            set;
        }


        public TimeSpan Timeout
        {
            get;
            set;
        }


        public DateTime OldDateTime
        {
            get;
            set;
        }
        #endregion

        #endregion


        #region Constructors

        /// <summary>
        /// Конструктор с двумя параметрами
        /// </summary>
        /// <param name="handler">Метод обработки данных (приема)</param>
        /// <param name="client">Клиент для передачи данных</param>
        public TerminalServerConnection(DeviceServerConectionHandller handler, TcpClient client)
        {         
            ConnectionHandlerMethod = handler;
            TcpClient = client;
            // The 40000 ms interval is only configured here; a System.Timers.Timer starts
            // disabled, so it must be started elsewhere before it can fire.
            RxTimeoutTimer = new System.Timers.Timer(40000);
            RxTimeoutTimer.Elapsed += new ElapsedEventHandler(RxTimeoutTimerElapsed);
            RxByteEvent = new ManualResetEvent(false);
            // The receive buffer is a fixed 2048 bytes and starts empty with RxCount at 0.
            RxBuffer = new byte[2048];
            RxCount = 0; 
        }


        /// <summary>
        /// On timeout the socket is closed and RxCount is reset before the event is set, so a
        /// waiter that wakes sees a zero count rather than a partial one.
        /// </summary>
        void RxTimeoutTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (TcpClient != null)
            {
                TcpClient.Close();
            }
            RxCount = 0;
            RxByteEvent.Set();
        }

        #endregion

        /// <summary>
        /// Closes only the underlying socket and leaves the TcpClient object itself open. It does
        /// nothing when either of them is null.
        /// </summary>
        public void Close()
        {
            if (TcpClient != null && TcpClient.Client != null)
            {
                TcpClient.Client.Close();
            }
        }

        /// <summary>
        /// Returns 1 when bytes are waiting and refreshes OldDateTime. Returns -1 when nothing has
        /// been seen for longer than Timeout, and 0 otherwise, including when disconnected.
        /// OldDateTime and Timeout must be set before polling: with OldDateTime at its default the
        /// elapsed span is huge, so the first empty poll returns -1.
        /// </summary>
        public int CheckDataAvailable()
        {
            if (!TcpClient.Connected)
            {
                return 0;
            }


            if (TcpClient.GetStream().DataAvailable)
            {
                OldDateTime = DateTime.Now;
                return 1;
            }


            if ((DateTime.Now - OldDateTime) > Timeout)
            {
                return -1;
            }


            return 0;
        }

    }
}
