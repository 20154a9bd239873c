/*
 * Runs a WPF view model that polls the local route-task store on a long-running background task
 * and merges the current route tasks into the bound RouteTasks collection on the dispatcher
 * thread. After each merge it recolours the control points and then the tasks. StartThreads begins
 * polling and AbortThreads cancels it through the shared TokenSource. A change of selection
 * recomputes the condition sum and the close button state, selects the matching vehicle and
 * refreshes the map. CloseRouteTask marks the selected task Closed and uploads it on a worker
 * task. One instance is shared through GetInstance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ZalbeNex.RouteMonitorService;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;
using ZalbeNex.Wpf.RouteTaskEditor.Classes;
using ZalbeNex.Wpf.RouteTaskEditor.Converters;
using ZalbeNex.Wpf.RouteTaskEditor.Models;
using CONTROL_POINT = ZalbeNex.RouteMonitorService.RouteMonitorReference.CONTROL_POINT;
using Point = System.Windows.Point;
using ROUTE = ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE;
using ROUTE_TASK = ZalbeNex.RouteMonitorService.RouteMonitorReference.ROUTE_TASK;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class MonitoringVm : MonitoringBaseVm
    {
        #region Свойства
        /// <summary>
        /// Registered under the name "IsCloseBtnEnabled", which is the name bindings and the
        /// wrapper below rely on. It defaults to false, so closing stays disabled until
        /// SelectedRouteTaskChanged sets it for a non-null selection.
        /// </summary>
        public static readonly DependencyProperty IsCloseBtnVisibleProperty =
            DependencyProperty.Register("IsCloseBtnEnabled", typeof(bool), typeof(MonitoringVm),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));



        /// <summary>
        /// Set only in SelectedRouteTaskChanged. It is false when the selected task's CLOSURE_TYPE
        /// is ByCondition and true for every other closure type.
        /// </summary>
        public bool IsCloseBtnEnabled
        {
            get { return (bool)GetValue(IsCloseBtnVisibleProperty); }
            set { SetValue(IsCloseBtnVisibleProperty, value); }
        }

        private ZalbeNex.Mvvm.Core.RelayCommand _closeRouteTaskCommand;
        /// <summary>
        /// Created lazily on first read and reused afterwards, so every binding gets the same
        /// command instance that invokes CloseRouteTask.
        /// </summary>
        public ICommand CloseRouteTaskCommand
        {
            get { return _closeRouteTaskCommand ?? (_closeRouteTaskCommand = new ZalbeNex.Mvvm.Core.RelayCommand(CloseRouteTask)); }
        }

        /// <summary>
        /// Replaced by each StartMonitoringTask call. AbortThreads cancels whichever source was
        /// stored last.
        /// </summary>
        CancellationTokenSource TokenSource { get; set; }
        private static MonitoringVm _instance = null;
        /// <summary>
        /// Returns the single instance from GetInstance, constructing it on first access.
        /// </summary>
        public static MonitoringVm Instance
        {
            get { return GetInstance(); }
        }

        #endregion

        /// <summary>
        /// Lets the background task in CloseRouteTask read SelectedRouteTask through
        /// Dispatcher.Invoke, because a dependency property can only be read on the thread that
        /// owns the object.
        /// </summary>
        public delegate RouteTaskVm DelegateGetSelectedRouteTask();
        /// <summary>
        /// Matches UpdateOnlineStatus. The polling loop passes (null, null) to empty the task list
        /// after a failure or when there is no data.
        /// </summary>
        public delegate void DelegateUpdateOnlineStatus(List<ROUTE_TASK> routeTasks, List<ROUTE> routes);

        #region Конструкторы
        /// <summary>
        /// Registers the dependency properties into fields held by the base class. Registering the
        /// same name again for the same owner type throws, so only one MonitoringVm can be
        /// constructed; GetInstance keeps that single instance.
        /// </summary>
        public MonitoringVm()
        {
            ClosureCondSumProperty = DependencyProperty.Register("ClosureCondSum", typeof(int), typeof(MonitoringVm),
               new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            // A change of SelectedRouteTask calls SelectedRouteTaskChanged below.
            SelectedRouteTaskProperty = DependencyProperty.Register("SelectedRouteTask", typeof(RouteTaskVm), typeof(MonitoringVm),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedRouteTaskChanged));

            SelectedRouteProperty = DependencyProperty.Register("SelectedRoute", typeof(RouteVm), typeof(MonitoringVm),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            SelectedTerminalProperty = DependencyProperty.Register("SelectedTerminal", typeof(TerminalVm), typeof(MonitoringVm),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(Boolean), typeof(MonitoringVm),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            BusyTextProperty = DependencyProperty.Register("BusyText", typeof(String), typeof(MonitoringVm),
                new FrameworkPropertyMetadata(String.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            // Starts with the "connecting" text until the first successful poll sets it to online.
            StatusTextProperty = DependencyProperty.Register("StatusText", typeof(String), typeof(MonitoringVm),
                new FrameworkPropertyMetadata(Properties.Resources.RouteTaskEditor_Status_Connecting,
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

            // Defaults to 70, and a change is routed to IsPointsOpacityChanged.
            PointsOpacityProperty = DependencyProperty.Register("PointsOpacity", typeof(int), typeof(MonitoringVm),
                new FrameworkPropertyMetadata(70, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsPointsOpacityChanged));
        }
        #endregion

        #region Методы

        public static MonitoringVm GetInstance()
        {
            // Builds the instance on first call and returns the stored one afterwards.
            return _instance ?? (_instance = new MonitoringVm());
        }

        /// <summary>
        /// Runs as the property-changed callback, so SelectedRouteTask already holds e.NewValue
        /// here. The condition sum and close button are updated only for a non-null selection,
        /// while the vehicle lookup and map refresh run for every change.
        /// </summary>
        public override void SelectedRouteTaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // Copies the task's CONDITIONS into ClosureCondSum and also into the static
                // CondTreeItem.CondSum, so the condition tree shows the same total.
                ClosureCondSum = (SelectedRouteTask == null ? 0 : SelectedRouteTask.CONDITIONS);
                CondTreeItem.CondSum = ClosureCondSum;
                // Requires CondTreeItems to hold at least one item. Only the first item is told
                // that CondSum changed.
                CondTreeItems[0].NotifyPropertyChanged("CondSum");
                // Tasks closed by condition cannot be closed by the operator.
                IsCloseBtnEnabled = !(((RouteTaskVm)e.NewValue).CLOSURE_TYPE == (int)RouteTaskClosureType.ByCondition);
            }

            foreach (var vehicle in MonitoringBaseVm.Host.Vehicles)
            {
                // When the selection is cleared, the loop stops and the vehicle selected earlier
                // stays selected.
                if (SelectedRouteTask == null)
                {
                    break;
                }
                // Matches on the registration number. TERMINAL must be set, which
                // UpdateOnlineStatus guarantees by adding only tasks that have a terminal. The
                // first matching vehicle wins.
                if (vehicle.GosNumber == SelectedRouteTask.TERMINAL.GosNo)
                {
                    MonitoringBaseVm.Host.SelectVehicle(vehicle);
                    break;
                }
            }

            // Refreshes the map on every selection change, including a change to null.
            MonitoringBaseVm.MapControl.Refresh();
        }
        /// <summary>
        /// Закрытие маршрутного задания.
        /// </summary>
        /// <param name="o"></param>
        private void CloseRouteTask(object o)
        {
            // Does nothing when no task is selected.
            if (SelectedRouteTask == null)
            {
                return;
            }

            //Установка статуса закрытия маршрутного задания на завершён
            SelectedRouteTask.RouteTask.STATUS = RouteTaskStatus.Closed;
            // The raw task and its view model both get Closed before the upload starts, so the
            // list shows the new status right away.
            SelectedRouteTask.STATUS = RouteTaskStatus.Closed;

            // Both callbacks run on the UI thread through Dispatcher.Invoke from the worker below.
            var updateCallback = new DelegateUpdateStatusLabel(UpdateStatusLabel);
            var getSelectedRouteTask = new DelegateGetSelectedRouteTask(GetSelectedRouteTask);

            // These busy values are not reset in this method; the worker reports the outcome only
            // through UpdateStatusLabel.
            IsBusy = true;
            StatusText = Properties.Resources.RouteTaskEditor_Status_ClosingRouteTask;
            BusyText = Properties.Resources.RouteTaskEditor_BusyIndicator_SavingData;

            Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // Reads the selection again on the UI thread at the moment the worker
                        // runs. If the selection is null by then, rt.RouteTask throws, and the
                        // catch block logs the error and shows the error status.
                        var rt = (RouteTaskVm)Dispatcher.Invoke(getSelectedRouteTask);
                        RouteTasksEditorDs.UploadRouteTask(rt.RouteTask);
                        
                        Dispatcher.Invoke(updateCallback, Properties.Resources.RouteTaskEditor_Status_RouteTaskClosed);
                    }
                    catch (Exception ex)
                    {
                        // Only the exception message is logged, not the stack trace.
                        Logger.Error(String.Format("Ошибка при завершении маршрутного задания: {0}", ex.Message));
                        Dispatcher.Invoke(updateCallback, Properties.Resources.RouteTaskEditor_Status_Error);
                    }
                }
            );

        }

        /// <summary>
        /// Получение выбранного маршрутного задания.
        /// </summary>
        /// <returns>Выбранное маршрутное задание</returns>
        private RouteTaskVm GetSelectedRouteTask()
        {
            return SelectedRouteTask;
        }

        /// <summary>
        /// Запуск опроса сервиса мониторинга.
        /// </summary>
        private void StartMonitoringTask()
        {
            // Both callbacks marshal results from the polling thread to the UI thread.
            var updateOnlineStatusCallback = new DelegateUpdateOnlineStatus(UpdateOnlineStatus);
            var updateCallback = new DelegateUpdateStatusLabel(UpdateStatusLabel);

            // Thread safe
            TokenSource = new CancellationTokenSource();
            // The loop reads this captured token rather than TokenSource, so replacing TokenSource
            // later does not affect a loop that is already running.
            CancellationToken token = TokenSource.Token;

            Logger.Info("Запуск потока.");

            // Captured on the calling thread and applied inside the worker, so resource strings
            // read there use the same language and formatting as the UI.
            var currentTheadsCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            var currentTheadsUiCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

            // LongRunning gives the loop its own thread, since it blocks in Sleep. Passing the
            // token to StartNew only prevents a start that is already cancelled; afterwards,
            // cancellation is noticed at the loop check, up to one waitPeriod later.
            Task.Factory.StartNew(() =>
                {
                    System.Threading.Thread.CurrentThread.CurrentUICulture = currentTheadsUiCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = currentTheadsCulture;

                    // Starts at 5000 ms. A failed pass raises it to 60000 ms and the next
                    // successful pass lowers it back to 5000 ms.
                    var waitPeriod = 5000; // За сколько мс. обновлять данные о МЗ
                    while (!token.IsCancellationRequested)
                    {
                        // When this returns false, the pass fetches nothing and leaves the list
                        // and status unchanged, then sleeps.
                        var synced = GetTerminalsStatusSync();

                        if (synced)
                        {
                            try
                            {
                                //  !!! опрашиваем только локальную базу - получаем актуальные маршруты
                                var actualRouteTasks = RouteTasksEditorDs.GetActualRouteTasks();

                                if (actualRouteTasks != null)
                                {
                                    // Collects ID_ROUTE of each task, so the list holds route IDs,
                                    // not task IDs, and keeps duplicates.
                                    var actualRouteTaskIds = actualRouteTasks.Select(actualRouteTask => Convert.ToInt32(actualRouteTask.ID_ROUTE)).ToList();

                                    var routes = RouteTasksEditorDs.GetRoutesForRouteTasks(actualRouteTaskIds);
                                // A null route list is turned into an exception so that it takes
                                // the same 60-second back-off path as a failed fetch.
                                if (routes == null)
                                {
                                    throw new Exception("Не задан маршрут для маршрутного задания.");
                                }

                                    //  !!! вызываем "замены" актуальных МЗ в существующих
                                    Dispatcher.Invoke(updateOnlineStatusCallback, actualRouteTasks, routes);
                                    // Logs only when recovering from the slow interval. For
                                    // example, after a failure at 0 s, the retry comes at 60 s,
                                    // and success there logs this message and returns to 5 s.
                                    if (waitPeriod == 60000)
                                    {
                                        Logger.Info("Актуальные маршрутные задания получены. Интервал опроса сервиса уменьшен до 5сек.");
                                    }

                                    waitPeriod = 5000; // сбросить интервал опроса данных о МЗ
                                }
                                else
                                {
                                    // A null task list empties the collection but still counts as
                                    // online.
                                    Dispatcher.Invoke(updateOnlineStatusCallback, null, null);
                                }

                                Dispatcher.Invoke(updateCallback, Properties.Resources.RouteTaskEditor_Status_Online);
                            }
                            catch (Exception)
                            {
                                // Catches any failure in the fetch or the UI callback, including
                                // the missing-route exception. It slows polling, empties the list
                                // and shows the error status.
                                Logger.Error("Ошибка при получении актуальных маршрутных заданий. Интервал опроса сервиса увеличен до 60сек.");
                                waitPeriod = 60000; // обновлять данные раз в минуту

                                Dispatcher.Invoke(updateOnlineStatusCallback, null, null);
                                Dispatcher.Invoke(updateCallback, Properties.Resources.RouteTaskEditor_Status_Error);
                            }
                        }

                        // Таймаут запроса к сервису
                        System.Threading.Thread.Sleep(waitPeriod);
                    }
                }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public void AbortThreads()
        {
            // Does nothing if polling was never started. Otherwise the loop ends after its current
            // sleep.
            if (TokenSource != null)
            {
                TokenSource.Cancel();
                StatusText = Properties.Resources.RouteTaskEditor_Status_Disconnecting;
            }
        }

        public void StartThreads()
        {
            // Each call starts a new loop with a new token source.
            StartMonitoringTask();
            StatusText = Properties.Resources.RouteTaskEditor_Status_Connecting;
        }

        /// <summary>
        /// Runs on the UI thread through Dispatcher.Invoke. Tasks are matched by ID in three
        /// passes: remove tasks that are no longer current, add new current ones, then refresh the
        /// existing ones with fresh data. Finally both recolouring helpers run.
        /// </summary>
        private void UpdateOnlineStatus(List<ROUTE_TASK> actualRouteTasks, List<ROUTE> routes)
        {
            StatusText = Properties.Resources.RouteTaskEditor_Status_Online;

            // A null list means the service gave no data, so the whole collection is cleared.
            // routes is not read in this case.
            if (actualRouteTasks == null)
            {
                //  !!! очищаем всю коллекцию маршрутных заданий
                RouteTasks.Clear();
                return;
            }

            //  !!! выбираем все текущие задания, которых нет в начальной коллекции
            var routeTasksToBeDeleted = RouteTasks
                // выбираем все текущие задания, которых нет в актуальной коллекции...
                .Select(routeTaskVm => new { routeTaskVm, tasks = actualRouteTasks.Where(routeTask => routeTaskVm.RouteTask.ID == routeTask.ID) })
                // ...и отфильтровываем их
                .Where(d => d.tasks.Count() == 0).Select(d => d.routeTaskVm).ToList();

            //  !!! удаляем лишние маршрутные задания
            foreach (RouteTaskVm rt in routeTasksToBeDeleted)
            {
                // Removal happens before additions, so the add query below compares against the
                // trimmed collection.
                RouteTasks.Remove(rt);
            }

            //  !!! выбираем все актуальные задания, которые ещё не были добавлены в коллекцию
            //  !!! и добавлем их в коллекцию
            var routeTasksToBeAdded = actualRouteTasks
                .Select(actualRouteTask => new { actualRouteTask, tasks = RouteTasks.Where(routeTaskVm => actualRouteTask.ID == routeTaskVm.RouteTask.ID) })
                    .Where(d => d.tasks.Count() == 0).Select(d => d.actualRouteTask).ToList();

            foreach (var rt in routeTasksToBeAdded)
            {
                // Each new task's route and terminal are taken from the last matching entry in
                // their lists. A task with no matching route keeps ROUTE unset.
                var vm = new RouteTaskVm(rt);

                // Поиск маршрут для МЗ
                foreach (var route in routes)
                {
                    if (route.ID == vm.RouteTask.ID_ROUTE)
                    {
                        var rVm = new RouteVm(route);
                        vm.ROUTE = rVm;
                    }
                }

                // Поиск терминала для МЗ
                if (TerminalsDs.Model != null)
                {
                    // If the terminal list is null or has no matching SerialId, TERMINAL stays
                    // null and the task is skipped below. It is offered again on the next poll,
                    // because it is still absent from the collection.
                    foreach (var terminal in TerminalsDs.Model)
                    {
                        if (terminal.SerialId == rt.TERMINAL_ID)
                        {
                            vm.TERMINAL = terminal;
                        }
                    }
                }

                // Добавить МЗ
                if (vm.TERMINAL != null)
                {
                    RouteTasks.Add(vm);
                }
            }

            //  !!! обновляем каждый элемент коллекции данными из актуальной коллекции
            foreach (var rt in RouteTasks)
            {
                foreach (var actualRouteTask in actualRouteTasks)
                {
                    if (rt.RouteTask.ID == actualRouteTask.ID)
                    {
                        // Replaces the raw task object with the fresh one. Existing control point
                        // view models get the fresh point with the same ID, and points without a
                        // match keep their old data.
                        rt.RouteTask = actualRouteTask;

                        foreach (var cp in rt.ControlPoints)
                        {
                            foreach (var actualCp in rt.RouteTask.CONTROL_POINTS)
                            {
                                if (cp.Id == actualCp.ID)
                                {
                                    cp.Point = actualCp;
                                }
                            }
                        }
                    }
                }
            }

            // Реализация балуна
            // для маршрутного задания
            if (SelectedRouteTask != null)
            {
                // Raises DESCRIPTION changes so the map balloons for the selected task and its
                // first control point redraw with the new data.
                SelectedRouteTask.OnPropertyChanged("DESCRIPTION");

                // для контрольной точки
                if (SelectedRouteTask.ControlPoints != null && SelectedRouteTask.ControlPoints.Count > 0)
                {
                    SelectedRouteTask.ControlPoints[0].OnPropertyChanged("DESCRIPTION");
                }

                // для нормативных сообщений
                var displayMessagesCollecion = SelectedRouteTask.Messages;
            }

            // Control points are coloured first, and then task colours and visited counts are
            // derived from the same ControlPoints collections.
            UpdateControlPointsColor(RouteTasks);
            UpdateRouteTaskColors(RouteTasks);
        }

        /// <summary>
        /// Обновить цвет для маршрутных заданий по состоянию КТ.
        /// </summary>
        /// <param name="routeTasks">Колекция маршрутных заданий</param>
        public static void UpdateRouteTaskColors(ObservableCollection<RouteTaskVm> routeTasks)
        {
            // The value converters are called directly with the invariant culture instead of
            // through bindings.
            var cpcConv = new RouteTaskColorConv();
            var linkToCp = new RouteTaskCpCountToStringConv();

            foreach (var rt in routeTasks)
            {
                // Tasks with no control points are skipped, so their Color and
                // ControlPointsVisited keep their previous values.
                if (rt.ControlPoints == null || rt.ControlPoints.Count <= 0)
                {
                    continue;
                }

                rt.Color = cpcConv.Convert(rt.ControlPoints, typeof(Brush), null, System.Globalization.CultureInfo.InvariantCulture) as Brush;
                rt.ControlPointsVisited = linkToCp.Convert(rt.ControlPoints, typeof(string), null, System.Globalization.CultureInfo.InvariantCulture) as string;
            }
        }

        /// <summary>
        /// Обновить цвет для контрольных точек.
        /// </summary>
        /// <param name="routeTasks">Колекция маршрутных заданий</param>
        public static void UpdateControlPointsColor(ObservableCollection<RouteTaskVm> routeTasks)
        {
            // Colours each control point from its actual arrival and departure times against the
            // planned windows. A missing window bound counts as open: a null lower bound is
            // MinValue and a null upper bound is MaxValue.
            foreach (var rt in routeTasks)
            {
                foreach (var cp in rt.ControlPoints)
                {
                    var ta = cp.ACTUAL_TIME_IN == null ? (DateTime?)null : cp.ACTUAL_TIME_IN;
                    var td = cp.ACTUAL_TIME_OUT == null ? (DateTime?)null : cp.ACTUAL_TIME_OUT;

                    // With no recorded arrival, the point is grey whatever its windows are.
                    if (ta == null)
                    {
                        cp.Color = new SolidColorBrush(Gray);
                    }
                    else
                    {
                        var tf = cp.TIME_IN_FROM == null ? DateTime.MinValue : cp.TIME_IN_FROM;
                        var tt = cp.TIME_IN_TO == null ? DateTime.MaxValue : cp.TIME_IN_TO;

                        if (td == null)
                        {
                            // Arrival only: if the arrival falls outside [TIME_IN_FROM,
                            // TIME_IN_TO] the point is red, and inside it is green. For example,
                            // with a window of 08:00 to 08:30, an arrival at 08:10 is green and
                            // one at 08:40 is red.
                            if ((ta < tf) || (ta > tt))
                            {
                                cp.Color = new SolidColorBrush(Red);
                                continue;
                            }
                            if (((tf <= ta) && (ta <= tt)))
                            {
                                cp.Color = new SolidColorBrush(Green);
                                continue;
                            }
                            cp.Color = new SolidColorBrush(Yellow);
                        }
                        else
                        {
                            var df = cp.TIME_OUT_FROM == null ? DateTime.MinValue : cp.TIME_OUT_FROM;
                            var dt = cp.TIME_OUT_TO == null ? DateTime.MaxValue : cp.TIME_OUT_TO;

                            // Once a departure is recorded, both the arrival and the departure
                            // must fall inside their windows for green, and either one outside
                            // makes the point red.
                            if ((ta < tf) || (ta > tt) || (td < df) || (td > dt))
                            {
                                cp.Color = new SolidColorBrush(Red);
                                continue;
                            }

                            if (((tf <= ta) && (ta <= tt)) && ((df <= td) && (td <= dt)))
                            {
                                cp.Color = new SolidColorBrush(Green);
                                continue;
                            }

                            cp.Color = new SolidColorBrush(Yellow);
                        }
                    }
                }
            }
        }

        protected override void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            // In the route tasks editor's mode the base monitoring overlay is not drawn.
            if (Mode != RouteTaskEditorMode.RouteTasksEditorMode)
            {
                base.MapControlSelfDraw(sender, e);
            }
        }

        /// <summary>
        /// Applies the same rule as MapControlSelfDraw to the WPF drawing path: the base overlay is
        /// skipped in the route tasks editor mode.
        /// </summary>
        protected override void MapControlSelfDrawWpf(object sender, SelfDrawWpfEventArgs selfDrawWpfEventArgs)
        {
            if (Mode != RouteTaskEditorMode.RouteTasksEditorMode)
            {
                base.MapControlSelfDrawWpf(sender, selfDrawWpfEventArgs);
            }
        }

        #endregion
    }
}
