namespace ZalbeNex.Data.Vehicles
{
    /// <summary>
    /// The state of a vehicle's track that the route control follows.
    /// </summary>
    public enum VehicleTrackStatus
    {
        /// <summary>
        /// No fresh data.
        /// </summary>
        None,

        /// <summary>
        /// At work: on the move.
        /// </summary>
        Production,

        /// <summary>
        /// Standing.
        /// </summary>
        Pause,

        /// <summary>
        /// Its work is done.
        /// </summary>
        Complete
    }

    /// <summary>
    /// A vehicle's state now (Vehicle.Status).
    /// </summary>
    public class VehicleStatus
    {
        public VehicleTrackStatus Status { get; set; }
    }
}
