using System;
using System.Net.Sockets;

namespace CytaNex.ProxyClient
{
	/// <summary>
	/// Connects straight to the destination server, with no proxy server.
	/// </summary>
	public class NoProxyClient : ProxyClientBase
	{
		public NoProxyClient() : base(null, 0)
		{}

		/// <summary>
		/// Connects to the destination server; the user name and password are not used.
		/// </summary>
		public override TcpClient Connect(string serverAddress, int serverPort, string userName, string password)
		{
			TcpClient tcpClient = new TcpClient();
			tcpClient.SendTimeout    = this.SendTimeout;
			tcpClient.ReceiveTimeout = this.ReceiveTimeout;

			try
			{
				tcpClient.Connect(Proxy.ResolveAddress(serverAddress, serverPort));
				return tcpClient;
			}
			catch (Exception ex)
			{
				tcpClient.Close();
				throw new ProxyException("An error occurred connecting to the server.", ex);
			}
		}
	}
}
