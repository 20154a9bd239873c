using System;
using System.Net.Sockets;

namespace CytaNex.ProxyClient.Socks4
{
	/// <summary>
	/// SOCKS 4 proxy client. Connects to an external SOCKS 4 proxy server and 
	/// instructs the proxy server to connect to the specified destination server.
	/// The client then passes data back and forth between the local system and
	/// the destination server.
	/// </summary>
	public class Socks4Client : ProxyClientBase
	{
		// The default TCP port on which SOCKS 4 proxies listen.
		private const int defaultProxyPort = 1080;

		// The maximum return buffer size allocated when trying to
		// connect to a SOCKS 4 proxy server.
		private const int maximumResponseLength = 1024;

		// Flags whether to connect to a SOCKS 4A server.
		private bool isSocks4A;

		/// <summary>
		/// Initializes an instance of the Socks4Client class.
		/// </summary>
		/// <param name="proxyAddress">The address where the proxy server is located.</param>
		public Socks4Client(string proxyAddress) : this(proxyAddress, defaultProxyPort)
		{}

		/// <summary>
		/// Initializes an instance of the Socks4Client class.
		/// </summary>
		/// <param name="proxyAddress">The address where the proxy server is located.</param>
		/// <param name="proxyPort">The port where the proxy server is listening.</param>
		public Socks4Client(string proxyAddress, int proxyPort) : this(proxyAddress, proxyPort, false)
		{}

		/// <summary>
		/// Initializes an instance of the Socks4Client class.
		/// </summary>
		/// <param name="proxyAddress">The address where the proxy server is located.</param>
		/// <param name="proxyPort">The port where the proxy server is listening.</param>
		/// <param name="isSocks4A">True to communicate with a SOCKS 4A proxy server,
		/// false otherwise.</param>
		public Socks4Client(string proxyAddress, int proxyPort, bool isSocks4A) : base(proxyAddress, proxyPort)
		{
			this.isSocks4A = isSocks4A;
		}

		/// <summary>
		/// Connects to a destination server via the proxy server.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <returns>A TcpClient instance connected to the destination server via the proxy server.</returns>
		public TcpClient Connect (string serverAddress, int serverPort)
		{
			// Goes on with no user name, which ToByteArray writes as an empty name followed by the
			// terminator.
			return this.Connect(serverAddress, serverPort, null);
		}

		/// <summary>
		/// Connects to a destination server via the proxy server.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <param name="userName">The user id of the user at the client (see RFC 1413 for more details),
		/// or null if the proxy server does not require authentication.</param>
		/// <returns>A TcpClient instance connected to the destination server via the proxy server.</returns>
		public TcpClient Connect (string serverAddress, int serverPort, string userName)
		{
			// The password is always null; SOCKS 4 carries only a user id.
			return this.Connect(serverAddress, serverPort, userName, null);
		}

		/// <summary>
		/// Connects to a destination server via the proxy server.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <param name="userName">The user id of the user at the client (see RFC 1413 for more details),
		/// or null if the proxy server does not require authentication.</param>
		/// <param name="password">Not used in the SOCKS 4 and 4A protocols</param>
		/// <returns>A TcpClient instance connected to the destination server via the proxy server.</returns>
		public override TcpClient Connect(string serverAddress, int serverPort, string userName, string password)
		{
			TcpClient tcpClient = null;

			try
			{
				// Obtain the base-class created proxy client.
				tcpClient = base.Connect(serverAddress, serverPort, userName, password);
				
				// Submit the connect command to the proxy server.
				this.SendSocksConnectCommand(tcpClient, serverAddress, serverPort, userName);

				// Receive the result of the connect command.
				this.ReceiveSocksConnectReply(tcpClient);

				return tcpClient;
			}
			catch(Exception ex)
			{       
				// Closes the socket after any failure in the handshake, so callers get either a
				// working connection or an exception.
				if (tcpClient != null)
				{
					tcpClient.Close();
				}

				string errorMessage = "An error occurred connecting to the SOCKS 4 proxy server.";

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.Trace(errorMessage);
					Proxy.Trace(ex.ToString());
				}

				throw new ProxyException(errorMessage, ex);
			}
		}

		/// <summary>
		/// Receives the reply from the SOCKS 4 proxy server connect request.
		/// </summary>
		/// <param name="tcpClient">The TCP client used to communicate with the SOCKS 4 proxy server.</param>
		private void ReceiveSocksConnectReply (TcpClient tcpClient)
		{
			try
			{
				// Create a buffer to hold the expected response.
				byte[] byteData = new byte[8];

				// Read the reply from the SOCKS 4 server.
				int bytesReceived = 0;
				while (bytesReceived < byteData.Length)
				{
					int count = tcpClient.GetStream().Read(byteData, bytesReceived, byteData.Length - bytesReceived);
					if (count <= 0)
					{
						break;
					}
					bytesReceived += count;
				}

				// Check that a responsed was actually returned from the server.
				if (bytesReceived <= 0)
				{
					string errorMessage = "No response was received from the proxy server.";
					throw new ProxyException(errorMessage);
				}

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.TraceBytes("Received:", byteData, 0, bytesReceived);
				}

				// Decode the reply.
				Socks4CommandReply commandReply = new Socks4CommandReply(byteData, 0, bytesReceived);

				// Check that the command succeeded.
				if (commandReply.ReplyCode != ReplyCode.RequestGranted)
				{
					string errorMessage = "The proxy server returned the error code - " + commandReply.ReplyCode;
					throw new ProxyException(errorMessage);
				}
			}
			catch(Exception ex)
			{
				string errorMessage = "An error occurred receiving the SOCKS 4 reply.";

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.Trace(errorMessage);
					Proxy.Trace(ex.ToString());
				}

				throw new ProxyException(errorMessage, ex);
			}
		}

		/// <summary>
		/// Sends the SOCKS 4 connect request to the remote proxy.
		/// </summary>
		/// <param name="tcpClient">The TCP client used to communicate with the SOCKS 4 proxy server.</param>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		private void SendSocksConnectCommand(TcpClient tcpClient, string serverAddress, int serverPort, string userName)
		{
			try
			{
				// Create the connect command.
				Socks4ConnectCommand connectCommand = new Socks4ConnectCommand();
				connectCommand.DestinationAddress = serverAddress;
				connectCommand.DestinationPort    = serverPort;
				connectCommand.UserName           = userName;
				// With this set, a name that cannot be resolved on the client goes to the proxy,
				// which resolves it; without it the lookup failure is thrown.
				connectCommand.IsSocks4A          = this.isSocks4A;

				// Convert the connect command to a byte array.
				byte[] byteData = connectCommand.ToByteArray();

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.TraceBytes("Sending:", byteData);
				}

				// Send the connect command.
				tcpClient.GetStream().Write(byteData, 0, byteData.Length);
				tcpClient.GetStream().Flush();
			}
			catch (Exception ex)
			{
				string errorMessage = "An error occurred sending the SOCKS 4 connect request.";

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.Trace(errorMessage);
					Proxy.Trace(ex.ToString());
				}

				throw new ProxyException(errorMessage, ex);
			}
		}
	}
}
