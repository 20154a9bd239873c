namespace ZalbeNex.Wpf.CatalogOptions.WayBills
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    using Scout.Common.Libraries.MicrosoftUnity;
    using Scout.SystemTables.BusinessObjects;
    using Scout.SystemTables.Repository;
    using ZalbeNex.ClientAccessService.SystemTables;
    using ZalbeNex.Mvvm.Core;

    /// <summary>
    /// View model of a waybill's dialog: its name, shift, period, driver, vehicle, comments and tasks, chosen
    /// among the system tables' drivers, vehicles and tasks. Apply writes them into the waybill and tells the
    /// dialog's owner; Close tells it that the dialog closes unsaved.
    /// </summary>
    public class WayBillViewModel : ViewModelBase
    {
        #region Fields
        private RelayCommand _applyCommand;

        private RelayCommand _closeCommand;

        private RelayCommand _addTaskCommand;

        private RelayCommand _removeTaskCommand;
        #endregion

        #region .ctor
        public WayBillViewModel(WayBill wayBill)
        {
            WayBill = wayBill;
            Name = wayBill.Name;
            ShiftNumber = wayBill.ShiftNumber;
            BeginDate = wayBill.StartTime;
            EndDate = wayBill.FinishTime;
            Description = wayBill.Comments;
            Drivers = new List<Driver>();
            Vehicles = new List<Vehicle>();
            AllTasks = new List<Task>();

            var dataBase = IoC.Container.Resolve<ISystemTablesWorker>();
            if (dataBase != null)
            {
                using (var repositoryFactory = new RepositoryFactory(dataBase.DataBaseId))
                {
                    Drivers = repositoryFactory.GetDriverRepository().GetAll().Where(x => !x.IsDeleted).ToList();
                    Vehicles = repositoryFactory.GetVehicleRepository().GetAll().Where(x => !x.IsDeleted).ToList();
                    AllTasks = repositoryFactory.GetTaskRepository().GetAll().Where(x => !x.IsDeleted).ToList();
                }
            }

            // The lists' own objects are chosen, so that the combo boxes show the waybill's driver and vehicle.
            SelectedDriver = wayBill.Driver == null ? null : Drivers.FirstOrDefault(x => x.UniqueId == wayBill.Driver.UniqueId) ?? wayBill.Driver;
            SelectedVehicle = wayBill.Vehicle == null ? null : Vehicles.FirstOrDefault(x => x.UniqueId == wayBill.Vehicle.UniqueId) ?? wayBill.Vehicle;
            Tasks = new ObservableCollection<WayBillTask>(wayBill.Tasks ?? new List<WayBillTask>());
        }
        #endregion

        #region Events
        /// <summary>
        /// The waybill holds the dialog's values and is to be saved.
        /// </summary>
        public event EventHandler Apply;

        /// <summary>
        /// The dialog closes.
        /// </summary>
        public event EventHandler Closing;
        #endregion

        #region Properties
        public WayBill WayBill { get; private set; }

        public string Name { get; set; }

        public string ShiftNumber { get; set; }

        public DateTime BeginDate { get; set; }

        public DateTime EndDate { get; set; }

        public string Description { get; set; }

        public Driver SelectedDriver { get; set; }

        public Vehicle SelectedVehicle { get; set; }

        public List<Driver> Drivers { get; private set; }

        public List<Vehicle> Vehicles { get; private set; }

        /// <summary>
        /// The firm's tasks, of which the waybill's are taken.
        /// </summary>
        public List<Task> AllTasks { get; private set; }

        public Task SelectedTask { get; set; }

        /// <summary>
        /// The waybill's tasks, in their order.
        /// </summary>
        public ObservableCollection<WayBillTask> Tasks { get; private set; }

        public WayBillTask SelectedWayBillTask { get; set; }
        #endregion

        #region Commands
        public ICommand ApplyCommand
        {
            get { return _applyCommand ?? (_applyCommand = new RelayCommand(param => OnApply(), param => SelectedDriver != null && SelectedVehicle != null && BeginDate < EndDate)); }
        }

        public ICommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(param => OnClosing())); }
        }

        public ICommand AddTaskCommand
        {
            get { return _addTaskCommand ?? (_addTaskCommand = new RelayCommand(param => AddTask(), param => SelectedTask != null)); }
        }

        public ICommand RemoveTaskCommand
        {
            get { return _removeTaskCommand ?? (_removeTaskCommand = new RelayCommand(param => Tasks.Remove(SelectedWayBillTask), param => SelectedWayBillTask != null)); }
        }
        #endregion

        private void AddTask()
        {
            Tasks.Add(new WayBillTask { AssociatedTask = SelectedTask, WayBill = WayBill, Position = (byte)Tasks.Count });
        }

        /// <summary>
        /// Writes the dialog's values into the waybill, its tasks numbered in their order.
        /// </summary>
        private void OnApply()
        {
            WayBill.Name = Name;
            WayBill.ShiftNumber = ShiftNumber;
            WayBill.StartTime = BeginDate;
            WayBill.FinishTime = EndDate;
            WayBill.Comments = Description;
            WayBill.Driver = SelectedDriver;
            WayBill.Vehicle = SelectedVehicle;
            for (var i = 0; i < Tasks.Count; i++)
            {
                Tasks[i].Position = (byte)i;
            }
            WayBill.Tasks = Tasks.ToList();

            var handler = Apply;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnClosing()
        {
            var handler = Closing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
