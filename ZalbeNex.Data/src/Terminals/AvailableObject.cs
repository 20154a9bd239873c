/*
 * Holds one object's GosNumber, group name, serial and SIM numbers, last timestamp, protocol id,
 * nullable UnitId and device profile, with no behaviour of its own.
 */
using System;
using ZalbeNex.Data.DeviceProfiles;

namespace ZalbeNex.Data.Terminals
{
    public class AvailableObject
    {
        public string GosNumber { get; set; }
        public string GroupName { get; set; }
        public string SerialNo { get; set; }
        public string SimNumber { get; set; }
        public DateTime LastDateTime { get; set; }
        public int ProtocolId { get; set; }
        public int? UnitId { get; set; }
        public DeviceProfile DeviceProfile { get; set; }
    }
}
