using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using NLog;
using ZalbeNex.GIS.Interface;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using ZalbeNex.Wpf.RouteTaskEditor.Drawing;
using ZalbeNex.Wpf.RouteTaskEditor.Models;
using ZalbeNex.Wpf.RouteTaskEditor.Properties;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    /// <summary>
    /// Редактор маршрутов: the firm's routes from the route monitor service, each a list of geo points in their
    /// order (start, intermediate points, finish), which a click on the map adds to the selected route in the
    /// point mode chosen.
    /// </summary>
    public class RoutesEditorVm : EditorsVm
    {
        /// <summary>
        /// The kind of a route's point, and the point mode of a click on the map
        /// </summary>
        public enum RoutesEditorMode
        {
            SetStartMode,
            SetIntermindMode,
            SetFinishMode,
            SetEndMode,
            SetCheckPointMode
        }

        private static RoutesEditorVm _instance;
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly ObservableCollection<RouteVm> _routes = new ObservableCollection<RouteVm>();
        private RelayCommand _downloadRoutesCommand;
        private RelayCommand _uploadRoutesCommand;
        private RelayCommand _createRouteCommand;
        private RelayCommand _deleteRouteCommand;
        private RelayCommand _deleteGeoPointCommand;
        private RelayCommand _addGeoZoneCommand;
        private RelayCommand _setPointModeCommand;
        private ObservableCollection<GeoZoneGroupVm> _geoZoneGroups;

        public static readonly DependencyProperty SelectedRouteProperty =
            DependencyProperty.Register("SelectedRoute", typeof(RouteVm), typeof(RoutesEditorVm),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => MapControl.Refresh()));

        public static readonly DependencyProperty PointModeProperty =
            DependencyProperty.Register("PointMode", typeof(RoutesEditorMode?), typeof(RoutesEditorVm), new UIPropertyMetadata(null));

        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(RoutesEditorVm),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty StatusTextProperty =
            DependencyProperty.Register("StatusText", typeof(string), typeof(RoutesEditorVm),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public RoutesEditorVm()
        {
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                return;
            RoutesChangesList = new List<RouteVm>();

            // Both handlers check Mode, so they do nothing while the geo points editor is active.
            MapControl.SelfDraw += MapControlSelfDraw;
            MapControl.MouseAction += MapControlMouseAction;
        }

        public static RoutesEditorVm Instance { get { return GetInstance(); } }

        public static RoutesEditorVm GetInstance()
        {
            return _instance ?? (_instance = new RoutesEditorVm());
        }

        /// <summary>
        /// Маршруты
        /// </summary>
        public ObservableCollection<RouteVm> Routes
        {
            get { return _routes; }
        }

        public RouteVm SelectedRoute
        {
            get { return (RouteVm)GetValue(SelectedRouteProperty); }
            set { SetValue(SelectedRouteProperty, value); }
        }

        /// <summary>
        /// The kind of point that a click on the map adds to the selected route; none, the map moves
        /// </summary>
        public RoutesEditorMode? PointMode
        {
            get { return (RoutesEditorMode?)GetValue(PointModeProperty); }
            set
            {
                SetValue(PointModeProperty, value);
                MapControl.MouseLeftType = value == null ? GIS_MouseType.GIS_MouseTypeMove : GIS_MouseType.GIS_MouseTypeNull;
            }
        }

        /// <summary>
        /// The firm's zone groups with their zones, of which a zone is taken as a route's point
        /// </summary>
        public ObservableCollection<GeoZoneGroupVm> GeoZoneGroups
        {
            get
            {
                return _geoZoneGroups ?? (_geoZoneGroups = new ObservableCollection<GeoZoneGroupVm>(
                    GeoZoneGroupsDs.Model.Select(group => new GeoZoneGroupVm(group))));
            }
        }

        /// <summary>
        /// The zone tree's chosen item: a zone or a group
        /// </summary>
        public object SelectedGeoZone { get; set; }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public string StatusText
        {
            get { return (string)GetValue(StatusTextProperty); }
            set { SetValue(StatusTextProperty, value); }
        }

        /// <summary>
        /// Leaves the point mode: a click moves the map again
        /// </summary>
        public void DropMode()
        {
            PointMode = null;
        }

        #region Commands

        public ICommand DownloadRoutesCommand
        {
            get { return _downloadRoutesCommand ?? (_downloadRoutesCommand = new RelayCommand(o => DownloadRoutes())); }
        }

        public ICommand UploadRoutesCommand
        {
            get { return _uploadRoutesCommand ?? (_uploadRoutesCommand = new RelayCommand(o => UploadRoutes())); }
        }

        public ICommand CreateRouteCommand
        {
            get { return _createRouteCommand ?? (_createRouteCommand = new RelayCommand(o => CreateRoute())); }
        }

        public ICommand DeleteRouteCommand
        {
            get { return _deleteRouteCommand ?? (_deleteRouteCommand = new RelayCommand(o => DeleteRoute())); }
        }

        public ICommand DeleteGeoPointCommand
        {
            get { return _deleteGeoPointCommand ?? (_deleteGeoPointCommand = new RelayCommand(o => DeleteGeoPoint())); }
        }

        /// <summary>
        /// Chooses the point mode by its name
        /// </summary>
        public ICommand SetPointModeCommand
        {
            get { return _setPointModeCommand ?? (_setPointModeCommand = new RelayCommand(o => PointMode = (RoutesEditorMode)Enum.Parse(typeof(RoutesEditorMode), o.ToString()))); }
        }

        public ICommand AddGeoZoneCommand
        {
            get { return _addGeoZoneCommand ?? (_addGeoZoneCommand = new RelayCommand(o => AddGeoZone())); }
        }

        private void DownloadRoutes()
        {
            IsBusy = true;
            StatusText = Resources.RoutesEditor_LoadingRoutes;
            RunOnService(() =>
            {
                var routes = RoutesEditorDs.DownloadRoutes();
                Dispatcher.Invoke(new Action(() =>
                {
                    Routes.Clear();
                    RoutesChangesList.Clear();
                    if (routes != null)
                        routes.ForEach(route => Routes.Add(new RouteVm(route)));
                    UpdateStatusLabel(routes == null ? Resources.RoutesEditor_RoutesNotFound : Resources.RoutesEditor_RoutesLoaded);
                }));
            });
        }

        /// <summary>
        /// Sends the routes changed, each with its points in their order, and takes back what the service saved
        /// </summary>
        private void UploadRoutes()
        {
            if (RoutesChangesList.Count == 0)
                return;
            var changed = RoutesChangesList.ToList();
            changed.ForEach(route => route.Route.GEO_POINTS = route.GeoPoints.Select(point => point.Point).ToArray());
            IsBusy = true;
            StatusText = Resources.RoutesEditor_SavingRoutes;
            RunOnService(() =>
            {
                var saved = changed.Select(route => RoutesEditorDs.UploadRoute(route.Route)).ToList();
                Dispatcher.Invoke(new Action(() =>
                {
                    for (var i = 0; i < changed.Count; i++)
                    {
                        var index = Routes.IndexOf(changed[i]);
                        if (index >= 0 && saved[i] != null)
                            Routes[index] = new RouteVm(saved[i]);
                    }
                    RoutesChangesList.Clear();
                    UpdateStatusLabel(Resources.RoutesEditor_RoutesSaved);
                }));
            });
        }

        private void CreateRoute()
        {
            var route = new RouteVm(new ROUTE { DESCRIPTION = Resources.RoutesEditor_NewRoute });
            Routes.Add(route);
            RoutesChangesList.Add(route);
            SelectedRoute = route;
        }

        /// <summary>
        /// A route that the service holds is deleted there; a new one only from the list
        /// </summary>
        private void DeleteRoute()
        {
            var route = SelectedRoute;
            if (route == null)
                return;
            Routes.Remove(route);
            RoutesChangesList.Remove(route);
            SelectedRoute = null;
            if (route.ID == null)
                return;
            IsBusy = true;
            StatusText = Resources.RoutesEditor_DeletingRoute;
            RunOnService(() =>
            {
                RoutesEditorDs.DeleteRoute(route.Route);
                Dispatcher.Invoke(new Action<string>(UpdateStatusLabel), Resources.RoutesEditor_RouteDeleted);
            });
        }

        private void DeleteGeoPoint()
        {
            if (SelectedRoute == null || SelectedRoute.SelectedPoint == null)
                return;
            SelectedRoute.GeoPoints.Remove(SelectedRoute.SelectedPoint);
            RouteChanged(SelectedRoute);
        }

        /// <summary>
        /// Adds the zone chosen to the selected route as a point of the point mode, an intermediate one if none
        /// </summary>
        private void AddGeoZone()
        {
            var zone = SelectedGeoZone as GeoZoneVm;
            if (SelectedRoute == null || zone == null)
                return;
            var point = new GeoPointVm(new GEO_POINT { DESCRIPTION = zone.Name, ID_GEO_ZONE = zone.Id, BRANCH_ID = 1 });
            AddPoint(SelectedRoute, point, PointMode ?? RoutesEditorMode.SetIntermindMode);
            RouteChanged(SelectedRoute);
        }

        #endregion

        /// <summary>
        /// Runs a call of the route monitor service on a pool thread with the window's cultures; a failure is
        /// logged and shown in the status
        /// </summary>
        private void RunOnService(Action action)
        {
            var currentUiCulture = CultureInfo.CurrentUICulture;
            var currentCulture = CultureInfo.CurrentCulture;
            Task.Factory.StartNew(() =>
            {
                Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                Thread.CurrentThread.CurrentCulture = currentCulture;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    _logger.Error("Ошибка редактора маршрутов: {0}", e.Message);
                    Dispatcher.Invoke(new Action<string>(UpdateStatusLabel), Resources.RoutesEditor_Errors_Communication);
                }
            });
        }

        private void UpdateStatusLabel(string text)
        {
            StatusText = text;
            IsBusy = false;
            DropMode();
            MapControl.Refresh();
        }

        /// <summary>
        /// Puts a new point of the mode into the route: the start first, the finish last, an intermediate point
        /// before the finish, if the route has one; then numbers the points again
        /// </summary>
        public static void AddPoint(RouteVm route, GeoPointVm point, RoutesEditorMode mode)
        {
            point.PointType = mode;
            point.ROUTE = route.Route;
            var last = route.GeoPoints.LastOrDefault();
            if (mode == RoutesEditorMode.SetStartMode)
                route.GeoPoints.Insert(0, point);
            else if (mode != RoutesEditorMode.SetFinishMode && last != null && last.PointType == RoutesEditorMode.SetFinishMode)
                route.GeoPoints.Insert(route.GeoPoints.Count - 1, point);
            else
                route.GeoPoints.Add(point);
            route.RecalcPointsOrder();
        }

        private void RouteChanged(RouteVm route)
        {
            route.RecalcPointsOrder();
            if (!RoutesChangesList.Contains(route))
                RoutesChangesList.Add(route);
            MapControl.Refresh();
        }

        private void MapControlMouseAction(object sender, MouseActionEventArgs e)
        {
            if (Mode != RouteEditorMode.RoutesEditorMode || SelectedRoute == null)
                return;

            if (e.action == GIS_MouseAction.GIS_LButtonDown && PointMode != null)
            {
                double lat;
                double lon;
                MapControl.Dev2Geo(e.x, e.y, out lat, out lon);
                var point = new GeoPointVm(new GEO_POINT { DESCRIPTION = string.Format(Resources.RoutesEditor_Point0, SelectedRoute.GeoPoints.Count + 1), LAT = lat, LON = lon, RADIUS = 125, BRANCH_ID = 1 });
                AddPoint(SelectedRoute, point, PointMode.Value);
                RouteChanged(SelectedRoute);
            }

            // A right click leaves the point mode.
            if (e.action == GIS_MouseAction.GIS_RButtonDown)
                DropMode();
        }

        private void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            if (Mode != RouteEditorMode.RoutesEditorMode)
                return;

            SelectedRoute.Draw(e.Graphics, MapControl);
        }
    }
}
