using CytaNex.ProxyClient.Http;
using CytaNex.ProxyClient.Socks4;
using CytaNex.ProxyClient.Socks5;

namespace CytaNex.ProxyClient
{
	/// <summary>
	/// Provides methods to create instances of the proxy client
	/// classes.
	/// </summary>
	public class ProxyClientFactory
	{
		/// <summary>
		/// Hidden constructor.
		/// </summary>
		private ProxyClientFactory()
		{}

		/// <summary>
		/// Creates a concrete instance of the IProxyClient interface
		/// using the values provided in the ProxySettings object. 
		/// </summary>
		/// <param name="proxySettings">The proxy settings.</param>
		/// <returns>An instance of the IProxyClient interface.</returns>
		public static IProxyClient CreateProxyClient(ProxySettings proxySettings)
		{
			// Only type, address and port are taken from the settings; timeouts and the
			// synchronizing object keep their defaults.
			return CreateProxyClient(
				proxySettings.ProxyType,
				proxySettings.ProxyAddress,
				proxySettings.ProxyPort
				);
		}

		/// <summary>
		/// Creates a concrete instance of the IProxyClient interface
		/// using the values provided.
		/// </summary>
		/// <param name="proxyType">The type of the proxy client.</param>
		/// <param name="proxyAddress">The address where the proxy server is located.</param>
		/// <param name="proxyPort">The port where the proxy server is listening.</param>
		/// <returns>An instance of the IProxyClient interface.</returns>
		public static IProxyClient CreateProxyClient(
			ProxyType proxyType,
			string proxyAddress,
			int proxyPort)
		{
			// Socks4 and Socks4A share one client class and differ only in the flag that lets the
			// proxy resolve host names.
			switch(proxyType)
			{
				case ProxyType.None:
					// The address and port are not passed here, so they play no part for a direct
					// connection.
					return new NoProxyClient();

				case ProxyType.Http:
					return new HttpProxyClient(proxyAddress, proxyPort);

				case ProxyType.Socks4:
					return new Socks4Client(proxyAddress, proxyPort, false);

				case ProxyType.Socks4A:
					return new Socks4Client(proxyAddress, proxyPort, true);

				case ProxyType.Socks5:
					return new Socks5Client(proxyAddress, proxyPort);

				// Reached by any enum value not listed, including values cast from integers.
				default:
					string errorMessage = "The proxy type is unknown.";
					Proxy.Trace(errorMessage);
					throw new ProxyException(errorMessage);
			}
		}
	}
}
