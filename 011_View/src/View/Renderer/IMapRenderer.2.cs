using System.Collections.ObjectModel;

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
        OFF,
        ON
    }

    public interface IMapRenderer
    {        
        /// <summary>
        /// Heavy layers can be hidden while the map is moving and shown again afterwards.
        /// </summary>
        void ShowHeavyLayers();
        void HideHeavyLayers();

        // Returns 'true' if succeed to access the selected objects, else 'false'
        bool TryRestoreSelectedObjects(ReadOnlyCollection<int> objectIds);

        void UpdateDataLayers();

        void Dispose();
    }

}
