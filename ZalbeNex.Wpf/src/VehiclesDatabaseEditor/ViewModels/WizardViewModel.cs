/*
 * Drives a wizard that fetches the objects available on the server, shows them as checkable
 * vehicles, and creates the checked ones in the editor under a chosen group with a chosen date.
 * LoadTerminalsFromServer runs the fetch on a new thread. Each change to bound state goes back
 * through Dispatcher.Invoke, so the status text, the waiting flag and the Vehicles list are
 * touched only on the UI thread. Groups mirrors the editor's group list minus its first entry and
 * is kept in step through a CollectionChanged subscription, which Dispose removes. SelectAll,
 * DeselectAll and CreateObjects are enabled only after data has arrived.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

using NLog;

using ZalbeNex.Data.Terminals;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    public class WizardViewModel : GroupViewModelBase, IDisposable
    {
        private static string ServiceStartedMessage = "Ожидается ответ от сервера...";
        private static string ConnectionFailedMessage = "Не удалось соединиться с сервером.";
        private static string AnswerReceivedMessage = "Ответ от сервера получен, загрузка данных...";
        private static string NoAvailableObjectsMessage = "Нет доступных объектов.";
        private static string SelectObjectsToCreateMessage = "Отметьте в списке объекты, которые нужно сохранить в БД:";

        public static DependencyProperty CurrentStatusMessageProperty = DependencyProperty.Register("CurrentStatusMessage",
            typeof (string),
            typeof (WizardViewModel),
            new PropertyMetadata(string.Empty));

        public static DependencyProperty HasDataProperty = DependencyProperty.Register("HasData",
            typeof (bool),
            typeof (WizardViewModel),
            new PropertyMetadata(false));

        public static DependencyProperty WaitingAnswerProperty = DependencyProperty.Register("WaitingAnswer",
            typeof(bool),
            typeof(WizardViewModel),
            new PropertyMetadata(false));

        /// <summary>
        /// The default instance in the metadata is shared by all instances until CurrentGroup is
        /// set; the constructor always sets it.
        /// </summary>
        public static DependencyProperty CurrentGroupProperty = DependencyProperty.Register("CurrentGroup",
            typeof (MonitoringObjectGroup),
            typeof (WizardViewModel),
            new PropertyMetadata(new MonitoringObjectGroup()));

        /// <summary>
        /// DateTime.Today is read once, when the property is registered. The default is therefore
        /// the date the type was first used, not the date each wizard opens.
        /// </summary>
        public static DependencyProperty LastDateTimeProperty = DependencyProperty.Register("LastDateTime",
            typeof(DateTime),
            typeof(WizardViewModel),
            new PropertyMetadata(DateTime.Today));
        
        private RelayCommand _selectAllCommand;
        private RelayCommand _deselectAllCommand;
        private RelayCommand _createObjectsCommand;
        
        /// <summary>
        /// Used only to wrap lambdas for Dispatcher.Invoke, which takes a Delegate.
        /// </summary>
        private delegate void CreateTerminalsDelegate();

        #region Public Properties

        public string CurrentStatusMessage
        {
            get { return (string) GetValue(CurrentStatusMessageProperty); }
            set { SetValue(CurrentStatusMessageProperty, value); }
        }

        public bool HasData
        {
            get { return (bool)GetValue(HasDataProperty); }
            set { SetValue(HasDataProperty, value); }
        }

        public bool WaitingAnswer
        {
            get { return (bool) GetValue(WaitingAnswerProperty); }
            set { SetValue(WaitingAnswerProperty, value); }
        }

        public ObservableCollection<MonitoringObjectGroup> Groups { get; set; }

        public MonitoringObjectGroup CurrentGroup
        {
            get { return (MonitoringObjectGroup)GetValue(CurrentGroupProperty); }
            set { SetValue(CurrentGroupProperty, value); }
        }

        public DateTime LastDateTime
        {
            get { return (DateTime) GetValue(LastDateTimeProperty); }
            set { SetValue(LastDateTimeProperty, value); }
        }

        #endregion

        public WizardViewModel(EditorViewModel editor)
            : base(editor)
        {
            DisplayName = "Загрузка объектов с сервера";

            // Skip(1) leaves out the editor's first group, so index i in Groups matches index i+1
            // in editor.Groups; GroupsChanged depends on this offset.
            Groups = new ObservableCollection<MonitoringObjectGroup>(editor.Groups.Skip(1));
            editor.Groups.CollectionChanged += GroupsChanged;

            // Last throws on an empty sequence, so the editor must hold at least two groups when
            // the wizard is built.
            CurrentGroup = Groups.Last();

            Vehicles = new ObservableCollection<VehicleViewModel>();
        }

        private void GroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var newItems = e.NewItems;
            // Shifts by one for the skipped first group, so an item inserted at editor index 3
            // goes to Groups index 2. Several new items are inserted one after another from that
            // position.
            int insertIndex = e.NewStartingIndex - 1;
            var oldItems = e.OldItems;

            if (newItems != null && newItems.Count > 0)
            {
                foreach (MonitoringObjectGroup mg in newItems.OfType<MonitoringObjectGroup>())
                {
                    Groups.Insert(insertIndex++, mg);
                }
            }

            // Removal goes by item, not by index, so the offset does not matter here. A Replace
            // runs both blocks, and a Reset carries neither list, so it changes nothing.
            if (oldItems != null && oldItems.Count > 0)
            {
                foreach (MonitoringObjectGroup mg in oldItems.OfType<MonitoringObjectGroup>())
                {
                    Groups.Remove(mg);
                }
            }
        }

        private void ChangeStatus(string message, bool waitingAnswer)
        {
            CurrentStatusMessage = message;
            WaitingAnswer = waitingAnswer;
        }

        public void LoadTerminalsFromServer()
        {
            // Returns at once; the results arrive later through the dispatcher calls in
            // LoadTerminals.
            Thread thread = new Thread(LoadTerminals);
            thread.Start();
        }

        private void LoadTerminals()
        {
            string message;
            bool hasData;
            bool waitingAnswer;

            Dispatcher.Invoke(new CreateTerminalsDelegate(() => ChangeStatus(ServiceStartedMessage, true)));
            
            // Starts empty so the variable holds a list even if the fetch throws.
            List<AvailableObject> availableObjects = new List<AvailableObject>();

            try
            {
                availableObjects = Editor.GetAvailableObjects(false);
                // Nulls sort first and the rest sort by SerialNo, so objects with serials 20 and
                // 10 plus a null come out as null, 10, 20.
                availableObjects.Sort(
                    (x, y) => x == null ? y == null ? 0 : -1 : y == null ? 1 : x.SerialNo.CompareTo(y.SerialNo));
                
                hasData = availableObjects.Count > 0;
                message = hasData
                    ? AnswerReceivedMessage : NoAvailableObjectsMessage;
                // Stays true when there is data, because the list still has to be filled; the
                // final dispatcher block clears it.
                waitingAnswer = hasData;
            }
            catch (Exception ex)
            {   
                hasData = false;
                message = ConnectionFailedMessage;
                // A failure is logged at Info level and not rethrown, so the thread ends normally,
                // with only the status message showing the failure.
                Logger logger = LogManager.GetLogger("ScoutAccessService");
                logger.Info(ConnectionFailedMessage + ", exception: " + ex.Message);
                waitingAnswer = false;
            }

            Dispatcher.Invoke(new CreateTerminalsDelegate(() => ChangeStatus(message, waitingAnswer)));

            if (hasData)
            {
                // One commands object is shared by every VehicleViewModel created below.
                VehicleCommands commands = new VehicleCommands()
                {
                    SaveCommand = this.SaveVehicleCommand,
                    UndoCommand = this.UndoVehicleCommand,
                    ViewCommand = this.ViewVehicleCommand
                };

                // The items are added in one Invoke so the collection changes on the UI thread.
                // HasData is set only after all items are in, and that is what enables the
                // commands.
                Dispatcher.Invoke(new CreateTerminalsDelegate(() =>
                {
                    foreach (AvailableObject ao in availableObjects)
                    {
                        Vehicles.Add(new VehicleViewModel(ao, commands, Editor));
                    }
                    HasData = hasData;
                    ChangeStatus(SelectObjectsToCreateMessage, false);
                }));
            }
        }



        public ICommand SelectAllCommand
        {
            get
            {
                return _selectAllCommand ??
                       (_selectAllCommand = new RelayCommand(param => CheckChange(true),
                           param => CanCheckChange()));
            }
        }

        public ICommand DeselectAllCommand
        {
            get
            {
                return _deselectAllCommand ??
                       (_deselectAllCommand = new RelayCommand(param => CheckChange(false),
                           param => CanCheckChange()));
            }
        }

        public ICommand CreateObjectsCommand
        {
            get
            {
                return _createObjectsCommand ??
                       (_createObjectsCommand = new RelayCommand(param => CreateObjects(),
                           param => CanCreateObjects()));
            }
        }

        private void CheckChange(bool isChecked)
        {   
            foreach(VehicleViewModel vm in Vehicles)
            {
                vm.Checked = isChecked;
            }
        }

        private bool CanCheckChange()
        {
            return HasData;
        }

        private void CreateObjects()
        {
            // Only checked vehicles are passed; CanCreateObjects ensures there is at least one.
            List<VehicleViewModel> selectedVehicles = Vehicles.Where(v => v.Checked).ToList();
            Editor.CreateObjects(selectedVehicles, LastDateTime, CurrentGroup);
            object param = new object();
            // After creating the objects, the wizard closes itself through CloseCommand, if that
            // command can run.
            if (CloseCommand.CanExecute(param))
                CloseCommand.Execute(param);
        }

        private bool CanCreateObjects()
        {
            // With no data loaded, the command stays disabled whatever the Checked flags say.
            if (HasData)
                return Vehicles.Where(v => v.Checked).Count() > 0;

            return false;
        }

        public void Dispose()
        {
            // Without this, the editor's collection would keep a reference to the wizard and go on
            // calling GroupsChanged after it closes.
            Editor.Groups.CollectionChanged -= GroupsChanged;
        }

    }
}
