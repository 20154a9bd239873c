/*
 * Decodes a record written as a string of '0' and '1' characters into a satellite count, a digital
 * input byte and analog readings. ExParse packs the characters into bytes through BitArray. It
 * then picks a layout from the first byte and reads 16-bit values with BitConverter at fixed
 * offsets. GetBit is a standalone helper that reads one bit of a byte, counted from the most
 * significant end.
 */
using System;
using System.Collections;

namespace Scout.Common.Protocols.ExtraDataFormatters.Signal
{
    public class ExtraDataForamtter
    {   
        public SignalExtraData ExParse(string hexString)
        {
            var result = new SignalExtraData();
            // Any character other than '1' becomes a false bit, so spaces or other symbols are
            // read as zeros.
            var newbtarr = new bool[hexString.Length];
            var chrarr = hexString.ToCharArray();

            for(int i=0;i<chrarr.Length;i++)
            {
                if(chrarr[i]=='1')
                {
                    newbtarr[i]=true;
                }
                else
                {
                    newbtarr[i] = false;
                }

            }

            // The byte count truncates, so a length that isn't a multiple of 8 leaves spare bits,
            // which the check below catches.
            var record = new byte[chrarr.Length / 8];
           
            BitArray tstbtarr = new BitArray(newbtarr);
           
            // Returns an empty result (zero satellites, Dio 0, sixteen zero analog values) when
            // the bit count isn't a whole number of bytes.
            if(tstbtarr.Count>record.Length * 8)
            {
                return new SignalExtraData();
            }
           
            // BitArray.CopyTo fills each byte starting from its least significant bit, so the
            // first character of each group of eight is bit 0: "10100000" becomes 0x05.
            tstbtarr.CopyTo(record, 0); 

            var recordType = record[0];
            if (recordType == 0x25)
            {
                // Only the low byte of satArr is set, so on a little-endian machine the satellite
                // count equals record[1], from 0 to 255.
                var satArr = new byte[2];
                satArr[0] = record[1];
                var sats = BitConverter.ToInt16(satArr, 0);

                result.Satellites = sats;
                result.Dio = (ushort)(record[2]);

                // Words at offsets 3 and 5 go to Ain[14] and Ain[15], and analog words start at
                // offset 7; a 0x25 record carries twelve of them, so it needs 31 bytes, or 248
                // characters, or BitConverter runs past the array.
                var tso = BitConverter.ToInt16(record, 3);
                var tsf = BitConverter.ToInt16(record, 5);

                var a1 = BitConverter.ToInt16(record, 7);
                var a2 = BitConverter.ToInt16(record, 9);
                var a3 = BitConverter.ToInt16(record, 11);
                var a4 = BitConverter.ToInt16(record, 13);
                var a5 = BitConverter.ToInt16(record, 15);
                var a6 = BitConverter.ToInt16(record, 17);
                var a7 = BitConverter.ToInt16(record, 19);
                var a8 = BitConverter.ToInt16(record, 21);
                var a9 = BitConverter.ToInt16(record, 23);
                var a10 = BitConverter.ToInt16(record, 25);
                var a11 = BitConverter.ToInt16(record, 27);
                var a12 = BitConverter.ToInt16(record, 29);

                // Ain slots 12 and 13 stay zero for every record type.
                result.Ain = new int[16];
                result.Ain[0] = a1;
                result.Ain[1] = a2;
                result.Ain[2] = a3;
                result.Ain[3] = a4;
                result.Ain[4] = a5;
                result.Ain[5] = a6;
                result.Ain[6] = a7;
                result.Ain[7] = a8;
                result.Ain[8] = a9;
                result.Ain[9] = a10;
                result.Ain[10] = a11;
                result.Ain[11] = a12;

                result.Ain[14] = tso;
                result.Ain[15] = tsf;
                return result;
            }
            // Types 0x05 and 0x01 decode the same way, with two analog words, and need 11 bytes;
            // type 0x15 carries five analog words and needs 17 bytes.
            if (recordType == 0x05)
            {
                var satArr = new byte[2];
                satArr[0] = record[1];
                var sats = BitConverter.ToInt16(satArr, 0);
                result.Satellites = sats;
                result.Dio = (ushort)(record[2]);

                var tso = BitConverter.ToInt16(record, 3);
                var tsf = BitConverter.ToInt16(record, 5);

                var a1 = BitConverter.ToInt16(record, 7);
                var a2 = BitConverter.ToInt16(record, 9);
               
                result.Ain = new int[16];
                result.Ain[0] = a1;
                result.Ain[1] = a2;
               
                result.Ain[14] = tso;
                result.Ain[15] = tsf;
                return result;
            }

            if (recordType == 0x15)
            {
                var satArr = new byte[2];
                satArr[0] = record[1];
                var sats = BitConverter.ToInt16(satArr, 0);
                result.Satellites = sats;
                result.Dio = (ushort)(record[2]);
                var tso = BitConverter.ToInt16(record, 3);
                var tsf = BitConverter.ToInt16(record, 5);

                var a1 = BitConverter.ToInt16(record, 7);
                var a2 = BitConverter.ToInt16(record, 9);
                var a3 = BitConverter.ToInt16(record, 11);
                var a4 = BitConverter.ToInt16(record, 13);
                var a5 = BitConverter.ToInt16(record, 15);

                result.Ain = new int[16];
                result.Ain[0] = a1;
                result.Ain[1] = a2;
                result.Ain[2] = a3;
                result.Ain[3] = a4;
                result.Ain[4] = a5;

                result.Ain[14] = tso;
                result.Ain[15] = tsf;
                return result;
            }

            if (recordType == 0x01)
            {
                var satArr = new byte[2];
                satArr[0] = record[1];
                var sats = BitConverter.ToInt16(satArr, 0);
                result.Satellites = sats;
                result.Dio = (ushort)(record[2]);
                var tso = BitConverter.ToInt16(record, 3);
                var tsf = BitConverter.ToInt16(record, 5);

                var a1 = BitConverter.ToInt16(record, 7);
                var a2 = BitConverter.ToInt16(record, 9);

                result.Ain = new int[16];
                result.Ain[0] = a1;
                result.Ain[1] = a2;
                result.Ain[14] = tso;
                result.Ain[15] = tsf;
                return result;
            }
            
            // Any other record type yields the same empty result as the length check.
            return new SignalExtraData();
        }

        /// <summary>
        /// Index 0 is the most significant bit: GetBit(0x80, 0) masks with 0x80 and returns true,
        /// and any index outside 0 to 7 throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool GetBit(byte byt, int index)
        {
            if (index < 0 || index > 7)
            {
                throw new ArgumentOutOfRangeException();
            }
            int bitNumber = 7 - index; //считаем индекс бита в байте с конца

            byte mask = (byte)(1 << bitNumber);
            var tmp = (byte)(byt & mask);

            return !(tmp == 0);
        }
    }

    public class SignalExtraData
    {
        public int Satellites { get; set; }

        /// <summary>
        /// Every result from ExParse has sixteen analog slots, either from this initializer or from
        /// the array the parser allocates.
        /// </summary>
        public int[] Ain = new int[16];

        public ushort Dio;
    }
}
