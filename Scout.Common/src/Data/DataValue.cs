/*
 * Holds one typed reading, made of a DataType code, a port number and raw bytes, and decodes those
 * bytes into primitive values or a Navigation fix. ReadValues parses the record from a
 * BinaryReader as a type code, a port and a payload whose length is looked up by type code; Dump
 * writes the same layout back. Each primitive To* method first checks that Data is set and, for
 * fixed-size types, that its length matches, then decodes with BitConverter in host byte order.
 * The explicit cast operators forward to these methods.
 */
using System;
using System.Collections.Generic;

using System.IO;
using System.Text;
using Scout.Common.Data.Structures;
using Scout.Common.Enums;

namespace Scout.Common.Data
{
    public class DataValue
    {
        public static DataValue ReadValues(BinaryReader br)
        {
            // BinaryReader reads both header fields little-endian, type first, matching the byte
            // order Dump writes.
            var dt = br.ReadUInt16();
            var port = br.ReadUInt16();

            // The payload length comes from DataTypesWithCaption.DataLengths, indexed by the raw
            // type code. ReadBytes returns fewer bytes if the stream ends early, and the To*
            // length checks then reject the value.
            var data = br.ReadBytes((int) DataTypesWithCaption.DataLengths[dt]);
            var value = new DataValue((DataType) dt, port) {Data = data};

            return value;
        }

        #region Properties
        /// <summary>
        /// Packs the type code into the upper 16 bits and the port into the lower 16, so type 3 on
        /// port 5 gives 196613.
        /// </summary>
        public int Channel { get { return ((ushort)this.DataType << 16) + this.Port; } }
        public DataType DataType { get; private set; }
        public ushort Port { get; private set; }
        /// <summary>
        /// The setter stores the caller's array itself, so later changes to that array are seen by
        /// the decoders.
        /// </summary>
        public Byte[] Data { get; set; }
        public Byte[] Dump
        {
            get 
            {
                // Lays out four header bytes, type then port, each low byte first, followed by
                // Data. A null Data gives just the header; e.g. type 3 on port 5 with no data is
                // {3, 0, 5, 0}.
                var buf = new Byte[4 + (Data == null ? 0 : Data.Length)];
                buf[0] = Convert.ToByte((ushort)DataType & 255);
                buf[1] = Convert.ToByte(((ushort)DataType >> 8) & 255);
                buf[2] = Convert.ToByte(Port & 255);
                buf[3] = Convert.ToByte((Port >> 8) & 255);
                if (Data != null) Data.CopyTo(buf, 4);
                return buf;
            }
        }
        #endregion

        #region Construction
        public DataValue(DataType dataType, UInt16 port)
        {
            this.DataType = dataType;
            this.Port = port;
        }
        #endregion

        #region Methods 
        public bool ToBoolean()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 1) throw new ArgumentOutOfRangeException();

