using System.IO;

namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// Represents the reply from a SOCKS 5 method command.
	/// </summary>
	public class Socks5MethodReply
	{
		/// <summary>
		/// A method reply is always version plus chosen method, 2 bytes; any extra bytes received
		/// are ignored.
		/// </summary>
		private const int fixedLength = 0x02;

		private MethodType methodType;
		private byte versionNumber;

		/// <summary>
		/// Initializes an instance of the Socks5MethodReply class.
		/// </summary>
		public Socks5MethodReply (byte[] bytes, int index, int count)
		{
			// Check that the reply data is at least the minimum length.
			if (count < fixedLength)
			{
				string errorMessage = "The method reply is too short.";
				Proxy.Trace(errorMessage);
				throw new ProxyException(errorMessage);
			}

			// Create a stream for reading the reply.
			using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes, index, count)))
			{
				versionNumber = reader.ReadByte();
				// The cast accepts any byte, even one that matches no named MethodType.
				methodType    = (MethodType)reader.ReadByte();
			}
		}

		// Property getters/setters.

		public MethodType MethodType
		{
			get{return methodType;}
		}

		public byte VersionNumber
		{
			get{return versionNumber;}
		}
	}
}
