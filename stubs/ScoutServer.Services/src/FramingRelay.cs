// Stand-in for the tracking server's service host (ScoutServer.Services): the relay in front of its net.tcp
// listener. A streamed net.tcp client sends one request after another on its connection, each framed as a
// preamble, an unsized envelope and an end record ([MC-NMF]); Mono's listener answers one request per
// connection. The relay reads each request's frames and passes them, and the answer back, over a connection of
// its own to the listener.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ScoutServer.Services
{
    internal static class FramingRelay
    {
        private const int VersionRecord = 0;
        private const int ModeRecord = 1;
        private const int ViaRecord = 2;
        private const int KnownEncodingRecord = 3;
        private const int UnsizedEnvelopeRecord = 5;
        private const int FaultRecord = 8;
        private const int PreambleEndRecord = 0xC;

        /// <summary>
        /// Listens on the loopback port and relays to the listener's port.
        /// </summary>
        public static void Start(int port, int listenerPort)
        {
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    new Thread(() => Relay(client, listenerPort)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private static void Relay(TcpClient client, int listenerPort)
        {
            using (client)
            {
                var clientStream = client.GetStream();
                try
                {
                    int record;
                    while ((record = clientStream.ReadByte()) >= 0)
                    {
                        using (var listener = new TcpClient("127.0.0.1", listenerPort))
                        {
                            var listenerStream = listener.GetStream();
                            listenerStream.WriteByte((byte)record);
                            CopyPreamble(record, clientStream, listenerStream);
                            CopyByte(listenerStream, clientStream); // the preamble's ack
                            if (CopyByte(clientStream, listenerStream) == UnsizedEnvelopeRecord)
                            {
                                CopyEnvelope(clientStream, listenerStream);
                                CopyByte(clientStream, listenerStream); // end
                            }
                            var answer = CopyByte(listenerStream, clientStream);
                            if (answer == UnsizedEnvelopeRecord)
                            {
                                CopyEnvelope(listenerStream, clientStream);
                                CopyByte(listenerStream, clientStream); // end
                            }
                            else if (answer == FaultRecord)
                            {
                                Copy(listenerStream, clientStream, CopySize(listenerStream, clientStream));
                            }
                        }
                    }
                }
                catch (IOException)
                {
                    // the client or the listener closed the connection
                }
            }
        }

        /// <summary>
        /// The records up to the preamble's end: version (2 bytes), mode and encoding (1 byte), via (a string).
        /// </summary>
        private static void CopyPreamble(int record, Stream from, Stream to)
        {
            for (; record != PreambleEndRecord; record = CopyByte(from, to))
            {
                if (record == VersionRecord)
                    Copy(from, to, 2);
                else if (record == ModeRecord || record == KnownEncodingRecord)
                    Copy(from, to, 1);
                else if (record == ViaRecord)
                    Copy(from, to, CopySize(from, to));
                else
                    throw new IOException("Unexpected preamble record " + record);
            }
        }

        /// <summary>
        /// An unsized envelope's chunks, each with its size, up to the empty one.
        /// </summary>
        private static void CopyEnvelope(Stream from, Stream to)
        {
            int size;
            while ((size = CopySize(from, to)) > 0)
                Copy(from, to, size);
        }

        /// <summary>
        /// A size, written in 7-bit groups.
        /// </summary>
        private static int CopySize(Stream from, Stream to)
        {
            int size = 0, shift = 0, b;
            do
            {
                b = CopyByte(from, to);
                size |= (b & 0x7F) << shift;
                shift += 7;
            } while ((b & 0x80) != 0);
            return size;
        }

        private static int CopyByte(Stream from, Stream to)
        {
            var b = from.ReadByte();
            if (b < 0)
                throw new IOException("Connection closed");
            to.WriteByte((byte)b);
            return b;
        }

        private static void Copy(Stream from, Stream to, int count)
        {
            var buffer = new byte[Math.Min(count, 65536)];
            while (count > 0)
            {
                var read = from.Read(buffer, 0, Math.Min(count, buffer.Length));
                if (read <= 0)
                    throw new IOException("Connection closed");
                to.Write(buffer, 0, read);
                count -= read;
            }
        }
    }
}
