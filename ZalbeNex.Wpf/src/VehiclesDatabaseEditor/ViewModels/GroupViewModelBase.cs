using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    /// <summary>
    /// A tab of the editor that lists vehicles (a group's, or the objects loaded from the server): the vehicle chosen in
    /// it (CurrentId, its identity) and the commands that save, undo or open a vehicle, on the one given or else the one
    /// chosen.
    /// </summary>
    public abstract class GroupViewModelBase : WorkspaceViewModel, IVehiclesList
    {
        private int _currentId;
        private RelayCommand _saveVehicleCommand;
        private RelayCommand _undoVehicleCommand;
        private RelayCommand _viewVehicleCommand;

        protected GroupViewModelBase(EditorViewModel editor)
        {
            Editor = editor;
            IsInit = true;
            Vehicles = new ObservableCollection<VehicleViewModel>();
        }

        public event EventHandler CurrentIndexChanged;

        public EditorViewModel Editor { get; private set; }

        public ObservableCollection<VehicleViewModel> Vehicles { get; set; }

        /// <summary>
        /// True while the tab is being filled, when its values are not the user's edits.
        /// </summary>
        protected bool IsInit { get; set; }

        /// <summary>
        /// The identity of the vehicle chosen, which becomes the editor's current vehicle.
        /// </summary>
        public int CurrentId
        {
            get { return _currentId; }
            set
            {
                if (_currentId == value)
                    return;
                _currentId = value;
                var vehicle = ChosenVehicle(null);
                Editor.CurrentVehicle = vehicle == null ? null : vehicle.Object;
                var handler = CurrentIndexChanged;
                if (handler != null)
                    handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Orders the vehicles by their terminal's serial.
        /// </summary>
        public void Sort(bool ascending)
        {
            var sorted = ascending
                ? Vehicles.OrderBy(v => v.TerminalSerial).ToList()
                : Vehicles.OrderByDescending(v => v.TerminalSerial).ToList();
            for (var i = 0; i < sorted.Count; i++)
            {
                Vehicles.Move(Vehicles.IndexOf(sorted[i]), i);
            }
        }

        public ICommand SaveVehicleCommand
        {
            get { return _saveVehicleCommand ?? (_saveVehicleCommand = new RelayCommand(param => Editor.SaveVehicle(ChosenVehicle(param)))); }
        }

        public ICommand UndoVehicleCommand
        {
            get { return _undoVehicleCommand ?? (_undoVehicleCommand = new RelayCommand(param => Editor.UndoVehicle(ChosenVehicle(param)))); }
        }

        public ICommand ViewVehicleCommand
        {
            get { return _viewVehicleCommand ?? (_viewVehicleCommand = new RelayCommand(param => Editor.ShowWorkspace(ChosenVehicle(param)))); }
        }

        private VehicleViewModel ChosenVehicle(object param)
        {
            return param as VehicleViewModel ?? Vehicles.FirstOrDefault(v => v.Identity.CurrentId == CurrentId);
        }
    }
}
