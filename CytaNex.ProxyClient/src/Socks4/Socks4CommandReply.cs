using System.IO;
using System.Net;

namespace CytaNex.ProxyClient.Socks4
{
	/// <summary>
	/// Represents the reply from a SOCKS 4 command.
	/// </summary>
	public class Socks4CommandReply
	{
		/// <summary>
		/// Version and reply code are the least the reply can hold; port and address are read only
		/// when more than 2 bytes arrived.
		/// </summary>
		private const int minimumReplyLength = 2;

		private string destinationAddress;
		private int destinationPort;
		private ReplyCode replyCode;
		private byte versionNumber;

		/// <summary>
		/// Initializes an instance of the Socks4CommandReply class.
		/// </summary>
		public Socks4CommandReply(byte[] bytes, int index, int count)
		{
			// Check that the reply data is at least the minimum length.
			if (count < minimumReplyLength)
			{
				throw new ProxyException("The command reply is too short.");
			}

			// Create a stream for reading the reply.
			using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes, index, count)))
			{
				// Read the version number.
				versionNumber = reader.ReadByte();

				// Read the reply code.
				replyCode = (ReplyCode)reader.ReadByte();

				// Read the destination port and address if the proxy
				// returned them.
				if (count > minimumReplyLength)
				{
					destinationPort    = Bits.Read16(reader);
					// Converts the 4 address bytes from the reply into text.
					destinationAddress = new IPAddress(Bits.Read32(reader)).ToString();
				}
				else
				{
					destinationPort    = 0;
					destinationAddress = null;
				}
			}
		}

		// Property getters/setters.

		public string DestinationAddress
		{
			get{return destinationAddress;}
		}

		public int DestinationPort
		{
			get{return destinationPort;}
		}

		public ReplyCode ReplyCode
		{
			get{return replyCode;}
		}

		public byte VersionNumber
		{
			get{return versionNumber;}
		}
	}
}
