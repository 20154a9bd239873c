namespace ZalbeNex.Core.RouteControl
{
    /// <summary>
    /// A report's parameters view on the route control's routes.
    /// </summary>
    public interface IRouteControlReportView
    {
        RouteManager RouteManager { get; set; }
    }
}
