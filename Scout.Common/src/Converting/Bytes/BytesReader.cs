/*
 * Wraps a byte array in a BinaryReader, which reads multi-byte values little-endian from the start
 * of the array.
 */
using System.IO;

namespace Scout.Common.Converting.Bytes
{
    public class BytesReader : BinaryReader
    {
        public BytesReader(byte[] bytes) : base(new MemoryStream(bytes))
        {
        }
    }
}
