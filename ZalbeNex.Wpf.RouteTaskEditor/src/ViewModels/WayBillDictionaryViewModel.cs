/*
 * Loads waybills for a begin/end date range from a repository opened on the resolved system-tables
 * worker's database and keeps them in an observable list for binding. It exposes commands to
 * reload, create, edit and delete them. Selecting a waybill flattens the checkpoints of its tasks
 * into one numbered list, copies its messages, and overlays actual times and status from stored
 * fact points. Create and edit host a WPF waybill view inside a Windows Forms dialog and pass the
 * applied waybill to the worker's AddNewBuissnessObjectChanges. A database-updated event from the
 * worker triggers a reload on the dispatcher captured at construction, and the previous selection
 * is restored by UniqueId.
 */
namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    using ZalbeNex.Mvvm.Core;
    using Wpf.CatalogOptions.WayBills;
    using Scout.SystemTables.BusinessObjects;
    using Scout.SystemTables.Repository;
    using ZalbeNex.ClientAccessService.SystemTables;
    using ZalbeNex.UI.Forms;
    using Scout.Common.Libraries.MicrosoftUnity;

    public class WayBillDictionaryViewModel : ViewModelBase
    {
        #region Properties
        /// <summary>
        /// Returns the same lazily created object as GetInstance. The constructor is public, so
        /// separately constructed instances can still exist, and each one subscribes to the
        /// worker's update event on its own.
        /// </summary>
        public static WayBillDictionaryViewModel Instance
        {
            get
            {
                return GetInstance();
            }
        }

        public static WayBillDictionaryViewModel GetInstance()
        {
            // Creates the object on the first call and returns that same object on every later
            // call.
            return _instance ?? (_instance = new WayBillDictionaryViewModel());
        }
        #endregion

        #region Fields
        private ObservableCollection<WayBill> _routeTasks;
        
        /// <summary>
        /// Captured in the constructor so that reloads triggered by the worker's event run on the
        /// thread that built this object and its bound collections.
        /// </summary>
        private readonly Dispatcher _dispatcher;

        private RelayCommand _deleteRouteTaskCommand;
        
        private RelayCommand _createRouteTaskCommand;
        
        private RelayCommand _editRouteTaskCommand;
        
        private RelayCommand _updateRouteTasksCommand;
        
        private static WayBillDictionaryViewModel _instance;

        private TaskCheckPoint _selectedCheckPoint;
        
        private ObservableCollection<TaskCheckPoint> _selectedWayBillCheckPoints;
        
        /// <summary>
        /// Created here rather than in the constructor. The SelectedWayBill setter clears and
        /// refills this same instance instead of replacing it.
        /// </summary>
        private ObservableCollection<Message> _selectedWayBillMessages = new ObservableCollection<Message>();

        private DateTime _beginDate;

        private DateTime _endDate;

        private WayBill _selectedRouteTask;

        private RelayCommand _getRouteTasksCommand;
        #endregion

        #region .ctor
        public WayBillDictionaryViewModel()
        {
            _dispatcher = Dispatcher.CurrentDispatcher;

            _selectedWayBillCheckPoints = new ObservableCollection<TaskCheckPoint>();

            _routeTasks = new ObservableCollection<WayBill>();

            // The default range is today from midnight to 23:59:59, so the first load shows only
            // waybills that the repository matches for the current day.
            BeginDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

            EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);

            // Runs after both dates are set, because they form the query range. SelectedWayBill is
            // still null here, so no selection is restored.
            UpdateRouteTasks();

            var dataBase = IoC.Container.Resolve<ISystemTablesWorker>();

            // When no worker is resolved, this object never reloads in response to database
            // changes.
            if (dataBase != null)
            {
                dataBase.DatabaseUpdated += SystemTablesWorkerDatabaseUpdated;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Reloads only when the sender is a waybill, a waybill task or the worker itself.
        /// BeginInvoke queues the reload on the captured dispatcher instead of running it on the
        /// raising thread.
        /// </summary>
        private void SystemTablesWorkerDatabaseUpdated(object sender, Scout.SystemTables.Synchronization.DatabaseUpdatedEventArgs e)
        {
            if (sender is WayBill || sender is WayBillTask || sender is ISystemTablesWorker)
            {
                _dispatcher.BeginInvoke(new Action(UpdateRouteTasks));
            }
        }
        #endregion

        #region Selection
        public TaskCheckPoint SelectedCheckPoint
        {
            get
            {
                return _selectedCheckPoint;
            }

            // Also hands the checkpoint to DrawningObject.SelectedObject. The SelectedWayBill
            // setter writes the same target, so whichever property was set last determines what it
            // holds.
            set
            {
                _selectedCheckPoint = value;
                OnPropertyChanged(@"SelectedCheckPoint");
                DrawningObject.SelectedObject = value;
            }
        }

        public ObservableCollection<TaskCheckPoint> SelectedWayBillCheckPoints
        {
            get
            {
                return _selectedWayBillCheckPoints;
            }

            // Replaces the collection. The SelectedWayBill setter, however, fills whatever
            // instance the field holds at that moment.
            set
            {
                _selectedWayBillCheckPoints = value;
                OnPropertyChanged(@"SelectedWayBillCheckPoints");
            }
        }

        public DateTime BeginDate
        {
            get
            {
                return _beginDate;
            }

            // Changing the range does not reload. Reloads happen only through
            // UpdateRouteTasksCommand or the database-updated event.
            set
            {
                _beginDate = value;
                OnPropertyChanged(@"BeginDate");
            }
        }

        public DateTime EndDate
        {
            get
            {
                return _endDate;
            }

            set
            {
                _endDate = value;
                OnPropertyChanged(@"EndDate");
            }
        }

        public WayBill SelectedWayBill
        {
            get
            {
                return _selectedRouteTask;
            }

            // Rebuilds both detail collections on every assignment, including re-assignment of the
            // same waybill.
            set
            {
                _selectedRouteTask = value;

                // Clearing happens before the null check, so setting null empties both the
                // checkpoint and message lists.
                _selectedWayBillCheckPoints.Clear();

                _selectedWayBillMessages.Clear();

                if (_selectedRouteTask != null)
                {
                    // Checkpoints are concatenated in task order, and within each task in that
                    // task's own order.
                    foreach (var task in _selectedRouteTask.Tasks)
                    {
                        foreach (var checkPoint in task.AssociatedTask.TaskCheckPoints)
                        {
                            _selectedWayBillCheckPoints.Add(checkPoint);
                        }
                    }

                    foreach (var message in _selectedRouteTask.Messages)
                    {
                        SelectedWayBillMessages.Add(message);
                    }

                    // Renumbers positions 1-based across the whole waybill. For example, tasks
                    // with 2 and 3 checkpoints yield positions 1 to 5, not 1–2 and 1–3. The
                    // checkpoint objects themselves are modified.
                    for (var i = 0; i < _selectedWayBillCheckPoints.Count; i++)
                    {
                        _selectedWayBillCheckPoints[i].Position = (i + 1);
                    }

                    var dataBase = IoC.Container.Resolve<ISystemTablesWorker>();
                    if (dataBase != null)
                    {
                        using (var repositoryFactory = new RepositoryFactory(dataBase.DataBaseId))
                        {
                            // Fact points are fetched once per selection by the waybill's
                            // UniqueId. Each one is matched to a checkpoint by the checkpoint's
                            // UniqueId, and fact points with no checkpoint are skipped.
                            var wayBillFactPointList = repositoryFactory.GetWayBillFactPointRepository().GetPoints(_selectedRouteTask.UniqueId);
                            foreach (var wayBillCheckPoint in _selectedWayBillCheckPoints)
                            {
                                var wayBillFactPoint = wayBillFactPointList.FirstOrDefault(x => x.TaskCheckPoint != null && x.TaskCheckPoint.UniqueId == wayBillCheckPoint.UniqueId);
                                // If several fact points match, only the first is used.
                                // Checkpoints with no match keep whatever actual values they
                                // already carried.
                                if (wayBillFactPoint != null)
                                {
                                    wayBillCheckPoint.ActualTimeIn = wayBillFactPoint.ActualTimeIn;
                                    wayBillCheckPoint.ActualTimeOut = wayBillFactPoint.ActualTimeOut;
                                    // The parking time is stored as a tick count and the status as
                                    // a number; the numeric status is cast straight to the enum.
                                    wayBillCheckPoint.ParkingTime = TimeSpan.FromTicks(wayBillFactPoint.ParkingTime);
                                    wayBillCheckPoint.Status = (WayBillFactPointStatus)wayBillFactPoint.Status;
                                }
                            }
                        }
                    }

                }
                // The checkpoint notification is raised even though the collection instance did
                // not change, so bindings re-read the refilled list.
                DrawningObject.SelectedObject = value;
                OnPropertyChanged(@"SelectedWayBill");
                OnPropertyChanged(@"SelectedWayBillCheckPoints");
            }
        }

        public ObservableCollection<Message> SelectedWayBillMessages
        {
            get
            {
                return _selectedWayBillMessages;
            }

            set
            {
                _selectedWayBillMessages = value;
                OnPropertyChanged(@"SelectedWayBillMessages");
            }
        }
        #endregion

        #region Commands
        public ObservableCollection<WayBill> RoutesTasks
        {
            get
            {
                return _routeTasks;
            }
            set
            {
                _routeTasks = value;
                OnPropertyChanged(@"RoutesTasks");
            }
        }

        public ICommand UpdateRouteTasksCommand
        {
            get
            {
                // Each command is created on first access and then reused. Only an execute
                // delegate is given, and the parameter is ignored.
                return _updateRouteTasksCommand ?? (_updateRouteTasksCommand = new RelayCommand(param => UpdateRouteTasks()));
            }
        }

        public ICommand CreateRouteTaskCommand
        {
            get
            {
                return _createRouteTaskCommand ?? (_createRouteTaskCommand = new RelayCommand(param => CreateRouteTask()));
            }
        }

        public ICommand DeleteRouteTaskCommand
        {
            get
            {
                return _deleteRouteTaskCommand ?? (_deleteRouteTaskCommand = new RelayCommand(param => DeleteRouteTask()));
            }
        }

        public ICommand EditRouteTaskCommand
        {
            get
            {
                return _editRouteTaskCommand ?? (_editRouteTaskCommand = new RelayCommand(param => EditRouteTask()));
            }
        }

        public ICommand GetRouteTasksCommand
        {
            get
            {
                return _getRouteTasksCommand ?? (_getRouteTasksCommand = new RelayCommand(param => GetRouteTasks()));
            }
        }
        #endregion
        private void GetRouteTasks()
        {

        }

        /// <summary>
        /// Opens a non-modal dialog for a blank waybill. The method returns at once, and saving
        /// happens later in the Apply handler.
        /// </summary>
        private void CreateRouteTask()
        {
            var wayBillView = new WayBillView();
            var viewModel = new WayBillViewModel(new WayBill());
            wayBillView.DataContext = viewModel;

            var winFormsForm = new DialogBaseForm
            {
                Width = 560,
                Height = 500,
                Text = @"Путевой лист",
                TopMost = true
            };

            System.Windows.Forms.Integration.ElementHost host = new System.Windows.Forms.Integration.ElementHost();
            host.Child = wayBillView;
            host.Dock = System.Windows.Forms.DockStyle.Fill;

            viewModel.Closing += (s, e) => winFormsForm.Close();

            viewModel.Apply += (s, e) =>
            {
                // The new waybill is added to the list whatever its dates are, so the next reload
                // drops it if it falls outside BeginDate–EndDate.
                RoutesTasks.Add(viewModel.WayBill);

                var dataBase = IoC.Container.Resolve<ISystemTablesWorker>();
                if (dataBase != null)
                {
                    dataBase.AddNewBuissnessObjectChanges(viewModel.WayBill, true);
                }

                OnPropertyChanged(@"RoutesTasks");
                winFormsForm.Close();
            };

            winFormsForm.Controls.Add(host);

            winFormsForm.Show();
        }

        /// <summary>
        /// Marks the waybill deleted and submits the change. UpdateRouteTasks filters out deleted
        /// waybills, so it stays out of later loads.
        /// </summary>
        private void DeleteRouteTask()
        {
            if (SelectedWayBill != null)
            {
                var dataBase = IoC.Container.Resolve<ISystemTablesWorker>();
                if (dataBase != null)
                {
                    SelectedWayBill.IsDeleted = true;
                    dataBase.AddNewBuissnessObjectChanges(SelectedWayBill, true);
                }

                // The waybill is removed from the list before the selection is cleared. Setting
                // null then empties the checkpoint and message lists.
                RoutesTasks.Remove(SelectedWayBill);
                
                SelectedWayBill = null;

                OnPropertyChanged(@"RoutesTasks");
            }
        }

        private void EditRouteTask()
        {
            // Closed waybills cannot be edited, and the command then does nothing.
            if (SelectedWayBill == null || 
                SelectedWayBill.Status == WayBillStatus.Closed)
            {
                return;
            }
            var WayBillView = new WayBillView();
            // The dialog edits the selected waybill object itself. Apply then copies the dialog's
            // values onto the list entry found by UniqueId.
            var viewModel = new WayBillViewModel(SelectedWayBill);
            WayBillView.DataContext = viewModel;

            var winFormsForm = new DialogBaseForm
            {
                Width = 560,
                Height = 500,
                Text = @"Путевой лист",
                TopMost = true
            };

            System.Windows.Forms.Integration.ElementHost host = new System.Windows.Forms.Integration.ElementHost();
            host.Child = WayBillView;
            host.Dock = System.Windows.Forms.DockStyle.Fill;

            viewModel.Closing += (s, e) => winFormsForm.Close();

            viewModel.Apply += (s, e) =>
            {
                var selectedTask = _routeTasks.FirstOrDefault(x => x.UniqueId == viewModel.WayBill.UniqueId);
                // If no list entry has that UniqueId, nothing is copied or submitted and the
                // dialog stays open.
                if (selectedTask != null)
                {
                    selectedTask.Driver = viewModel.SelectedDriver;
                    selectedTask.Vehicle = viewModel.SelectedVehicle;
                    selectedTask.ShiftNumber = viewModel.ShiftNumber;
                    selectedTask.StartTime = viewModel.BeginDate;
                    selectedTask.FinishTime = viewModel.EndDate;
                    selectedTask.Comments = viewModel.Description;
                    // The entry takes the dialog waybill's Tasks collection by reference.
                    selectedTask.Tasks = viewModel.WayBill.Tasks;
                    selectedTask.Name = viewModel.Name;
                    selectedTask.ClosureType = viewModel.WayBill.ClosureType;

                    var dataBase = IoC.Container.Resolve<ISystemTablesWorker>();
                    if (dataBase != null)
                    {
                        dataBase.AddNewBuissnessObjectChanges(selectedTask, true);
                    }

                    OnPropertyChanged(@"RoutesTasks");

                    // Re-assigning the selection rebuilds the checkpoints, messages and fact-point
                    // overlay from the updated tasks.
                    SelectedWayBill = selectedTask;

                    winFormsForm.Close();
                }
            };

            winFormsForm.Controls.Add(host);

            winFormsForm.Show();
        }

        /// <summary>
        /// Captures the selection before clearing, because clearing the list does not reset
        /// SelectedWayBill. The reloaded objects are matched to the old selection by UniqueId, not
        /// by reference.
        /// </summary>
        private void UpdateRouteTasks()
        {
            try
            {
                var selectedTask = SelectedWayBill;

                _routeTasks.Clear();

                var dataBase = IoC.Container.Resolve<ISystemTablesWorker>();
                if (dataBase != null)
                {
                    using (var repositoryFactory = new RepositoryFactory(dataBase.DataBaseId))
                    {
                        // Only waybills that are not flagged deleted are shown.
                        foreach (var routeTask in repositoryFactory.GetWayBillRepository().GetByBeginEndDate(BeginDate, EndDate).Where(x => x.IsDeleted == false))
                        {
                            _routeTasks.Add(routeTask);
                        }
                    }

                    if (selectedTask != null)
                    {
                        // If the previously selected waybill is outside the new range, the
                        // selection becomes null and the detail lists are emptied.
                        SelectedWayBill = _routeTasks.FirstOrDefault(x => x.UniqueId == selectedTask.UniqueId);
                    }
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
