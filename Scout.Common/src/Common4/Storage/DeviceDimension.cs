/*
 * Serializable record pairing a dimension id with a device serial id and protocol code.
 */
using System;

namespace Scout.Common.Common4.Storage
{
    [Serializable]
    public class DeviceDimension
    {
        public int DimensionId { get; set; }
        public string SerialId { get; set; }
        public int ProtocolCode { get; set; }
    }
}
