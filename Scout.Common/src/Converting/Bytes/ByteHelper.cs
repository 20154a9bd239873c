using Scout.Common.Libraries.Utils;

namespace Scout.Common.Converting.Bytes
{
    public static class ByteHelper
    {
        public static bool IsBitSet(this byte value, int bit)
        {
            // bit is 0..7. The byte is widened to int before masking, so bit 7 still gives a
            // positive result.
            return (value & (1 << bit)) > 0;
        }

        ///<summary>
        ///Rewrites part of array starting from position by value
        ///</summary>
        public static void Rewrite(this byte[] data, int position, uint value)
        {
            // Writes the four bytes of value little-endian. 0x01020304 at position 2 puts 04 03 02
            // 01 into data[2..5].
            ScoutContract.Requires<System.ArgumentException>(position >= 0);
            ScoutContract.Requires<System.ArgumentException>(data.Length >= position + 4);
            var bytes = value.ToByteArray();
            for (int i = 0; i < bytes.Length; ++i)
            {
                data[i + position] = bytes[i];
            }
        }

        ///<summary>Reads byte[1] from byte[] and moves Position. </summary>
        ///<param name="array"></param>
        ///<param name="position"> Startposition.</param>
        ///<returns>Read bytes.</returns>
        public static byte ReadByte(byte[] array, ref int position)
        {
            // No bounds check here. A position past the end throws IndexOutOfRangeException, and
            // position is not advanced.
            var result = array[position];
            position++;
            return result;
        }

        ///<summary>Reads byte[]. </summary>
        ///<param name="array"></param>
        ///<param name="position"> Start position of read.</param>
        ///<param name="count"> Count of bytes to read.</param>
        ///<returns>Read bytes.</returns>
        public static byte[] ReadBytes(byte[] array, ref int position, int count)
        {
            var result = new byte[count];
            for (int i = 0; i < count; ++i)
            {
                result[i] = array[i + position];
            }
            // position advances only after every byte is copied, so a read past the end leaves it
            // unchanged.
            position += count;
            return result;
        }

        ///<summary>
        ///Rewrites part of array starting from position by value
        ///</summary>
        public static void Rewrite(this byte[] data, int position, byte value)
        {
            ScoutContract.Requires<System.ArgumentException>(position >= 0);
            ScoutContract.Requires<System.ArgumentException>(data.Length >= position + 1);
            data[position] = value;
        }
    }
}
