namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// Members are grouped: the first two mean no usable vehicle data, the next three mean no issue
    /// to check, Waiting is the wait for the issue's departure, and the rest follow a vehicle along its
    /// route.
    /// </summary>
    public enum RouteControlStep
    {
        NoActualData,
        VehicleAbsent,

        IssueAbsent,
        None,
        Missing,

        Waiting,

        Searching,
        OutOfRoute,
        OnRoute,
        OnPause,
        Standing,
        Arrived,
        InControlZone,
        RouteBreak,
        IssueCompleted,
        Completed
    }
}
