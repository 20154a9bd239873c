using System.Windows.Controls;

namespace View
{
    /// <summary>
    /// The map's place in PolishMapWpfControl: the controller builds its layouts in it.
    /// </summary>
    public class MapView : Grid
    {
        /// <summary>
        /// Hands this grid to the controller as the base of its map layouts.
        /// </summary>
        public void Initialize(IMapController mapController)
        {
            mapController.SetBaseMapLayout(this);
        }
    }
}
