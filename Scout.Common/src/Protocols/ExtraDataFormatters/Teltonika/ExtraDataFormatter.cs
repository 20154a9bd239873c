/*
 * Accumulates a terminal's extra-data items as consecutive binary records from
 * ExExtraDataItem.Serialize. It also maps channels to ports when parsing through the inherited
 * base formatter. Each typed Add method picks a fixed channel from Channels and a DataType, and
 * unsigned values are clamped into int range. Every path ends by appending one serialized record
 * to the shared buffer, which FormattedString returns.
 */
using System;
using System.Linq;
using System.Text;
using Scout.Common.Enums;

namespace Scout.Common.Protocols.ExtraDataFormatters.Teltonika
{
    public class ExtraDataFormatter : Base.ExtraDataFormatter, IExtraDataFormatter
    {
        /// <summary>
        /// Fixed channel numbers for the named readings. Generic analog and CAN values use
        /// caller-supplied channels instead.
        /// </summary>
        private enum Channels : ushort
        {
            Fuel = 4,
            Temperature = 5,
            GsmSignal = 6,
            FuelCounter = 7,
            Can = 8,
            PowerVoltage = 14,
            BatteryVoltage = 15,
        }

        private readonly StringBuilder _value;

        public ExtraDataFormatter()
        {
            _value = new StringBuilder();
        }

        public void AddAnalogValue(ushort value, byte channel)
        {
            AddItem(channel, DataType.Count, value);
        }

        public void AddFuel(ushort value)
        {
            AddItem(Channels.Fuel, DataType.FuelLevel, value);
        }

        public void AddTemperature(byte value)
        {
            AddItem(Channels.Temperature, DataType.Temperature, value);
        }

        public void AddGsmSignal(byte value)
        {
            AddItem(Channels.GsmSignal, DataType.ModemState, value);
        }

        public void AddFuelCounter(uint value)
        {
            AddItem(Channels.FuelCounter, DataType.FuelRate, value);
        }

        /// <summary>
        /// CAN channels are shifted down by 8 before use, so channel 10 is stored as channel 2.
        /// </summary>
        public void AddCANValue(uint value, byte channel)
        {
            var channelNumber = (ushort)(channel - 8);

            AddItem(channelNumber, DataType.Count, value);
        }

        public void AddVoltage(ushort value, bool isMainPower)
        {
            var ch = isMainPower ? Channels.PowerVoltage : Channels.BatteryVoltage;

            AddItem(ch, DataType.Count, value);
        }

        private void AddItem(Channels channelNumber, DataType dataType, uint value)
        {
            AddItem((ushort)channelNumber, dataType, value);
        }

        /// <summary>
        /// Values above int.MaxValue are clamped rather than wrapped; for example, 3000000000 is
        /// stored as 2147483647.
        /// </summary>
        private void AddItem(ushort channelNumber, DataType dataType, uint value)
        {
            // патч на максимальное значение двойного слова +- 2147483647
            var valueInt = (int) (value > 2147483647 ? 2147483647 : value);
            AddItem(channelNumber, dataType, valueInt);
        }

        private void AddItem(Channels channelNumber, DataType dataType, int value)
        {
            AddItem((ushort)channelNumber, dataType, value);
        }

        /// <summary>
        /// Only channel, data type and value are set. Type keeps its default, so Serialize writes
        /// no length-prefixed payload for these items.
        /// </summary>
        public void AddItem(ushort channelNumber, DataType dataType, int value)
        {
            var exItem = new ExExtraDataItem
            {
                ChanelNumber = channelNumber,
                DataType = dataType,
                Value = value,
            };

            AddItem(exItem);
        }

        private void AddItem(ExExtraDataItem item)

        {
            _value.Append(item.Serialize());
        }

        public string FormattedString
        {
            get
            {
                return _value.Length > 0 ? _value.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// The port is the channel's low 8 bits; for example, channel 0x0105 maps to port 5.
        /// </summary>
        public override byte PortMapping(ushort channelNumber)
        {
            return Math.Min((byte)channelNumber, (byte)0xFF);
        }
    }
}
