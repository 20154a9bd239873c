using System;
using System.Collections;
using System.IO;

namespace CytaNex.ProxyClient.Socks5
{
	/// <summary>
	/// Represents a method command.
	/// </summary>
	public class Socks5MethodCommand
	{
		private const byte socks5VersionNumber = 0x05;

		/// <summary>
		/// Holds boxed MethodType values in the order added, which is the order they are sent.
		/// </summary>
		private ArrayList methodTypes;
		private byte versionNumber;

		/// <summary>
		/// Initializes a new instance of the Socks5MethodCommand class.
		/// </summary>
		public Socks5MethodCommand()
		{
			this.methodTypes   = new ArrayList();
			// Fixed at 5; there is no setter, so every method command is written as SOCKS 5.
			this.versionNumber = socks5VersionNumber;
		}

		/// <summary>
		/// Adds a method type to the method command.
		/// </summary>
		/// <param name="methodType">The method type to add.</param>
		public void AddMethod (MethodType methodType)
		{
			// Duplicates are not filtered out, so each call adds one more byte to the request.
			methodTypes.Add(methodType);
		}

		/// <summary>
		/// Converts the SOCKS 5 method command to a byte array.
		/// </summary>
		/// <returns>The SOCKS 5 method command as a byte array.</returns>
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

						// Write the number of method types.
						binaryWriter.Write((byte)methodTypes.Count);

						// Write the method types.
						foreach (MethodType methodType in methodTypes)
						{
							binaryWriter.Write((byte)methodType);
						}
					}

					byteArray = memoryStream.ToArray();
				}

				return byteArray;
			}
			catch (Exception ex)
			{
				string errorMessage = "Failed to convert the SOCK5 method command to a byte array.";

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
		
		public IList MethodTypes
		{
			// Returns the live list, so changes made by callers appear in the next ToByteArray.
			get{return methodTypes;}
		}

		public byte VersionNumber
		{
			get{return versionNumber;}
		}
	}
}
