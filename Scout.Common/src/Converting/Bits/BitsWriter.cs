/*
 * Appends bit ranges to a growable BitArray and returns what has been written. _position marks the
 * end of the written bits, the backing array may be longer, and GetBitArray trims the result to
 * _position.
 */
using System;
using System.Collections;

namespace Scout.Common.Converting.Bits
{
    public class BitsWriter
    {
        private BitArray _bitArray;
        private int _position;

        public BitsWriter(int capacity)
        {
            _bitArray = new BitArray(capacity, false);
        }

        public void Write(BitArray bits)
        {
            Write(bits, 0, bits.Length);
        }

        ///<summary>
        ///Writes inputValue start..start+length
        ///</summary>
        public void Write(BitArray bits, int start, int length)
        {
            if (start + length > bits.Length)
            {
                throw new ArgumentException("must be: start + length <= bits.Length");
            }
            // Grows by doubling until the write fits, starting from at least 1 so a zero capacity
            // can still grow; e.g. capacity 10 at position 8, writing 5 bits, grows to 20. Only
            // the first _position bits are copied over, and the rest start false.
            if (_position + length > _bitArray.Length)
            {
                int newLength = Math.Max(_bitArray.Length, 1);
                while (_position + length > newLength)
                {
                    newLength *= 2;
                }
                var newBitArray = new BitArray(newLength, false);
                for (int i = 0; i < _position; ++i)
                {
                    newBitArray[i] = _bitArray[i];
                }
                _bitArray = newBitArray;
            }
            for (int i = 0; i < length; ++i)
            {
                _bitArray[i + _position] = bits[start + i];
            }
            _position += length;
        }

        public BitArray GetBitArray()
        {
            // GetBits requires a positive length, so this expects at least one bit to have been
            // written.
            return _bitArray.GetBits(0, _position);
        }
    }
}
