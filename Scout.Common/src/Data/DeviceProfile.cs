/*
 * Data contract that pairs a terminal serial with the profile bytes held in
 * DeviceProfileCompressed.
 */
using System.Runtime.Serialization;

namespace Scout.Common.Data
{
    [DataContract]
    public class DeviceProfile
    {
        [DataMember]
        public string TerminalSerial { get; set; }
        [DataMember]
        public byte[] DeviceProfileCompressed { get; set; }
    }
}
