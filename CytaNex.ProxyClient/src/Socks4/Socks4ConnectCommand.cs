namespace CytaNex.ProxyClient.Socks4
{
	/// <summary>
	/// Represents the SOCKS 4 CONNECT command.
	/// </summary>
	public class Socks4ConnectCommand : Socks4Command
	{
		/// <summary>
		/// Initializes a new instance of the Socks4ConnectCommand class.
		/// </summary>
		public Socks4ConnectCommand() : base(CommandCode.Connect)
		{}
	}
}
