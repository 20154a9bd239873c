using System;
using System.ComponentModel;
using System.Net.Sockets;

namespace CytaNex.ProxyClient
{
	/// <summary>
	/// Implements properties and methods defined in the IProxyClient interface.
	/// </summary>
	public abstract class ProxyClientBase : IProxyClient
	{
		// Default send and receive timeouts.
		private const int defaultReceiveTimeout = 60000;
		/// <summary>
		/// Both timeouts are in milliseconds, so 60000 is one minute.
		/// </summary>
		private const int defaultSendTimeout    = 60000;

		/// <summary>
		/// Occurs when an asynchronous connect operation completes.
		/// </summary>
		public event ConnectCompletedEventHandler ConnectCompleted;

		// Instance variables.
		private ISynchronizeInvoke synchronizingObject;
		private int receiveTimeout;
		private int sendTimeout;
		private string proxyAddress;
		private int proxyPort;

		/// <summary>
		/// Initializes an instance of the ProxyClientBase class.
		/// </summary>
		/// <param name="proxyAddress">The address where the proxy server is located.</param>
		/// <param name="proxyPort">The port where the proxy server is listening.</param>
		protected ProxyClientBase(string proxyAddress, int proxyPort)
		{
			// Values set later through the properties take effect only for TcpClients created
			// after the change.
			this.sendTimeout    = defaultSendTimeout;
			this.receiveTimeout = defaultReceiveTimeout;
			this.proxyAddress   = proxyAddress;
			this.proxyPort      = proxyPort;
		}

		/// <summary>
		/// Begins an asynchronous call to the Connect method.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server,
		/// specify null if a user name is not required.</param>
		/// <param name="password">The password required for authentication by the proxy server,
		/// specify null if a password is not required.</param>
		/// <returns>An IAsyncResult instance that represents the asynchronous operation.</returns>
		public IAsyncResult BeginConnect(string serverAddress, int serverPort, string userName, string password)
		{
			// A null state object goes to the fuller overload, which raises ConnectCompleted when
			// the connect finishes.
			return this.BeginConnect(serverAddress, serverPort, userName, password, null);
		}

		/// <summary>
		/// Begins an asynchronous call to the Connect method.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server,
		/// specify null if a user name is not required.</param>
		/// <param name="password">The password required for authentication by the proxy server,
		/// specify null if a password is not required.</param>
		/// <param name="stateObject">Any object that you want to make available to the asynchronous
		/// callback method that is specifed in the asyncCallback parameter.</param>
		/// <returns>An IAsyncResult instance that represents the asynchronous operation.</returns>
		public IAsyncResult BeginConnect(string serverAddress, int serverPort, string userName, string password, object stateObject)
		{
			// With this overload, completion is reported through the ConnectCompleted event and
			// not through a callback given by the caller.
			return this.BeginConnect(serverAddress, serverPort, userName, password, stateObject, 
				new AsyncCallback(ConnectAsyncCallback));
		}

		/// <summary>
		/// Begins an asynchronous call to the Connect method.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server,
		/// specify null if a user name is not required.</param>
		/// <param name="password">The password required for authentication by the proxy server,
		/// specify null if a password is not required.</param>
		/// <param name="stateObject">Any object that you want to make available to the asynchronous
		/// callback method that is specifed in the asyncCallback parameter.</param>
		/// <param name="asyncCallback">A delegate to the callback method to be invoked when the 
		/// asynchronous operation is completed.</param>
		/// <returns>An IAsyncResult instance that represents the asynchronous operation.</returns>
		public IAsyncResult BeginConnect(string serverAddress, int serverPort, string userName, string password, object stateObject, AsyncCallback asyncCallback)
		{
			// The delegate is bound to the virtual Connect, so the derived class's proxy handshake
			// runs on the thread pool.
			ConnectCallback connectCallback = new ConnectCallback(this.Connect);

			// EndConnect reads this delegate back from the result, so the IAsyncResult must come
			// from this method.
			return connectCallback.BeginInvoke(serverAddress, serverPort, userName, password, asyncCallback, stateObject);
		}

