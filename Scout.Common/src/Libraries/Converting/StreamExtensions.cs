/*
 * Converts strings to UTF-8 bytes or to a stream over those bytes, and drains a stream into a byte
 * array.
 */
using System.IO;
using System.Text;

namespace Scout.Common.Libraries.Converting
{
    public static class StreamExtensions
    {
        public static byte[] ToByteArray(this string str)
        {
            // This has the same signature as ByteArrayConverter.ToByteArray(string), which uses
            // Encoding.Default; importing both namespaces makes an extension call ambiguous.
            return Encoding.UTF8.GetBytes(str);
        }

        public static Stream ToStream(this string str)
        {
            return new MemoryStream(str.ToByteArray());
        }

        public static byte[] ReadBytesToEnd(this Stream stream)
        {
            const int BufferSize = 4096;

            var buffer = new byte[BufferSize];

            // Reads from the current position to the end in 4096-byte chunks and leaves the stream
            // open.
            using (var writer = new MemoryStream())
            {
                int read;
                do
                {
                    read = stream.Read(buffer, 0, buffer.Length);
                    if (read > 0)
                    {
                        writer.Write(buffer, 0, read);
                    }
                }
                while (read > 0);
                return writer.ToArray();
            }
        }
    }
}
