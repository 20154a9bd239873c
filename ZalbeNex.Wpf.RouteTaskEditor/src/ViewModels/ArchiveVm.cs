/*
 * Loads archived route tasks for a date range chosen through two bindable date properties and
 * shows them in the shared route task list, drawing on the map only while the editor is in archive
 * mode. One shared instance comes from GetInstance, and its constructor registers the view-model's
 * dependency properties with ArchiveVm as owner. GetRouteTasksCommand starts GetRouteTasks, which
 * sets IsBusy and a status text, then downloads tasks and their routes on a pool thread. The
 * result goes back to the UI thread through Dispatcher.Invoke, where UpdateTasksGrid or
 * NotFoundUpdate rebuilds RouteTasks, sets the status and clears IsBusy. On a failure the error is
 * logged and an error status is shown instead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ZalbeNex.Wpf.RouteTaskEditor.Models;
using ZalbeNex.Wpf.RouteTaskEditor.Properties;
using ZalbeNex.GIS.Interface;
using ZalbeNex.Mvvm.Core;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using ZalbeNex.GIS;
using NLog;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class ArchiveVm : MonitoringBaseVm
    {
        #region Поля

        private static ArchiveVm _instance;
        public static ArchiveVm Instance
        {
            get { return GetInstance(); }
        }

        public static ArchiveVm GetInstance()
        {
            // Created on first access. The constructor registers dependency properties under fixed
            // names, so callers should reach the view-model through Instance or GetInstance rather
            // than constructing it again.
            return _instance ?? (_instance = new ArchiveVm());
        }


        /// <summary>
        /// Команда получения списка маршрутных заданий
        /// </summary>
        private RelayCommand _getRouteTasksCommand;

        #endregion



        #region DependencyProperty

        /// <summary>
        /// Дата начала выборки
        /// </summary>
        public static readonly DependencyProperty StartDateProperty =
            DependencyProperty.Register("StartDate", typeof (DateTime?), typeof (ArchiveVm),
                new FrameworkPropertyMetadata(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Дата начала выборки
        /// </summary>
        public DateTime? StartDate
        {
            // Defaults to midnight of the day ArchiveVm's static fields were initialized, because
            // the default is computed once at property registration.
            get { return (DateTime?)GetValue(StartDateProperty); }
            set { SetValue(StartDateProperty, value); }
        }

        /// <summary>
        /// Дата окончания выборки
        /// </summary>
        public static readonly DependencyProperty FinishDateProperty =
            DependencyProperty.Register("FinishDate", typeof (DateTime?), typeof (ArchiveVm),
                new FrameworkPropertyMetadata(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59),
                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Дата окончания выборки
        /// </summary>
        public DateTime? FinishDate
        {
            // Defaults to 23:59:59 of the same day as the StartDate default, so an untouched range
            // covers that whole day.
            get { return (DateTime?)GetValue(FinishDateProperty); }
            set { SetValue(FinishDateProperty, value); }
        }

        #endregion

        #region Команды


        /// <summary>
        /// Команда получения списка маршрутных заданий
        /// </summary>
        public ICommand GetRouteTasksCommand
        {
            get
            {
                // Built once and cached. The command parameter is ignored, and every execution
                // starts a new load.
                return _getRouteTasksCommand ??
                       (_getRouteTasksCommand = new RelayCommand(param => GetRouteTasks()));
            }
        }

        #endregion

        #region Методы



        /// <summary>
        /// Делегат обновления информации таблицы маршрутных заданий
        /// </summary>
        /// <param name="routeTasks">Список маршрутных заданий</param>
        /// <param name="routes">Список маршрутов</param>
        public delegate void DelegateUpdateTasksGrid(List<ROUTE_TASK> routeTasks, List<ROUTE> routes);

        /// <summary>
        /// Делегат информации об обновлении таблицы маршрутных заданий, когда таблица пустая
        /// </summary>
        public delegate void DelegateNotFoundUpdate();

        /// <summary>
        /// Получить список маршрутных заданий
        /// </summary>
        private void GetRouteTasks()
        {
            // Nothing is loaded when both bounds are empty. With only one bound set, the empty one
            // becomes DateTime.MaxValue.
            if (StartDate == null && FinishDate == null) return;
            var startDate = StartDate.HasValue ? StartDate.Value : DateTime.MaxValue;
            var finishDate = FinishDate.HasValue ? FinishDate.Value : DateTime.MaxValue;
            // The handlers are wrapped in delegates because Dispatcher.Invoke takes a Delegate
            // plus an argument array.
            var delegateUpdateTasksGrid = new DelegateUpdateTasksGrid(UpdateTasksGrid);
            var delegateNotFoundUpdate = new DelegateNotFoundUpdate(NotFoundUpdate);
            var delegateUpdateStatusLabel = new DelegateUpdateStatusLabel(UpdateStatusLabel);

            IsBusy = true;
            StatusText = Resources.RouteTaskEditor_Status_LoadingRouteTask;
            // The cultures are read on the calling UI thread. A pool thread would otherwise use
            // its own cultures, so resource strings and formatting on the worker would differ from
            // the UI.
            var uiCulture = CultureInfo.CurrentUICulture;
            var cultureInfo = CultureInfo.CurrentCulture;
            Task.Factory.StartNew(() =>
                {
                    Thread.CurrentThread.CurrentUICulture = uiCulture;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                    try
                    {
                        // A null result means nothing was found. The follow-up route query gets
                        // one ID per task, duplicates included, and a value Convert.ToInt32 cannot
                        // convert ends in the catch block.
                        var actualRouteTasks = RouteTasksArchiveDs.DownloadRouteTasks(startDate, finishDate);
                        if (actualRouteTasks != null)
                        {
                            var actualRoutesId = actualRouteTasks.Select(actualRouteTask => Convert.ToInt32(actualRouteTask.ID_ROUTE)).ToList();
                            var actualRoutes = RouteTasksEditorDs.GetRoutesForRouteTasks(actualRoutesId);
                            // Both lists are handed to the UI thread because RouteTasks and the
                            // dependency properties belong to the dispatcher thread. A null route
                            // list is treated as an error and reported through the catch block.
                            if (actualRoutes != null)
                                Dispatcher.Invoke(delegateUpdateTasksGrid, actualRouteTasks, actualRoutes);
                            else
                                throw new Exception(Resources.RouteTaskArchive_RoutesNotFound);
                        }
                        else
                            Dispatcher.Invoke(delegateNotFoundUpdate);
                    }
                    catch(Exception exception)
                    {
                        // Only the exception message is written to the log.
                        _logger.Error(string.Format("Ошибка при загрузке архивных маршрутных заданий: {0}", exception.Message));
                        Dispatcher.Invoke(delegateUpdateStatusLabel, Resources.RouteTaskEditor_Status_Error);
                    }
                });
        }

        /// <summary>
        /// Обновление информации таблицы, когда для выбранного периода отсутствуют маршрутные задания
        /// </summary>
        private void NotFoundUpdate()
        {
            StatusText = Resources.RouteTaskEditor_Status_RouteTasksNotFound;
            // The previous results are removed so the grid does not keep tasks from an earlier
            // range.
            RouteTasks.Clear();
            IsBusy = false;
        }

        /// <summary>
        /// Обновить информацию таблицы маршрутных заданий
        /// </summary>
        /// <param name="routeTasks">Список маршрутных заданий</param>
        /// <param name="routes">Список маршрутов</param>
        private void UpdateTasksGrid(List<ROUTE_TASK> routeTasks, List<ROUTE> routes)
        {
            // The list is rebuilt from scratch on every load.
            RouteTasks.Clear();
            foreach (var actualRouteTask in routeTasks)
            {
                var newRouteTask = new RouteTaskVm(actualRouteTask);
                foreach (var actualRoute in routes)
                {
                    // Every route is compared with every task. If several routes share the ID, the
                    // last one wins; with no match, ROUTE stays unset and the task can still be
                    // shown.
                    if (actualRoute.ID == newRouteTask.RouteTask.ID_ROUTE)
                    {
                        var newRoute = new RouteVm(actualRoute);
                        newRouteTask.ROUTE = newRoute;
                    }
                }
                // The terminal is found by matching its serial ID against the task's terminal ID,
                // and the last match wins. With no terminal model loaded, no terminal is assigned.
                if (TerminalsDs.Model != null)
                    foreach (var terminal in TerminalsDs.Model)
                        if (terminal.SerialId == actualRouteTask.TERMINAL_ID)
                            newRouteTask.TERMINAL = terminal;
                // Tasks without a known terminal are dropped. For example, 5 downloaded tasks with
                // 2 unknown terminals leave 3 rows.
                if (newRouteTask.TERMINAL != null)
                    RouteTasks.Add(newRouteTask);
            }
            // The count is taken after filtering, so in the example above the status reports 3.
            StatusText = string.Format(Resources.RouteTaskEditor_Status_RouteTasksLoaded, RouteTasks.Count);
            IsBusy = false;
            // Control points are recolored for the filtered list, after IsBusy has been cleared.
            MonitoringVm.UpdateControlPointsColor(RouteTasks);
        }

        protected override void MapControlSelfDraw(object sender, SelfDrawEventArgs e)
        {
            // Map drawing runs only in archive mode. In any other mode this handler draws nothing.
            if (Mode == RouteTaskEditorMode.ArchiveMode)
                base.MapControlSelfDraw(sender, e);
        }

        /// <summary>
        /// Same mode check as the non-WPF drawing handler, applied to the WPF drawing event.
        /// </summary>
        protected override void MapControlSelfDrawWpf(object sender, SelfDrawWpfEventArgs selfDrawWpfEventArgs)
        {
            if (Mode == RouteTaskEditorMode.ArchiveMode)
                base.MapControlSelfDrawWpf(sender, selfDrawWpfEventArgs);
        }

        #endregion
        /// <summary>
        /// NLog logger named after this class, used by the background load.
        /// </summary>
        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public ArchiveVm()
        {
            // The dependency property fields are assigned here with ArchiveVm as owner. WPF
            // rejects a second registration of the same name for the same owner type, so only one
            // construction succeeds.
            ClosureCondSumProperty = DependencyProperty.Register("ClosureCondSum", typeof(int), typeof(ArchiveVm),
                                                                 new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            // SelectedRouteTaskChanged runs whenever the selected task changes.
            SelectedRouteTaskProperty = DependencyProperty.Register("SelectedRouteTask", typeof(RouteTaskVm), typeof(ArchiveVm),
                                                                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, SelectedRouteTaskChanged));
            SelectedRouteProperty = DependencyProperty.Register("SelectedRoute", typeof(RouteVm), typeof(ArchiveVm),
                                                                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            SelectedTerminalProperty = DependencyProperty.Register("SelectedTerminal", typeof(TerminalVm), typeof(ArchiveVm),
                                                                   new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            IsBusyProperty = DependencyProperty.Register("IsBusy", typeof(bool), typeof(ArchiveVm),
                                                         new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            BusyTextProperty = DependencyProperty.Register("BusyText", typeof(String), typeof(ArchiveVm),
                                                           new FrameworkPropertyMetadata(String.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            // The initial status text is the connecting message until a load replaces it.
            StatusTextProperty = DependencyProperty.Register("StatusText", typeof(string), typeof(ArchiveVm),
                                                             new FrameworkPropertyMetadata(Resources.RouteTaskEditor_Status_Connecting, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
            // Point opacity starts at 70, and IsPointsOpacityChanged runs on each change.
            PointsOpacityProperty = DependencyProperty.Register("PointsOpacity", typeof(int), typeof(ArchiveVm),
                                                                new FrameworkPropertyMetadata(70, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsPointsOpacityChanged));
        }
    }
}
