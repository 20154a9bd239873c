/*
 * Extends ExtraDataItem with a channel, port, data type and optional byte payload, and converts
 * the item to and from two encodings. Serialize writes the binary record that the base formatter's
 * DeserializeFromStream reads, packed into a string one character per byte under code page 1251.
 * Deserialize reads a separate hexadecimal text form starting at a caller-supplied position. It
 * advances that position so consecutive items can be read from one string.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using Scout.Common.Libraries.Converting.Bytes;
using Scout.Common.Enums;

namespace Scout.Common.Protocols.ExtraDataFormatters
{
    public class ExExtraDataItem : ExtraDataItem
    {
        [XmlAttribute]
        public byte Port { get; set; }

        [XmlAttribute]
        public DataType DataType { get; set; }

        [XmlAttribute]
        public ushort ChanelNumber { get; set; }

        /// <summary>
        /// The 16-bit channel splits into a 4-bit net number (bits 12–15), an 8-bit net port (bits
        /// 4–11) and a 4-bit sensor number (bits 0–3). For example, 0x1234 gives NetNumber 1,
        /// NetPort 0x23 and SensorNumber 4.
        /// </summary>
        public byte NetNumber
        {
            get
            {
                return (byte)((ChanelNumber >> 12) & 0xF);
            }
        }

        public byte NetPort
        {
            get
            {
                return (byte)(ChanelNumber >> 4);
            }
        }

        public byte SensorNumber
        {
            get
            {
                return (byte)(ChanelNumber & 0xF);
            }
        }

        public byte[] Data { get; set; }

        public string Serialize()
        {
            try
            {
                var str = string.Empty;
                using (var bw = new BytesWriter())
                {
                    bw.Write(ChanelNumber);
                    bw.Write((ushort)DataType);
                    bw.Write(Value);
                    // The length-prefixed payload is written only for binary-typed items. A null
                    // Data is written as length zero, and the reader then reads no bytes.
                    if (Type == ExtraDataItemType.BinaryData)
                    {
                        if (Data == null)
                        {
                            bw.Write((ushort)0);
                        }
                        else
                        {
                            bw.Write((ushort)Data.Length);
                            if (Data.Length > 0)
                            {
                                bw.Write(Data);
                            }
                        }
                    }
                    str = Encoding.GetEncoding(1251).GetString(bw.ToArray());
                }
                return str;
            }
            catch (Exception)
            {
                // Any failure while writing yields an empty string.
                return "";
            }
        }

        /// <summary>
        /// Text layout: 2 hex digits of port, 4 of data type, then a 2-character size marker. A
        /// marker of "02" is followed by a 4-digit unsigned value, and any other marker by an
        /// 8-digit signed value. For example, "05" "0001" "02" "00FF" gives Port 5, DataType 1 and
        /// Value 255, and advances the position by 12. On a parse failure null is returned, and the
        /// position may already have moved.
        /// </summary>
        public static ExExtraDataItem Deserialize(string hexString, ref int iCurrentPosition)
        {
            var item = new ExExtraDataItem();
            try
            {
                item.Port = Convert.ToByte(hexString.Substring(iCurrentPosition, 2), 16);
                iCurrentPosition += 2;

                item.DataType = (DataType)Convert.ToUInt16(hexString.Substring(iCurrentPosition, 4), 16);
                item.Type = Base.ExtraDataFormatter.GetExtraDataItemTypeByDataType(item.DataType);
                iCurrentPosition += 4;

                if (hexString.Substring(iCurrentPosition, 2) == "02")
                {
                    iCurrentPosition += 2;
                    item.Value = Convert.ToUInt16(hexString.Substring(iCurrentPosition, 4), 16);
                    iCurrentPosition += 4;
                }
                else
                {
                    iCurrentPosition += 2;
                    item.Value = Convert.ToInt32(hexString.Substring(iCurrentPosition, 8), 16);
                    iCurrentPosition += 8;
                }

                return item;
            }
            catch
            {
                return null;
            }
        }
    }
}
