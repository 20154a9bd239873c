using System;
using System.Net.Sockets;

namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// SOCKS 5 proxy client. Connects to an external SOCKS 5 proxy server and 
	/// instructs the proxy server to connect to the specified destination server.
	/// The client then passes data back and forth between the local system and
	/// the destination server.
	/// </summary>
	public class Socks5Client : ProxyClientBase
	{
		#region Private member

		// The default TCP port on which SOCKS 5 proxies listen.
		private const int defaultProxyPort = 1080;

		// Constants defined by the SOCKS 5 specification.
		private const int maximumAddressLength         = 255;
		/// <summary>
		/// The version byte of the username/password sub-negotiation, which is different from the
		/// SOCKS version 5.
		/// </summary>
		private const byte authenticationVersionNumber = 0x01;
		private const byte socks5VersionNumber         = 0x05;


		// The type of address passed in by the caller.
		private AddressType addressType;

		// The TCP client class used to connect to the SOCKS server.
		private TcpClient tcpClient;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the Socks5Client class.
		/// Calls the Socks5Class(string, int) costructor.
		/// </summary>
		/// <param name="proxyAddress">The address where the proxy server is located.</param>
		public Socks5Client(string proxyAddress) : this(proxyAddress, defaultProxyPort)
		{}

		/// <summary>
		/// Initializes a new instance of the Socks5Client class.
		/// </summary>
		/// <param name="proxyAddress">The address where the proxy server is located.</param>
		/// <param name="proxyPort">The port where the proxy server is listening.</param>
		public Socks5Client(string proxyAddress, int proxyPort) : base(proxyAddress, proxyPort)
		{}

		#endregion

		// Public methods.

		#region Connect methods

		/// <summary>
		/// Overloaded. Connects to a destination server via the proxy server using
		/// no authentication.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <returns>A TcpClient instance connected to the destination server via the proxy server.</returns>
		public TcpClient Connect (string serverAddress, int serverPort)
		{
			// Without credentials only NoAuthenticationRequired is offered.
			return this.Connect(serverAddress, serverPort, null, null);
		}

		/// <summary>
		/// Overloaded. Connects to a destination server via the proxy server using username/password
		/// authentication.
		/// </summary>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server,
		/// specify null if a user name is not required.</param>
		/// <param name="password">The password required for authentication by the proxy server,
		/// specify null if a password is not required.</param>
		/// <returns>A TcpClient instance connected to the destination server via the proxy server.</returns>
		public override TcpClient Connect (string serverAddress, int serverPort, string userName, string password)
		{
			TcpClient tcpClient = null;

			try
			{
				// Obtain the base-class created proxy client.
				tcpClient = base.Connect(serverAddress, serverPort, userName, password);

				// Advertise the authentication methods to the server.
				this.SendMethodCommand(tcpClient, userName, password);

				// Select the method to use to authenticate with the server.
				MethodType methodType = this.ReceiveMethodCommandReply(tcpClient, userName, password);

				// Check if the server requires a username and password.
				if (methodType == MethodType.UsernamePassword)
				{
					// Send the username and password.
					this.SendSocksUsernamePasswordCommand(tcpClient, userName, password);

					// Receive the result of the username and password
					// authentication command.
					this.ReceiveSocksUsernamePasswordReply(tcpClient);
				}

				// Send the Socks5 connect command.
				this.SendSocksConnectCommand(tcpClient, serverAddress, serverPort);

				// Receive the SOCK5 connect reply.
				this.ReceiveSocksConnectReply(tcpClient);

				// Return the connected TcpClient class.
				return tcpClient;
			}
			catch(Exception ex)
			{
				// Closes the socket after any failed step, so a half-negotiated connection is
				// never returned.
				if (tcpClient != null)
				{
					tcpClient.Close();
				}

				string errorMessage = "An error occurred connecting to the SOCKS 5 proxy server.";

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.Trace(errorMessage);
					Proxy.Trace(ex.ToString());
				}

				throw new ProxyException(errorMessage, ex);
			}
		}

		#endregion

		// Private methods.

		/// <summary>
		/// Reads from the proxy until count bytes have come or the stream ends, as a reply may
		/// arrive split across reads.
		/// </summary>
		/// <returns>The number of bytes read.</returns>
		private static int ReadBytes(TcpClient tcpClient, byte[] byteData, int index, int count)
		{
			int bytesReceived = 0;
			while (bytesReceived < count)
			{
				int read = tcpClient.GetStream().Read(byteData, index + bytesReceived, count - bytesReceived);
				if (read <= 0)
				{
					break;
				}
				bytesReceived += read;
			}
			return bytesReceived;
		}

		/// <summary>
		/// Receives the SOCKS 5 method command reply from the remote proxy.
		/// </summary>
		/// <param name="tcpClient">The TCP client used to communicate with the SOCKS 5 proxy server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server.</param>
		/// <param name="password">The password required for authentication by the proxy server.</param>
		private MethodType ReceiveMethodCommandReply(TcpClient tcpClient, string userName, string password)
		{
			try
			{
				// Create a buffer to hold the expected response.
				byte[] byteData = new byte[maximumAddressLength];

				// Read the reply from the SOCKS 5 server: its version and method.
				int bytesReceived = ReadBytes(tcpClient, byteData, 0, 2);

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
				Socks5MethodReply methodCommandReply = new Socks5MethodReply(byteData, 0, bytesReceived);

				// Check that the command succeeded.
				if (methodCommandReply.MethodType == MethodType.NoAcceptableMethods)
				{
					string errorMessage = "The proxy does not support the authentication methods provided.";
					throw new ProxyException(errorMessage);
				}

				// Check if GSSAPI is requested.
				if (methodCommandReply.MethodType == MethodType.Gssapi)
				{
					string errorMessage = "The proxy returned an unsupported method type.";
					throw new ProxyException(errorMessage);
				}

				// Check that username/password authentication
				// has been requested and that the caller has
				// passed in a username and password.
				if ((methodCommandReply.MethodType == MethodType.UsernamePassword) &&
					((userName == null) || (password == null)))
				{
					string errorMessage = "The proxy server requires a username and password be provided.";
					throw new ProxyException(errorMessage);
				}

				return methodCommandReply.MethodType;
			}
			catch(Exception ex)
			{
				string errorMessage = "An error occurred receiving the SOCKS 5 method command reply.";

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
		/// Receives the reply from the SOCKS 5 proxy server connect request.
		/// </summary>
		/// <param name="tcpClient">The TCP client used to communicate with the SOCKS 5 proxy server.</param>
		private void ReceiveSocksConnectReply (TcpClient tcpClient)
		{
			try
			{
				// Create a buffer to hold the expected response.
				byte[] byteData = new byte[maximumAddressLength + 7];

				// Read the reply from the SOCKS 5 server: its first five bytes, then the rest of the
				// bound address by its type and the port, so no byte of the tunnel is taken.
				int bytesReceived = ReadBytes(tcpClient, byteData, 0, 5);
				if (bytesReceived == 5)
				{
					int remaining = byteData[3] == (byte)AddressType.DomainName ? byteData[4] + 2
						: byteData[3] == (byte)AddressType.IPv6 ? 17 : 5;
					bytesReceived += ReadBytes(tcpClient, byteData, 5, remaining);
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
				Socks5ConnectReply connectReply = new Socks5ConnectReply(byteData, 0, bytesReceived);

				// Check that the command succeeded.
				if (connectReply.ReplyCode != ReplyCode.Succeeded)
				{
					string errorMessage = "The proxy server returned the error code - " + connectReply.ReplyCode;
					throw new ProxyException(errorMessage);
				}
			}
			catch(Exception ex)
			{
				string errorMessage = "An error occurred receiving the SOCKS 5 connect reply.";
				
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
		/// Receives the reply from the SOCKS 5 proxy server username/password request.
		/// </summary>
		/// <param name="tcpClient">The TCP client used to communicate with the SOCKS 5 proxy server.</param>
		private void ReceiveSocksUsernamePasswordReply (TcpClient tcpClient)
		{
			try
			{
				// Create a buffer to hold the expected response.
				byte[] byteData = new byte[maximumAddressLength];

				// Read the reply from the SOCKS 5 server: its version and status.
				int bytesReceived = ReadBytes(tcpClient, byteData, 0, 2);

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
				Socks5UsernamePasswordReply usernamePasswordReply = new Socks5UsernamePasswordReply(byteData, 0, bytesReceived);

				// Check that the command succeeded.
				if (usernamePasswordReply.AuthenticationStatus != AuthenticationStatus.Succeeded)
				{
					string errorMessage = "The proxy server returned the error code - " + usernamePasswordReply.AuthenticationStatus;
					throw new ProxyException(errorMessage);
				}
			}
			catch(Exception ex)
			{
				string errorMessage = "An error occurred receiving the SOCKS 5 username and password authentication reply.";
				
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
		/// Sends the SOCKS 5 connect request to the remote proxy.
		/// </summary>
		/// <param name="tcpClient">The TCP client used to communicate with the SOCKS 5 proxy server.</param>
		/// <param name="serverAddress">The address of the destination server to connect to.</param>
		/// <param name="serverPort">The port to connect to on the destination server.</param>
		private void SendSocksConnectCommand(TcpClient tcpClient, string serverAddress, int serverPort)
		{
			try
			{
				// Set the data field to the server and port numbers
				Socks5ConnectCommand socksConnectCommand = new Socks5ConnectCommand();

				socksConnectCommand.DestinationAddress = serverAddress;
				socksConnectCommand.DestinationPort    = serverPort;
				// Always sends the destination as a domain name, so the proxy resolves it, even
				// when it is an IP address in text form.
				socksConnectCommand.AddressType        = AddressType.DomainName;

				// Convert the connect command to a byte array.
				byte[] byteData = socksConnectCommand.ToByteArray();
				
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
				string errorMessage = "An error occurred sending the SOCKS 5 connect request.";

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
		/// Sends the SOCKS 5 method command to the remote proxy.
		/// </summary>
		/// <param name="tcpClient">The TCP client used to communicate with the SOCKS 5 proxy server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server,
		/// specify null if a user name is not required.</param>
		/// <param name="password">The password required for authentication by the proxy server,
		/// specify null if a password is not required.</param>
		private void SendMethodCommand(TcpClient tcpClient, string userName, string password)
		{
			try
			{
				// Construct the authentication method command.
				Socks5MethodCommand methodCommand = new Socks5MethodCommand();

				 // Decide which method types to advertise based on the inputs.
                if (userName != null && password != null)
                {
                    // Advertise support for username/password authentication.
                    methodCommand.AddMethod(MethodType.UsernamePassword);
                }
                else
                {
                    // Advertise no authentication.
                    methodCommand.AddMethod(MethodType.NoAuthenticationRequired);
                }

				// Convert the method command to a byte array.
				byte[] byteData = methodCommand.ToByteArray();
				
				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.TraceBytes("Sending:", byteData);
				}

				// Send the method command.
				tcpClient.GetStream().Write(byteData, 0, byteData.Length);
				tcpClient.GetStream().Flush();
			}
			catch(Exception ex)
			{
				string errorMessage = "An error occurred sending the SOCKS method command.";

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
		/// Sends the SOCKS 5 username/password request to the remote proxy.
		/// </summary>
		/// <param name="tcpClient">The TCP client used to communicate with the SOCKS 5 proxy server.</param>
		/// <param name="userName">The user name required for authentication by the proxy server,
		/// specify null if a user name is not required.</param>
		/// <param name="password">The password required for authentication by the proxy server,
		/// specify null if a password is not required.</param>
		private void SendSocksUsernamePasswordCommand(TcpClient tcpClient, string userName, string password)
		{
			try
			{
				// Reached only with both values non-null, as checked in ReceiveMethodCommandReply.
				Socks5UsernamePasswordCommand socks5UsernamePasswordCommand = new Socks5UsernamePasswordCommand(userName, password);

				// Convert the username/password command to a byte array.
				byte[] byteData = socks5UsernamePasswordCommand.ToByteArray();

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.TraceBytes("Sending:", byteData);
				}

				// Send the username/password command.
				tcpClient.GetStream().Write(byteData, 0, byteData.Length);
				tcpClient.GetStream().Flush();
			}
			catch (Exception ex)
			{
				string errorMessage = "An error occurred sending the SOCKS 5 username and password authentication request.";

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
