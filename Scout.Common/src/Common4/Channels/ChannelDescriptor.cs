/*
 * Describes one channel as a 16-bit port and a DataType. It reads and writes a 4-byte form of
 * itself: the port first, then the type, each as a 16-bit value. It compares by value, so
 * descriptors can be matched against one another, as DataFormatter.Parse does.
 */
using System;
using Scout.Common.Enums;

namespace Scout.Common.Common4.Channels
{
    /// <summary>
    /// Identifies a channel by port and DataType, with the same 4-byte layout used by the ToBytes
    /// extension.
    /// </summary>
    public class ChannelDescriptor
    {
        public ChannelDescriptor(ushort port, DataType type)
        {
            Port = port;
            Type = type;
        }

        public ushort Port { get; internal set; }
        public DataType Type { get; internal set; }

        /// <summary>
        /// Reads the port and then the type through BitConverter, and advances position by 4 in
        /// total.
        /// </summary>
        public static ChannelDescriptor FromBytes(byte[] array, ref int position)
        {
            var port = BitConverter.ToUInt16(array, position);
            position += 2;
            var type = (DataType)BitConverter.ToUInt16(array, position);
            position += 2;
            return new ChannelDescriptor(port, type);
        }
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static ChannelDescriptor[] GetDesctiptorsFromBytes(byte[] array)
        {
            // The slot count is rounded down, so a length that is not a multiple of 4 runs out of
            // slots. For example, 6 bytes give one slot: the first read moves position to 4, and
            // because 4 < 6 the next pass throws. An empty array returns an empty result.
            int lenght = array.Length/4;
            var descripiotrs = new ChannelDescriptor[lenght];
            int position = 0;
            int iterator = 0;
            while(position < array.Length)
            {
                if (iterator >= lenght)
                    throw new ArgumentOutOfRangeException();
                descripiotrs[iterator] = FromBytes(array, ref position);
                iterator++;
            }
            return descripiotrs;
        }

        /// <summary>
        /// Encodes the descriptor passed in, not this instance, in the same byte order as the
        /// extension method.
        /// </summary>
        public byte[] ToBytes(ChannelDescriptor descriptor)
        {
            return new[]
            {
                (byte) (descriptor.Port & 0xff),
                (byte) ((descriptor.Port >> 8) & 0xff),
                (byte) ((ushort) descriptor.Type & 0xff),
                (byte) (((ushort) descriptor.Type >> 8) & 0xff),
            };
        }

        public override string ToString()
        {
            return String.Format("type: {0}, port: {1}", Type, Port);
        }

        public bool Equals(ChannelDescriptor other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.Port == Port && Equals(other.Type, Type);
        }

        /// <summary>
        /// Requires the exact ChannelDescriptor type, so instances of derived types never compare
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != typeof (ChannelDescriptor)) return false;
            return Equals((ChannelDescriptor) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines port and type by multiplying by 397 and then XOR. unchecked lets the
                // product wrap around instead of throwing on overflow.
                return (Port.GetHashCode()*397) ^ Type.GetHashCode();
            }
        }
    }
}
