/*
 * Handler signature for DrawCoordGrid events: it receives the sender and an event-data object.
 */
namespace ZalbeNex.GIS.Ingit.GWX5.AxGWX5Lib
{
    public delegate void _IGWControlEvents_DrawCoordGridEventHandler(object sender, _IGWControlEvents_DrawCoordGridEvent e);
}
