using System;
using System.IO;
using System.Text;

namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// Represents a username/password SOCKS 5 command.
	/// </summary>
	public class Socks5UsernamePasswordCommand
	{
		/// <summary>
		/// Version of the username/password sub-negotiation, not the SOCKS version.
		/// </summary>
		private const byte authenticationVersionNumber = 0x01;

		private string password;
		private string userName;
		private byte versionNumber;

		/// <summary>
		/// Initializes a new instance of the Socks5UsernamePasswordCommand class.
		/// </summary>
		/// <param name="userName">The user name required for authentication by the proxy server.</param>
		/// <param name="password">The password required for authentication by the proxy server.</param>
		public Socks5UsernamePasswordCommand(string userName, string password)
		{
			this.versionNumber = authenticationVersionNumber;
			this.userName      = userName;
			this.password      = password;
		}

		/// <summary>
		/// Converts the username/password command to a byte array.
		/// </summary>
		/// <returns>The username/password command as a byte array.</returns>
		public byte[] ToByteArray ()
		{
			// Layout: version, name length, name, password length, password. For example user "ab"
			// and password "xyz" give 01 02 'a' 'b' 03 'x' 'y' 'z', which is 8 bytes.
			try
			{
				byte[] byteArray;

				using (MemoryStream memoryStream = new MemoryStream())
				{
					using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
					{
						// Write the version number.
						binaryWriter.Write(versionNumber);

						// Write the user name.
						if (userName != null && userName.Length > 0)
						{
							byte[] userNameBytes = Encoding.ASCII.GetBytes(userName);

							// The length is one byte, so a name over 255 bytes would wrap and no
							// longer match the bytes that follow.
							binaryWriter.Write((byte)userNameBytes.Length);
							binaryWriter.Write(userNameBytes);
						}
						else
						{
							// Write a zero length username.
							binaryWriter.Write((byte)0);
						}

						// Write the password.
						if (password != null && password.Length > 0)
						{
							byte[] passwordBytes = Encoding.ASCII.GetBytes(password);
							
							// The same one-byte limit applies to the password length.
							binaryWriter.Write((byte)passwordBytes.Length);
							binaryWriter.Write(passwordBytes);
						}
						else
						{
							// Write a zero length password.
							binaryWriter.Write((byte)0);
						}
					}

					byteArray = memoryStream.ToArray();
				}

				return byteArray;
			}
			catch (Exception ex)
			{
				string errorMessage = "Failed to convert the SOCK5 username/password command to a byte array.";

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

		public string Password
		{
			get{return password;}
		}

		public string UserName
		{
			get{return userName;}
		}

		public byte VersionNumber
		{
			get{return versionNumber;}
		}
	}
}
