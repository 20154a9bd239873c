namespace CytaNex.ProxyClient
{
	/// <summary>
	/// The proxy server a proxy client is created for.
	/// </summary>
	public class ProxySettings
	{
		public ProxyType ProxyType { get; set; }

		public string ProxyAddress { get; set; }

		public int ProxyPort { get; set; }
	}
}
