/*
 * Maintains a live list of online waybills and, for the selected waybill, its check points and
 * messages, all read through repositories opened on the system tables worker's database. The
 * constructor captures the current dispatcher, subscribes to the worker's DatabaseUpdated event
 * and loads the list once. Matching database events queue a reload on that dispatcher. Each reload
 * refills the list under a lock and reselects the earlier selection by UniqueId. Selecting a
 * waybill rebuilds its check points with actual times and status from fact points and passes the
 * selection to DrawningObject.SelectedObject.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.SystemTables.BusinessObjects;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.RouteTaskEditor.Helpers;
using Scout.SystemTables.Repository;
using System.Windows.Threading;
using Scout.SystemTables.Synchronization;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class WayBillMonitorViewModel : ViewModelBase
    {
        #region Commands

        private RelayCommand _closeWayBillCommand;
        public ICommand CloseWayBillCommand
        {
            get { return _closeWayBillCommand ?? (_closeWayBillCommand = new RelayCommand(param => CloseWayBill())); }
        }

        /// <summary>
        /// Finds the waybill by UniqueId in the current list, sets it to Closed, hands it to the
        /// worker with AddNewBuissnessObjectChanges and removes it from the list. It does nothing
        /// when no waybill is selected.
        /// </summary>
        private void CloseWayBill()
        {
            if (SelectedWayBill != null)
            {
                var wayBill = _onlineWayBills.FirstOrDefault(x => x.UniqueId == SelectedWayBill.UniqueId);
                if (wayBill != null) wayBill.Status = WayBillStatus.Closed;
                var systemTablesWorker = IoC.Container.Resolve<ISystemTablesWorker>();
                if (systemTablesWorker != null) systemTablesWorker.AddNewBuissnessObjectChanges(wayBill, true);
                _onlineWayBills.Remove(wayBill);
                // Going through the setter also empties the messages and check points and clears
                // DrawningObject.SelectedObject.
                SelectedWayBill = null;
                OnPropertyChanged("OnlineWayBills");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Created on the first read of Instance or the first call to GetInstance. The public
        /// constructor can still build other, independent instances.
        /// </summary>
        private static WayBillMonitorViewModel _instance = null;

        /// <summary>
        /// Property instance returns the singlton _instance of this class.
        /// </summary>
        public static WayBillMonitorViewModel Instance { get { return GetInstance(); } }

        /// <summary>
        /// Method returns the singlton _instance of this class.
        /// </summary>
        public static WayBillMonitorViewModel GetInstance()
        {
            return _instance ?? (_instance = new WayBillMonitorViewModel());
        }

        #endregion

        #region Members
        /// <summary>
        /// Makes reloads of the online list run one at a time.
        /// </summary>
        private readonly object _syncLock = new object();
        private TaskCheckPoint _selectedCheckPoint;
        /// <summary>
        /// Every reload triggered by an event runs on this dispatcher's thread, which is the thread
        /// that built the view model.
        /// </summary>
        private readonly Dispatcher _dispatcher;
        private ObservableCollection<WayBill> _onlineWayBills;
        private ObservableCollection<Message> _selectedWayBillMessages = new ObservableCollection<Message>(); 
        private ObservableCollection<TaskCheckPoint> _selectedWayBillCheckPoints;

        /// <summary>
        /// Any exception is swallowed, so the instance keeps whatever was assigned before the
        /// throw, for example an empty list if the first load fails.
        /// </summary>
        public WayBillMonitorViewModel()
        {
            try
            {
                // Taken before the worker's updates are subscribed and before the first load, so
                // neither an update raised meanwhile nor a failed first load leaves it null.
                _dispatcher = Dispatcher.CurrentDispatcher;
                _onlineWayBills = new ObservableCollection<WayBill>();
                _selectedWayBillCheckPoints = new ObservableCollection<TaskCheckPoint>();
                var systemTablesWorker = IoC.Container.Resolve<ISystemTablesWorker>();
                if (systemTablesWorker != null)
                    systemTablesWorker.DatabaseUpdated += SystemTablesWorkerDatabaseUpdated;
                UpdateOnlineWayBills();

            }
            catch
            {
            }
        }
     
        #endregion

        #region Methods

        /// <summary>
        /// Only events whose sender is a WayBill, WayBillFactPoint, WayBillTask or the worker
        /// itself cause a reload. BeginInvoke queues the reload and returns at once, so each
        /// matching event adds one more reload.
        /// </summary>
        void SystemTablesWorkerDatabaseUpdated(object sender, DatabaseUpdatedEventArgs e)
        {
            if(sender is WayBill || sender is WayBillFactPoint || sender is WayBillTask || sender is ISystemTablesWorker)
            {
                _dispatcher.BeginInvoke(new Action(UpdateOnlineWayBills));
            }
        }

        /// <summary>
        /// Обновляет список активных заданий
        /// </summary>
        private void UpdateOnlineWayBills()
        {
            lock (_syncLock)
            {
                // Guid.Empty marks that nothing was selected, so no reselection is tried.
                var selectedWayBillId = Guid.Empty;
                if (_selectedWayBill != null)
                {
                    selectedWayBillId = _selectedWayBill.UniqueId;
                }
                // The list is cleared in place rather than replaced, so bindings keep the same
                // collection instance.
                _onlineWayBills.Clear();
                var systemTablesWorker = IoC.Container.Resolve<ISystemTablesWorker>();
                if (systemTablesWorker != null)
                {
                    using (var repository = new RepositoryFactory(systemTablesWorker.DataBaseId))
                    {
                        foreach (var x in repository.GetWayBillRepository().GetOnline())
                        {
                            // Runs one fact point query for each online waybill to fill its
                            // FactCheckPointCount.
                            x.FactCheckPointCount = repository.GetWayBillFactPointRepository().GetPoints(x.UniqueId).Count;
                            _onlineWayBills.Add(x);
                        }
                    }
                }
                // If the earlier selection is no longer online, FirstOrDefault returns null, which
                // clears the selection and its detail lists.
                if(selectedWayBillId!=Guid.Empty)
                    SelectedWayBill = _onlineWayBills.FirstOrDefault(x => x.UniqueId == selectedWayBillId); 
            }
        }
      
        #endregion

        #region Property
        /// <summary>
        /// Setting a check point also passes it to DrawningObject.SelectedObject.
        /// </summary>
        public TaskCheckPoint SelectedCheckPoint
        {
            get { return _selectedCheckPoint; }
            set
            {
                _selectedCheckPoint = value;
                OnPropertyChanged("SelectedCheckPoint");
                DrawningObject.SelectedObject = value;
            }
        }

        /// <summary>
        /// UpdateOnlineWayBills writes to the field and refills it, so this setter only notifies
        /// when a caller assigns a whole new collection.
        /// </summary>
        public ObservableCollection<WayBill> OnlineWayBills
        {
            get { return _onlineWayBills; }
            set
            {
                _onlineWayBills = value;
                OnPropertyChanged("OnlineWayBills");
            }
        }

        public ObservableCollection<Message> SelectedWayBillMessages
        {
            get { return _selectedWayBillMessages; }
            set
            {
                _selectedWayBillMessages = value; OnPropertyChanged("SelectedWayBillMessages");
            }
        }

        public ObservableCollection<TaskCheckPoint> SelectedWayBillCheckPoints
        {
            get { return _selectedWayBillCheckPoints; }
            set
            {
                _selectedWayBillCheckPoints = value; OnPropertyChanged("SelectedWayBillCheckPoints");
            }
        }

        private WayBill _selectedWayBill;
        /// <summary>
        /// Each assignment, even of the same waybill, rebuilds both detail collections from
        /// scratch. Assigning null leaves them empty.
        /// </summary>
        public WayBill SelectedWayBill
        {
            get { return _selectedWayBill; }
            set
            {
                _selectedWayBill = value;
                SelectedWayBillMessages.Clear();
                SelectedWayBillCheckPoints.Clear();
                if (_selectedWayBill != null)
                {
                    var systemTablesWorker = IoC.Container.Resolve<ISystemTablesWorker>();
                    if (systemTablesWorker != null)
                    {
                        _selectedWayBillCheckPoints.Clear();
                        // Check points are added task by task, in the order of Tasks and then of
                        // each task's TaskCheckPoints.
                        foreach (var wayBillTask in _selectedWayBill.Tasks)
                        {
                            foreach (var checkPoint in wayBillTask.AssociatedTask.TaskCheckPoints)
                            {
                                _selectedWayBillCheckPoints.Add(checkPoint);
                            }
                        }
                        using (var repository = new RepositoryFactory(systemTablesWorker.DataBaseId))
                        {
                            var factPoints = repository.GetWayBillFactPointRepository().GetPoints(_selectedWayBill.UniqueId);
                            for (int i = 0; i < _selectedWayBillCheckPoints.Count; i++)
                            {
                                // Position is a 1-based index that runs across all tasks. For
                                // example, with two tasks of 2 and 3 points, the second task's
                                // first point gets 3 and its last point gets 5.
                                _selectedWayBillCheckPoints[i].Position = (i + 1);
                                // Matches by check point UniqueId. Fact points without a
                                // TaskCheckPoint are skipped, and if several match, the first one
                                // wins. Check points with no match keep their current actual
                                // values.
                                var factPoint =
                                    factPoints.FirstOrDefault(
                                        x =>
                                        x.TaskCheckPoint != null &&
                                        x.TaskCheckPoint.UniqueId == _selectedWayBillCheckPoints[i].UniqueId);
                                if (factPoint != null)
                                {
                                    _selectedWayBillCheckPoints[i].ActualTimeIn = factPoint.ActualTimeIn;
                                    _selectedWayBillCheckPoints[i].ActualTimeOut = factPoint.ActualTimeOut;
                                    // The fact point stores parking time as ticks.
                                    _selectedWayBillCheckPoints[i].ParkingTime = TimeSpan.FromTicks(factPoint.ParkingTime);
                                    // Converts through int, so it depends on both status enums
                                    // sharing the same numeric values.
                                    _selectedWayBillCheckPoints[i].Status = (WayBillFactPointStatus)(int)factPoint.Status;
                                }
                            }
                        }
                    }
                    // Messages are copied even when no worker is resolved. In that case the check
                    // points stay empty.
                    foreach (var message in _selectedWayBill.Messages)
                    {
                        SelectedWayBillMessages.Add(message);
                    }
                }
                OnPropertyChanged("SelectedWayBill");
                // Raised here because the setter changes the check point collection in place. No
                // such notification is raised for SelectedWayBillMessages.
                OnPropertyChanged("SelectedWayBillCheckPoints");
                // A null value also clears the drawing selection.
                DrawningObject.SelectedObject = value;
            }
        }
        #endregion
    }
}
