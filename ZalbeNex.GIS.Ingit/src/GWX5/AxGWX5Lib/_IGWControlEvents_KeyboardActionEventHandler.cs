/*
 * Handler signature for KeyboardAction events: it receives the sender and an event-data object.
 */
namespace ZalbeNex.GIS.Ingit.GWX5.AxGWX5Lib
{
    public delegate void _IGWControlEvents_KeyboardActionEventHandler(object sender, _IGWControlEvents_KeyboardActionEvent e);
}
