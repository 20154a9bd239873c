using System;
using System.IO;
using System.Net;
using System.Text;

namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// Represents a SOCKS 5 command.
	/// </summary>
	public abstract class Socks5Command
	{
		private const byte socks5VersionNumber = 0x05;

		private AddressType addressType;
		private CommandCode commandCode;
		private string destinationAddress;
		private int destinationPort;
		private byte versionNumber;

		/// <summary>
		/// Initializes a new instance of the Socks5Command class.
		/// </summary>
		/// <param name="commandCode">The SOCKS 5 command code.</param>
		internal Socks5Command(CommandCode commandCode)
		{
			this.versionNumber = socks5VersionNumber;
			this.addressType   = AddressType.IPv4;
			this.commandCode   = commandCode;
		}

		/// <summary>
		/// Gets the destination address as a byte array in network
		/// byte order.
		/// </summary>
		/// <returns>The destination address as a byte array in network byte order.</returns>
		private byte[] DestinationAddressToByteArray ()
		{
			switch(addressType)
			{
				case AddressType.IPv4:
					return Proxy.ResolveAddress(destinationAddress).GetAddressBytes();

				case AddressType.DomainName:
					// Use a memory stream to store the domain name in a complex format.
					using (MemoryStream memoryStream = new MemoryStream(destinationAddress.Length + 1))
					{
						// The destination address is variable length field the length is
						// stored in the first byte.
						byte[] domainNameBytes = Encoding.ASCII.GetBytes(destinationAddress);

						memoryStream.WriteByte((byte)domainNameBytes.Length);
						memoryStream.Write(domainNameBytes, 0, domainNameBytes.Length);

						return memoryStream.ToArray();
					}

				case AddressType.IPv6:
					return IPAddress.Parse(destinationAddress).GetAddressBytes();

				default:
					string errorMessage = "The address type is unknown.";
					Proxy.Trace(errorMessage);
					throw new ProxyException(errorMessage);
			}
		}

		/// <summary>
		/// Converts the SOCKS 5 command to a byte array.
		/// </summary>
		/// <returns>The SOCKS 5 command as a byte array.</returns>
		public byte[] ToByteArray ()
		{
			try
			{
				byte[] byteArray;

				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
					{
						// Write the version number.
						binaryWriter.Write(versionNumber);

						// Write the command code.
						binaryWriter.Write((byte)commandCode);

						// Write the reserved field.
						binaryWriter.Write((byte)0);

						binaryWriter.Write((byte)addressType);
						binaryWriter.Write(this.DestinationAddressToByteArray());
						Bits.Write16(binaryWriter, destinationPort);
					}
				
					byteArray = memoryStream.ToArray();
				}

				return byteArray;
			}
			catch(Exception ex)
			{
				string errorMessage = "Failed to convert the SOCK5 command to a byte array.";

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.Trace(errorMessage);
					Proxy.Trace(ex.ToString());
				}

				throw new ProxyException(errorMessage, ex);
			}
		}

		// Property getters/setters.

		public AddressType AddressType
		{
			get{return addressType;}
			set{addressType = value;}
		}

		public CommandCode CommandCode
		{
			get{return commandCode;}
		}

		public string DestinationAddress
		{
			get{return destinationAddress;}
			set{destinationAddress = value;}
		}

		public int DestinationPort
		{
			get{return destinationPort;}
			set{destinationPort = value;}
		}

		public byte VersionNumber
		{
			get{return versionNumber;}
		}
	}
}
