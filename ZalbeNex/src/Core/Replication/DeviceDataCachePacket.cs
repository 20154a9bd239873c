using Scout.Common.Data;

namespace ZalbeNex.Core.Replication
{
    /// <summary>
    /// Represents packet for holding device data.
    /// </summary>
    public class DeviceDataCachePacket
    {
        /// <summary>
        /// Holds a single pack as given. The setter accepts null, so Data may be null.
        /// </summary>
        private DatabasePack data;

        /// <summary>
        /// Gets or sets data pack.
        /// </summary>
        public DatabasePack Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        /// <summary>
        /// Initializes device data cache packet object.
        /// </summary>
        /// <param name="data">Data pack.</param>
        public DeviceDataCachePacket(DatabasePack data)
        {
            Data = data;
        }
    }
}
