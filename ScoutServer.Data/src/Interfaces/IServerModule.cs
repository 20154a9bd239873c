namespace ScoutServer.Data.Interfaces
{
    /// <summary>
    /// Lifecycle contract for pluggable server parts.
    /// </summary>
    public interface IServerModule
    {
        /// <summary>
        /// Gets or sets if server module enabled
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets module status
        /// </summary>
        bool IsAlive { get; }

        /// <summary>
        /// Starts module
        /// </summary>
        void Start();

        /// <summary>
        /// Stops module
        /// </summary>
        void Stop();

        /// <summary>
        /// Shuts module down
        /// </summary>
        void Shutdown();
    }
}
