/*
 * Data contract that groups a terminal's serial with the array of DatabasePack records belonging
 * to it.
 */
using System;
using System.Runtime.Serialization;

namespace Scout.Common.Data
{
    [Serializable]
    [DataContract]
    public class TerminalData
    {
        [DataMember]
        public string SerialId { get; set; }
        [DataMember]
        public DatabasePack[] DataPacks { get; set; }
    }
}