		/// <summary>
		/// Connects to a destination server via the proxy server.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server,
		/// specify null if a user name is not required.</param>
		/// <param name="password">The password required for authentication by the proxy server,
		/// specify null if a password is not required.</param>
		/// <returns>A TcpClient instance connected to the destination server via the proxy server.</returns>
		public virtual TcpClient Connect (string serverAddress, int serverPort, string userName, string password)
		{
			// Here Connect only opens the TCP link to the proxy; derived classes override it and
			// run the protocol handshake over this socket.
			TcpClient tcpClient = null;

			try
			{
				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.Trace("Connecting to: " + serverAddress + ":" + serverPort);
					Proxy.Trace("Send timeout: " + sendTimeout);
					Proxy.Trace("Receive timeout: " + receiveTimeout);
				}

				// Create the TCP client used to connect to the proxy server.
				tcpClient = new TcpClient();
				tcpClient.SendTimeout    = this.sendTimeout;
				tcpClient.ReceiveTimeout = this.receiveTimeout;
				// Linger time is in seconds and is taken from the send timeout; 60000 ms gives 60
				// s. A send timeout under 1000 gives 0, which resets the connection on close.
				tcpClient.LingerState    = new LingerOption(true, this.sendTimeout / 1000);
				// Turns off Nagle so small handshake messages are sent at once.
				tcpClient.NoDelay        = true;

				// Connect to the proxy server.
				tcpClient.Connect(Proxy.ResolveAddress(this.proxyAddress, this.proxyPort));
			}
			catch(Exception ex)
			{
				// Closed here so a failed connect does not leak the socket.
				if (tcpClient != null)
				{
					tcpClient.Close();
				}

				string errorMessage = "An error occurred connecting to the proxy server.";
				throw new ProxyException(errorMessage, ex);
			}

			return tcpClient;
		}

		/// <summary>
		/// The callback method that is invoked when a asynchronous connection operation
		/// has completed.
		/// </summary>
		/// <param name="asyncResult">An IAsyncResult instance that represents the asynchronous operation.</param>
		private void ConnectAsyncCallback(IAsyncResult asyncResult)
		{
			// Raise the ConnectCompleted event.
			this.OnConnectCompleted(asyncResult);
		}

		/// <summary>
		/// Ends a pending asynchronous call to the Connect method.
		/// </summary>
		/// <param name="asyncResult">The reference to the asynchronous request.</param>
		public TcpClient EndConnect (IAsyncResult asyncResult)
		{
			// Works only for results from delegate BeginInvoke; any other IAsyncResult makes the
			// cast throw.
			ConnectCallback connectDelegate = (ConnectCallback)((System.Runtime.Remoting.Messaging.AsyncResult)asyncResult).AsyncDelegate;
			
			// Call EndInvoke to get the return value.
			return connectDelegate.EndInvoke(asyncResult);
		}

		/// <summary>
		/// Raises the ConnectCompleted event when the asynchronous connect
		/// operation has completed.
		/// </summary>
		/// <param name="asyncResult">An IAsyncResult instance that represents the asynchronous operation.</param>
		private void OnConnectCompleted(IAsyncResult asyncResult)
		{
			// Fire the ConnectCompleted event.
			if (ConnectCompleted != null)
			{
				// With a synchronizing object, such as a form, handlers run on its thread without
				// blocking the worker; otherwise they run on the thread pool thread.
				if (synchronizingObject != null)
				{
					synchronizingObject.BeginInvoke(ConnectCompleted,
						new object[]{this, new ConnectCompletedEventArgs(asyncResult)});
				}
				else
				{
					// Exceptions from Connect do not come up here; they are thrown when the
					// handler calls EndConnect.
					ConnectCompleted(this, new ConnectCompletedEventArgs(asyncResult));
				}
			}	
		}

		// Property getters/setters.

		public int ReceiveTimeout
		{
			get{return receiveTimeout;}
			set{receiveTimeout = value;}
		}

		public int SendTimeout
		{
			get{return sendTimeout;}
			set{sendTimeout = value;}
		}

		public ISynchronizeInvoke SynchronizingObject
		{
			get{return synchronizingObject;}
			set{synchronizingObject = value;}
		}

		/// <summary>
		/// Represents the method that will handle the BeginConnect and EndConnect
		/// asynchronous methods.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server,
		/// specify null if a user name is not required.</param>
		/// <param name="password">The password required for authentication by the proxy server,
		/// specify null if a password is not required.</param>
		private delegate TcpClient ConnectCallback(
			string serverAddress, 
			int serverPort, 
			string userName, 
			string password);
	}
}
