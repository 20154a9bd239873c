namespace ZalbeNex.RouteControl
{
    /// <summary>
    /// Members are grouped: the first two mean no usable vehicle data, the next two mean no issue
    /// to check, and the rest follow a vehicle along its route.
    /// </summary>
    public enum RouteControlStep
    {
        NoActualData,
        VehicleAbsent,

        IssueAbsent,
        None,

        Searching,
        OutOfRoute,
        OnRoute,
        InControlZone,
        RouteBreak,
        IssueCompleted
    }
}
