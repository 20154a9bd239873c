namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// SOCKS 5 command codes.
	/// </summary>
	public enum CommandCode : byte
	{
		Connect = 0x01
	}

	/// <summary>
	/// SOCKS 5 reply codes.
	/// </summary>
	public enum ReplyCode : byte
	{
		Succeeded = 0x00
	}

	/// <summary>
	/// SOCKS 5 address types.
	/// </summary>
	public enum AddressType : byte
	{
		IPv4 = 0x01,
		DomainName = 0x03,
		IPv6 = 0x04
	}

	/// <summary>
	/// SOCKS 5 authentication methods.
	/// </summary>
	public enum MethodType : byte
	{
		NoAuthenticationRequired = 0x00,
		Gssapi = 0x01,
		UsernamePassword = 0x02,
		NoAcceptableMethods = 0xFF
	}

	/// <summary>
	/// Status of the SOCKS 5 username/password sub-negotiation.
	/// </summary>
	public enum AuthenticationStatus : byte
	{
		Succeeded = 0x00
	}
}
