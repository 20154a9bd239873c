/*
 * Provides the route-task editor's data and commands: a list of route tasks, the available routes
 * and the terminals, plus create, delete, download, upload, route-reload and control-point
 * commands. Delete, download, upload and route reload all follow one pattern. They set IsBusy and
 * the status texts on the UI thread, run the service call in Task.Factory.StartNew with the
 * caller's culture copied onto the worker thread, and hand results back through Dispatcher.Invoke
 * to a UI-thread method. Edits made in a task view model are copied into its ROUTE_TASK record and
 * queued in RouteTasksChangesList. Selecting a route rebuilds the selected task's control points
 * from the route's geo points.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ZalbeNex.GIS.Interface;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using ZalbeNex.Wpf.RouteTaskEditor.Classes;
using ZalbeNex.Wpf.RouteTaskEditor.Models;
using Scout.SystemTables;
using Telerik.Windows.Controls;
using ZalbeNex.Wpf.RouteTaskEditor.Properties;
using Telerik.Windows.Controls.GridView;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class RouteTaskEditorVm : MonitoringBaseVm
    {
        #region Singleton

        private static RouteTaskEditorVm _instance;

        public static RouteTaskEditorVm Instance
        {
            get { return GetInstance(); }
        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static RouteTaskEditorVm GetInstance()
        {
            return _instance ?? (_instance = new RouteTaskEditorVm());
        }

        #endregion

        #region Commands

        private RelayCommand _сreateRouteTaskCommand;
        private RelayCommand _deleteRouteTaskCommand;
        private RelayCommand _downloadRouteTasksCommand;
        private RelayCommand _uploadRouteTaskCommand;
        private RelayCommand _reloadRoutesCommand;
        private RelayCommand _setControlPointsCommand;

        #endregion

        #region Properties

        private ObservableCollection<RouteTaskVm> _routesTasks;
        private readonly ObservableCollection<RouteVm> _routes = new ObservableCollection<RouteVm>();
        private readonly ObservableCollection<TerminalVm> _terminals = new ObservableCollection<TerminalVm>();

        #endregion
        #region Constructors

        /// <summary>
        /// DependencyProperty.Register rejects a second registration of the same name for the same
        /// owner type, so this constructor can succeed only once per process; the Instance accessor
        /// provides that single construction.
        /// </summary>
        public RouteTaskEditorVm()
        {
            ClosureCondSumProperty = DependencyProperty.Register("ClosureCondSum", typeof(int), typeof(RouteTaskEditorVm), new FrameworkPropertyMetadata(default(int), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            SelectedRouteTaskProperty = DependencyProperty.Register("SelectedRouteTask", typeof(RouteTaskVm), typeof(RouteTaskEditorVm), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedRouteTaskChanged));
            SelectedRouteProperty = DependencyProperty.Register("SelectedRoute", typeof(RouteVm), typeof(RouteTaskEditorVm), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedRouteChanged));
            SelectedTerminalProperty = DependencyProperty.Register("SelectedTerminal", typeof(TerminalVm), typeof(RouteTaskEditorVm), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(RouteTaskEditorVm), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            BusyTextProperty = DependencyProperty.Register("BusyText", typeof(string), typeof(RouteTaskEditorVm), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            StatusTextProperty = DependencyProperty.Register("StatusText", typeof(string), typeof(RouteTaskEditorVm), new FrameworkPropertyMetadata(Resources.RouteTaskEditor_Status_Connecting, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            // PointsOpacity starts at 70; a change runs IsPointsOpacityChanged.
            PointsOpacityProperty = DependencyProperty.Register("PointsOpacity", typeof(int), typeof(RouteTaskEditorVm), new FrameworkPropertyMetadata(70, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsPointsOpacityChanged));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Registered statically, unlike the properties set up in the constructor, with the
        /// disabled image path as its default.
        /// </summary>
        public static readonly DependencyProperty CbxImagePathProperty =
            DependencyProperty.Register("CbxImagePath", typeof(string), typeof(RouteTaskEditorVm), new UIPropertyMetadata(@"../Images/cgzDisabled.png"));

        /// <summary>
        /// The collection is created on first read, and OnRouteTasksChanged is attached at that
        /// point so that every task inserted later gets its property-change handler.
        /// </summary>
        public ObservableCollection<RouteTaskVm> RouteTasks
        {
            get
            {
                if (_routesTasks == null)
                {
                    _routesTasks = new ObservableCollection<RouteTaskVm>();
                    _routesTasks.CollectionChanged += OnRouteTasksChanged;
                }
                return _routesTasks;
            }
        }

        /// <summary>
        /// Every read refreshes TerminalsDs and refills the same collection instance, so bindings
        /// keep one reference while its contents are rebuilt; returns null while the model is null.
        /// </summary>
        public ObservableCollection<TerminalVm> Terminals
        {
            get
            {
                TerminalsDs.RefreshModel();
                if (TerminalsDs.Model == null)
                    return null;
                _terminals.Clear();
                foreach (var terminal in TerminalsDs.Model)
                {
                    _terminals.Add(terminal);
                }

                return _terminals;
            }
        }

        /// <summary>
        /// Filled only by UpdateRoutesCombo after ReloadRoutes.
        /// </summary>
        public ObservableCollection<RouteVm> Routes
        {
            get { return _routes; }
        }

        /// <summary>
        /// A null route is ignored, so clearing the selection (as UpdateSelectedRouteTask does)
        /// leaves the task's route and control points untouched; a real route is assigned to the
        /// selected task and its control points are rebuilt.
        /// </summary>
        private void SelectedRouteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null) return;
            if (SelectedRouteTask != null)
            {
                SelectedRouteTask.ROUTE = (RouteVm)e.NewValue;
            }
            SetControlPoints();
        }

        public string CbxImagePath
        {
            get { return (string)GetValue(CbxImagePathProperty); }
            set { SetValue(CbxImagePathProperty, value); }
        }

        #endregion

        #region Eventsreview

        /// <summary>
        /// Keeps RouteTaskPropertyChanged attached to exactly the items added through this
        /// collection and detaches it from items that are removed.
        /// </summary>
        private void OnRouteTasksChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count != 0)
                foreach (RouteTaskVm item in e.NewItems)
                    item.PropertyChanged += RouteTaskPropertyChanged;

            if (e.OldItems != null && e.OldItems.Count != 0)
                foreach (RouteTaskVm item in e.OldItems)
                    item.PropertyChanged -= RouteTaskPropertyChanged;
        }

        /// <summary>
        /// Only the listed property names cause a sync; any other property change on a task is
        /// ignored here.
        /// </summary>
        internal void RouteTaskPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var item = (RouteTaskVm)sender;

            if (e.PropertyName == "ID" ||
                e.PropertyName == "DESCRIPTION" ||
                e.PropertyName == "START_TIME" ||
                e.PropertyName == "FINISH_TIME" ||
                e.PropertyName == "CLOSURE_CONDITIONS" ||
                e.PropertyName == "CLOSURE_TYPE" ||
                e.PropertyName == "DRIVER_NAME" ||
                e.PropertyName == "DRIVER_CONTACTS")
            {
                // All seven fields are copied whichever one changed; CONDITIONS maps to
                // CLOSURE_CONDITIONS and CLOSURE_TYPE is cast to the service enum. A change to ID
                // triggers the copy, but ID itself is not copied.
                item.RouteTask.DESCRIPTION = item.DESCRIPTION;
                item.RouteTask.START_TIME = item.START_TIME;
                item.RouteTask.FINISH_TIME = item.FINISH_TIME;
                item.RouteTask.CLOSURE_CONDITIONS = item.CONDITIONS;
                item.RouteTask.CLOSURE_TYPE = (RouteTaskClosureType)item.CLOSURE_TYPE;
                item.RouteTask.DRIVER_NAME = item.DRIVER_NAME;
                item.RouteTask.DRIVER_CONTACTS = item.DRIVER_CONTACTS;

                // Contains keeps each edited task in the change list only once, however many edits
                // it receives.
                if (RouteTasksChangesList != null && !RouteTasksChangesList.Contains(item))
                    RouteTasksChangesList.Add(item);

                GisManager.Refresh();
            }
        }
        #endregion
        #region CreateRouteTaskCommand

        public ICommand CreateRouteTaskCommand
        {
            get
            {
                return _сreateRouteTaskCommand ??
                       (_сreateRouteTaskCommand = new RelayCommand(CreateRouteTask));
            }
        }

        /// <summary>
        /// Takes the grid as the command parameter and does nothing for any other argument. The new
        /// task spans the current UTC day: if UTC time is 14:20, START_TIME is 00:00:00 and
        /// FINISH_TIME is 23:59:59 of that day.
        /// </summary>
        private void CreateRouteTask(object o)
        {
            var gridView = o as RadGridView;

            if (gridView == null)
                return;

            var roTask = new ROUTE_TASK
            {
                DESCRIPTION = Resources.RouteTaskEditor_NewRouteTask,
                START_TIME = DateTime.UtcNow.Date,
                FINISH_TIME = DateTime.UtcNow.Date.Add(new TimeSpan(23, 59, 59))
            };

            var routeTaskVm = new RouteTaskVm(roTask);

            // Inserting at index 0 puts the new task at the top and, through OnRouteTasksChanged,
            // subscribes it for syncing before the grid opens the row for editing.
            RouteTasks.Insert(0, routeTaskVm);
            gridView.SelectedItem = routeTaskVm;
            gridView.BeginEdit();
        }

        #endregion

        #region DeleteRouteTaskCommand

        /// <summary>
        /// Used with Dispatcher.Invoke so that a worker thread reads SelectedRouteTask on the UI
        /// thread, which owns the dependency property.
        /// </summary>
        public delegate RouteTaskVm DelegateGetSelectedRouteTask();

        public ICommand DeleteRouteTaskCommand
        {
            get
            {
                return _deleteRouteTaskCommand ??
                       (_deleteRouteTaskCommand =
                           new RelayCommand(param => DeleteRouteTask()));
            }
        }

        /// <summary>
        /// Does nothing without a selection. The task leaves the list only after the service delete
        /// succeeds; on failure it stays and the error status is shown.
        /// </summary>
        private void DeleteRouteTask()
        {
            if (SelectedRouteTask == null)
                return;

            var updateStatusLabelDelegate = new DelegateUpdateStatusLabel(UpdateStatusLabelForDelete);
            var getSelectedRouteTaskDelegate = new DelegateGetSelectedRouteTask(GetSelectedRouteTask);
            IsBusy = true;
            StatusText = Resources.RouteTaskEditor_Status_DeletingRouteTask;
            BusyText = Resources.RouteTaskEditor_BusyIndicator_DeletingData;
            // Captured on the UI thread and applied inside the task, so resource lookups and
            // formatting on the worker follow the UI culture.
            var currentUiCulture = System.Globalization.CultureInfo.CurrentUICulture;
            var currentCulture = System.Globalization.CultureInfo.CurrentCulture;
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;

                try
                {
                    // Dispatcher.Invoke returns the delegate's result, which is the selection at
                    // the moment the worker runs.
                    var route = (RouteTaskVm)Dispatcher.Invoke(getSelectedRouteTaskDelegate);
                    RouteTasksEditorDs.DeleteRouteTask(route.RouteTask);

                    Dispatcher.Invoke(updateStatusLabelDelegate, Resources.RouteTaskEditor_Status_RouteTaskDeleted);
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Ошибка при удалении маршрутного задания: {0}", ex.Message));
                    Dispatcher.Invoke(new DelegateUpdateStatusLabel(UpdateStatusLabel), Resources.RouteTaskEditor_Status_Error);
                }
            });
        }

        /// <summary>
        /// Removes the selected task and selects its predecessor. For example, with [A, B, C] and B
        /// selected at index 1, the list becomes [A, C] and A is selected; removing A at index 0
        /// selects the new first item.
        /// </summary>
        private void UpdateStatusLabelForDelete(string text)
        {
            if (RouteTasks.Count == 1)
            {
                RouteTasks.Remove(SelectedRouteTask);
                SelectedRouteTask = null;
            }
            else
            {
                var selectedRouteTaskPosition = RouteTasks.IndexOf(SelectedRouteTask);
                RouteTasks.Remove(SelectedRouteTask);

                // Covers a list that was already empty, where Remove does nothing.
                if (RouteTasks.Count == 0)
                    SelectedRouteTask = null;
                else
                {
                    SelectedRouteTask = selectedRouteTaskPosition > 0 ? RouteTasks[selectedRouteTaskPosition - 1] : RouteTasks[0];
                }
            }

            // IsBusy is cleared here on the success path of a delete.
            StatusText = text;
            IsBusy = false;
        }

        #endregion

        #region Download route task

        public delegate void DelegateUpdateTasksGrid(List<ROUTE_TASK> list);

        public ICommand DownloadRouteTasksCommand
        {
            get
            {
                return _downloadRouteTasksCommand ??
                       (_downloadRouteTasksCommand =
                           new RelayCommand(param => DownloadRouteTasks()));
            }
        }

        /// <summary>
        /// Loads planned route tasks from RouteTasksEditorDs on a worker thread; the list is passed
        /// to UpdateTasksGrid on the UI thread, and any exception is logged and shown as the error
        /// status.
        /// </summary>
        private void DownloadRouteTasks()
        {
            var updateTasksGridDelegate = new DelegateUpdateTasksGrid(UpdateTasksGrid);
            var updateStatusLabelDelegate = new DelegateUpdateStatusLabel(UpdateStatusLabel);
            IsBusy = true;
            StatusText = Resources.RouteTaskEditor_Status_LoadingRouteTask;
            BusyText = Resources.RouteTaskEditor_BusyIndicator_LoadingData;
            var currentUiCulture = System.Globalization.CultureInfo.CurrentUICulture;
            var currentCulture = System.Globalization.CultureInfo.CurrentCulture;
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;

                try
                {
                    var list = RouteTasksEditorDs.DownloadPlannedRouteTasks();
                    Dispatcher.Invoke(updateTasksGridDelegate, list);
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Ошибка при загрузке маршрутных заданий: {0}", ex.Message));
                    Dispatcher.Invoke(updateStatusLabelDelegate, Resources.RouteTaskEditor_Status_Error);
                }
            });
        }

        /// <summary>
        /// An empty or null result clears the list. Otherwise the list is rebuilt, and each task is
        /// kept only if a terminal in TerminalsDs.Model has a SerialId equal to its TERMINAL_ID;
        /// with several matches the last one wins.
        /// </summary>
        private void UpdateTasksGrid(List<ROUTE_TASK> routeTasks)
        {
            if (routeTasks == null || routeTasks.Count <= 0)
            {
                StatusText = Resources.RouteTaskEditor_Status_RouteTasksNotFound;
                RouteTasks.Clear();
                IsBusy = false;
                return;
            }

            RouteTasks.Clear();

            foreach (var rt in routeTasks)
            {
                var routeTaskVm = new RouteTaskVm(rt);

                // TerminalsDs.Model is used as it stands; it is refreshed by the Terminals getter,
                // not here, and while it is null no task is kept.
                if (TerminalsDs.Model != null)
                {
                    foreach (var terminal in TerminalsDs.Model)
                    {
                        if (terminal.SerialId == rt.TERMINAL_ID)
                        {
                            routeTaskVm.TERMINAL = terminal;
                        }
                    }
                }

                if (routeTaskVm.TERMINAL != null)
                    RouteTasks.Add(routeTaskVm);
            }

            // The count is of tasks kept: 5 downloaded with 2 unmatched terminals reports 3.
            StatusText = string.Format(Resources.RouteTaskEditor_Status_RouteTasksLoaded, RouteTasks.Count);
            IsBusy = false;
        }

        #endregion

        #region Save route task

        public ICommand UploadRouteTaskCommand
        {
            get
            {
                return _uploadRouteTaskCommand ??
                       (_uploadRouteTaskCommand =
                           new RelayCommand(param => UploadRouteTask()));
            }
        }

        public delegate void DelegateUpdateSelectedRouteTask(ROUTE_TASK routeTask);

        /// <summary>
        /// The closure-condition sum from CondTreeItem is written into the task before the checks,
        /// so it is set even when a missing terminal or route stops the upload. Those two checks
        /// only set a status text and never set IsBusy.
        /// </summary>
        private void UploadRouteTask()
        {
            if (SelectedRouteTask == null)
                return;

            SelectedRouteTask.CONDITIONS = CondTreeItem.CondSum;

            if (SelectedRouteTask.TERMINAL == null)
            {
                StatusText = Resources.RouteTaskEditor_Status_TerminalNotSelected;
                return;
            }
            if (SelectedRouteTask.ROUTE == null)
            {
                StatusText = Resources.RouteTaskEditor_Status_RouteNotSelected;
                return;
            }

            var updateStatusLabelDelegate = new DelegateUpdateStatusLabel(UpdateStatusLabel);
            var getSelectedRouteTaskDelegate = new DelegateGetSelectedRouteTask(GetSelectedRouteTask);
            var updateSelectedRouteTaskDelegate = new DelegateUpdateSelectedRouteTask(UpdateSelectedRouteTask);
            IsBusy = true;
            StatusText = Resources.RouteTaskEditor_Status_SavingRouteTask;
            BusyText = Resources.RouteTaskEditor_BusyIndicator_SavingData;
            var currentUiCulture = System.Globalization.CultureInfo.CurrentUICulture;
            var currentCulture = System.Globalization.CultureInfo.CurrentCulture;
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;

                try
                {
                    var selectedRouteTask = (RouteTaskVm)Dispatcher.Invoke(getSelectedRouteTaskDelegate);
                    // The service returns the saved record, which replaces the local one in
                    // UpdateSelectedRouteTask.
                    var newSelectedRouteTask = RouteTasksEditorDs.UploadRouteTask(selectedRouteTask.RouteTask);
                    Dispatcher.Invoke(updateSelectedRouteTaskDelegate, newSelectedRouteTask);
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Ошибка при сохранении маршрутного задания: {0}", ex.Message));
                    Dispatcher.Invoke(updateStatusLabelDelegate, Resources.RouteTaskEditor_Status_Error);
                }
            });
        }

        /// <summary>
        /// Runs on the UI thread with the record returned by the upload. Control-point IDs are
        /// copied by index, which relies on ControlPoints holding at least as many entries as
        /// CONTROL_POINTS, in the same order that SetControlPoints builds them.
        /// </summary>
        private void UpdateSelectedRouteTask(ROUTE_TASK routeTask)
        {
            IsBusy = false;
            SelectedRouteTask.RouteTask = routeTask;

            if (routeTask.CONTROL_POINTS != null)
                for (var cp = 0; cp < routeTask.CONTROL_POINTS.Count(); cp++)
                    SelectedRouteTask.ControlPoints[cp].Id = routeTask.CONTROL_POINTS[cp].ID;

            StatusText = Resources.RouteTaskEditor_Status_RouteTaskSaved;

            // START_TIME is converted to local time. A task that starts in the future stays in the
            // list; one that has already started is removed.
            if (SelectedRouteTask.START_TIME.ToLocalTime() > DateTime.Now)
                return;

            RouteTasks.Remove(SelectedRouteTask);
            SelectedRouteTask = RouteTasks.Count > 0 ? RouteTasks[0] : null;
            // Setting SelectedRoute to null does not rebuild control points, because
            // SelectedRouteChanged ignores null.
            SelectedRoute = null;
            StatusText = Resources.RouteTaskEditor_Status_RouteTaskSavedAccepted;
        }

        /// <summary>
        /// Target of DelegateGetSelectedRouteTask, so this read always happens on the dispatcher
        /// thread.
        /// </summary>
        private RouteTaskVm GetSelectedRouteTask()
        {
            return SelectedRouteTask;
        }

        #endregion

        #region ReloadRoutesCommand

        public delegate void DelegateUpdateRoutesList(List<ROUTE> list);

        public ICommand ReloadRoutesCommand
        {
            get
            {
                return _reloadRoutesCommand ??
                       (_reloadRoutesCommand =
                           new RelayCommand(param => ReloadRoutes()));
            }
        }

        /// <summary>
        /// Same worker pattern as the download: RoutesEditorDs.DownloadRoutes runs off the UI
        /// thread and its result goes to UpdateRoutesCombo.
        /// </summary>
        private void ReloadRoutes()
        {
            var updateRoutesListDelegate = new DelegateUpdateRoutesList(UpdateRoutesCombo);
            var updateStatusLabelDelegate = new DelegateUpdateStatusLabel(UpdateStatusLabel);
            IsBusy = true;
            StatusText = Resources.RouteTaskEditor_LoadingRoutes;
            BusyText = Resources.RouteTaskEditor_BusyIndicator_LoadingData;
            var currentUiCulture = System.Globalization.CultureInfo.CurrentUICulture;
            var currentCulture = System.Globalization.CultureInfo.CurrentCulture;
            Task.Factory.StartNew(() =>
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = currentUiCulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;

                try
                {
                    var list = RoutesEditorDs.DownloadRoutes();
                    Dispatcher.Invoke(updateRoutesListDelegate, list);
                }
                catch (Exception ex)
                {
                    Logger.Error(string.Format("Ошибка при загрузке маршрутов: {0}", ex.Message));
                    Dispatcher.Invoke(updateStatusLabelDelegate, Resources.RouteTaskEditor_Status_Error);
                }
            });
        }

        /// <summary>
        /// IsBusy is cleared first, so it is false on both the empty and the filled path. Every
        /// received route is wrapped in a RouteVm, so the reported count equals routes.Count.
        /// </summary>
        private void UpdateRoutesCombo(List<ROUTE> routes)
        {
            IsBusy = false;

            if (routes == null || routes.Count <= 0)
            {
                StatusText = Resources.RouteTaskEditor_RoutesNotFound;
                Routes.Clear();
                return;
            }

            Routes.Clear();

            foreach (var routeVm in routes.Select(r => new RouteVm(r)))
            {
                Routes.Add(routeVm);
            }

            StatusText = string.Format(Resources.RouteTaskEditor_Status_RoutesLoaded, routes.Count);
        }

        #endregion

        #region SetControlPointsCommand

        public ICommand SetControlPointsCommand
        {
            get
            {
                return _setControlPointsCommand ??
                       (_setControlPointsCommand =
                           new RelayCommand(param => SetControlPoints()));
            }
        }

        /// <summary>
        /// Does nothing unless the selected task has a route with at least one geo point. It
        /// replaces both the view-model list and the ROUTE_TASK array with one control point per
        /// geo point, in enumeration order.
        /// </summary>
        private void SetControlPoints()
        {
            if (SelectedRouteTask == null || SelectedRouteTask.ROUTE == null ||
                SelectedRouteTask.ROUTE.GeoPoints == null || SelectedRouteTask.ROUTE.GeoPoints.Count == 0) return;

            var routeGeoPoints = SelectedRouteTask.ROUTE.GeoPoints;
            SelectedRouteTask.ControlPoints.Clear();
            SelectedRouteTask.RouteTask.CONTROL_POINTS = new CONTROL_POINT[routeGeoPoints.Count];

            // i keeps the array slot and the ControlPoints entry for the same geo point at the
            // same position, which UpdateSelectedRouteTask relies on when it copies IDs back.
            var i = 0;
            foreach (var geoPoint in routeGeoPoints)
            {
                // PARKING_TIME starts at 0, and CP_ORDER is taken from the geo point's
                // POINT_ORDER. A geo point without a zone gives a null ID_GEO_ZONE and a null
                // Zone.
                var cp = new CONTROL_POINT
                {
                    ID_GEO_ZONE = geoPoint.GeoZone == null ? null : geoPoint.GeoZone.Id,
                    GEO_POINT_ID = geoPoint.Point.ID,
                    DESCRIPTION = geoPoint.DESCRIPTION,
                    LAT = geoPoint.LAT,
                    LON = geoPoint.LON,
                    RADIUS = geoPoint.RADIUS,
                    BRANCH_ID = geoPoint.BRANCH_ID,
                    ADDRESS = geoPoint.ADDRESS,
                    PARKING_TIME = 0,
                    CONTRACTOR_ID = geoPoint.CONTRACTOR_ID,
                    CP_ORDER = geoPoint.POINT_ORDER,
                    ROUTE_TASK = SelectedRouteTask.RouteTask
                };
                SelectedRouteTask.RouteTask.CONTROL_POINTS[i] = cp;

                i++;

                SelectedRouteTask.ControlPoints.Add(new ControlPointVm(cp) { Zone = geoPoint.GeoZone == null ? null : geoPoint.GeoZone.Zone });
            }

            // Redraws the map so the new control points appear.
            MapControl.Refresh();
        }

        #endregion

        #region Draw

        /// <summary>
        /// Base drawing runs only in RouteTasksEditorMode while CanDraw is true; in any other case
        /// nothing is drawn here.
        /// </summary>
        protected override void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            if (Mode == RouteTaskEditorMode.RouteTasksEditorMode && CanDraw)
                base.MapControlSelfDraw(sender, e);
        }

        protected override void MapControlSelfDrawWpf(object sender, SelfDrawWpfEventArgs selfDrawWpfEventArgs)
        {
            if (Mode == RouteTaskEditorMode.RouteTasksEditorMode && CanDraw)
                base.MapControlSelfDrawWpf(sender, selfDrawWpfEventArgs);
        }

        #endregion
    }
}
