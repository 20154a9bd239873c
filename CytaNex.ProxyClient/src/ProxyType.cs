namespace CytaNex.ProxyClient
{
	/// <summary>
	/// The kind of proxy server to connect through.
	/// </summary>
	public enum ProxyType
	{
		/// <summary>
		/// Direct connection, no proxy server.
		/// </summary>
		None,
		/// <summary>
		/// Another name of None.
		/// </summary>
		NoProxy = None,
		/// <summary>
		/// Another name of None.
		/// </summary>
		Direct = None,
		Http,
		Socks4,
		Socks4A,
		Socks5
	}
}
