namespace ZalbeNex.Data.Vehicles
{
    /// <summary>
    /// The state of a vehicle's track that the route control follows.
    /// </summary>
    public enum VehicleTrackStatus
    {
        /// <summary>
        /// Parked, or no fresh data.
        /// </summary>
        None,

        /// <summary>
        /// At work: on the move.
        /// </summary>
        Production,

        /// <summary>
        /// Standing, its engine on.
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
