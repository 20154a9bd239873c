/*
 * Compresses a string into GZip bytes as UTF-8 and decompresses them back. Both directions fix the
 * text encoding to UTF-8, so output from one decodes correctly only with the other.
 */
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Scout.Common.Libraries.Converting
{
    public static class GZip
    {
        public static byte[] Compress(string xmlstring)
        {
            var encode = Encoding.UTF8;
            byte[] bufferSource = encode.GetBytes(xmlstring);
            using (var memoryStream = new MemoryStream())
            {
                // leaveOpen is true so memoryStream survives disposing the GZip stream. That
                // disposal, at the end of this block, writes the final compressed data and footer,
                // so ToArray must come after it.
                using (GZipStream gZipstream = new GZipStream(memoryStream, CompressionMode.Compress, true))
                {
                    gZipstream.Write(bufferSource, 0, bufferSource.Length);
                }

                return memoryStream.ToArray();
            }
        }

        public static string Decompress(byte[] compressedBuffer)
        {
            // Here the GZip stream owns the inner MemoryStream and disposes it too; invalid GZip
            // data makes the read throw InvalidDataException.
            using (Stream zipStream = new GZipStream(new MemoryStream(compressedBuffer), CompressionMode.Decompress))
            {
                byte[] outbuff = ReadAllBytes(zipStream);
                var encode = Encoding.UTF8;

                return encode.GetString(outbuff);
            }
        }

        private static byte[] ReadAllBytes(Stream stream)
        {
            const int BufferSize = 4096;

            var buffer = new byte[BufferSize];

            using (var writer = new MemoryStream())
            {
                int read;
                do
                {
                    // Read may return fewer bytes than asked before the end is reached, so the
                    // loop continues until it returns 0.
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
