/*
 * Hosts the map as a WPF user control that starts a Starter when the floatable layout first
 * reports a size, or when LoadMap is called. It listens to the Starter's Started and Failed
 * events, and also to Completed when started through LoadMap. On start it takes over the produced
 * map controller and re-raises the controller's mouse and self-draw events from this control,
 * turning quick left-button releases into double-clicks. IsInProcess and the message label drive
 * the loading display, while _sized and _loading keep the size-triggered start from running twice.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Log;
using ZalbeNex.GIS.Interface;
using View.PlaneControl;
using View.Renderer;

namespace View
{
    public partial class PolishMapWpfControl : UserControl
    {
        /// <summary>
        /// Set on the first usable SizeChanged, so later resizes never start another load.
        /// </summary>
        private bool _sized;

        /// <summary>
        /// Позиция центра карты, широта.
        /// </summary>
        public double CenterLat;

        /// <summary>
        /// Позиция центра карты, долгота.
        /// </summary>
        public double CenterLon;

        /// <summary>
        /// True from a size-triggered LoadMap until the new controller is installed; it blocks a
        /// second start in the SizeChanged handler.
        /// </summary>
        private bool _loading;

        /// <summary>
        /// Stays empty unless the path constructor is used; SizeChanged compares it with
        /// String.Empty to choose between LoadMap and the default start.
        /// </summary>
        private readonly string _mapPath = String.Empty;
        /// <summary>
        /// Time of the last left-button release that reached a subscriber. It starts at
        /// construction, so a release within 600 ms of creating the control already counts as a
        /// double-click.
        /// </summary>
        private DateTime _lastLeftClick = DateTime.Now;

        /// <summary>
        /// No-op queued by Refresh only so that the dispatcher runs the work queued ahead of it.
        /// </summary>
        private static readonly Action EmptyDelegate = () => { };

        /// <summary>
        /// DependencyProperty для свойства IsInProcess
        /// </summary>
        public static readonly DependencyProperty IsInProcessProperty =
            DependencyProperty.Register("IsInProcess", typeof(Visibility), typeof(PolishMapWpfControl),
                                        new UIPropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// Only this constructor hooks the layout's SizeChanged, so only it starts the map
        /// automatically.
        /// </summary>
        public PolishMapWpfControl()
        {
            InitializeComponent();
            // Insert code required on object creation below this point.
            FloatableWindowLayout.SizeChanged += FloatableWindowLayout_SizeChanged;
            // Bindings with no explicit source resolve against this control's own properties, such
            // as IsInProcess.
            DataContext = this;
        }

        /// <summary>
        /// Создает экземпляр класса PolishMapWpfControl с использованием заданного пути к карте
        /// </summary>
        /// <param name="mapPath">Полный путь к карте</param>
        public PolishMapWpfControl(string mapPath)
        {
            InitializeComponent();
            // Kept for the size-triggered load in FloatableWindowLayout_SizeChanged; this
            // constructor does not subscribe that handler itself.
            _mapPath = mapPath;
            DataContext = this;
        }

        /// <summary>
        /// Событие срабатывает при возникновении одного из событий мыши на карте.
        /// </summary>
        public event GIS_EventHandlers.MouseActionEventHandler MouseAction;

        /// <summary>
        /// Событие срабатывает до отрисовки карты, позволяя произвести все необходимые
        /// манипуляции в графическом контексте.
        /// </summary>
        public event GIS_EventHandlers.SelfDrawWpfEventHandler WpfSelfDraw;

        /// <summary>
        /// Событие возникает после инициализации контролла карты.
        /// </summary>
        public event StartedHandler StarterComplete;

        /// <summary>
        /// Компонент для DataBinding.
        /// </summary>
        public MapController MapController { get; private set; }

        /// <summary>
        /// Свойство, отвечает за показвание анимации "Идет процесс".
        /// </summary>
        public Visibility IsInProcess
        {
            // Backed by IsInProcessProperty, whose default is Collapsed, so the busy display
            // starts hidden.
            get { return (Visibility)GetValue(IsInProcessProperty); }
            set { SetValue(IsInProcessProperty, value); }
        }

        /// <summary>
        /// A fresh Starter is made for each start, so its event subscriptions belong to that one
        /// attempt.
        /// </summary>
        private static IStarter CreateStarterVm()
        {
            return new Starter();
        }

        /// <summary>
        /// Starts the map the first time the layout reports a usable size. With a stored path it
        /// goes through LoadMap, otherwise through onLoaded.
        /// </summary>
        private void FloatableWindowLayout_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!_sized)
            {
                // Size.IsEmpty is true only for Size.Empty and not for a zero-sized layout, so a
                // 0x0 size still passes this test.
                if (!e.NewSize.IsEmpty && !_loading)
                {
                    // Set before loading, so any SizeChanged raised while loading falls through.
                    _sized = true;
                    if (_mapPath != String.Empty)
                    {
                        _loading = true;
                        LoadMap(_mapPath);
                        return;
                    }
                    onLoaded();
                }
            }
        }

        public void InitZoomPanel(IMapPlaneController planeController)
        {
        }

        /// <summary>
        /// Handles Started: disposes any previous controller and installs the new one in the view
        /// and the scale display. It then forwards the controller's events, raises StarterComplete
        /// and detaches from the starter.
        /// </summary>
        private void MapStarterVmInitializationCompleted(object sender, IMapController mapController)
        {
            if (MapController != null)
            {
                GC.Collect();
                GC.SuppressFinalize(MapController);
                GC.Collect();
            }

            if (MapController != null)
            {
                MapController.Dispose();
            }

            MapController = null;
            // The cast throws InvalidCastException if the starter supplies any other
            // IMapController implementation.
            MapController = (MapController)mapController;
            MapView.Initialize(mapController);
            mapController.SetMainPageView(this);

            mapController.SetScaleInformator(ScaleInfo);

            // From here on, the controller's events reach this control's subscribers through the
            // two forwarding handlers below.
            MapController.WpfSelfDraw += MapController_WpfSelfDraw;
            MapController.MouseAction += MapController_MouseAction;

            // Cleared before StarterComplete, so subscribers see the control as ready.
            _loading = false;

            if (StarterComplete != null)
            {
                StarterComplete(sender, mapController);
            }

            // After detaching, a later Started or Failed from the same starter no longer reaches
            // this control.
            if (sender is IStarter)
            {
                var starter = (IStarter)sender;
                starter.Failed -= StarterFailed;
                starter.Started -= MapStarterVmInitializationCompleted;
            }
        }

        /// <summary>
        /// Re-raises controller mouse events with this control as sender. A left-button release
        /// within 600 ms of the previous one is sent as GIS_LButtonDblClk instead. Example:
        /// releases at 0, 400 and 900 ms give release, double-click, double-click, because the
        /// timestamp is reset on every release.
        /// </summary>
        private void MapController_MouseAction(object sender, MouseActionEventArgs e)
        {
            // With no subscribers nothing is forwarded and the click time is not updated.
            if (MouseAction != null)
            {
                if (e.action == GIS_MouseAction.GIS_LButtonUp)
                {
                    if ((DateTime.Now - _lastLeftClick).TotalMilliseconds < 600.0)
                    {
                        _lastLeftClick = DateTime.Now;
                        MouseAction(this, new MouseActionEventArgs(GIS_MouseAction.GIS_LButtonDblClk, e.x, e.y));
                        return;
                    }
                    _lastLeftClick = DateTime.Now;
                }
                MouseAction(this, e);
            }
        }

        /// <summary>
        /// Passes the controller as sender unchanged, unlike MouseAction, which substitutes this
        /// control.
        /// </summary>
        private void MapController_WpfSelfDraw(object sender, SelfDrawWpfEventArgs e)
        {
            if (WpfSelfDraw != null)
            {
                WpfSelfDraw(sender, e);
            }
        }

        /// <summary>
        /// Default start with no map path. Unlike LoadMap, it shows no busy display and subscribes
        /// no Completed handler, so CenterLat and CenterLon stay unset.
        /// </summary>
        private void onLoaded()
        {
            IStarter starterVm = CreateStarterVm();
            starterVm.Failed += StarterFailed;
            starterVm.Started += MapStarterVmInitializationCompleted;
            ((Starter)starterVm).StartAsync();
        }

        public void LoadMap(string mapPath)
        {
            // Dispatcher.Invoke runs the block on the UI thread and returns only when it is done,
            // so the busy display is set up before the starter begins.
            Dispatcher.Invoke(new Action(() =>
                {
                    IsInProcess = Visibility.Visible;
                    _messageLabel.Content = "Загрузка карты";
                    // Forces pending rendering so that the loading message is drawn before map
                    // loading starts.
                    Refresh(wait);
                    main.UpdateLayout();
                    LayoutRoot.UpdateLayout();
                }));

            IStarter starterVm = CreateStarterVm();
            starterVm.Failed += StarterFailed;
            starterVm.Started += MapStarterVmInitializationCompleted;
            starterVm.Completed += StarterCompleted;
            ((Starter)starterVm).StartAsync(mapPath);
        }

        /// <summary>
        /// Blocks until the element's dispatcher has run the work queued ahead of a Render-priority
        /// item, which flushes pending layout and rendering.
        /// </summary>
        public static void Refresh(UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }

        /// <summary>
        /// Completed handler, subscribed only by LoadMap; stores the map centre reported by the
        /// starter.
        /// </summary>
        private void StarterCompleted(object sender, double lat, double lon)
        {
            IsInProcess = Visibility.Collapsed;
            CenterLat = lat;
            CenterLon = lon;
        }

        private void StarterFailed(object sender, Exception e, string userMessage)
        {
            // Without a controller, RedrawMap does nothing until a later start succeeds.
            MapController = null;
            _messageLabel.Content = "Не удалось загрузить карту, проверьте файл настроек.";
            if (sender is IStarter)
            {
                var starter = (IStarter)sender;
                starter.Failed -= StarterFailed;
                starter.Started -= MapStarterVmInitializationCompleted;
            }
        }

        public void RedrawMap()
        {
            // No-op before a controller is installed or after a failed start.
            if (MapController != null)
            {
                MapController.RedrawMap();
            }
        }
    }
}
