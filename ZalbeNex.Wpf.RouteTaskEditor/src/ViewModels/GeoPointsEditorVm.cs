/*
 * Keeps the state of the geo-point editor: a list of point view models shown on the map, the
 * selected point, two click modes (adding new points and placing the selected point exactly), and
 * busy and status text. Loading runs on a worker task, and the result comes back through the
 * Dispatcher to rebuild the list. Edits made through bindings or by map clicks are copied into
 * each point's GEO_POINT entity and gathered in GeoPointsChangesList; uploading sends those
 * entities and clears the list when it succeeds. Map mouse and draw events act only while Mode is
 * the geo-points editor mode.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NLog;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Data.Helpers;
using ZalbeNex.GIS;
using ZalbeNex.GIS.Interface;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using ZalbeNex.Wpf.RouteTaskEditor.Drawing;
using ZalbeNex.Wpf.RouteTaskEditor.Models;
using ZalbeNex.Wpf.RouteTaskEditor.Properties;
using GeoPoint = ZalbeNex.GIS.GeoPoint;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    /// <summary>
    /// Редактор точек
    /// </summary>
    public class GeoPointsEditorVm : EditorsVm
    {
        /// <summary>
        /// Экземпляр класса GeoPointsEditorVm
        /// </summary>
        private static GeoPointsEditorVm _instance;
        /// <summary>
        /// Typed delegate so GetPoints can be run on the UI thread through Dispatcher.Invoke and
        /// its list returned to the worker task.
        /// </summary>
        public delegate List<GEO_POINT> DelegateGetPoints();
        /// <summary>
        /// Логгер
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Created lazily by the GeoPoints getter, which also hooks CollectionChanged so every
        /// point added gets its PropertyChanged handler.
        /// </summary>
        private ObservableCollection<GeoPointVm> _geoPoints;
        /// <summary>
        /// Command fields are created on first access of their properties and reused afterwards.
        /// </summary>
        private RelayCommand _downloadGeoPointsCommand;
        private RelayCommand _uploadGeoPointsCommand;
        private RelayCommand _preciseGeoPointCommand;
        private RelayCommand _setNewGeoPoint;
        private ICommand _centerGeoPointCommand;
        /// <summary>
        /// Зависимость свойства точки
        /// </summary>
        public static readonly DependencyProperty SelectedPointProperty =
            DependencyProperty.Register("SelectedPoint", typeof(GeoPointVm),
                typeof(GeoPointsEditorVm), new FrameworkPropertyMetadata
                    (
                        null,
                        FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                        SelectedPointChanged
                        )
                );
        
        /// <summary>
        /// Зависимость свойства флага "Новая точка"
        /// </summary>
        public static readonly DependencyProperty SetNewGeoPointModeProperty =
            DependencyProperty.Register("SetNewGeoPointMode", typeof(bool),
                typeof(GeoPointsEditorVm), new UIPropertyMetadata(false));
        
        /// <summary>
        /// Зависимость свойства флага "Точное место"
        /// </summary>
        public static readonly DependencyProperty PrecisePointModeProperty =
            DependencyProperty.Register("PrecisePointMode", typeof(bool),
                typeof(GeoPointsEditorVm), new UIPropertyMetadata(false));

        /// <summary>
        /// Зависимость свойства флага "Редактор занят"
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(GeoPointsEditorVm),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Зависимость свойства "Описание"
        /// </summary>
        public static readonly DependencyProperty BusyTextProperty =
            DependencyProperty.Register("BusyText", typeof(string), typeof(GeoPointsEditorVm),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        
        /// <summary>
        /// Зависимость свойства "Описание статуса"
        /// </summary>
        public static readonly DependencyProperty StatusTextProperty =
            DependencyProperty.Register("StatusText", typeof(string), typeof(GeoPointsEditorVm),
            new FrameworkPropertyMetadata("Ожидание", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Конструктор.
        /// </summary>
        public GeoPointsEditorVm()
        {
            // In the designer the constructor stops here, so the change list stays null and no map
            // handlers are attached; code that reads GeoPointsChangesList must allow for null.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;
            GeoPointsChangesList = new List<GeoPointVm>();

            // SelfDraw and MouseAction handlers stay attached for the object's lifetime; each
            // handler checks Mode itself.
            MapControl.SelfDraw += MapControlSelfDraw;
            MapControl.MouseAction += MapControlMouseAction;
        }

        /// <summary>
        ///  Экземпляр класса GeoPointsEditorVm
        /// </summary>
        public static GeoPointsEditorVm Instance { get { return GetInstance(); } }

        /// <summary>
        /// Получение экземпляра класса GeoPointsEditorVm
        /// </summary>
        public static GeoPointsEditorVm GetInstance()
        {
            // The first call creates the shared instance and later calls return the same object.
            return _instance ?? (_instance = new GeoPointsEditorVm());
        }

        /// <summary>
        /// Точки
        /// </summary>
        public ObservableCollection<GeoPointVm> GeoPoints
        {
            get
            {
                // Building the collection on first read makes sure no point can be added before
                // the CollectionChanged subscription exists.
                if (_geoPoints != null)
                    return _geoPoints;

                _geoPoints = new ObservableCollection<GeoPointVm>();
                _geoPoints.CollectionChanged += OnGeoPointsChanged;

                return _geoPoints;
            }
        }

        /// <summary>
        /// Выбранная точка
        /// </summary>
        public GeoPointVm SelectedPoint
        {
            get { return (GeoPointVm)GetValue(SelectedPointProperty); }
            set { SetValue(SelectedPointProperty, value); }
        }

        /// <summary>
        /// Выбранная точка
        /// </summary>
        private static void SelectedPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The point chosen hands its values on to its entity (a new one where it has none).
            if (e.NewValue != null)
                SetGeoPoint((GeoPointVm)e.NewValue);
        }

        /// <summary>
        /// Copies nine of the view model's fields into its entity; IS_PRECISE is not copied here
        /// and is synced only in GeoPointPropertyChanged.
        /// </summary>
        private static void SetGeoPoint(GeoPointVm value)
        {
            // A view model without an entity gets a fresh GEO_POINT, so later syncing through
            // Point does not meet null.
            if (value.Point == null)
                value.Point = new GEO_POINT();

            value.Point.ROUTE = value.ROUTE;
            value.Point.DESCRIPTION = value.DESCRIPTION;
            value.Point.LAT = value.LAT;
            value.Point.LON = value.LON;
            value.Point.RADIUS = value.RADIUS;
            value.Point.POINT_ORDER = value.POINT_ORDER;
            value.Point.BRANCH_ID = value.BRANCH_ID;
            value.Point.CONTRACTOR_ID = value.CONTRACTOR_ID;
            value.Point.ADDRESS = value.ADDRESS;
        }

        /// <summary>
        /// Свойство "Добавляем новые точки"
        /// </summary>
        public bool SetNewGeoPointMode
        {
            get { return (bool)GetValue(SetNewGeoPointModeProperty); }
            set { SetValue(SetNewGeoPointModeProperty, value); }
        }

        /// <summary>
        /// Свойство флаг "Точное место"
        /// </summary>
        public bool PrecisePointMode
        {
            get { return (bool)GetValue(PrecisePointModeProperty); }
            set { SetValue(PrecisePointModeProperty, value); }
        }

        /// <summary>
        /// Свойство флаг "Редактор занят"
        /// </summary>
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        /// <summary>
        /// Свойство "Описание"
        /// </summary>
        public string BusyText
        {
            get { return (string)GetValue(BusyTextProperty); }
            set { SetValue(BusyTextProperty, value); }
        }

        /// <summary>
        /// Свойство "Описание статуса"
        /// </summary>
        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }

        /// <summary>
        /// Subscribes added points and unsubscribes removed ones, so only points held in GeoPoints
        /// report edits to this editor.
        /// </summary>
        private void OnGeoPointsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count != 0)
                foreach (GeoPointVm point in e.NewItems)
                    point.PropertyChanged += GeoPointPropertyChanged;

            if (e.OldItems != null && e.OldItems.Count != 0)
                foreach (GeoPointVm point in e.OldItems)
                    point.PropertyChanged -= GeoPointPropertyChanged;
        }

        /// <summary>
        /// Relies on geoPointVm.Point being non-null, because the entity is written without a
        /// check.
        /// </summary>
        internal void GeoPointPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var geoPointVm = (GeoPointVm)sender;
            // Any one of these ten property names triggers a full copy of every synced field, so
            // the entity always matches the view model as a whole, not only the field that
            // changed.
            if (e.PropertyName == "ROUTE" ||
                e.PropertyName == "DESCRIPTION" ||
                e.PropertyName == "LAT" ||
                e.PropertyName == "LON" ||
                e.PropertyName == "POINT_ORDER" ||
                e.PropertyName == "BRANCH_ID" ||
                e.PropertyName == "CONTRACTOR_ID" ||
                e.PropertyName == "RADIUS" ||
                e.PropertyName == "ADDRESS" ||
                e.PropertyName == "IS_PRECISE")
            {
                geoPointVm.Point.ROUTE = geoPointVm.ROUTE;
                geoPointVm.Point.DESCRIPTION = geoPointVm.DESCRIPTION;
                geoPointVm.Point.LAT = geoPointVm.LAT;
                geoPointVm.Point.LON = geoPointVm.LON;
                geoPointVm.Point.RADIUS = geoPointVm.RADIUS;
                geoPointVm.Point.POINT_ORDER = geoPointVm.POINT_ORDER;
                geoPointVm.Point.BRANCH_ID = geoPointVm.BRANCH_ID;
                geoPointVm.Point.CONTRACTOR_ID = geoPointVm.CONTRACTOR_ID;
                geoPointVm.Point.ADDRESS = geoPointVm.ADDRESS;
                // The entity keeps the precise flag as an integer: true becomes 1 and false
                // becomes 0.
                geoPointVm.Point.IS_PRECISE = geoPointVm.IS_PRECISE ? 1 : 0;

                // The Contains check keeps each edited point in the list once however many times
                // it changes; in the designer the list is null and nothing is recorded.
                if (GeoPointsChangesList != null && !GeoPointsChangesList.Contains(geoPointVm))
                    GeoPointsChangesList.Add(geoPointVm);

                // Redraws the map so a moved or edited point shows at once.
                GisManager.Refresh();
            }
        }

        public ICommand DownloadGeoPointsCommand
        {
            get
            {
                return _downloadGeoPointsCommand ?? (_downloadGeoPointsCommand = new RelayCommand(o => DownloadGeoPoints()));
            }
        }
        
        /// <summary>
        /// Typed delegate for passing the downloaded list to UpdatePointsGrid through
        /// Dispatcher.Invoke.
        /// </summary>
        public delegate void DelegateUpdatePointsGrid(List<GEO_POINT> list);
        private void DownloadGeoPoints()
        {
            DelegateUpdatePointsGrid updatePointsGrid = UpdatePointsGrid;
            DelegateUpdateStatusLabel updateStatusLabel = UpdateStatusLabel;
            
            // Busy state and texts are set on the UI thread before the worker starts, so the
            // indicator is showing while the download runs.
            IsBusy = true;
            StatusText = Resources.GeoPointsEditor_LoadingGeoPoints;
            BusyText = Resources.RouteTaskEditor_BusyIndicator_LoadingData;

            // The UI thread's cultures are captured here and applied inside the task, so the
            // worker formats values and reads resources the same way the UI does.
            var currentUiCulture = CultureInfo.CurrentUICulture;
            var currentCulture = CultureInfo.CurrentCulture;
            
            Task.Factory.StartNew(() => 
            {
                Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                Thread.CurrentThread.CurrentCulture = currentCulture;
                
                try
                {
                    // The download runs on a thread-pool thread; the list is then handed to the UI
                    // thread synchronously, because GeoPoints and the dependency properties belong
                    // to the Dispatcher's thread.
                    var list = GeoPointsEditorDs.DownloadGeoPoints();
                    Dispatcher.Invoke(updatePointsGrid, list);
                }
                catch (Exception e)
                {
                    // On failure only the message is logged; the status becomes the error text,
                    // and UpdateStatusLabel keeps the change list because of that text.
                    _logger.Error(string.Format("Ошибка при загрузке гео точек: {0}", e.Message));
                    Dispatcher.Invoke(updateStatusLabel, Resources.RouteTaskEditor_Status_Error);
                }
            });
        }
        /// <param name="geoPoints">геоточки</param>
        private void UpdatePointsGrid(List<GEO_POINT> geoPoints)
        {
            // An empty or null result clears the grid and ends the busy state, but returns before
            // refreshing the map or dropping the click modes.
            if (geoPoints == null || geoPoints.Count <= 0)
            {
                StatusText = Resources.GeoPointsEditor_GeoPointsNotFound;
                GeoPoints.Clear();
                IsBusy = false;
                return;
            }

            GeoPoints.Clear();
            // Each entity is wrapped in a new view model; adding it to GeoPoints subscribes its
            // PropertyChanged through OnGeoPointsChanged.
            geoPoints.ForEach(point => GeoPoints.Add(new GeoPointVm(point)));
            // The count is put into the resource format string, e.g. a download of 12 entities
            // passes 12.
            StatusText = string.Format(Resources.GeoPointsEditor_GeoPointsLoaded, geoPoints.Count);
            
            IsBusy = false;
            MapControl.Refresh();
            // Click modes are reset after a reload, so a mode left on does not act on the new
            // list.
            DropModes();
        }

        /// <param name="text">текст</param>
        private void UpdateStatusLabel(string text)
        {
            // Shared finish for both save outcomes and for a failed download: it shows the text,
            // ends the busy state and resets the click modes.
            StatusText = text;
            IsBusy = false;
            // Success is recognised only by comparing the text with the error resource: for any
            // other text the recorded changes are treated as saved and cleared, and after the
            // error text they stay for another upload.
            if (text != Resources.RouteTaskEditor_Status_Error)
                GeoPointsChangesList.Clear();
            DropModes();
        }

        public ICommand UploadGeoPointsCommand
        {
            get
            {
                return _uploadGeoPointsCommand ?? (_uploadGeoPointsCommand = new RelayCommand(o => UploadGeoPoints()));
            }
        }
        private void UploadGeoPoints()
        {
            // With nothing recorded the command does nothing, and the busy indicator never
            // appears.
            if (GeoPointsChangesList == null || GeoPointsChangesList.Count == 0)
                return;

            DelegateUpdateStatusLabel updateStatusLabel = UpdateStatusLabel;
            DelegateGetPoints getPoints = GetPoints;

            IsBusy = true;
            StatusText = Resources.GeoPointsEditor_SavingGeoPoints;
            BusyText = Resources.RouteTaskEditor_BusyIndicator_SavingData;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The change list is read on the UI thread, the thread that also adds to it,
                    // and the worker then uses the copy GetPoints returns.
                    var list = (List<GEO_POINT>)Dispatcher.Invoke(getPoints);

                    GeoPointsEditorDs.UploadGeoPoints(list.ToArray());
                    // Success and failure both go through UpdateStatusLabel, which resets IsBusy
                    // and drops the click modes; the change list is cleared only on success.
                    Dispatcher.Invoke(updateStatusLabel, Resources.GeoPointsEditor_GeoPointsSaved);
                }
                catch (Exception e)
                {
                    _logger.Error(string.Format("Ошибка при сохранении гео точек: {0}", e.Message));
                    Dispatcher.Invoke(updateStatusLabel, Resources.RouteTaskEditor_Status_Error);
                }
            });
        }

        /// <summary>
        /// Projects each changed view model to its entity, so what is uploaded is whatever the
        /// syncing code last wrote into Point.
        /// </summary>
        private List<GEO_POINT> GetPoints()
        {
            return GeoPointsChangesList.Select(geoPointVm => geoPointVm.Point).ToList(); 
        }

        public ICommand PreciseGeoPointCommand
        {
            get
            {
                return _preciseGeoPointCommand ?? (_preciseGeoPointCommand = new RelayCommand(o => PreciseGeoPoint()));
            }
        }

        /// <summary>
        /// The command only clears flags; PrecisePointMode itself is expected to be switched on by
        /// its two-way binding.
        /// </summary>
        private void PreciseGeoPoint()
        {
            if (SelectedPoint != null)
            {
                // A point that has a geozone cannot be placed by clicking, so precise mode is
                // switched straight back off and the new-point flag is left as it was.
                if (SelectedPoint.GeoZone != null)
                {
                    PrecisePointMode = false;
                    return;
                }
                // Takes the left button off map panning (DropModes restores GIS_MouseTypeMove), so
                // a click can place the point without dragging the map.
                MapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeNull;
            }
            // Leaving new-point mode keeps the two click modes from being active together.
            SetNewGeoPointMode = false;
        }

        public ICommand SetNewGeoPointCommand
        {
            get
            {
                return _setNewGeoPoint ?? (_setNewGeoPoint = new RelayCommand(o => SetNewGeoPoint()));
            }
        }
        /// <summary>
        /// Mirror of PreciseGeoPoint: turning on new-point mode clears precise mode.
        /// </summary>
        private void SetNewGeoPoint()
        {
            PrecisePointMode = false;
        }

        public ICommand CenterGeoPointCommand
        {
            get
            {
                return _centerGeoPointCommand ?? (_centerGeoPointCommand = new RelayCommand(o => CenterGeoPoint()));
            }
        }
        
        /// <summary>
        /// Coordinates take priority: a point with both LAT and LON is centred on that single
        /// position even if it also has a geozone.
        /// </summary>
        public void CenterGeoPoint()
        {
            if (SelectedPoint == null)
                return;

            if (SelectedPoint.LAT != null && SelectedPoint.LON != null)
            {
                var geoPoint = new GeoPoint(Convert.ToDouble(SelectedPoint.LAT), Convert.ToDouble(SelectedPoint.LON));
                var geoPoints = new List<GeoPoint>(1){geoPoint};
                // ScaleMap receives a one-element list, so the map fits to that one coordinate.
                MapControl.ScaleMap(geoPoints);
                return;
            }

            // With no coordinates, the map falls back to the geozone's bounding box with a factor
            // of 1.1; with neither, nothing happens.
            if (SelectedPoint.GeoZone != null && SelectedPoint.GeoZone.Zone != null)
            {
                var zone = SelectedPoint.GeoZone.Zone;
                GisHelper.ScaleMap(MapControl, 1.1f, zone.SouthLat, zone.WestLon, zone.NorthLat, zone.EastLon);
            }
        }
        /// <summary>
        /// Restores the default state: left-button panning and both click modes off. A right click,
        /// a completed save or a successful load leads here.
        /// </summary>
        public void DropModes()
        {
            MapControl.MouseLeftType = GIS_MouseType.GIS_MouseTypeMove;
            PrecisePointMode = false;
            SetNewGeoPointMode = false;
        }

        private void MapControlMouseAction(object sender, MouseActionEventArgs e)
        {
            // Other editors share MapControl, so clicks made under another mode are ignored.
            if(Mode != RouteEditorMode.GeoPointsEditorMode)
                return;

            // Outside new-point mode, clicks do nothing without a selected point.
            // Points with a geozone cannot be placed by a click.
            if(!SetNewGeoPointMode && (SelectedPoint == null || SelectedPoint.GeoZone != null))
                return;

            double lat;
            double lon;
            // Converts the click from screen position to latitude and longitude before either mode
            // uses it.
            MapControl.Dev2Geo(e.x, e.y, out lat, out lon);

            if (e.action == GIS_MouseAction.GIS_LButtonDown)
            {
                // Precise mode moves the selected point; GeoPointPropertyChanged listens for LAT
                // and LON, which is how such edits reach the entity and the change list.
                if (PrecisePointMode && SelectedPoint != null && SelectedPoint.GeoZone == null)
                {
                    SelectedPoint.LAT = lat;
                    SelectedPoint.LON = lon;
                }

                // New-point mode stays on after adding, so each left click adds another point
                // until a right click or a mode reset.
                if (SetNewGeoPointMode)
                {
                    // A new entity starts with a default description from the resources, radius
                    // 125 and BRANCH_ID 1.
                    var point = new GEO_POINT
                    {
                        DESCRIPTION = Resources.GeoPointsEditor_NewGeoPoint,
                        LAT = lat,
                        LON = lon,
                        RADIUS = 125,
                        BRANCH_ID = 1
                    };
                    var pointVm = new GeoPointVm(point);
                    GeoPoints.Add(pointVm);
                    // Added to the change list directly because creating it raises no property
                    // change; a later edit finds it already listed and does not add it again.
                    GeoPointsChangesList.Add(pointVm);
                }

                // Redraw after the left click so the moved or new point appears.
                MapControl.Refresh();
            }

            // A right click always cancels both click modes, in precise mode and in new-point mode
            // alike.
            if (e.action == GIS_MouseAction.GIS_RButtonDown)
                DropModes();
        }

        /// <summary>
        /// Draws every point on each map repaint while the geo-points editor is the active mode.
        /// </summary>
        private void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            if (Mode != RouteEditorMode.GeoPointsEditorMode)
                return;

            foreach (var geoPoint in GeoPoints)
            {
                // Points without a geozone are drawn as plain markers, and only when both
                // coordinates are present; otherwise they are skipped.
                if (geoPoint.GeoZone == null)
                {
                    if (geoPoint.LAT != null)
                        if (geoPoint.LON != null)
                            GisManager.DrawGeoPoint(MapControl, Convert.ToDouble(geoPoint.LAT), Convert.ToDouble(geoPoint.LON), e.Graphics);
                    continue;
                }
                
                // Points with a geozone are drawn by DrawGeoPointEx instead of as a marker.
                DrawGeoPointEx.Draw(geoPoint, e.Graphics, MapControl);
            }
        }
    }
}
