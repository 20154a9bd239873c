using System.IO;
using System.Net.Sockets;

namespace ZalbeNex.Core.Replication
{
    /// <summary>
    /// Context information for (server-client) connection object.
    /// </summary>
    public class ConnectionContext
    {
        /// <summary>
        /// Get or sets connections network stream.
        /// </summary>
        public NetworkStream NetworkStream { get; set; }

        /// <summary>
        /// Gets or sets connections stream reader.
        /// </summary>
        public StreamReader StreamReader { get; set; }

        /// <summary>
        /// Gets or sets connection stream writer.
        /// </summary>
        public StreamWriter StreamWriter { get; set; }

        /// <summary>
        /// Gets or sets binary reader for message processing.
        /// </summary>
        public BinaryReader BinaryReader { get; set; }

        /// <summary>
        /// Gets or sets binary writer for message processing.
        /// </summary>
        public BinaryWriter BinaryWriter { get; set; }

        /// <summary>
        /// Initializes context information.
        /// </summary>
        /// <param name="networkStream">Network stream of the connection.</param>
        public ConnectionContext(NetworkStream networkStream)
        {
            // Only the stream is set here; readers and writers are assigned later by the caller.
            NetworkStream = networkStream;
        }

        /// <summary>
        /// Closes connection context.
        /// </summary>
        public void CloseContext()
        {
            // Wrappers are closed before the raw stream they read from or write to. Each is
            // null-checked because only the network stream is set by the constructor; readers and
            // writers may never have been assigned.
            if (BinaryReader != null)
                BinaryReader.Close();
            if (BinaryWriter != null)
                BinaryWriter.Close();
            if (StreamReader != null)
                StreamReader.Close();
            if (StreamWriter != null)
                StreamWriter.Close();
            if (NetworkStream != null)
                NetworkStream.Close();
        }
    }
}
