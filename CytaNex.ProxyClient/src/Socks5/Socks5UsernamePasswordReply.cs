using System.IO;

namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// Represents the reply from a SOCKS 5 username/password command.
	/// </summary>
	public class Socks5UsernamePasswordReply
	{
		/// <summary>
		/// Version and status; any bytes after the first two are ignored.
		/// </summary>
		private const int fixedLength = 2;

		private AuthenticationStatus authenticationStatus;
		private byte versionNumber;

		/// <summary>
		/// Initializes an instance of the Socks5UsernamePasswordReply class.
		/// </summary>
		public Socks5UsernamePasswordReply(byte[] bytes, int index, int count)
		{
			// Check that the reply data is at least the minimum length.
			if (count < fixedLength)
			{
				string errorMessage = "The username/password reply is too short.";
				Proxy.Trace(errorMessage);
				throw new ProxyException(errorMessage);
			}

			// Create a stream for reading the reply.
			using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes, index, count)))
			{
				versionNumber        = reader.ReadByte();
				// Only AuthenticationStatus.Succeeded lets the connection go on; callers treat any
				// other value as failure.
				authenticationStatus = (AuthenticationStatus)reader.ReadByte();
			}
		}

		// Property getters/setters.

		public AuthenticationStatus AuthenticationStatus
		{
			get{return authenticationStatus;}
		}

		public byte VersionNumber
		{
			get{return versionNumber;}
		}
	}
}
