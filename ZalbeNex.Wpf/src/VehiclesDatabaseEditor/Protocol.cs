/*
 * Pairs a protocol code with its display name and provides one shared default instance for the
 * ScoutMT600 code.
 */
using Scout.Common.Protocols.Enums;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor
{
    public class Protocol
    {
        /// <summary>
        /// Default returns this same mutable instance to every caller.
        /// </summary>
        private static readonly Protocol DefaultProtocol = new Protocol(ProtocolCode.ScoutMT600, "Scout MT600");

        public static Protocol Default
        {
            get { return DefaultProtocol; }
        }

        public ProtocolCode ProtocolCode { get; set; }

        public string Name { get; set; }

        public Protocol(ProtocolCode code, string name)
        {
            ProtocolCode = code;
            Name = name;
        }
    }
}
