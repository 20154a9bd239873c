/*
 * Lists every Functionality record from the system tables for editing in a dialog and lets the
 * user add, remove and save them. The constructor loads the list once through a RepositoryFactory
 * opened on the worker's database id. Add only appends an unsaved item to the in-memory
 * collection. Remove calls the repository's Remove for the selected record at once and then drops
 * it from the list. Save passes each item in the list to the worker before raising Apply, and
 * Abort only raises Closing, so the host decides what closing means. When no worker is resolved,
 * every step that needs it is skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows.Input;

using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    public class FunctionalitySelectViewModel : ViewModelBase
    {
        private RelayCommand _addFunctionalityCommand;
        private RelayCommand _removeFunctionalityCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _abortCommand;
        private ObservableCollection<Functionality> _functionalitys;
        private Functionality _selectedFunctionality;

        public delegate void ClosingEventHandler(object sender, EventArgs e);
        public event ClosingEventHandler Closing;

        public delegate void ApplyEventHandler(object sender, EventArgs e);
        public event ApplyEventHandler Apply;

        public ObservableCollection<Functionality> Functionalitys
        {
            get { return _functionalitys; }
            set { _functionalitys = value; OnPropertyChanged("Functionalitys"); }
        }

        /// <summary>
        /// A selection may arrive as an object that is not itself in the list. In that case it is
        /// swapped for the list's own instance with the same UniqueId, so that Remove can find it
        /// in the collection. If there is no match, the passed object is kept as it is.
        /// </summary>
        public Functionality SelectedFunctionality
        {
            get { return _selectedFunctionality; }
            set 
            { 
                _selectedFunctionality = value;
                if (value != null)
                {
                    if (!_functionalitys.Contains(value))
                    {
                        var func = _functionalitys.FirstOrDefault(x => x.UniqueId == value.UniqueId);
                        if(func!= null)
                            _selectedFunctionality = func;
                    }
                }

                OnPropertyChanged("SelectedFunctionality"); 
            }
        }

        public FunctionalitySelectViewModel()
        {
            _functionalitys = new ObservableCollection<Functionality>();

            // The null check lets the dialog open with an empty list when no worker is returned.
            ISystemTablesWorker systemService = IoC.Container.Resolve<ISystemTablesWorker>();
            if (systemService != null)
            {
                using (RepositoryFactory repositoryFactory = new RepositoryFactory(systemService.DataBaseId))
                {
                    List<Functionality> functionalities = repositoryFactory.GetFunctionalityRepository().GetAll();
                    foreach (Functionality item in functionalities)
                    {
                        _functionalitys.Add(item);
                    }
                }
            }

        }

        public ICommand AddFunctionalityCommand
        {
            get
            {
                return _addFunctionalityCommand ??
                       (_addFunctionalityCommand = new RelayCommand(param => AddFunctionality()));
            }
        }

        public ICommand RemoveFunctionalityCommand
        {
            get
            {
                return _removeFunctionalityCommand ??
                       (_removeFunctionalityCommand = new RelayCommand(param => RemoveFunctionality()));
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return _saveCommand ??
                       (_saveCommand = new RelayCommand(param => Save()));
            }
        }

        public ICommand AbortCommand
        {
            get
            {
                return _abortCommand ??
                       (_abortCommand = new RelayCommand(param => Abort()));
            }
        }

        private void Save()
        {
            ISystemTablesWorker systemService = IoC.Container.Resolve<ISystemTablesWorker>();

            if (systemService != null)
            {
                foreach (Functionality func in Functionalitys)
                {
                    // Every item in the list is passed, whether edited or not, including new items
                    // from AddFunctionality.
                    systemService.AddNewBuissnessObjectChanges(func, true);
                }
            }

            // Apply is raised even when no worker was resolved and nothing was passed on.
            InvokeApply(new EventArgs());
        }

        private void Abort()
        {
            InvokeClosing(new EventArgs());
        }

        private void RemoveFunctionality()
        {
            if (SelectedFunctionality != null)
            {
                ISystemTablesWorker systemService = IoC.Container.Resolve<ISystemTablesWorker>();

                if (systemService != null)
                {
                    using (RepositoryFactory repositoryFactory =
                        new RepositoryFactory(systemService.DataBaseId))
                    {
                        // The repository call happens here, immediately, and Abort does not
                        // reverse it, because Abort only raises Closing.
                        repositoryFactory.GetFunctionalityRepository().Remove(SelectedFunctionality, 1);
                    }
                }

                _functionalitys.Remove(SelectedFunctionality);
                // The collection already reports the removal itself; this also re-raises the
                // property for bindings that watch it.
                OnPropertyChanged("Functionalitys");
            }
        }

        private void AddFunctionality()
        {
            // The new item has only a default name and reaches the worker only when Save runs.
            _functionalitys.Add(new Functionality { Name = "Новое назначение" });
            OnPropertyChanged("Functionalitys");
        }

        /// <summary>
        /// Handlers run synchronously on the caller's thread; with no subscribers nothing happens.
        /// </summary>
        public void InvokeApply(EventArgs e)
        {
            if (Apply != null)
                Apply(this, e);
        }

        public void InvokeClosing(EventArgs e)
        {
            if (Closing != null)
                Closing(this, e);
        }
    }
}
