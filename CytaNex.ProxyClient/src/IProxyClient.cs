using System;
using System.Net.Sockets;

namespace CytaNex.ProxyClient
{
	/// <summary>
	/// Connects to a destination server through a proxy server.
	/// </summary>
	public interface IProxyClient
	{
		/// <summary>
		/// Occurs when an asynchronous connect operation completes.
		/// </summary>
		event ConnectCompletedEventHandler ConnectCompleted;

		TcpClient Connect(string serverAddress, int serverPort, string userName, string password);

		IAsyncResult BeginConnect(string serverAddress, int serverPort, string userName, string password);

		TcpClient EndConnect(IAsyncResult asyncResult);
	}

	/// <summary>
	/// Handles the ConnectCompleted event.
	/// </summary>
	public delegate void ConnectCompletedEventHandler(object sender, ConnectCompletedEventArgs e);

	/// <summary>
	/// Carries the result of an asynchronous connect; pass it to EndConnect.
	/// </summary>
	public class ConnectCompletedEventArgs : EventArgs
	{
		private IAsyncResult asyncResult;

		public ConnectCompletedEventArgs(IAsyncResult asyncResult)
		{
			this.asyncResult = asyncResult;
		}

		public IAsyncResult AsyncResult
		{
			get{return asyncResult;}
		}
	}
}
