/*
 * Holds one timestamped position record (coordinates, speed, course, raw status and ADC words, and
 * a free Data string) and moves it between XML attributes, binary streams and in-memory copies.
 * ToStream and FromBinaryReader share a 32-byte layout without Data. ToStreamExt and
 * FromBinaryReaderExt add Data to that layout, and FormPacksFromBlob reads a count-prefixed run of
 * the extended layout. Readers and writers must keep the same field order. Coordinates and speed
 * pass through float, so a binary round trip can lose precision. The validity properties decode
 * STAT1 bits and coordinate ranges, and equality and hashing cover every field except Altitude.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Scout.Common.Data
{
    [Serializable]
    public class DatabasePack : ICloneable
    {
        [XmlAttribute]
        public DateTime DateTime { get; set; }

        [XmlAttribute]
        public double Lon { get; set; }
        [XmlAttribute]
        public double Lat { get; set; }
        [XmlAttribute]
        public double Speed { get; set; }
        [XmlAttribute]
        public double Altitude { get; set; }

        [XmlAttribute]
        public short Course { get; set; }
        [XmlAttribute]
        public ushort DIO { get; set; }
        [XmlAttribute]
        public ushort ADC0 { get; set; }
        [XmlAttribute]
        public ushort ADC1 { get; set; }

        [XmlAttribute]
        public ushort STAT0 { get; set; }
        [XmlAttribute]
        public ushort STAT1 { get; set; }
        [XmlAttribute]
        public string Data { get; set; }
        /// <summary>
        /// Typed counterpart of Clone. MemberwiseClone copies every value property, and Data is
        /// then replaced by a new string with the same characters.
        /// </summary>
        public DatabasePack DatabasePackClone()
        {
            var clone = (DatabasePack)this.MemberwiseClone();
            clone.Data = new string(Data.ToCharArray());
            return clone;
        }
        /// <summary>
        /// ICloneable form that builds the same copy as DatabasePackClone, returned as object.
        /// </summary>
        public object Clone()
        {
            var clone = (DatabasePack)this.MemberwiseClone();
            clone.Data = new string(Data.ToCharArray());
            return clone;
        }
        /// <summary>
        /// Data starts empty rather than null, so the clone methods and ToStreamExt have a string
        /// to copy or write.
        /// </summary>
        public DatabasePack()
        {
            Data = string.Empty;
        }

        /// <summary>
        /// Writes the basic 32-byte record: an 8-byte DateTime.ToBinary value, then Lat, Lon and
        /// Speed narrowed to float, then Course and the five ushort words. Altitude and Data are
        /// not written. FromBinaryReader reads in this exact order, so any change must be made in
        /// both.
        /// </summary>
        public void ToStream(BinaryWriter bw)
        {
            bw.Write(DateTime.ToBinary());
            bw.Write((float)Lat);
            bw.Write((float)Lon);
            bw.Write((float)Speed);
            bw.Write(Course);
            bw.Write(DIO);
            bw.Write(ADC0);
            bw.Write(ADC1);
            bw.Write(STAT0);
            bw.Write(STAT1);
        }

        /// <summary>
        /// Writes the same record as ToStream followed by Data, using BinaryWriter.Write(string)
        /// with its length prefix. FromBinaryReaderExt reads it back.
        /// </summary>
        public void ToStreamExt(BinaryWriter bw)
        {
            bw.Write(DateTime.ToBinary());
            bw.Write((float)Lat);
            bw.Write((float)Lon);
            bw.Write((float)Speed);
            bw.Write(Course);
            bw.Write(DIO);
            bw.Write(ADC0);
            bw.Write(ADC1);
            bw.Write(STAT0);
            bw.Write(STAT1);
            bw.Write(Data);
        }

        public static DatabasePack FromBinaryReader(BinaryReader br)
        {
            var pack = new DatabasePack();

            // A ToBinary value that FromBinary rejects becomes DateTime.MinValue instead of
            // aborting the read. The remaining fields are still read, so the stream stays aligned
            // on the next record, and IsValidDateTime then reports the record as invalid.
            var dateTime = br.ReadInt64();
            try
            {
                pack.DateTime = System.DateTime.FromBinary(dateTime);
            }
            catch
            {
                pack.DateTime = DateTime.MinValue;
            }
            pack.Lat = br.ReadSingle();
            pack.Lon = br.ReadSingle();
            pack.Speed = br.ReadSingle();
            pack.Course = br.ReadInt16();
            pack.DIO = br.ReadUInt16();
            pack.ADC0 = br.ReadUInt16();
            pack.ADC1 = br.ReadUInt16();
            pack.STAT0 = br.ReadUInt16();
            pack.STAT1 = br.ReadUInt16();
            return pack;
        }

        /// <summary>
        /// The blob is a 4-byte record count followed by that many extended records. A blob shorter
        /// than 4 bytes yields an empty list, and a zero or negative count reads nothing. A blob
        /// that ends early makes the reader throw.
        /// </summary>
        public static List<DatabasePack> FormPacksFromBlob(byte[] pointsBlob)
        {
            var dataPacks = new List<DatabasePack>();

            if (pointsBlob.Length > 3)
            {
                using (var ms = new MemoryStream(pointsBlob))
                using (var br = new BinaryReader(ms))
                {
                    var length = br.ReadInt32();

                    for (int i = 0; i < length; i++)
                    {
                        dataPacks.Add(FromBinaryReaderExt(br));
                    }
                }
            }

            return dataPacks;
        }

        public static DatabasePack FromBinaryReaderExt(BinaryReader br)
        {
            var pack = new DatabasePack();

            var dateTime = br.ReadInt64();
            try
            {
                pack.DateTime = System.DateTime.FromBinary(dateTime);
            }
            catch
            {
                pack.DateTime = DateTime.MinValue;
            }
            pack.Lat = br.ReadSingle();
            pack.Lon = br.ReadSingle();
            pack.Speed = br.ReadSingle();
            pack.Course = br.ReadInt16();
            pack.DIO = br.ReadUInt16();
            pack.ADC0 = br.ReadUInt16();
            pack.ADC1 = br.ReadUInt16();
            pack.STAT0 = br.ReadUInt16();
            pack.STAT1 = br.ReadUInt16();
            // Data is the length-prefixed string that ToStreamExt writes last.
            pack.Data = br.ReadString();
            return pack;
        }

        #region Методы функциональности

        // признак валидности точки
        public bool IsFixed
        {
            get
            {
                // Bits 6 and 7 of STAT1 hold the fix state, and any nonzero value counts as fixed.
                // Example: STAT1 = 0xC5 gives (0xC5 >> 6) & 3 = 3, so the point is fixed.
                return (((STAT1 >> 6) & 0x03) > 0);
            }
        }

        public bool IsValidCoordinate
        {
            get
            {
                var flag = true;

                // A coordinate within 1 degree of zero on either axis is rejected, as is a
                // latitude outside ±90 or a longitude outside ±180. For example, Lat 0.5 with Lon
                // 37 is invalid.
                if (Math.Abs(Lat) < 1 || Math.Abs(Lon) < 1)
                {
                    flag = false;
                }
                else if (Lat > 90 || Lat < -90)
                {
                    flag = false;
                }
                else if (Lon > 180 || Lon < -180)
                {
                    flag = false;
                }
                return flag;
            }
        }

        public bool IsValidDateTime
        {
            get
            {
                var flag = true;

                // Only DateTime.MinValue is treated as invalid; the binary readers store it for an
                // unreadable timestamp.
                if (DateTime == DateTime.MinValue)
                {
                    flag = false;
                }
                return flag;
            }
        }

        [XmlIgnore]
        public int SatelliteCount
        {
            get
            {
                // Uses the low five bits of STAT1, so the count is 0 to 31. STAT1 = 0xC5 gives 5.
                return STAT1 & 0x1F;
            }
        }

        /// <summary>
        /// True when SatelliteCount is at least the threshold. For example, 5 satellites pass a
        /// threshold of 5 and fail a threshold of 6.
        /// </summary>
        public bool IsValidSatteliteCount(int validSatteliteCount)
        {
            var flag = true;

            if (SatelliteCount < validSatteliteCount)
            {
                flag = false;
            }
            return flag;
        }

        [XmlIgnore]
        public bool Fixed
        {
            get
            {
                // Same STAT1 bit test as IsFixed, but kept out of XML serialization.
                return (((STAT1 >> 6) & 0x03) > 0);
            }
        }

        #endregion

        public override string ToString()
        {
            // Date and time use the current culture's short formats. The "##.####" format rounds
            // each coordinate to at most four decimals and drops a leading zero, so 55.75123
            // becomes 55.7512.
            return string.Format("{0} {1} : [{2}; {3}]", DateTime.ToShortDateString(), DateTime.ToShortTimeString(), Lat.ToString("##.####"), Lon.ToString("##.####"));
        }

        public bool Equals(DatabasePack other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares every property except Altitude. Doubles use Equals, so two NaN values
            // match, and Data is compared as strings.
            return other.DateTime.Equals(DateTime) && other.Lon.Equals(Lon) && other.Lat.Equals(Lat) && other.Speed.Equals(Speed) && other.Course == Course && other.DIO == DIO && other.ADC0 == ADC0 && other.ADC1 == ADC1 && other.STAT0 == STAT0 && other.STAT1 == STAT1 && Equals(other.Data, Data);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type must match, so an instance of a derived type never equals a
            // DatabasePack.
            if (obj.GetType() != typeof(DatabasePack)) return false;
            return Equals((DatabasePack)obj);
        }

        public override int GetHashCode()
        {
            // Combines the same fields as Equals, so equal packs hash alike, and unchecked lets
            // the multiply by 397 wrap on overflow. Every property is settable, so changing one
            // while the pack is a dictionary key or set member changes its hash.
            unchecked
            {
                int result = DateTime.GetHashCode();
                result = (result * 397) ^ Lon.GetHashCode();
                result = (result * 397) ^ Lat.GetHashCode();
                result = (result * 397) ^ Speed.GetHashCode();
                result = (result * 397) ^ Course.GetHashCode();
                result = (result * 397) ^ DIO.GetHashCode();
                result = (result * 397) ^ ADC0.GetHashCode();
                result = (result * 397) ^ ADC1.GetHashCode();
                result = (result * 397) ^ STAT0.GetHashCode();
                result = (result * 397) ^ STAT1.GetHashCode();
                result = (result * 397) ^ (Data != null ? Data.GetHashCode() : 0);
                return result;
            }
        }
    }
}
