using System.IO;

namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// Represents the reply from a SOCKS 5 connect command.
	/// </summary>
	public class Socks5ConnectReply
	{
		// Version and reply code; the bound address that follows is not read.
		private const int minimumReplyLength = 2;

		private ReplyCode replyCode;
		private byte versionNumber;

		/// <summary>
		/// Initializes an instance of the Socks5ConnectReply class.
		/// </summary>
		public Socks5ConnectReply(byte[] bytes, int index, int count)
		{
			if (count < minimumReplyLength)
			{
				string errorMessage = "The connect reply is too short.";
				Proxy.Trace(errorMessage);
				throw new ProxyException(errorMessage);
			}

			using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes, index, count)))
			{
				versionNumber = reader.ReadByte();
				replyCode     = (ReplyCode)reader.ReadByte();
			}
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
