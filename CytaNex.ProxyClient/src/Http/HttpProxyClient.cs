using System;
using System.Net.Sockets;
using System.Text;

namespace CytaNex.ProxyClient.Http
{
	/// <summary>
	/// HTTP proxy client. Asks an HTTP proxy server for a tunnel to the destination
	/// server with the CONNECT method.
	/// </summary>
	public class HttpProxyClient : ProxyClientBase
	{
		// The longest response header read from the proxy server.
		private const int maximumResponseLength = 4096;

		/// <summary>
		/// Initializes an instance of the HttpProxyClient class.
		/// </summary>
		/// <param name="proxyAddress">The address where the proxy server is located.</param>
		/// <param name="proxyPort">The port where the proxy server is listening.</param>
		public HttpProxyClient(string proxyAddress, int proxyPort) : base(proxyAddress, proxyPort)
		{}

		/// <summary>
		/// Connects to a destination server via the proxy server, with Basic authentication
		/// when a user name is given.
		/// </summary>
		public override TcpClient Connect(string serverAddress, int serverPort, string userName, string password)
		{
			TcpClient tcpClient = null;

			try
			{
				tcpClient = base.Connect(serverAddress, serverPort, userName, password);

				string host = serverAddress + ":" + serverPort;
				string request = "CONNECT " + host + " HTTP/1.0\r\nHost: " + host + "\r\n";
				if (userName != null)
				{
					string credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes(userName + ":" + password));
					request += "Proxy-Authorization: Basic " + credentials + "\r\n";
				}
				byte[] byteData = Encoding.ASCII.GetBytes(request + "\r\n");

				if (Proxy.TraceEnabled == true)
				{
					Proxy.Trace("Sending: " + request);
				}

				NetworkStream stream = tcpClient.GetStream();
				stream.Write(byteData, 0, byteData.Length);
				stream.Flush();

				// Read the response header byte by byte, so no byte of the tunnel is taken.
				StringBuilder response = new StringBuilder();
				while (!response.ToString().EndsWith("\r\n\r\n"))
				{
					int value = stream.ReadByte();
					if (value < 0 || response.Length >= maximumResponseLength)
						throw new ProxyException("No complete response was received from the proxy server.");
					response.Append((char)value);
				}

				Proxy.Trace("Received: " + response);

				// The status line: HTTP/1.x 200 Connection established
				string[] statusLine = response.ToString().Split(new char[] {' '}, 3);
				if (statusLine.Length < 2 || statusLine[1] != "200")
				{
					throw new ProxyException("The proxy server returned the status - " + response.ToString().Split('\r')[0]);
				}

				return tcpClient;
			}
			catch (Exception ex)
			{
				if (tcpClient != null)
				{
					tcpClient.Close();
				}

				string errorMessage = "An error occurred connecting to the HTTP proxy server.";
				Proxy.Trace(errorMessage);
				throw new ProxyException(errorMessage, ex);
			}
		}
	}
}
