using System;

namespace Scout.Common.Data
{
    /// <summary>
    /// A terminal and the time of its last received pack, so later data can be requested.
    /// </summary>
    public class RequestedTerminal
    {
        /// <summary>
        /// Serial number of terminal
        /// </summary>
        public string TerminalId { get; set; }
        /// <summary>
        /// Time of last data pack of terminal
        /// </summary>
        public DateTime LastDateTime { get; set; }
    }
}
