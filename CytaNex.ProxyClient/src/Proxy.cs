using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace CytaNex.ProxyClient
{
	/// <summary>
	/// Tracing and address resolution shared by the proxy clients.
	/// </summary>
	public static class Proxy
	{
		/// <summary>
		/// True to write trace messages through System.Diagnostics.Trace.
		/// </summary>
		public static bool TraceEnabled { get; set; }

		/// <summary>
		/// Writes a trace message if tracing is enabled.
		/// </summary>
		public static void Trace(string message)
		{
			if (TraceEnabled)
				System.Diagnostics.Trace.WriteLine(message, "ProxyClient");
		}

		/// <summary>
		/// Writes a caption and the bytes in hex if tracing is enabled.
		/// </summary>
		public static void TraceBytes(string caption, byte[] bytes)
		{
			TraceBytes(caption, bytes, 0, bytes.Length);
		}

		/// <summary>
		/// Writes a caption and count bytes from index in hex if tracing is enabled.
		/// </summary>
		public static void TraceBytes(string caption, byte[] bytes, int index, int count)
		{
			if (TraceEnabled)
				Trace(caption + " " + BitConverter.ToString(bytes, index, count));
		}

		/// <summary>
		/// Resolves a host name or an IP address in text form to an IPv4 address.
		/// </summary>
		public static IPAddress ResolveAddress(string address)
		{
			IPAddress ipAddress;
			if (IPAddress.TryParse(address, out ipAddress))
				return ipAddress;

			foreach (IPAddress hostAddress in Dns.GetHostEntry(address).AddressList)
			{
				if (hostAddress.AddressFamily == AddressFamily.InterNetwork)
					return hostAddress;
			}

			throw new ProxyException("The address " + address + " could not be resolved.");
		}

		/// <summary>
		/// Resolves a host name or an IP address in text form and a port to an end point.
		/// </summary>
		public static IPEndPoint ResolveAddress(string address, int port)
		{
			return new IPEndPoint(ResolveAddress(address), port);
		}
	}

	/// <summary>
	/// Reads and writes protocol fields in network byte order.
	/// </summary>
	internal static class Bits
	{
		public static void Write16(BinaryWriter writer, int value)
		{
			writer.Write((byte)(value >> 8));
			writer.Write((byte)value);
		}

		public static int Read16(BinaryReader reader)
		{
			return (reader.ReadByte() << 8) | reader.ReadByte();
		}

		/// <summary>
		/// Reads 4 address bytes as the value that IPAddress(long) takes, which keeps them in
		/// network order.
		/// </summary>
		public static long Read32(BinaryReader reader)
		{
			return BitConverter.ToUInt32(reader.ReadBytes(4), 0);
		}
	}
}
