namespace ZalbeNex.Data.Enums
{
    /// <summary>
    /// The kind of a tracker's message: a position report is one that gives a valid position; None is any
    /// other.
    /// </summary>
    public enum SensorConstants
    {
        None = 0,
        PositionReport
    }
}
