/*
 * Holds the map's mouse state, which can be set, with a Changed event that passes the state
 * object.
 */
namespace View.State
{
    public enum MapMouseStates
    {
        /// <summary>
        /// None is declared first, so it is the default value (0) of MapMouseStates.
        /// </summary>
        None,
        HoldingMap
    }

    public delegate void MouseStateChangedHandler(IMapMouseState mapMouseStater);

    public interface IMapMouseState
    {
        event MouseStateChangedHandler Changed;

        MapMouseStates CurrentState { get; set; }
    }
}
