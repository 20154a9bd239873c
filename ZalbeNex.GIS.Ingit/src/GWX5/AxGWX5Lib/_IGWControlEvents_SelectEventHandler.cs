/*
 * Handler signature for Select events: it receives the sender and an event-data object.
 */
namespace ZalbeNex.GIS.Ingit.GWX5.AxGWX5Lib
{
    public delegate void _IGWControlEvents_SelectEventHandler(object sender, _IGWControlEvents_SelectEvent e);
}
