/*
 * Enumerates the four renderer layer kinds and a two-value layer state.
 */
namespace View.Renderer
{
    public enum LayerTypes
    {
        PoiLayer,
        LineLabelLayer,
        PolygonLayer,
        PolylineLayer
    }

    public enum LayerStates
    {
        /// <summary>
        /// OFF is declared first, so it is the default value (0) of LayerStates.
        /// </summary>
        OFF,
        ON
    }
}
