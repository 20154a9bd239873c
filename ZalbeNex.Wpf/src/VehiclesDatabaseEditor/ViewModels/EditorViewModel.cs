using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using NLog;
using Scout.Common.Libraries.MicrosoftUnity;
using Unity;
using ZalbeNex.ClientAccessService;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ZalbeNex.Database.DAO;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    /// <summary>
    /// The vehicles' database editor (the options' page of the monitoring objects): the main database's groups with their
    /// monitoring objects (a vehicle and its terminal), shown in tabs (a group's list, a vehicle, the terminal change, the
    /// objects loaded from the tracking server). What is changed stays pending (ChangedObjects, RemovedObjects, the groups)
    /// until SaveChanges writes it to the database.
    /// </summary>
    public class EditorViewModel : WorkspaceViewModel
    {
        private const string NewGroupName = "Новая группа";

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IConfig _config;
        private readonly IDatabaseManager _databaseManager;
        private readonly List<Group> _removedGroups = new List<Group>();
        private MonitoringObjectGroup _currentGroup;
        private WorkspaceViewModel _activeWorkspace;
        private RelayCommand _addGroupCommand;
        private RelayCommand _deleteGroupCommand;
        private RelayCommand _deleteVehicleCommand;
        private RelayCommand _loadObjectsCommand;
        private RelayCommand _changeTerminalCommand;

        /// <summary>
        /// Loads the groups, vehicles and terminals of the program's main database; the settings name the tracking
        /// server that the objects are loaded from.
        /// </summary>
        public EditorViewModel(IConfig config)
        {
            _config = config;
            _databaseManager = IoC.Container.Resolve<IPluginHost>().DatabaseManager;
            DisplayName = "Объекты мониторинга";
            ChangedObjects = new List<MonitoringObjectDao>();
            RemovedObjects = new List<MonitoringObjectDao>();
            Workspaces = new ObservableCollection<WorkspaceViewModel>();
            Groups = new ObservableCollection<MonitoringObjectGroup>();

            var terminals = _databaseManager.LoadTerminals();
            var objects = new List<MonitoringObject>();
            foreach (var vehicle in _databaseManager.LoadVehicles())
            {
                var terminal = terminals.FirstOrDefault(t => t.Id == vehicle.TerminalId);
                if (terminal != null)
                    objects.Add(new MonitoringObject { Vehicle = vehicle, Terminal = terminal });
            }
            MonitoringObjectGroup.Refresh(objects);
            Groups.Add(MonitoringObjectGroup.AllObjectsGroup);
            Groups.Add(MonitoringObjectGroup.NoGroup);
            foreach (var group in _databaseManager.LoadGroups().OrderBy(g => g.Name))
            {
                var id = group.Id;
                Groups.Add(new MonitoringObjectGroup(objects.Where(o => o.Vehicle.GroupId == id).ToList(), group));
            }
            foreach (var monitoringObject in objects.Where(o => o.Group == null))
            {
                MonitoringObjectGroup.NoGroup.Add(monitoringObject);
            }
        }

        #region Public Properties

        /// <summary>
        /// The groups: all the objects first, then the objects of no group, then the database's groups.
        /// </summary>
        public ObservableCollection<MonitoringObjectGroup> Groups { get; private set; }

        public ObservableCollection<WorkspaceViewModel> Workspaces { get; private set; }

        public WorkspaceViewModel ActiveWorkspace
        {
            get { return _activeWorkspace; }
            set
            {
                _activeWorkspace = value;
                OnPropertyChanged("ActiveWorkspace");
            }
        }

        /// <summary>
        /// The group chosen, whose list is shown.
        /// </summary>
        public MonitoringObjectGroup CurrentGroup
        {
            get { return _currentGroup; }
            set
            {
                _currentGroup = value;
                OnPropertyChanged("CurrentGroup");
                if (value != null)
                    ShowGroup(value);
            }
        }

        /// <summary>
        /// The object chosen in a group's list.
        /// </summary>
        public MonitoringObject CurrentVehicle { get; set; }

        public bool IsDataChanged { get; set; }

        public List<MonitoringObjectDao> ChangedObjects { get; private set; }

        public List<MonitoringObjectDao> RemovedObjects { get; private set; }

        /// <summary>
        /// The database's groups (the new ones included), without the groups of all objects and of no group.
        /// </summary>
        public List<Group> AllGroups
        {
            get { return Groups.Where(g => g.GroupId >= 0).Select(g => g.Group).ToList(); }
        }

        #endregion

        #region Commands

        public ICommand AddGroupCommand
        {
            get { return _addGroupCommand ?? (_addGroupCommand = new RelayCommand(param => AddGroup())); }
        }

        public ICommand DeleteGroupCommand
        {
            get { return _deleteGroupCommand ?? (_deleteGroupCommand = new RelayCommand(param => DeleteGroup(), param => CurrentGroup != null && CurrentGroup.GroupId >= 0)); }
        }

        public ICommand DeleteVehicleCommand
        {
            get { return _deleteVehicleCommand ?? (_deleteVehicleCommand = new RelayCommand(param => DeleteVehicle(), param => CurrentVehicle != null)); }
        }

        /// <summary>
        /// Opens the tab that loads the objects that the tracking server has and the database has not.
        /// </summary>
        public ICommand LoadObjectsCommand
        {
            get
            {
                return _loadObjectsCommand ?? (_loadObjectsCommand = new RelayCommand(param =>
                {
                    var wizard = new WizardViewModel(this);
                    ShowWorkspace(wizard);
                    wizard.LoadTerminalsFromServer();
                }));
            }
        }

        /// <summary>
        /// Opens the terminal change of the object chosen.
        /// </summary>
        public ICommand ChangeTerminalCommand
        {
            get
            {
                return _changeTerminalCommand ?? (_changeTerminalCommand = new RelayCommand(
                    param => ShowWorkspace(new TerminalChangingViewModel(CurrentVehicle.ViewModel, this)),
                    param => CurrentVehicle != null && CurrentVehicle.ViewModel != null));
            }
        }

        #endregion

        #region Public Methods

        public bool IsGroupExists(string groupName)
        {
            return Groups.Any(g => g.GroupName == groupName);
        }

        public bool IsTerminalExists(string serial)
        {
            return MonitoringObjectGroup.AllObjectsGroup.Any(o => string.Equals(o.Terminal.Serial, serial, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// The file of a terminal's track database, beside the main database.
        /// </summary>
        public string GetTerminalDbName(string serial)
        {
            return Path.Combine(_databaseManager.TerminalDbPath ?? string.Empty, serial + ".fdb");
        }

        /// <summary>
        /// The objects that the tracking server of the settings has; without those whose terminal the database already
        /// holds, unless withExisting.
        /// </summary>
        public List<AvailableObject> GetAvailableObjects(bool withExisting)
        {
            using (var service = AccessServiceFactory.CreateService(_config.CurrentNetworkProfile, _config.ProxySettings, _config.ServiceSettings))
            {
                var objects = service.GetAvailableObjects();
                if (!withExisting)
                    objects.RemoveAll(o => o != null && IsTerminalExists(o.SerialNo));
                return objects;
            }
        }

        /// <summary>
        /// Adds the objects chosen among those loaded from the server to a group, their terminals' data taken from the
        /// date given.
        /// </summary>
        public void CreateObjects(List<VehicleViewModel> vehicles, DateTime lastDateTime, MonitoringObjectGroup group)
        {
            foreach (var vehicle in vehicles)
            {
                var monitoringObject = vehicle.Object;
                monitoringObject.IsNew = true;
                monitoringObject.Terminal.LastDateTime = lastDateTime.ToUniversalTime();
                MonitoringObjectGroup.AllObjectsGroup.Add(monitoringObject);
                MoveToGroup(monitoringObject, group);
                vehicle.Update(monitoringObject);
                MarkChanged(monitoringObject);
            }
        }

        /// <summary>
        /// Keeps a vehicle's edits to be saved.
        /// </summary>
        public void SaveVehicle(VehicleViewModel vehicle)
        {
            if (vehicle != null)
                MarkChanged(vehicle.Object);
        }

        /// <summary>
        /// Takes back a stored vehicle's edits: its vehicle and terminal as the database has them.
        /// </summary>
        public void UndoVehicle(VehicleViewModel vehicle)
        {
            if (vehicle == null || !vehicle.Object.Terminal.Id.HasValue)
                return;
            var monitoringObject = vehicle.Object;
            monitoringObject.Vehicle = _databaseManager.LoadVehicle(monitoringObject.Vehicle.Id);
            monitoringObject.Terminal = _databaseManager.LoadTerminal(monitoringObject.Terminal.Id.Value);
            var group = Groups.Skip(1).FirstOrDefault(g => g.GroupId == (monitoringObject.Vehicle.GroupId ?? -1)) ?? MonitoringObjectGroup.NoGroup;
            MoveToGroup(monitoringObject, group);
            vehicle.Update(monitoringObject);
            ChangedObjects.Remove(monitoringObject);
        }

        /// <summary>
        /// A vehicle's registration number has changed.
        /// </summary>
        public void UpdateObject(MonitoringObject monitoringObject)
        {
            MarkChanged(monitoringObject);
        }

        /// <summary>
        /// Moves an object to another group.
        /// </summary>
        public void ChangeGroup(MonitoringObject monitoringObject, MonitoringObjectGroup group)
        {
            if (monitoringObject.Group == group)
                return;
            MoveToGroup(monitoringObject, group);
            MarkChanged(monitoringObject);
        }

        /// <summary>
        /// Shows a tab, opening it when it is not open yet.
        /// </summary>
        public void ShowWorkspace(WorkspaceViewModel workspace)
        {
            if (workspace == null)
                return;
            if (!Workspaces.Contains(workspace))
            {
                workspace.RequestClose += WorkspaceRequestClose;
                Workspaces.Add(workspace);
            }
            ActiveWorkspace = workspace;
        }

        /// <summary>
        /// Writes what was changed to the database: the groups removed, added and renamed, then the objects removed,
        /// added and changed (with their icons and their vehicles in the system tables); the database manager's lists are
        /// then read again.
        /// </summary>
        public void SaveChanges()
        {
            foreach (var group in _removedGroups)
            {
                _databaseManager.Delete(group);
            }
            _removedGroups.Clear();
            foreach (var group in Groups.Where(g => g.GroupId >= 0))
            {
                if (group.Group.Id == 0)
                    _databaseManager.Save(group.Group);
                else if (group.IsChanged)
                    _databaseManager.Update(group.Group);
                group.IsChanged = false;
            }
            foreach (var monitoringObject in RemovedObjects)
            {
                _databaseManager.Delete(monitoringObject);
            }
            var icons = IoC.Container.Resolve<IUserIconsRepository>();
            foreach (MonitoringObject monitoringObject in ChangedObjects)
            {
                monitoringObject.Vehicle.GroupId = monitoringObject.Group == null ? -1 : monitoringObject.Group.GroupId;
                if (monitoringObject.Terminal.Id.HasValue)
                    _databaseManager.Update(monitoringObject);
                else
                    _databaseManager.Save(monitoringObject);
                monitoringObject.IsNew = false;

                var vehicle = monitoringObject.ViewModel;
                if (vehicle == null)
                    continue;
                if (vehicle.IsMoveImageChanged)
                    icons.UpdateVehicleIcon(monitoringObject.Vehicle.Id, vehicle.MoveImage, true);
                if (vehicle.IsStopImageChanged)
                    icons.UpdateVehicleIcon(monitoringObject.Vehicle.Id, vehicle.StopImage, false);
                vehicle.UpdateView();
                SaveSystemTablesVehicle(monitoringObject);
            }
            RemovedObjects.Clear();
            ChangedObjects.Clear();

            _databaseManager.Groups = _databaseManager.LoadGroups();
            _databaseManager.Terminals = _databaseManager.LoadTerminals();
            _databaseManager.Vehicles = _databaseManager.LoadVehicles();
            IsDataChanged = false;
        }

        /// <summary>
        /// Closes the tabs, which leave the editor's groups.
        /// </summary>
        public void CloseWorkspaces()
        {
            foreach (var workspace in Workspaces.ToList())
            {
                CloseWorkspace(workspace);
            }
        }

        #endregion

        #region Private Methods

        private void ShowGroup(MonitoringObjectGroup group)
        {
            ShowWorkspace(GroupWorkspace(group) ?? new GroupViewModel(group, this));
        }

        private GroupViewModel GroupWorkspace(MonitoringObjectGroup group)
        {
            return Workspaces.OfType<GroupViewModel>().FirstOrDefault(w => w.VehiclesGroup == group);
        }

        private void MoveToGroup(MonitoringObject monitoringObject, MonitoringObjectGroup group)
        {
            var oldGroup = monitoringObject.Group;
            if (oldGroup != null)
            {
                oldGroup.Remove(monitoringObject);
                var oldWorkspace = GroupWorkspace(oldGroup);
                if (oldWorkspace != null)
                    oldWorkspace.Vehicles.Remove(monitoringObject.ViewModel);
            }
            group.Add(monitoringObject);
            monitoringObject.Vehicle.GroupId = group.GroupId;
            var workspace = GroupWorkspace(group);
            if (workspace != null && monitoringObject.ViewModel != null && !workspace.Vehicles.Contains(monitoringObject.ViewModel))
                workspace.Vehicles.Add(monitoringObject.ViewModel);
        }

        private void MarkChanged(MonitoringObject monitoringObject)
        {
            if (!ChangedObjects.Contains(monitoringObject))
                ChangedObjects.Add(monitoringObject);
            IsDataChanged = true;
        }

        private void AddGroup()
        {
            var name = NewGroupName;
            for (var i = 2; IsGroupExists(name); i++)
            {
                name = NewGroupName + " " + i;
            }
            var group = new MonitoringObjectGroup(new Group { Name = name });
            Groups.Add(group);
            IsDataChanged = true;
            CurrentGroup = group;
        }

        /// <summary>
        /// The group's objects go to no group.
        /// </summary>
        private void DeleteGroup()
        {
            var group = CurrentGroup;
            foreach (var monitoringObject in group.ToList())
            {
                ChangeGroup(monitoringObject, MonitoringObjectGroup.NoGroup);
            }
            var workspace = GroupWorkspace(group);
            if (workspace != null)
                CloseWorkspace(workspace);
            Groups.Remove(group);
            if (group.Group.Id != 0)
                _removedGroups.Add(group.Group);
            IsDataChanged = true;
            CurrentGroup = MonitoringObjectGroup.AllObjectsGroup;
        }

        private void DeleteVehicle()
        {
            var monitoringObject = CurrentVehicle;
            MonitoringObjectGroup.AllObjectsGroup.Remove(monitoringObject);
            if (monitoringObject.Group != null)
                monitoringObject.Group.Remove(monitoringObject);
            foreach (var workspace in Workspaces.OfType<GroupViewModel>())
            {
                workspace.Vehicles.Remove(monitoringObject.ViewModel);
            }
            if (monitoringObject.ViewModel != null)
                CloseWorkspace(monitoringObject.ViewModel);
            ChangedObjects.Remove(monitoringObject);
            if (monitoringObject.Terminal.Id.HasValue)
                RemovedObjects.Add(monitoringObject);
            CurrentVehicle = null;
            IsDataChanged = true;
        }

        private void SaveSystemTablesVehicle(MonitoringObject monitoringObject)
        {
            var vehicle = monitoringObject.ViewModel.NewVehicle;
            if (vehicle == null)
                return;
            vehicle.TerminalId = monitoringObject.Vehicle.TerminalId.ToString();
            vehicle.SerialId = monitoringObject.Terminal.Serial;
            vehicle.GosNumber = monitoringObject.Vehicle.GosNumber;
            try
            {
                IoC.Container.Resolve<ISystemTablesWorker>().AddNewBuissnessObjectChanges(vehicle, true);
            }
            catch (Exception ex)
            {
                _logger.Error("Не удалось записать ТС {0} в системные таблицы: {1}", vehicle.GosNumber, ex.Message);
            }
        }

        private void WorkspaceRequestClose(object sender, EventArgs e)
        {
            CloseWorkspace((WorkspaceViewModel)sender);
        }

        private void CloseWorkspace(WorkspaceViewModel workspace)
        {
            if (!Workspaces.Remove(workspace))
                return;
            workspace.RequestClose -= WorkspaceRequestClose;
            // A vehicle's tab stays its group's row; the others leave the editor's groups
            var disposable = workspace as IDisposable;
            if (disposable != null && !(workspace is VehicleViewModel))
                disposable.Dispose();
        }

        #endregion
    }
}