            // Any nonzero byte is true.
            return Data[0] == 0 ? false : true;
        }

        public byte ToByte()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 1) throw new ArgumentOutOfRangeException();

            return Data[0];
        }


        public char ToChar()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 1) throw new ArgumentOutOfRangeException();

            // Encoding.ASCII decodes bytes above 127 as '?'.
            return Encoding.ASCII.GetString(Data)[0];
        }

        public DateTime ToDateTime()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 8) throw new ArgumentOutOfRangeException();

            // The eight bytes are read as a DateTime tick count; a count outside the DateTime
            // range makes the constructor throw.
            return new DateTime(BitConverter.ToInt64(Data, 0));
        }

        public Decimal ToDecimal()
        {
            if (Data == null) throw new ArgumentNullException();

            // Picks the reading by length: one byte is read unsigned, while two, four and eight
            // bytes are read signed. So {0xFF} gives 255 but {0xFF, 0xFF} gives -1.
            switch (Data.Length)
            {
                case 1:
                    return (Decimal)Data[0];
                case 2:
                    return (Decimal)ToInt16();
                case 4:
                    return (Decimal)ToInt32(); 
                case 8:
                    return (Decimal)ToInt64();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public double ToDouble()
        {
            if (Data == null) throw new ArgumentNullException();

            // Uses the same length dispatch as ToDecimal; an eight-byte value above 2^53 may lose
            // precision as a double.
            switch (Data.Length)
            {
                case 1:
                    return Data[0];
                case 2:
                    return ToInt16();
                case 4:
                    return ToInt32();
                case 8:
                    return ToInt64();
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public short ToInt16()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 2) throw new ArgumentOutOfRangeException();

            // BitConverter uses host byte order, so on a little-endian host {0x34, 0x12} gives
            // 0x1234.
            return BitConverter.ToInt16(Data, 0);
        }

        public int ToInt32()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 4) throw new ArgumentOutOfRangeException();

            return BitConverter.ToInt32(Data, 0);
        }

        public long ToInt64()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 8) throw new ArgumentOutOfRangeException();
 
            return BitConverter.ToInt64(Data, 0);
        }

        public sbyte ToSByte()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 1) throw new ArgumentOutOfRangeException();

            // Reinterprets the byte as signed, so 0xFF gives -1.
            return (sbyte)Data[0];
        }

        public override string ToString()
        {
            if (Data == null) throw new ArgumentNullException();
            
            // Unlike the other primitive decoders there is no length check; the whole array is
            // decoded as ASCII.
            return Encoding.ASCII.GetString(Data);
        }

        public ushort ToUInt16()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 2) throw new ArgumentOutOfRangeException();

            return BitConverter.ToUInt16(Data, 0);
        }

        public uint ToUInt32()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 4) throw new ArgumentOutOfRangeException();

            return BitConverter.ToUInt32(Data, 0);
        }

        public ulong ToUInt64()
        {
            if (Data == null) throw new ArgumentNullException();
            if (Data.Length != 8) throw new ArgumentOutOfRangeException();

            return BitConverter.ToUInt64(Data, 0);
        }

        #region Complex data types...

        public Navigation ToNavigation()
        {
            // Unlike the primitive decoders, this one has no null or length check and reads bytes
            // 0 to 11 directly.
            var value = new Navigation();

            // Длина 12 
            // Высота над уровнем моря
            Int32 val = Data[0] + ((Data[1] & 31) << 8);
            // val takes Data[0] plus the low five bits of Data[1], and is negated when bit 4 of
            // Data[1] is set.
            value.Altitude = (Data[1] & 16) > 0 ? (Int16)(-val) : (Int16)val;

            // Долгота
            double intOffsetLongitude = ((Data[4] & 64) > 0) ? (-0.00001d) : 0.00001d;
            // The longitude magnitude has 25 bits: bits 5 to 7 of Data[1], then Data[2], Data[3]
            // and the low six bits of Data[4]. It is scaled by 0.00001 and negative when bit 6 of
            // Data[4] is set, so a magnitude of 3000000 gives 30.0.
            value.Longitude = (((Data[1] & 224) >> 5) + (Data[2] << 3) + (Data[3] << 11) + ((Data[4] & 63) << 19)) * intOffsetLongitude;
            // Широта
            intOffsetLongitude = ((Data[7] & 128) > 0) ? (-0.00001d) : 0.00001d;
            // The latitude magnitude has 24 bits: bit 7 of Data[4], then Data[5], Data[6] and the
            // low seven bits of Data[7]. Its sign is bit 7 of Data[7], and intOffsetLongitude is
            // reused to hold the signed 0.00001 scale.
            value.Latitude = (((Data[4] & 128) >> 7) + (Data[5] << 1) + (Data[6] << 9) + ((Data[7] & 127) << 17)) * intOffsetLongitude;
            // Скорость
            value.Speed = (Data[8] + ((Data[9] & 63) << 8)) * 0.1;
            // Курс
            value.Course = (UInt16)((Data[9] >> 6) + ((Data[10] & 127) << 2));
            // Количество видимых спутников
            value.NumOfSatellites = (Byte)((Data[10] >> 7) + ((Data[11] & 15) << 1));
            // Тип навигационной системы, по которой определяется решение
            value.NavigationSystemTypes = new List<NaviType>();
            // Bits 4 to 6 of Data[11] each add one flag on their own, so several systems can be
            // listed and none leaves the list empty. The low four bits of the same byte went into
            // NumOfSatellites above.
            if ((Data[11] & 16) > 0)
                value.NavigationSystemTypes.Add(NaviType.NotUsed);
            if ((Data[11] & 32) > 0)
                value.NavigationSystemTypes.Add(NaviType.Gps);
            if ((Data[11] & 64) > 0)
                value.NavigationSystemTypes.Add(NaviType.Glonass);

            return value;
        }

        #endregion
        #endregion

        #region Operators
        /// <see cref="Scout.Common.Data.DataValue.ToByte()"/>
        public static explicit operator byte(DataValue value) { return value.ToByte(); }

        /// <see cref="Scout.Common.Data.DataValue.ToSByte()"/>
        public static explicit operator sbyte(DataValue value) { return value.ToSByte(); }

        /// <see cref="Scout.Common.Data.DataValue.ToInt16()"/>
        public static explicit operator short(DataValue value) { return value.ToInt16(); }

        /// <see cref="Scout.Common.Data.DataValue.ToInt32()"/>
        public static explicit operator Int32(DataValue value) { return value.ToInt32(); }

        /// <see cref="Scout.Common.Data.DataValue.ToInt64()"/>
        public static explicit operator Int64(DataValue value) { return value.ToInt64(); }

        /// <see cref="Scout.Common.Data.DataValue.ToUInt16()"/>
        public static explicit operator ushort(DataValue value) { return value.ToUInt16(); }

        /// <see cref="Scout.Common.Data.DataValue.ToUInt32()"/>
        public static explicit operator UInt32(DataValue value) { return value.ToUInt32(); }

        /// <see cref="Scout.Common.Data.DataValue.ToUInt64()"/>
        public static explicit operator UInt64(DataValue value) { return value.ToUInt64(); }

        /// <see cref="Scout.Common.Data.DataValue.ToDouble()"/>
        public static explicit operator Double(DataValue value) { return value.ToDouble(); }

        /// <see cref="Scout.Common.Data.DataValue.ToNavigation()"/>
        public static explicit operator Navigation(DataValue value) { return value.ToNavigation(); }

        /// <see cref="Scout.Common.Data.DataValue.ToDateTime()"/>
        public static explicit operator DateTime(DataValue value) { return value.ToDateTime(); }
        #endregion

    }
}
