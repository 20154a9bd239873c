/*
 * Writes a sensor snapshot as a versioned binary record carried in a string, and reads it back.
 * Format and ParseSensors must agree on every field and its order. The IExtraDataFormatter members
 * throw NotSupportedException, so only the two static methods do any work.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Scout.Common.Converting.Bytes;
using Scout.Common.Libraries.Converting.Bytes;

namespace Scout.Common.Protocols.ExtraDataFormatters.Universal
{
    public class ExtraDataFormatter: IExtraDataFormatter
    {
        public List<ExtraDataItem> Parse( string str )
        {
            throw new NotSupportedException();
        }

        #region Implementation of IExtraDataFormatter

        public string FormattedString
        {
            get { throw new NotSupportedException();}
        }
        #endregion

        /// <summary>
        /// Gets formatted string representing sensors state. This is not a hex.
        /// </summary>
        public static string Format(Sensors sensors)
        {
            BytesWriter bytesWriter = new BytesWriter();

            // Version 1 is the only version ParseSensors accepts.
            bytesWriter.Write( (byte)1);             //version

            // The count is a single byte, so more than 255 Ain values cannot be read back in full.
            bytesWriter.Write((byte)sensors.Ain.Length);

            for (int i = 0; i < sensors.Ain.Length; i++)
            {
                bytesWriter.Write(sensors.Ain[i]);
            }

            bytesWriter.Write(sensors.Din);
            bytesWriter.Write(sensors.ChangedAins);
            bytesWriter.Write(sensors.ChangedDins);
            bytesWriter.Write(sensors.ChangedNavi);

            // Code page 1251 turns each byte into one character, and ParseSensors must use the
            // same code page to get the bytes back.
            return Encoding.GetEncoding(1251).GetString(bytesWriter.ToArray());
        }

        /// <summary>
        /// Parses sensors state.
        /// </summary>
        public static Sensors ParseSensors(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                // Null or empty input gives a default Sensors with an empty Ain rather than an
                // error.
                return new Sensors();
            }

            Sensors sensors = new Sensors();
            byte[] bytes = Encoding.GetEncoding(1251).GetBytes(str);
            BytesReader bytesReader = new BytesReader(bytes);
            byte version = bytesReader.ReadByte();
            switch (version)
            {
                case 1:

                    byte ainCount = bytesReader.ReadByte();
                    sensors.Ain = new int[ainCount];

                    for (int i = 0; i < sensors.Ain.Length; i++)
                    {
                        // Fields are read in the exact order and types Format wrote them.
                        sensors.Ain[i] = bytesReader.ReadInt32();
                    }

                    sensors.Din = bytesReader.ReadUInt16();
                    sensors.ChangedAins = bytesReader.ReadUInt16();
                    sensors.ChangedDins = bytesReader.ReadUInt16();
                    sensors.ChangedNavi = bytesReader.ReadBoolean();

                    break;
                // Any other version byte throws ArgumentException.
                default: throw new ArgumentException();
            }

            return sensors;
        }
    }

    public class Sensors
    {
        public Sensors()
        {
            // Ain starts empty so Format can read its Length on a new instance without a null
            // check.
            Ain = new int[0];
        }

        public int[] Ain {get; set;}
        public UInt16 Din { get; set; }
        public UInt16 ChangedAins { get; set; }
        public UInt16 ChangedDins { get; set; }
        public bool ChangedNavi { get; set; }
    }
}
