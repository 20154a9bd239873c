using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using View;
using View.State;
using ZalbeNex.GIS.Interface;

namespace View.Renderer
{
    /// <summary>
    /// Renderer for the map data layers and the replaceable user layers. Disposing it releases the
    /// rendered map objects.
    /// </summary>
    public interface IMapRenderer : IDisposable
    {
        /// <summary>
        /// Sets zone layer.
        /// </summary>
        /// <param name="layer">Layer.</param>
        void SetZoneLayer(System.Windows.Controls.Canvas layer);

        /// <summary>
        /// Gets zone layer.
        /// </summary>
        Canvas GetZoneLayer();

        /// <summary>
        /// Устанавливает слой выделения
        /// </summary>
        /// <param name="layer">Слой выделения</param>
        void SetSelectionLayer(System.Windows.Controls.Canvas layer);

        /// <summary>
        /// Устанавливает слой трека.
        /// </summary>
        /// <param name="layer">Новый слой трека</param>
        void SetTrackLayer(System.Windows.Controls.Canvas layer);

        /// <summary>
        /// Устанавливает слой машинок.
        /// </summary>
        /// <param name="layer">Новый слой машинок</param>
        void SetVehicleLayer(System.Windows.Controls.Canvas layer);

        /// <summary>
        /// Устанавливает второй слой трека.
        /// </summary>
        /// <param name="layer">Новый слой трека</param>
        void SetSecondTrackLayer(System.Windows.Controls.Canvas layer);

        /// <summary>
        /// Устанавливает слой отметок
        /// </summary>
        /// <param name="layer">Новый слой отметок, полученных в процессе игры</param>
        void SetMarkLayer(System.Windows.Controls.Canvas layer);

        /// <summary>
        /// Replaces every user layer with a new empty canvas, keeping the stacking order.
        /// </summary>
        void ClearUserLayers();

        /// <summary>
        /// Hides heavy layers.
        /// </summary>
        void HideHeavyLayers();

        /// <summary>
        /// Shows heavy layer.
        /// </summary>
        void ShowHeavyLayers();

        /// <summary>
        /// Restores selected objects after updating the data.
        /// </summary>
        /// <param name="objectIds"></param>
        bool TryRestoreSelectedObjects(ReadOnlyCollection<int> objectIds);

        /// <summary>
        /// Updates the map.
        /// </summary>
        void UpdateDataLayers();
    }
}
