/*
 * Reads and writes this formatter group's extra-data text. AddValue and Add append serialized
 * items to a buffer that starts with the marker '2', and FormattedString returns that buffer.
 * ExParse picks a decoding by the first character of its input: '0' walks the text from offset 3,
 * while '1' and '2' turn the rest into bytes with code page 1251 and read items from a
 * BytesReader, using the old and the current layout respectively. The old stream layout and
 * PortMapping both fold raw ports and channel numbers into one port numbering, with DefaultPort
 * for anything unrecognised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Scout.Common.Converting.Bytes;
using Scout.Common.Protocols.ExtraDataFormatters.Base;
using Scout.Common.Enums;


namespace Scout.Common.Protocols.ExtraDataFormatters.ScoutMt600
{
    public class ExtraDataFormatter : Base.ExtraDataFormatter, IExtraDataFormatter
    {
        /// <summary>
        /// 0x10 is returned for any port or channel the mappings do not recognise; the old stream
        /// format also uses it as a raw port, which maps to 0x0E.
        /// </summary>
        protected const byte DefaultPort = 0x10;

        private readonly StringBuilder _value;

        public ExtraDataFormatter()
        {
            // The buffer starts with '2', the marker ExParse uses to choose the
            // DeserializeFromStream branch, so FormattedString is never empty and always begins
            // with it.
            _value = new StringBuilder("2");
        }

        /// <summary>
        /// Builds an item from the channel, type and value and appends its serialized text after
        /// the marker and any earlier items, so repeated calls accumulate in order.
        /// </summary>
        public void AddValue(ushort chanelNumber, DataType type, int value)
        {
            //Добавляем строку
            var item = new ExExtraDataItem
            {
                DataType = type,
                ChanelNumber = chanelNumber,
                Value = value
            };

            var hexString = item.Serialize();

            _value.Append(hexString);
        }

        public void Add(ExExtraDataItem item)
        {
            var hexString = item.Serialize();

            _value.Append(hexString);
        }

        public string FormattedString
        {
            get
            {
                if (_value.Length == 0) return string.Empty;
                return _value.ToString();
            }
        }
     
        public override List<ExExtraDataItem> ExParse(string hexString)
        {
            var items = new List<ExExtraDataItem>();

            // Null or empty input yields an empty list rather than an error.
            if (string.IsNullOrEmpty(hexString))
                return items;

            ExExtraDataItem item;
            // A first character other than '0', '1' or '2' matches no case and returns an empty
            // list.
            switch (hexString[0])
            {
                case '0':
                    // Items in the text format begin at offset 3, so the first three characters
                    // are skipped.
                    var position = 3;
                    while (position < hexString.Length)
                    {
                        // Deserialize advances position past the item. A null result stops the loop,
                        // and the items read so far are kept.
                        item = ExExtraDataItem.Deserialize(hexString, ref position);
                        if (item == null) break;
                        items.Add(item);
                    }
                    break;
                case '1':
                    // Code page 1251 turns each remaining character into one byte, so the text is
                    // read as a byte stream.
                    var bytes = Cp1251.GetBytes(hexString.Skip(1).ToArray());
                    using (var br = new BytesReader(bytes))
                    {

                        // Reading stops once at most one byte is left, so a single trailing byte
                        // is never read as an item.
                        while (br.BaseStream.Position < br.BaseStream.Length - 1)
                        {
                            item = DeserializeFromStreamOld(br);
                            if (item == null) break;
                            items.Add(item);
                        }
                    }
                    break;
                case '2':
                    // Uses the same byte conversion as the '1' branch, but reads with the current
                    // item layout instead of the old one.
                    var bytesv2 = Cp1251.GetBytes(hexString.Substring(1));
                    using (var br = new BytesReader(bytesv2))
                    {
                        while (br.BaseStream.Position < br.BaseStream.Length - 1)
                        {
                            item = DeserializeFromStream(br);
                            if (item == null) break;
                            items.Add(item);
                        }
                    }
                    break;
            }
            
            return items;
        }

        private static readonly Encoding Cp1251 = Encoding.GetEncoding(1251);

        /// <summary>
        /// Reads one old-format item as a port byte, a UInt16 data type and an Int32 value, then
        /// remaps the port; any read failure returns null, which ends the ExParse loop.
        /// </summary>
        public static ExExtraDataItem DeserializeFromStreamOld(BytesReader br)
        {
            var item = new ExExtraDataItem();
            try
            {
                item.Port = br.ReadByte();
                item.DataType = (DataType)br.ReadUInt16();
                item.Type = GetExtraDataItemTypeByDataType(item.DataType);

                item.Value = br.ReadInt32();

                // Example: raw port 0x0A with FuelLevel becomes 0x08, raw port 0x0B with FuelRate
                // becomes 0x0C, raw port 0x10 becomes 0x0E, and raw port 0x08 falls to the default
                // case as 0x10.
                switch (item.Port)
                {
                    case DefaultPort:
                        item.Port = 0x0E;
                        break;
                    case 0x0A:
                        switch (item.DataType)
                        {
                            case DataType.FuelLevel:
                                item.Port = 0x08;
                                break;
                            case DataType.Frequency:
                                item.Port = 0x09;
                                break;
                            case DataType.EngineSpeed:
                                item.Port = 0x0A;
                                break;
                            default:
                                item.Port = DefaultPort;
                                break;
                        }
                        break;
                    case 0x0B:
                        switch (item.DataType)
                        {
                            case DataType.FuelLevel:
                                item.Port = 0x0B;
                                break;
                            case DataType.FuelRate:
                                item.Port = 0x0C;
                                break;
                            case DataType.EngineSpeed:
                                item.Port = 0x0D;
                                break;
                            default:
                                item.Port = DefaultPort;
                                break;
                        }
                        break;
                    // These ports keep their raw number.
                    case 0x00:
                    case 0x01:
                    case 0x02:
                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                        break;
                    default:
                        item.Port = DefaultPort;
                        break;
                }
            }
            catch
            {
                return null;
            }
            return item;

        }


        /// <summary>
        /// Decodes a channel number into a port. The top four bits must be 8, bits 4 to 11 choose
        /// the port, and the low four bits choose the input within groups 0x09 and 0x0A.
        /// </summary>
        public override byte PortMapping(ushort channelNumber)
        {
            var sensor = (byte)((channelNumber >> 0xC) & 0xF);
            // Shifting right by 4 and casting to byte keeps bits 4 to 11, so the sensor bits do
            // not enter portId.
            var portId = (byte)(channelNumber >> 4);
            var portNum = (byte)((channelNumber) & 0xF);
            if (sensor == 8)
            {
                switch (portId)
                {
                    case 0x00:
                    case 0x01:
                    case 0x02:
                    case 0x03:
                    case 0x04:
                    case 0x05:
                    case 0x06:
                    case 0x07:
                    case 0x0D:
                    case 0x0E:
                    case 0x0F:
                        return portId;
                    // Example: channel 0x8100 gives portId 0x10, which maps to 0x0E, just as the
                    // old stream format maps raw port 0x10.
                    case 0x10:
                        return 0x0E;
                    // Example: channel 0x8091 gives sensor 8, portId 0x09 and portNum 1, so the
                    // result is 0x09; channel 0x8093 has no mapping and gives 0x10.
                    case 0x09:
                        switch (portNum)
                        {
                            case 0x00:
                                return 0x08;
                            case 0x01:
                                return 0x09;
                            case 0x02:
                                return 0x0A;
                            default:
                                return DefaultPort;
                        }
                    case 0x0A:
                        switch (portNum)
                        {
                            case 0x00:
                                return 0x0B;
                            case 0x01:
                                return 0x0C;
                            case 0x02:
                                return 0x0D;
                            default:
                                return DefaultPort;
                        }
                    case 0x11:
                        return 0x11;
                    default:
                        return DefaultPort;
                }
            }
            // Any channel whose top four bits are not 8 maps to DefaultPort.
            return DefaultPort;
        }
    }
}
