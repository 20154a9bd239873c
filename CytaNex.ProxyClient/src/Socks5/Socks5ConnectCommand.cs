namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// Represents the SOCKS 5 CONNECT command.
	/// </summary>
	public class Socks5ConnectCommand : Socks5Command
	{
		/// <summary>
		/// Initializes a new instance of the Socks5ConnectCommand class.
		/// </summary>
		public Socks5ConnectCommand() : base(CommandCode.Connect)
		{}
	}
}
