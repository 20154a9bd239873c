namespace CytaNex.ProxyClient.Socks4
{
	/// <summary>
	/// SOCKS 4 command codes.
	/// </summary>
	public enum CommandCode : byte
	{
		Connect = 0x01
	}

	/// <summary>
	/// SOCKS 4 reply codes.
	/// </summary>
	public enum ReplyCode : byte
	{
		RequestGranted = 0x5A
	}
}
