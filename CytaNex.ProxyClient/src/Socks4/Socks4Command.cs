using System;
using System.IO;
using System.Net;
using System.Text;

namespace CytaNex.ProxyClient.Socks4
{
	/// <summary>
	/// Represents a SOCKS 4 command.
	/// </summary>
	public abstract class Socks4Command
	{
		/// <summary>
		/// Sent in place of a real address when SOCKS 4A asks the proxy to resolve the name; a
		/// value of the form 0.0.0.x tells a SOCKS 4A server that the host name follows the user
		/// name.
		/// </summary>
		private const string inadmissableIpAddress = "0.0.0.1";
		private const byte socks4VersionNumber     = 0x04;

		private CommandCode commandCode;
		private string destinationAddress;
		private int destinationPort;
		private bool isSocks4A;
		private string userName;
		private byte versionNumber;

		/// <summary>
		/// Initializes a new instance of the Socks4Command class.
		/// </summary>
		/// <param name="commandCode">The SOCKS 4 command code.</param>
		internal Socks4Command(CommandCode commandCode)
		{
			this.versionNumber = socks4VersionNumber;
			this.commandCode   = commandCode;
		}

		/// <summary>
		/// Gets the destination address as a byte array in network
		/// byte order.
		/// </summary>
		/// <param name="failedToResolve">Set to true if the destination address
		/// could not be resolved DNS. This is only relevant for SOCKS 4A</param>
		/// <returns>The destination address as a byte array in network byte order.</returns>
		private byte[] DestinationAddressToByteArray (out bool failedToResolve)
		{
			// Stays false whenever resolution succeeds, so ToByteArray appends the host name only
			// after a failed lookup.
			failedToResolve = false;

			IPAddress ipAddress = null;

			try
			{
				// Attempt to resolve the destination address.
				ipAddress = Proxy.ResolveAddress(destinationAddress);
			}
			catch(Exception ex)
			{
				// If the proxy does not support SOCKS 4A then propagate
				// the exception.
				if (isSocks4A == false)
					throw ex;

				// The IP address can not be resolved on the client so send the
				// inadmissable IP address with SOCKS 4A.
				ipAddress = IPAddress.Parse(inadmissableIpAddress);
				// Tells ToByteArray to append the destination name after the user name terminator.
				failedToResolve = true;
			}
			
			// An IPv4 address gives 4 bytes, which is the fixed address field of the request; an
			// IPv6 result would give 16 and misalign the request.
			return ipAddress.GetAddressBytes();
		}

		/// <summary>
		/// Converts the SOCKS 4 command to a byte array.
		/// </summary>
		/// <returns>The SOCKS 4 command as a byte array.</returns>
		public byte[] ToByteArray ()
		{
			// Layout: version, command, 2-byte port, 4-byte address, user name, 0, then for SOCKS
			// 4A with a failed lookup the host name and 0. For example, port 80 with no user name
			// gives 04 01 00 50 a.b.c.d 00, which is 9 bytes.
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

						// Write the destination port.
						Bits.Write16(binaryWriter, destinationPort);

						// Write the destination address.
						bool failedToResolve;

						// The port must be written before the address; the field order is fixed by
						// the protocol.
						binaryWriter.Write(this.DestinationAddressToByteArray(out failedToResolve));
						
						// Write the user name if one was provided.
						if (userName != null)
							binaryWriter.Write(Encoding.ASCII.GetBytes(userName));

						// Write a null terminator.
						binaryWriter.Write((byte)0);

						// Write the name of the destination server if using 
						// SOCKS 4A and the destination the IP address could
						// not be resolved.
						if (isSocks4A == true && failedToResolve == true)
						{
							// Write the name of the destination server.
							binaryWriter.Write(Encoding.ASCII.GetBytes(destinationAddress));

							// Write a null terminator.
							binaryWriter.Write((byte)0);
						}
					}
				
					byteArray = memoryStream.ToArray();
				}

				return byteArray;
			}
			catch(Exception ex)
			{
				string errorMessage = "Failed to convert the SOCK4 command to a byte array.";

				// Write a trace message if tracing is enabled.
				if (Proxy.TraceEnabled == true)
				{
					Proxy.Trace(errorMessage);
					Proxy.Trace(ex.ToString());
				}

				// Every failure reaches the caller as a ProxyException with the original exception
				// kept as the inner exception.
				throw new ProxyException(errorMessage, ex);
			}
		}

		// Property getters/setters.
		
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
		
		public bool IsSocks4A
		{
			get{return isSocks4A;}
			set{isSocks4A = value;}
		}

		public string UserName
		{
			get{return userName;}
			set{userName = value;}
		}

		public byte VersionNumber
		{
			get{return versionNumber;}
		}
	}
}
