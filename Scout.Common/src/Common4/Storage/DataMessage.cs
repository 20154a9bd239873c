/*
 * Holds one stored navigation record: position, altitude, angle, satellite count and speed. It
 * also carries the channel bytes and channel objects alongside device and time dimension
 * references. DataMessagePack is a list of such records that can be serialized as one collection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Scout.Common.Common4.Channels;

namespace Scout.Common.Common4.Storage
{
    [Serializable]
    public class DataMessage
    {
        /// <summary>
        /// Идентификатор пакета данных
        /// </summary>
        public long MessageId { get; set; }

        /// <summary>
        /// Широта текущей точки
        /// </summary>
        public double Lat { get; set; }

        /// <summary>
        /// Долгота текущей точки
        /// </summary>
        public double Lon { get; set; }

        /// <summary>
        /// Высота над уровнем моря
        /// </summary>
        public int Altitude { get; set; }

        public short Angle { get; set; }

        public byte Satellites { get; set; }

        public double Speed { get; set; }

        /// <summary>
        /// Множество байт, описывающих каналы данных
        /// </summary>
        public byte[] Descriptor { get; set; }

        /// <summary>
        /// Raw byte content kept next to Descriptor; it is not tied to Channels by any code here.
        /// </summary>
        public byte[] Data { get; set; }

        public DeviceDimension DeviceDimension { get; set; }
        public TimeDimension TimeDimension { get; set; }

        public DateTime MessageTime { get; set; }
        /// <summary>
        /// Both lists start as null until a caller assigns them.
        /// </summary>
        public List<Channel> Channels { get; set; }

        public List<ChannelDescriptor> ChannelDescriptors { get; set; }
    }

    /// <summary>
    /// CollectionDataContract makes DataContract serializers treat the pack as a plain collection
    /// of messages.
    /// </summary>
    [CollectionDataContract]
    public class DataMessagePack : List<DataMessage>
    {
        public DataMessagePack()
        {
            
        }

        /// <summary>
        /// Copies the given messages into the new list in enumeration order.
        /// </summary>
        public DataMessagePack(IEnumerable<DataMessage> dataMessages):base(dataMessages)
        {
            
        }
    }
}
