/*
 * Converts channel values to and from a flat byte stream. For writing, values are collected in
 * order and their encodings are concatenated. For reading, the device's descriptor list decides
 * each channel's type and byte width in order. Each decoded channel is then placed in the slot of
 * every requested descriptor that matches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.Common.Common4.Channels;

namespace Scout.Common.Common4.Data
{
    public class DataFormatter : IDataFormatter
    {
        /// <summary>
        /// Exposes the live list, so changes made through it affect what Data() writes.
        /// </summary>
        public List<Channels.Channel> Channels
        {
            get { return _channels; }
        }

        readonly List<Channel> _channels = new List<Channel>();

        #region IDataFormatter realization

        /// <summary>
        /// T should be double, byte, bool or UInt16; any other type is accepted here but makes
        /// Data() throw.
        /// </summary>
        public void AddValue<T>(T value)
        {
            var channel = new Channel<T> {Value = value};
            _channels.Add(channel);
        }

        public void AddChannel(Channel channel)
        {
            _channels.Add(channel);
        }

        /// <summary>
        /// Writes channels in the order they were added, with no separators or descriptors, so a
        /// reader needs the same type order to decode.
        /// </summary>
        public byte[] Data()
        {
            var bytes = new List<byte>();
            foreach(var item in _channels)
            {
                bytes.AddRange(item.ToByte());
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Формирует каналы из данных, байтового представления
        /// </summary>
        /// <param name="deviceConfig">Описание каналов прибора</param>
        /// <param name="descriptions">Запрошенные каналы</param>
        /// <param name="data">Данные</param>
        /// <exception cref="System.Exception"></exception>
        /// <returns></returns>
        public Channel[] Parse(ChannelDescriptor[] deviceConfig,  ChannelDescriptor[] descriptions, byte[] data)
        {
            // формируем массив запрошенных каналов
            var result = new Channel[descriptions.Length];
            // позиция курсора, куда указывает на текущий читаемый байт данных
            int position = 0;
            // номер канала для описания
            int index = 0;
            // Each pass consumes one channel. If the data is shorter than deviceConfig, the
            // remaining entries are ignored. For example, if the config maps to double and then
            // byte, 9 bytes of data are read as 8 + 1.
            while(position < data.Length)
            {
                // категории каналов превышают результат описания прибора
                if (index >= deviceConfig.Length)
                    throw new Exception("Количество каналов больше чем в описании!");
                // читаем данные в соответствии с описанием прибора
                Type typeByDataType = DataTypesWithCaption.GetTypeByDataType(deviceConfig[index].Type);

                // Builds Channel<T> by reflection because the element type is only known at run
                // time from the descriptor.
                var channelType = typeof (Channel<>).MakeGenericType(new Type[] {typeByDataType});
                var channel = (Channel)Activator.CreateInstance(channelType);
                channel.FromByte(data, ref position);
                // Requested descriptors with no match stay null. Duplicate requests receive the
                // same channel instance.
                for (int i = 0; i < descriptions.Length; i++)
                {
                    var item = descriptions[i];
                    if(item.Port == deviceConfig[index].Port && item.Type==deviceConfig[index].Type)
                    {
                        result[i] = channel;
                    }
                }

                index++;
            }

            return result;
        }

        #endregion
    }
}
