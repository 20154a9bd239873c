namespace ZalbeNex.RoutePlayer
{
    /// <summary>
    /// The route player's progress of preparing a route, in percent.
    /// </summary>
    public delegate void ProgressChanged(int value);

    /// <summary>
    /// Shows or hides the progress of preparing a route.
    /// </summary>
    public delegate void SetProgressBarVisibleHandler(bool visible);
}
