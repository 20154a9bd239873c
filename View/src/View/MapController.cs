/*
 * Builds and drives a WPF map view in two stages. The constructor only creates the data
 * preparator; SetBaseMapLayout then adds a grey static grid holding a render grid. The static
 * grid's first non-empty SizeChanged builds the plane, level scale ranger, shift and zoom
 * controllers, plane controller, drag and zoom trackers, object manager and renderer, and each
 * later resize goes to the plane controller. SetMainPageView, SetScaleInformator and SetTrackList
 * must therefore be called before that first resize, and members such as Zoom, Shift and the layer
 * setters need activation to have happened. Mouse and self-draw events from inner components are
 * re-raised with this controller as sender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Data;
using MyLib;
using Data;
using ZalbeNex.Data.Routes;

using View.DataManagement;
using View.PlaneControl;
using View.PlaneSystem;
using View.State;

namespace View
{
	public class MapController : IMapController, IDisposable
	{
		private readonly IDataPreparator _dataPreparator;
		private View.Levels.LevelScaleRanger _levelScaleRanger;
		private readonly Log.ILoggerWrite _logger;
		private PolishMapWpfControl _mainPageView;
		private View.NavigateControl.MapDragTrackerView _mapDragTracker;
		/// <summary>
		/// Latest size of the static layout, used to build the Screen at activation.
		/// </summary>
		private Size _mapLayoutSize;
		private readonly IMapMouseState _mapMouseState;
		private View.DataManagement.IMapObjectManager _mapObjectManager;
		private View.Renderer.IMapRenderer _mapRenderer;
		private View.NavigateControl.MapZoomTrackerView _mapZoomTracker;
		private View.NavigateControl.NavigatePreviewer _navigatePreviewer;
		private View.PlaneSystem.IPlane _plane;
		private View.PlaneControl.MapPlaneController _planeController;
		/// <summary>
		/// Set after the first activation so later size changes only resize the screen instead of
		/// rebuilding every component.
		/// </summary>
		private bool _renderingMapActivated;
		private Grid _renderMapLayout;
		private TextBlock _scaleTextBlock;
		private Grid _staticMapLayout;
		/// <summary>
		/// Handed to the renderer only during activation, so SetTrackList must run before the first
		/// size change for the list to reach it.
		/// </summary>
		private List<ZalbeNex.Data.Routes.Route> _trackList;

		public MapController(MapData.MapHeader mapHeader, MapData.MapObjects mapObjects, Log.ILoggerWrite logger, IMapMouseState mapMouseState)
		{
			_logger = logger;
			_mapMouseState = mapMouseState;
			_dataPreparator = new View.DataManagement.DataPreparator(mapHeader, mapObjects, logger);
		}

		public event ZalbeNex.GIS.Interface.GIS_EventHandlers.MouseActionEventHandler MouseAction;
		public event ZalbeNex.GIS.Interface.GIS_EventHandlers.SelfDrawWpfEventHandler WpfSelfDraw;

		private void StaticMapLayoutSizeChanged(object sender, SizeChangedEventArgs e)
		{
			_mapLayoutSize = e.NewSize;
			// Size.IsEmpty is true only for Size.Empty, not for a zero size, so a 0×0 layout still
			// triggers activation.
			if (!_mapLayoutSize.IsEmpty)
			{
				if (!_renderingMapActivated)
				{
					_logger.AddMessage("Activating Map Rendering..");
					ActivateMapRendering();
					_renderingMapActivated = true;
					_logger.AddMessage("Ready to work!");
					_logger.ActivateBtnClose();
				}
				// Runs after the activation block because _planeController only exists once
				// ActivateMapRendering has built it.
				_planeController.ChangeScreenSize(_mapLayoutSize);
			}
		}

		/// <summary>
		/// Construction order follows the dependencies: camera, scale and screen feed the plane;
		/// the plane feeds the shifter, zoomer, object manager and renderer; the shifter feeds the
		/// zoomer; and the level scale ranger must exist before the object manager that receives
		/// it.
		/// </summary>
		private void ActivateMapRendering()
		{
			AppState.SetBusy(this);
			_logger.AddMessage("Creating Camera..");
			ICamera camera = CreateCamera();
			_logger.AddMessage("Creating Scale..");
			IScale scale = new Scale();
			_logger.AddMessage("Creating Screen..");
			IScreen screen = new Screen(_mapLayoutSize, 4);
			_logger.AddMessage("Creating PlaneSystem Converter..");
			//Creating converter.
			_plane = new Plane(scale, camera, _dataPreparator.Region, screen);
			_levelScaleRanger = CreateLevelScaleRanger();
			_logger.AddMessage("Creating Shifter..");
			//Creating ShiftController.
			IShiftController shifter = new ShiftController(_plane, camera);
			_logger.AddMessage("Creating Zoomer..");
			//Creating ZoomController.
			IZoomController zoomer = new ZoomController(_plane, scale, shifter);
			_logger.AddMessage("Creating PlaneController..");
			//Create navigate previewer.
			_navigatePreviewer = new View.NavigateControl.NavigatePreviewer(_renderMapLayout);
			//Create PlaneController.
			_planeController = new MapPlaneController(_navigatePreviewer, shifter, zoomer, screen);
			_logger.AddMessage("Creating Navigations..");
			//Creating Drag tracker.
			_mapDragTracker = new View.NavigateControl.MapDragTrackerView(_planeController, _staticMapLayout, _renderMapLayout, _mapMouseState, _logger);
			_mapDragTracker.MouseAction += MapDragTrackerMouseAction;
			//Creating Zoom tracker.
			_mapZoomTracker = new View.NavigateControl.MapZoomTrackerView(_planeController, _staticMapLayout, _renderMapLayout);
			_logger.AddMessage("Creating LevelController..");
			_mapObjectManager = new MapObjectManager(_dataPreparator, _plane, _logger, _levelScaleRanger);
			_mapObjectManager.Initialize();
			_logger.AddMessage("Creating Map Renderer..");
			//Create map renderer.
			_mapRenderer = new View.Renderer.MapRenderer(_renderMapLayout, _mapObjectManager, _plane, _logger, _trackList);
			// The plane controller is given the renderer only after the renderer is built, which
			// itself needs the initialized object manager.
			_planeController.Initialize(_mapRenderer);
			_planeController.WpfSelfDraw += new ZalbeNex.GIS.Interface.GIS_EventHandlers.SelfDrawWpfEventHandler(PlaneControllerWpfSelfDraw);
			//Initializes ZoomPanel
			this._mainPageView.InitZoomPanel(_planeController);

			AppState.SetFree(this);

			//Shows approximate scale in the main window
			SetupScaleInformator();
			// Recentres on the main page's coordinates, replacing the bounding-box centre the
			// camera was created with; _mainPageView must already be set.
			SetGeoSenter(_mainPageView.CenterLat, _mainPageView.CenterLon);
		}

		private void MapDragTrackerMouseAction(object sender, ZalbeNex.GIS.Interface.MouseActionEventArgs e)
		{
			//raise event
			if (this.MouseAction != null)
				this.MouseAction(this, e);
		}

		/// <summary>
		/// Fresh, empty event args are raised, so nothing carried in e reaches this controller's
		/// subscribers.
		/// </summary>
		private void PlaneControllerWpfSelfDraw(object sender, ZalbeNex.GIS.Interface.SelfDrawWpfEventArgs e)
		{
			//raise event
			if (this.WpfSelfDraw != null)
				this.WpfSelfDraw(this, new ZalbeNex.GIS.Interface.SelfDrawWpfEventArgs());
		}

		public void RedrawMap()
		{
			// Does nothing before activation, unlike most other public members here, which
			// dereference the components directly.
			if (_planeController != null)
				_planeController.ApplyChanges();
		}

		/// <summary>
		/// Just creates mouse event and performs dragging.
		/// </summary>
		public void Shift()
		{
			// Passes a zero offset; with no null check, this requires activation first.
			_planeController.Shift(new Point(0, 0));
		}

		public void LeftButtonDownHandler(Point p)
		{
			// Left-button presses go to the drag tracker, which exists only after activation.
			_mapDragTracker.LeftButtonDownHandler(p);
		}

		public void LeftButtonUpHandler(Point p)
		{
			_mapDragTracker.LeftButtonUpHandler(p);
		}

		/// <summary>
		/// Lowers the current zoom by the screen width over twice the span of the two nodes in
		/// pixels, never below 1. For width 800, span 100 and zoom 10: 10 - 4 = 6. Equal X values
		/// give an infinite quotient, so the result is 1.
		/// </summary>
		public int GetMaxZoomToFitRect(Node startNode, Node endNode)
		{
			int result = 0;
			// Only X coordinates are compared; the nodes' vertical spread has no effect on the
			// result.
			var u = _plane.MapNodeToScreenPx(startNode);
			var l = _plane.MapNodeToScreenPx(endNode);
			var d = _planeController.GetScreenSize();

			result = (int)Math.Max(1.0, _planeController.CurrentZoomPoint - Math.Floor(d.Width / (Math.Abs(l.X - u.X) * 2)));
			return result;
		}

		private ICamera CreateCamera()
		{
			IRegionPlanReadonly region = _dataPreparator.Region;
			// The bounding-box centre is converted through the region's MToLat and MToLon into the
			// node the camera starts at.
			double lat = (double)region.MToLat(region.BoundingBox.Center.Y);
			double lon = (double)region.MToLon(region.BoundingBox.Center.X);

			return new Camera(new Node((Lat)lat, (Lon)lon));
		}

		private Levels.LevelScaleRanger CreateLevelScaleRanger()
		{
			_logger.AddMessage("Calculating levels' scale ranges..");

			List<Range<int>> levelBitRanges = new List<Range<int>>();

			// Stops one short of the count, so the last level setting gets no bit range: N
			// settings give N-1 scale levels, and a single setting gives none, after which
			// GetLevelByScale always throws.
			for (int i = 0; i < _dataPreparator.MapHeader.LevelSettings.Count - 1; i++)
			{
				var levelSetting = _dataPreparator.MapHeader.LevelSettings[i];

				Range<int> range = new Range<int>(levelSetting.StartRangeBit, levelSetting.EndRangeBit);
				levelBitRanges.Add(range);
			}

			// The constructor throws MyLib.AssertException if a range's start bit is below its end
			// bit or above the previous range's end bit.
			Levels.LevelScaleRanger result = new Levels.LevelScaleRanger(levelBitRanges);
			return result;
		}

		private void CreateMapLayouts(Grid baseMapLayout)
		{
			// Invoke blocks until the lambda has run, so both layout fields are set when
			// SetBaseMapLayout returns.
			System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal,
			                                                             (Action) (() =>
			                                                                       	{
			                                                                       		//Creating static map layout.
			                                                                       		_staticMapLayout = new Grid();
			                                                                       		// An opaque light grey (220, 220, 220) shows behind
			                                                                       		// the render layout.
			                                                                       		Color baseMapColor = new Color();
			                                                                       		baseMapColor.A = 255;
			                                                                       		baseMapColor.R = 220;
			                                                                       		baseMapColor.G = 220;
			                                                                       		baseMapColor.B = 220;
			                                                                       		_staticMapLayout.Background = new SolidColorBrush(baseMapColor);
			                                                                       		// This subscription is what later triggers
			                                                                       		// ActivateMapRendering.
			                                                                       		_staticMapLayout.SizeChanged += StaticMapLayoutSizeChanged;
			                                                                       		//Add static map layout to main layout.
			                                                                       		baseMapLayout.Children.Add(_staticMapLayout);
			                                                                       		//Creating render map layout.
			                                                                       		_renderMapLayout = new Grid();
			                                                                       		//Add render map layout to static map layout.
			                                                                       		_staticMapLayout.Children.Add(_renderMapLayout);
			                                                                       		//Registration the created layout in the mouse state control.
			                                                                       		State.MouseStateView.AddElement(_staticMapLayout);
			                                                                       		State.MouseStateView.AddElement(_renderMapLayout);
			                                                                       	}));
		}


		/// <summary>
		/// These layer members cast to the concrete MapRenderer, the only type assigned to
		/// _mapRenderer; before activation the field is null and each of them throws.
		/// </summary>
		public void AddTrack(ZalbeNex.Data.Routes.Route route, ZalbeNex.GIS.Interface.IWpfMapControl mapControl, bool debug)
		{
			((View.Renderer.MapRenderer)_mapRenderer).AddTrack(route, mapControl, debug);
		}

		public void SetTrackLayer(Canvas layer)
		{
			((View.Renderer.MapRenderer)_mapRenderer).SetTrackLayer(layer);
		}

		public void SetSelectionLayer(Canvas layer)
		{
			((View.Renderer.MapRenderer)_mapRenderer).SetSelectionLayer(layer);
		}

		public void SetVehicleLayer(Canvas layer)
		{
			((View.Renderer.MapRenderer)_mapRenderer).SetVehicleLayer(layer);
		}

		public void SetSecondTrackLayer(Canvas layer)
		{
			((View.Renderer.MapRenderer)_mapRenderer).SetSecondTrackLayer(layer);
		}

		public void SetZoneLayer(Canvas layer)
		{
			((View.Renderer.MapRenderer)_mapRenderer).SetZoneLayer(layer);
		}

		public void SetMarkLayer(Canvas canvas)
		{
			((View.Renderer.MapRenderer)_mapRenderer).SetMarkLayer(canvas);
		}

		public void SetPlayerLayer(Canvas canvas)
		{
			((View.Renderer.MapRenderer)_mapRenderer).SetPlayerLayer(canvas);
		}

		public Canvas GetZoneLayer()
		{
			return ((View.Renderer.MapRenderer)_mapRenderer).GetZoneLayer();
		}

		public void ClearUserLayers()
		{
			((View.Renderer.MapRenderer)_mapRenderer).ClearUserLayers();
		}

		public void SetBaseMapLayout(Grid primaryMapLayout)
		{
			// Without this call no layout exists to raise SizeChanged, so rendering is never
			// activated.
			_logger.AddMessage("Creating Map Layouts..");
			CreateMapLayouts(primaryMapLayout);
		}

		public void SetMainPageView(PolishMapWpfControl mainPageView)
		{
			_mainPageView = mainPageView;
		}

		public void SetScaleInformator(TextBlock scaleTb)
		{
			_scaleTextBlock = scaleTb;
		}

		public void SetTrackList(List<ZalbeNex.Data.Routes.Route> trackList)
		{
			this._trackList = trackList;
		}

		/// <summary>
		/// IMapController Interface implementation.
		/// convert geo coordinates to display coordinates
		/// </summary>
		/// <param name="lat"> latitude in degrees as read from a GPS device</param>
		/// <param name="lon">longitude in degrees as read from a GPS device</param>
		/// <param name="x">calculated display x coordinate</param>
		/// <param name="y">calculated display y coordinate</param>
		public void Geo2Display(double lat, double lon, out int x, out int y)
		{
			var p = _plane.MapNodeToScreenPx(new Node(new Lat(lat), new Lon(lon)));
			// The int casts truncate toward zero, so 10.9 becomes 10 and -0.7 becomes 0.
			x = (int)p.X;
			y = (int)p.Y;
		}

		/// <summary>
		/// IMapController Interface implementation.
		/// convert display coordinates to geo coordinates
		/// </summary>
		/// <param name="x">display x coordinate</param>
		/// <param name="y">display y coordinate</param>
		/// <param name="lat">latitude in degrees as read from a GPS device</param>
		/// <param name="lon">longitude in degrees as read from a GPS device</param>
		public void Display2Geo(double x, double y, out double lat, out double lon)
		{
			var p = _plane.ScreenPxToMapNode(new Point(x, y));
			lat = (double)p.Lat;
			lon = (double)p.Lon;
		}

		/// <summary>
		/// IMapController Interface implementation.
		/// </summary>
		public int Zoom
		{
			// Reads and writes pass straight to the plane controller, so both throw before
			// activation.
			get { return _planeController.CurrentZoomPoint; }
			set { _planeController.CurrentZoomPoint = value; }
		}

		/// <summary>
		/// IMapController Interface implementation.
		/// sets the map center to geo position specified by lat and lon. i.e. shifts the map
		/// </summary>
		public void SetGeoSenter(double lat, double lon)
		{
			// Ignored before activation; ActivateMapRendering calls it itself once the plane
			// controller exists.
			if(_planeController != null)
				_planeController.SetCamera(new Node(new Lat(lat), new Lon(lon)));
		}

		private void SetupScaleInformator()
		{
			// One-way from the plane's ScaleMPerMm and shown unformatted; the text follows changes
			// only if the plane raises property-change notifications.
			var scaleBinding = new Binding("ScaleMPerMm") { Source = _plane, Mode = BindingMode.OneWay };
			_scaleTextBlock.SetBinding(TextBlock.TextProperty, scaleBinding);
		}

		public void Dispose()
		{
			// Handlers are detached before disposal; components never created, because activation
			// did not happen, are skipped by the null checks, while _dataPreparator always exists
			// from the constructor.
			if (_mapDragTracker != null)
				_mapDragTracker.MouseAction -= MapDragTrackerMouseAction;
			if (_planeController != null)
				_planeController.WpfSelfDraw -= PlaneControllerWpfSelfDraw;
			if (_staticMapLayout != null)
				_staticMapLayout.SizeChanged -= StaticMapLayoutSizeChanged;

			if (_planeController != null) _planeController.Dispose();
			if (_mapDragTracker != null) _mapDragTracker.Dispose();
			if (_mapZoomTracker != null) _mapZoomTracker.Dispose();
			if (_mapRenderer != null) _mapRenderer.Dispose();
			_dataPreparator.Dispose();
			if (_mapObjectManager != null) _mapObjectManager.Dispose();
		}
	}
}
