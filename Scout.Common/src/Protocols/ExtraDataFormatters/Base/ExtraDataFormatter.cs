/*
 * Decodes extra-data records from a string in which each character carries one byte under code
 * page 1251, the same mapping ExExtraDataItem.Serialize uses to build it. ExParse turns the string
 * into bytes and calls DeserializeFromStream repeatedly until the bytes run out or a record fails.
 * Parse then narrows the results to ExtraDataItem. Each subclass supplies PortMapping, and
 * GetExtraDataItemTypeByDataType classifies data types for both parsing and serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Scout.Common.Converting.Bytes;
using Scout.Common.Enums;

namespace Scout.Common.Protocols.ExtraDataFormatters.Base
{
    public abstract class ExtraDataFormatter
    {
        /// <summary>
        /// Subclasses map a channel number to the port stored on each decoded item.
        /// </summary>
        public abstract byte PortMapping(ushort channelNumber);

        public List<ExtraDataItem> Parse(string hexString)
        {
            List<ExExtraDataItem> exDataItems = ExParse(hexString);
            return exDataItems.Select(exExDataItem => (ExtraDataItem) exExDataItem).ToList();
        }

        /// <summary>
        /// Record layout: ushort channel, ushort data type and int value. Binary-typed records then
        /// add a ushort length followed by that many bytes, or no bytes when the length is zero.
        /// Any read failure, such as a truncated record, returns null.
        /// </summary>
        protected virtual ExExtraDataItem DeserializeFromStream(BytesReader br)
        {
            try
            {
                var item = new ExExtraDataItem();

                item.ChanelNumber = br.ReadUInt16();
                item.Port = PortMapping(item.ChanelNumber);

                item.DataType = (DataType)br.ReadUInt16();
                item.Type = GetExtraDataItemTypeByDataType(item.DataType);

                item.Value = br.ReadInt32();

                if (item.Type == ExtraDataItemType.BinaryData)
                {
                    ushort length = br.ReadUInt16();

                    if (length != 0x0000)
                    {
                        item.Data = br.ReadBytes(length);
                    }
                }
                return item;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Groups data types into count, digit and binary kinds. Any other value, including one not
        /// declared in DataType, is treated as analog.
        /// </summary>
        public static ExtraDataItemType GetExtraDataItemTypeByDataType(DataType dataType)
        {
            switch (dataType)
            {
                // Count
                case DataType.Count:
                case DataType.FuelRate:
                case DataType.CountEx:
                case DataType.FuelRateEx:
                    return ExtraDataItemType.CountData;

                // Digit
                case DataType.DiscreteState:
                case DataType.MovingState:
                case DataType.TripState:
                case DataType.Alarm:
                case DataType.Ignition:
                case DataType.MechanismPositionState:
                case DataType.MechanismMoveState:
                case DataType.OpenCase:
                case DataType.OpenAdditionalCase:
                case DataType.DiscreteOutputState:
                    return ExtraDataItemType.DigitData;

                // Binary
                case DataType.Status:
                case DataType.TahoState:
                case DataType.IdData:
                case DataType.IdFueler:
                    return ExtraDataItemType.BinaryData;

                // Analog
                default:
                    return ExtraDataItemType.AnalogData;
            }
        }

        public virtual List<ExExtraDataItem> ExParse(string hexString)
        {
            var list = new List<ExExtraDataItem>();
            var encodingValue = Encoding
                .GetEncoding(1251)
                .GetBytes(hexString.ToArray());

            using (var br = new BytesReader(encodingValue))
            {
                // Reading stops once at most one unread byte remains, so a lone trailing byte is
                // never read. A null record also ends the loop, and the items parsed before it are
                // kept.
                while (br.BaseStream.Position < br.BaseStream.Length - 1)
                {
                    var item = DeserializeFromStream(br);

                    if (item == null)
                    {
                        break;
                    }
                    list.Add(item);
                }
                return list;
            }
        }
    }
}
