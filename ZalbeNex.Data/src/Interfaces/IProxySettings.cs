/*
 * Proxy configuration: manual, direct and auto flags, a proxy type, host and port, login and
 * password, and a ProxyAutority flag.
 */
using CytaNex.ProxyClient;

namespace ZalbeNex.Data.Interfaces
{
	public interface IProxySettings
	{
		bool ProxyManual { get; set; }

		bool ProxyDirect { get; set; }

		bool ProxyAuto { get; set; }

		ProxyType ProxyType { get; set; }

		string ProxyHost { get; set; }

		int ProxyPort { get; set; }

		string ProxyLogin { get; set; }

		string ProxyPassword { get; set; }

		bool ProxyAutority { get; set; }
	}
}
