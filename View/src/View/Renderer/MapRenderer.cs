/*
 * Builds a fixed stack of canvases inside a host panel and redraws the base map into its lower
 * layers on each UpdateDataLayers call. That call sends the plane's visible box and scale to the
 * object manager, pre-hides the previous objects and fetches the new visible polylines, polygons
 * and POIs. It then runs the layer passes in a required order: the polygon pass collects text
 * labels that the POI pass places, and the polyline pass collects labels that the label pass sorts
 * and adds. Callers can swap the upper overlay canvases through the Set methods without disturbing
 * the stacking order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Log;
using ZalbeNex.Data.Routes;
using ZalbeNex.GIS.Interface;
using View.DataManagement;
using View.DataObjects;
using View.PlaneSystem;
using View.State;
using WpfDrawing;
using Rect = System.Windows.Rect;

namespace View.Renderer
{
    /// <summary>
    /// Represents base renderer class for CM.
    /// </summary> 
    public class MapRenderer : IMapRenderer
    {
        /// <summary>
        /// Visible level from the last update; -1 until UpdateDataLayers has run once.
        /// </summary>
        private int _level = -1;
        /// <summary>
        /// Host panel for every layer; with no ZIndex set, children added later draw above earlier
        /// ones.
        /// </summary>
        private readonly Panel _dataLayersLayout;

        /// <summary>
        /// Holds at most the single route given to AddTrack.
        /// </summary>
        private readonly List<Route> _trackList = new List<Route>();
        private readonly Log.ILoggerWrite _logger;
        /// <summary>
        /// Grid layer between the POIs and the zones, hidden and shown together with the heavy
        /// layers.
        /// </summary>
        private readonly Grid _mapToolTipLayer = new Grid();
        private readonly IMapObjectManager _mapObjectManager;

        private readonly Canvas _poiLayer = new Canvas();
        private readonly Canvas _polygonLayer = new Canvas();
        private readonly Canvas _polylineLabelLayer = new Canvas();
        private readonly Canvas _polylineLayer = new Canvas();
        private readonly IPlane _plane;
        /// <summary>
        /// Text labels of enabled polygons, refilled by the polygon pass and used by the POI pass
        /// of the same update.
        /// </summary>
        private readonly List<DataTextLabel> _textLabels = new List<DataTextLabel>();
        private readonly Utils.TimeCounter _timer = new Utils.TimeCounter();
        /// <summary>
        /// Visible object sets from the last update; they are null before the first one, which is
        /// why the pre-hide and Dispose loops check for null.
        /// </summary>
        private ReadOnlyCollection<DataPoi> _pois;
        private ReadOnlyCollection<DataPolygon> _polygons;
        /// <summary>
        /// Labels of enabled polylines, rebuilt by the polyline pass and sorted by the label pass.
        /// </summary>
        private List<DataPolylineLabel> _polylineLabels;
        private ReadOnlyCollection<DataPolyline> _polylines;
        private ZalbeNex.GIS.Interface.IWpfMapControl _mapControl;
        /// <summary>
        /// The overlay canvases from here on can be replaced; each Set method reinserts its canvas
        /// next to a fixed neighbour, so the stacking order stays the same.
        /// </summary>
        private Canvas _trackLayer = new Canvas();
        private System.Windows.Controls.Canvas _secondTrackLayer = new System.Windows.Controls.Canvas();
        private System.Windows.Controls.Canvas _markLevel = new System.Windows.Controls.Canvas();
        private System.Windows.Controls.Canvas _vehicleLayer = new System.Windows.Controls.Canvas();
        private System.Windows.Controls.Canvas _zoneLayer = new System.Windows.Controls.Canvas();
        private System.Windows.Controls.Canvas _selectionLayer = new System.Windows.Controls.Canvas();
        private System.Windows.Controls.Canvas _playerLayer = new System.Windows.Controls.Canvas();

        #region ctor

        /// <summary>
        /// Initializes instance of MapRenderer.
        /// </summary>
        /// <param name="dataLayersLayout"></param>
        /// <param name="mapObjectManager"></param>
        /// <param name="plane"></param>
        public MapRenderer(Panel dataLayersLayout,
                           IMapObjectManager mapObjectManager,
                           IPlane plane,
                           ILoggerWrite logger)
        {
            _dataLayersLayout = dataLayersLayout;
            _mapObjectManager = mapObjectManager;
            _plane = plane;
            _logger = logger;
            // Layers are added to the host panel here, before any data is loaded, so the overlay
            // setters can find their neighbours right away.
            Initialize();
            CustomCanvasRenderer.InitResources();
        }

        /// <summary>
        /// Initializes instance of MapRenderer.
        /// </summary>
        /// <param name="dataLayersLayout"></param>
        /// <param name="mapObjectManager"></param>
        /// <param name="plane"></param>
        public MapRenderer(Panel dataLayersLayout,
                           IMapObjectManager mapObjectManager,
                           IPlane plane,
                           ILoggerWrite logger,
                           List<Route> trackList)
        {
            _dataLayersLayout = dataLayersLayout;
            _mapObjectManager = mapObjectManager;
            _plane = plane;
            _logger = logger;
            Initialize();
            CustomCanvasRenderer.InitResources();
        }

        #endregion

        #region IMapRenderer Members

        /// <summary>
        /// Creates data layers.
        /// </summary>
        private void CreateDataLayers()
        {
            _logger.AddMessage("Creating Data Layers..");

            // Stacking order from bottom to top: polygons, polylines, polyline labels, POIs, tool
            // tips, zones, track, second track, vehicles, marks, players, selection. The Set
            // methods rely on these neighbours being present.
            _dataLayersLayout.Children.Add(_polygonLayer);
            _dataLayersLayout.Children.Add(_polylineLayer);
            _dataLayersLayout.Children.Add(_polylineLabelLayer);
            _dataLayersLayout.Children.Add(_poiLayer);
            _dataLayersLayout.Children.Add(_mapToolTipLayer);
            _dataLayersLayout.Children.Add(_zoneLayer);

            _dataLayersLayout.Children.Add(_trackLayer);
            _dataLayersLayout.Children.Add(_secondTrackLayer);
            _dataLayersLayout.Children.Add(_vehicleLayer);
            _dataLayersLayout.Children.Add(_markLevel); // Уровень отметок (маркеры)
            _dataLayersLayout.Children.Add(_playerLayer); // Уровень игроков
            _dataLayersLayout.Children.Add(_selectionLayer);
        }


        /// <summary>
        /// Добавляет трек для отображения.
        /// </summary>
        /// <param name="route">Трек</param>
        /// <param name="mapControl">Элемент управления картой</param>
        /// <param name="debug">Указывает является ли трек - отладкой</param>
        public void AddTrack(Route route, IWpfMapControl mapControl, bool debug)
        {
            // Earlier routes are dropped, so only the latest route is kept.
            _trackList.Clear();
            _trackList.Add(route);
            _mapControl = mapControl;
        }

        /// <summary>
        /// Устанавливает слой выделения.
        /// </summary>
        /// <param name="layer">Слой выделения</param>
        public void SetSelectionLayer(System.Windows.Controls.Canvas layer)
        {
            // Selection is put back directly above the player layer, the top of the stack. With
            // the initial order the player layer is at index 10, so after the old selection is
            // removed from 11, the new one goes to 11.
            _dataLayersLayout.Children.Remove(_selectionLayer);
            _selectionLayer = layer;
            // If the neighbour is not a child, IndexOf returns -1 and the canvas is inserted at
            // index 0, below every map layer.
            int index = _dataLayersLayout.Children.IndexOf(_playerLayer);
            _dataLayersLayout.Children.Insert(index + 1, _selectionLayer);
        }


        /// <summary>
        /// Устанавливает слой игроков.
        /// </summary>
        /// <param name="layer">Новый слой трека</param>
        public void SetPlayerLayer(System.Windows.Controls.Canvas layer)
        {
            // Players are put back directly above the mark layer, which keeps them below
            // selection.
            _dataLayersLayout.Children.Remove(_playerLayer);
            _playerLayer = layer;
            int index = _dataLayersLayout.Children.IndexOf(_markLevel);
            _dataLayersLayout.Children.Insert(index + 1, _playerLayer);
        }

        /// <summary>
        /// Устанавливает слой трека.
        /// </summary>
        /// <param name="layer">Новый слой трека</param>
        public void SetTrackLayer(System.Windows.Controls.Canvas layer)
        {
            // Removing before reading the neighbour's index keeps that index valid. With the
            // initial order, zones are at 5 and the old track at 6 is removed, so the new track is
            // inserted at 6.
            _dataLayersLayout.Children.Remove(_trackLayer);
            _trackLayer = layer;
            int index = _dataLayersLayout.Children.IndexOf(_zoneLayer);
            _dataLayersLayout.Children.Insert(index + 1, _trackLayer);
        }

        /// <summary>
        /// Устанавливает слой машинок.
        /// </summary>
        /// <param name="layer">Новый слой машинок</param>
        public void SetVehicleLayer(System.Windows.Controls.Canvas layer)
        {
            // Vehicles go directly above the second track layer.
            _dataLayersLayout.Children.Remove(_vehicleLayer);
            _vehicleLayer = layer;
            int index = _dataLayersLayout.Children.IndexOf(_secondTrackLayer);
            _dataLayersLayout.Children.Insert(index + 1, _vehicleLayer);
        }


        /// <summary>
        /// Устанавливает второй слой трека.
        /// </summary>
        /// <param name="layer">Новый слой трека</param>
        public void SetSecondTrackLayer(System.Windows.Controls.Canvas layer)
        {
            // The second track goes directly above the track layer.
            _dataLayersLayout.Children.Remove(_secondTrackLayer);
            _secondTrackLayer = layer;
            int index = _dataLayersLayout.Children.IndexOf(_trackLayer);
            _dataLayersLayout.Children.Insert(index + 1, _secondTrackLayer);
        }

        /// <summary>
        /// Устанавливает слой с пингами
        /// </summary>
        /// <param name="layer"></param>
        public void SetMarkLayer(System.Windows.Controls.Canvas layer)
        {
            // Marks go directly above vehicles.
            _dataLayersLayout.Children.Remove(_markLevel);
            _markLevel = layer;
            int index = _dataLayersLayout.Children.IndexOf(_vehicleLayer);
            _dataLayersLayout.Children.Insert(index + 1, _markLevel);
        }


        /// <summary>
        /// Устанавливает слой зон.
        /// </summary>
        /// <param name="layer">Слой зон</param>
        public void SetZoneLayer(System.Windows.Controls.Canvas layer)
        {
            // Unlike the other setters, this one inserts at the track layer's own index, which
            // puts zones just below the track. The track layer must be a child, because IndexOf
            // would give -1 and Insert rejects a negative index.
            _dataLayersLayout.Children.Remove(_zoneLayer);
            _zoneLayer = layer;
            int index = _dataLayersLayout.Children.IndexOf(_trackLayer);
            _dataLayersLayout.Children.Insert(index, _zoneLayer);
        }

        /// <summary>
        /// Получает слой зон.
        /// </summary>
        /// <returns>Текущий слой зон</returns>
        public System.Windows.Controls.Canvas GetZoneLayer()
        {
            return _zoneLayer;
        }

        /// <summary>
        /// Очищает слои активности пользователя.
        /// </summary>
        public void ClearUserLayers()
        {
            // Each call swaps one overlay for an empty canvas. Zones are replaced first, while the
            // track layer they anchor to is still in place, and each later setter finds its
            // neighbour already reinserted.
            SetZoneLayer(new System.Windows.Controls.Canvas());
            SetVehicleLayer(new System.Windows.Controls.Canvas());
            SetTrackLayer(new System.Windows.Controls.Canvas());
            SetSelectionLayer(new System.Windows.Controls.Canvas());
            SetSecondTrackLayer(new System.Windows.Controls.Canvas());
            SetMarkLayer(new System.Windows.Controls.Canvas());
            SetPlayerLayer(new System.Windows.Controls.Canvas());
        }


        /// <summary>
        /// Hides heavy layers.
        /// </summary>
        public void HideHeavyLayers()
        {
            // Hidden rather than Collapsed, so these layers stop drawing but keep their place in
            // layout; polygons and polylines stay visible.
            _poiLayer.Visibility = Visibility.Hidden;
            _polylineLabelLayer.Visibility = Visibility.Hidden;
            _mapToolTipLayer.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Initializes instance of MapRenderer.
        /// </summary>
        private void Initialize()
        {
            CreateDataLayers();
        }


        /// <summary>
        /// Shows heavy layer.
        /// </summary>
        public void ShowHeavyLayers()
        {
            // Makes the three layers that HideHeavyLayers hides visible again.
            _poiLayer.Visibility = Visibility.Visible;
            _polylineLabelLayer.Visibility = Visibility.Visible;
            _mapToolTipLayer.Visibility = Visibility.Visible;
        }


        /// <summary>
        /// Restores selected objects after updating the data.
        /// </summary>
        /// <param name="objectIds"></param>
        public bool TryRestoreSelectedObjects(ReadOnlyCollection<int> objectIds)
        {
            // The result is whatever the object manager reports for selecting the given ids.
            return _mapObjectManager.SelectObjects(objectIds);
        }


        /// <summary>
        /// Updates data layers.
        /// </summary>
        public void UpdateDataLayers()
        {
            // The manager works from the plane's current box and scale, so both are set before
            // GetVisibleObjects is called.
            _mapObjectManager.SetActualRect(_plane.ActualBoundingBox);
            _mapObjectManager.SetActualScale(_plane.ScaleMPerMm);

            // The busy state is held with this renderer as owner until SetFree at the end.
            AppState.SetBusy(this);

            _timer.Start();

            // Objects from the previous update get PreHide before the sets are replaced; on the
            // first call all three sets are null and this step is skipped.
            if (_polygons != null)
            {
                foreach (DataPolygon polygon in _polygons)
                {
                    polygon.PreHide();
                }
            }


            if (_polylines != null)
            {
                foreach (DataPolyline line in _polylines)
                {
                    line.PreHide();
                }
            }

            if (_pois != null)
            {
                foreach (DataPoi poi in _pois)
                {
                    poi.PreHide();
                }
            }


            // Polylines and polygons are fetched with MinVisibleLength as a length threshold; POIs
            // are fetched without one.
            _mapObjectManager.GetVisibleObjects(out _polylines, MinVisibleLength);
            _mapObjectManager.GetVisibleObjects(out _polygons, MinVisibleLength);
            _mapObjectManager.GetVisibleObjects(out _pois);
            _level = _mapObjectManager.VisibleLevel;
            UpdateLayers();
            _timer.Stop();
            // TimeCount is divided by 1000 and reported as seconds; for example, 2500 gives 2.5
            // sec.
            _logger.AddMessage("Level = " + _mapObjectManager.VisibleLevel + " was updated for " +
                              _timer.TimeCount/1000d + " sec.");
            AppState.SetFree(this);
        }


        /// <summary>
        /// Обновляет отладочную информацию на карте.
        /// </summary>
        private void UpdateDebugIntersects()
        {
            Parallel.ForEach(_mapObjectManager.LabelIntersects.CopyOf_Rects, i =>
                                                                                 {
                                                                                     var t =
                                                                                         new TranslateTransform()
                                                                                             {X = i.X, Y = i.Y};
                                                                                     var r = new Rectangle()
                                                                                                 {
                                                                                                     Width = i.Width,
                                                                                                     Height = i.Height,
                                                                                                     RenderTransform =
                                                                                                         t
                                                                                                 };

                                                                                     r.Stroke =
                                                                                         new SolidColorBrush(
                                                                                             Colors.Red);
                                                                                     r.StrokeThickness = 1;
                                                                                     _poiLayer.Children.Add(r);
                                                                                 });
        }


        /// <summary> 
        /// Updates layers.
        /// </summary>
        private void UpdateLayers()
        {
            // Label intersection data is cleared before any pass runs, so entries from the
            // previous redraw are not kept.
            _mapObjectManager.LabelIntersects.Clear();

            var timer = new Utils.TimeCounter();
            timer.Start();
            // The passes must run in this order: polygons fill _textLabels for the POI pass, and
            // polylines fill _polylineLabels for the label pass.
            UpdatePolygonLayer();
            timer.Stop();
            _logger.AddMessage("Polygons were updated for " + timer.TimeCount/1000d + " sec.");

            timer.Start();
            UpdatePolylineLayer();
            timer.Stop();
            _logger.AddMessage("Polylines were updated for " + timer.TimeCount/1000d + " sec.");

            timer.Start();
            UpdatePolylineLabelLayer();
            timer.Stop();
            _logger.AddMessage("Polyline Labels were updated for " + timer.TimeCount/1000d + " sec.");

            timer.Start();
            UpdatePoiLayer();
            timer.Stop();
            _logger.AddMessage("Pois were updated for " + timer.TimeCount/1000d + " sec.");
            UpdateZoneLayer();
            UpdateTrackLayer();
            UpdateSecondTrackLayer();
            UpdateVehicleLayer();
        }

        /// <summary>
        /// Updates poi layer.
        /// </summary>
        private void UpdatePoiLayer()
        {
            // Rebuilds the POI layer: every POI is pre-rendered, then the polygon text labels are
            // repositioned and the visible ones added. Enabled POIs are added last, so they draw
            // above those labels.
            _poiLayer.Children.Clear();

            foreach (DataPoi poi in _pois)
            {
                // All POIs are pre-rendered before any label position is updated, and the final
                // loop reads IsEnabled after this step.
                poi.PreRender();
            }

            foreach (DataTextLabel textLabel in _textLabels)
            {
                textLabel.UpdatePosition();
                if (textLabel.IsVisible)
                    _poiLayer.Children.Add(textLabel.UIElement);
            }

            foreach (DataPoi poi in _pois)
            {
                if (poi.IsEnabled)
                    _poiLayer.Children.Add(poi.UIElement);
            }
        }

        /// <summary>
        /// Обновляет слой трека.
        /// </summary>
        private static void UpdateTrackLayer()
        {
        }

        /// <summary>
        /// Обновляет дополнительный слой трека.
        /// </summary>
        private static void UpdateSecondTrackLayer()
        {
        }

        /// <summary>
        /// Обновляет слой машинок.
        /// </summary>
        private static void UpdateVehicleLayer()
        {
        }

        /// <summary>
        /// Обновляет слой зон.
        /// </summary>
        private static void UpdateZoneLayer()
        {
        }

        /// <summary>
        /// Updates polygon layer.
        /// </summary>
        private void UpdatePolygonLayer()
        {
            // Cleared here and not in the POI pass, so the POI pass sees only the labels collected
            // in this update.
            _textLabels.Clear();
            _polygonLayer.Children.Clear();

            foreach (DataPolygon polygon in _polygons)
            {
                polygon.PreRender();

                // Only enabled polygons are drawn, and only their non-null text labels are
                // collected.
                if (polygon.IsEnabled)
                {
                    _polygonLayer.Children.Add(polygon.UIElement);

                    var textLabel = polygon.TextLabel;

                    if (textLabel != null)
                    {
                        _textLabels.Add(textLabel);
                    }
                }
            }
        }

        /// <summary>
        /// Updates polyline label layer.
        /// </summary>
        private void UpdatePolylineLabelLayer()
        {
            // Rebuilds the label layer from the labels of the polyline pass, keeping only enabled
            // ones.
            _polylineLabelLayer.Children.Clear();

            // Sorted by thickness from largest to smallest, so the labels of thinner lines are
            // added later and draw on top; thicknesses 5, 2 and 8 become 8, 5, 2. List.Sort is not
            // stable, so labels of equal thickness may change order between updates.
            _polylineLabels.Sort(
                (lb0, lb1) => (lb0.Thickness < lb1.Thickness)
                                  ? 1
                                  : (lb0.Thickness > lb1.Thickness) ? -1 : 0);

            foreach (DataPolylineLabel label in _polylineLabels)
            {
                if (label.IsEnabled)
                    _polylineLabelLayer.Children.Add(label.UIElement);
            }
        }


        /// <summary>
        /// Updates polyline layer.
        /// </summary>
        private void UpdatePolylineLayer()
        {
            // A fresh list replaces the previous one, so the label pass sees only this update's
            // labels, filled from enabled polylines only.
            _polylineLabels = new List<DataPolylineLabel>();
            _polylineLayer.Children.Clear();
            _polylineLabels.Clear();

            foreach (DataPolyline polyline in _polylines)
            {
                // PreRender runs before IsEnabled is read, in the same way as in the polygon and
                // POI passes.
                polyline.PreRender();

                if (polyline.IsEnabled)
                {
                    _polylineLayer.Children.Add(polyline.UIElement);

                    _polylineLabels.Add(polyline.PolylineLabel);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets minimum length of object to be visible.
        /// </summary>
        private double MinVisibleLength
        {
            // Length in metres of 3 screen pixels, taken from the X part of the converted point;
            // it serves as the threshold for fetching visible polylines and polygons.
            get { return _plane.PixelsToMetresLength(new Point(3, 3)).X; }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Выполняет определяемые приложением задачи, связанные с удалением,
        /// высвобождением или сбросом неуправляемых ресурсов.
        /// </summary>
        public void Dispose()
        {
            // Disposes only the objects from the last update and leaves the layer canvases in the
            // host panel; sets that were never fetched are null and are skipped.
            if (_pois != null)
            {
                foreach (DataPoi poi in _pois)
                {
                    poi.Dispose();
                }
            }

            if (_polygons != null)
            {
                foreach (DataPolygon polygon in _polygons)
                {
                    polygon.Dispose();
                }
            }

            if (_polylines != null)
            {
                foreach (DataPolyline polyline in _polylines)
                {
                    polyline.Dispose();
                }
            }
        }

        #endregion
    }
}
