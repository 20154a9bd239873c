/*
 * Serializable data contract that returns an array of TerminalData together with a HasMore flag
 * and a Message string.
 */
using System;
using System.Runtime.Serialization;

namespace Scout.Common.Data
{
    [Serializable]
    [DataContract]
    public class ReplicatorServiceResponse
    {
        [DataMember]
        public bool HasMore { get; set; }
        [DataMember]
        public TerminalData[] TerminalsDataPacks { get; set; }
        [DataMember]
        public string Message { get; set; }
    }
}
