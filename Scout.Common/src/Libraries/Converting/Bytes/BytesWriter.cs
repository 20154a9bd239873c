/*
 * Collects BinaryWriter output in memory. ToArray returns a copy of every byte written so far,
 * whatever the current stream position.
 */
using System.IO;

namespace Scout.Common.Libraries.Converting.Bytes
{
    public class BytesWriter : BinaryWriter
    {
        public BytesWriter() : base(new MemoryStream())
        {
        }

        public byte[] ToArray()
        {
            var stream = (MemoryStream)OutStream;
            return stream.ToArray();
        }
    }
}
