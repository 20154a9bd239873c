/*
 * Data contract for a note on a terminal: the terminal's serial and numeric id, a timestamp, short
 * and long text, and the dispatcher's name.
 */
using System;
using System.Runtime.Serialization;

namespace Scout.Common.Data
{
    [DataContract]
    public class Note
    {
        [DataMember]
        public string TerminalSerial { get; set; }
        [DataMember]
        public DateTime DateTime { get; set; }
        [DataMember]
        public string ShortNote { get; set; }
        [DataMember]
        public string LongNote { get; set; }
        [DataMember]
        public string DispatcherName { get; set; }
        [DataMember]
        public int TerminalId { get; set; }
    }
}
