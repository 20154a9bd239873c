/*
 * Channel is a value that can write itself to bytes and read itself back from a buffer at a moving
 * cursor. Channel<T> does this for double, byte, bool and UInt16, branching on T at run time.
 * FromByte advances the shared cursor by the width it read, so several channels can be read one
 * after another from one array.
 */
using System;

namespace Scout.Common.Common4.Channels
{
    public abstract class Channel
    {
        public abstract byte[] ToByte();
        /// <summary>
        /// Reads from array starting at position and moves position past the bytes that were
        /// consumed.
        /// </summary>
        public abstract void FromByte(byte[] array, ref int position);
    }

    public class Channel<T> : Channel
    {
        public T Value { get; set; }

        /// <summary>
        /// Picks the encoding by comparing T against each supported type, and throws
        /// ArgumentException for any other T. BitConverter uses the platform's byte order.
        /// </summary>
        public override byte[] ToByte()
        {
            if (typeof (T) == typeof (double))
                return BitConverter.GetBytes(Convert.ToDouble(Value));
            if (typeof(T) == typeof(byte))
                return new[] { Convert.ToByte(Value) };
            if (typeof(T) == typeof (bool))
                return BitConverter.GetBytes(Convert.ToBoolean(Value));
            if (typeof (T) == typeof (UInt16))
                return BitConverter.GetBytes(Convert.ToUInt16(Value));
            throw new ArgumentException();
        }

        /// <summary>
        /// Widths are 8 bytes for double, 1 for byte and bool, and 2 for UInt16. For any other T,
        /// nothing is read and position stays unchanged.
        /// </summary>
        public override void FromByte(byte[] array, ref int position)
        {
            if (typeof(T) == typeof(double))
            {
                Value = (T) Convert.ChangeType(BitConverter.ToDouble(array, position), typeof(T));
                position += 8;
                return;
            }
            if (typeof(T) == typeof(byte))
            {
                Value = (T) Convert.ChangeType(array[position], typeof(T));
                position += 1;
                return;
            }
            if (typeof(T) == typeof(bool))
            {
                // Only a byte equal to 1 becomes true, so 2 or 255 would read as false.
                Value = (T)Convert.ChangeType((array[position] == 1), typeof(T));
                position += 1;
                return;
            }
            if (typeof(T) == typeof(UInt16))
            {
                Value = (T)Convert.ChangeType((BitConverter.ToUInt16(array, position)), typeof(T));
                position += 2;
            }
        }

        public override string ToString()
        {
            // For a double holding 3.5 this gives "type: System.Double, value: 3.5".
            return String.Format("type: {0}, value: {1}", typeof(T), Value);
        }
    }
}
