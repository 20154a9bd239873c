using System;

namespace CytaNex.ProxyClient
{
	/// <summary>
	/// The error thrown by the proxy clients.
	/// </summary>
	public class ProxyException : Exception
	{
		public ProxyException(string message) : base(message)
		{}

		public ProxyException(string message, Exception innerException) : base(message, innerException)
		{}
	}
}
