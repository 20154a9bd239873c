/*
 * Reads consecutive bit fields from a BitArray using a forward cursor. Each ReadBits call copies
 * the next size bits through GetBits and advances Position; ReadInt32 and ReadSingleBit build on
 * it, so fields must be read in the order they were laid out. MoveTo and Skip reposition the
 * cursor.
 */
using System;
using System.Collections;

namespace Scout.Common.Converting.Bits
{
    public class BitsReader
    {
        private readonly BitArray _bitArray;

        public int Position { get; private set; }

        /// <summary>
        /// Returns true once no more than granularity bits remain; with 16 bits, Position 8 and
        /// granularity 8 it already returns true.
        /// </summary>
        public bool IsEndWithGranularity(int granularity)
        {
            return Position + (granularity) >= _bitArray.Length;
        }

        public BitsReader(BitArray bitArray)
        {
            _bitArray = bitArray;
        }

        public int ReadInt32(int size)
        {
            // The field is decoded with the first bit read as most significant, so ReadInt32(3)
            // over 1,1,0 returns 6.
            return ReadBits(size).ToInt32();
        }

        public bool ReadSingleBit()
        {
            return ReadBits(1).Get(0);
        }

        public BitArray ReadBits(int size)
        {
            if (size <= 0) throw new ArgumentException("size должно быть > 0.");
            if (Position + size > _bitArray.Length) throw new ArgumentException("Недостаточно символов в BitArray.");
            BitArray result = _bitArray.GetBits(Position, size);
            Position += size;
            return result;
        }

        public void MoveTo(int position)
        {
            if (position < 0 || position > _bitArray.Length)
                throw new ArgumentException(string.Format("position должна быть в диапазоне [0; {0}].", _bitArray.Length));

            Position = position;
        }

        public void Skip(int size)
        {
            // Adds size with no range check, so a negative size moves back. A position past the
            // end only shows up when the next ReadBits throws.
            Position += size;
        }
    }
}
