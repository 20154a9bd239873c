#region namespace imports

using System.Net.Sockets;

#endregion

namespace ZalbeNex.Core.Replication
{
    /// <summary>   Scout server command. </summary>
    public static class ScoutServerCommand
    {
        /// <summary>   The command replication. </summary>
        public const int CMD_REPLICATION = 1;

        /// <summary>   The command online mode. </summary>
        public const int CMD_ONLINE_MODE = 2;

        /// <summary>   The command get online data. </summary>
        public const int CMD_GET_ONLINE_DATA = 3;

        /// <summary>   The command close. </summary>
        public const int CMD_CLOSE = 255;
    }

    /// <summary>   Scout server protocol. </summary>
    public class ScoutServerProtocol
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScoutServerProtocol"/> class.
        /// </summary>
        public ScoutServerProtocol()
        {
        }
    }
}
