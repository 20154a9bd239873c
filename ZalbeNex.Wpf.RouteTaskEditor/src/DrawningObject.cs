namespace ZalbeNex.Wpf.RouteTaskEditor
{
    /// <summary>
    /// The object of the waybills' views that the map shows as chosen: a waybill or one of its check points.
    /// </summary>
    public static class DrawningObject
    {
        public static object SelectedObject { get; set; }
    }
}
