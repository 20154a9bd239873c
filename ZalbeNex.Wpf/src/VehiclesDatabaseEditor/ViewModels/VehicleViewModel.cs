/*
 * Holds the editable state of one tracked vehicle in the vehicles editor. Each of the two
 * constructors builds a MonitoringObject, one directly and one from an AvailableObject, then
 * copies its fields into WPF dependency properties through Update. Edits made after that copy are
 * written back into that object by IsPropertyChangedCallback, which can also notify the
 * EditorViewModel. The IsInit flag keeps the copy itself from triggering any write-back. A second
 * set of plain properties reads and writes a system-tables Vehicle record, and Groups mirrors the
 * editor's group list, minus its first entry, through a CollectionChanged subscription that
 * Dispose removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Forms.Integration;
using Scout.Common.Libraries.MicrosoftUnity;
using Scout.Common.Protocols.Enums;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using ZalbeNex.ClientAccessService.SystemTables;
using ZalbeNex.Data;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Terminals;
using ZalbeNex.UI.Forms;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Views;
using Unity;
using System.Collections.ObjectModel;
using ZalbeNex.Database.DAO.Entities;
using System.Collections.Specialized;
using ZalbeNex.MessageServiceClient;

namespace ZalbeNex.Wpf.VehiclesDatabaseEditor.ViewModels
{
    public class VehicleViewModel : WorkspaceViewModel, IDisposable
    {
        /// <summary>
        /// The switch in IsPropertyChangedCallback matches on e.Property.Name, so each constant is
        /// both the registered name and the case label. DeviceProtocol is registered as
        /// "DeviceProtocolProperty", not under its CLR property name.
        /// </summary>
        private const string GosNumberPropertyName = "GosNumber";
        private const string CurrentGroupPropertyName = "CurrentGroup";
        private const string TerminalSerialPropertyName = "TerminalSerial";
        private const string RegNumberPropertyName = "RegNumber";
        private const string MoveImagePropertyName = "MoveImage";
        private const string StopImagePropertyName = "StopImage";
        private const string SimNumberPropertyName = "SimNumber";
        private const string LastDateTimePropertyName = "LastDateTime";
        private const string DeviceProtocolPropertyName = "DeviceProtocolProperty";

        /// <summary>
        /// Only the AvailableObject path sets this. When it is empty, VehicleGroupName falls back
        /// to CurrentGroup.
        /// </summary>
        private string _groupName = string.Empty;
        private ObservableCollection<Driver>  _vehicleDrivers;
        private readonly IUserIconsRepository _icons;
        private readonly ICarsIconSelector _selector;
        private readonly EditorViewModel _editor;
        private RelayCommand _changeMoveImageCommand;
        private RelayCommand _changeStopImageCommand;
        /// <summary>
        /// The system-tables record behind Functionality, Mark, Year and the other plain
        /// properties. It is assigned only when an ISystemTablesWorker resolves.
        /// </summary>
        private Scout.SystemTables.BusinessObjects.Vehicle _vehicle;

        /// <summary>
        /// The services and _editor must be in place before Init, because Init reads _editor.Groups
        /// and Update reads _icons.
        /// </summary>
        public VehicleViewModel(MonitoringObject mo, VehicleCommands commands, EditorViewModel editor)
        {
            VehicleDrivers = new ObservableCollection<Driver>();
            ViewVehicleCommand = commands.ViewCommand;
            SaveCommand = commands.SaveCommand;
            CancelCommand = commands.UndoCommand;

            _icons = IoC.Container.Resolve<IUserIconsRepository>();
            _selector = IoC.Container.Resolve<ICarsIconSelector>();
            _editor = editor;
            Init(mo);

            IsFullView = true;

            var sysTables = IoC.Container.Resolve<ISystemTablesWorker>();
            if (sysTables != null)
            {
                using (var rf = new RepositoryFactory(sysTables.DataBaseId))
                {
                    // The record is looked up by the terminal id as a string. When none is found,
                    // an empty Vehicle is used so the plain properties still have an object, and
                    // its UniqueId is then used for the driver query.
                    _vehicle = rf.GetVehicleRepository().GetVehicleByTerminalId(mo.Vehicle.TerminalId.ToString()) ??
                               new Scout.SystemTables.BusinessObjects.Vehicle();
                    // Drivers flagged IsDeleted are left out. The repository factory is disposed
                    // once the list is filled.
                    foreach (var driver in rf.GetDriverRepository().GetDriversByVehicleId(_vehicle.UniqueId).Where(x => x.IsDeleted == false))
                    {
                        VehicleDrivers.Add(driver);
                    }
                }
            }
        }

        public ObservableCollection<Driver>  VehicleDrivers
        {
            get { return _vehicleDrivers; }
            set
            {
                _vehicleDrivers = value;
                OnPropertyChanged("VehicleDrivers");
            }
        }

        /// <summary>
        /// VehicleDrivers is not created on this path, so it stays null. IsFullView is false.
        /// </summary>
        public VehicleViewModel(AvailableObject ao, VehicleCommands commands, EditorViewModel editor)
        {
            ViewVehicleCommand = commands.ViewCommand;
            SaveCommand = commands.SaveCommand;
            CancelCommand = commands.UndoCommand;

            _icons = IoC.Container.Resolve<IUserIconsRepository>();
            _selector = IoC.Container.Resolve<ICarsIconSelector>();
            _editor = editor;
            Init(ao);

            IsFullView = false;

            var sysTables = IoC.Container.Resolve<ISystemTablesWorker>();
            if (sysTables != null)
            {
                // No repository lookup is made here, so every system-tables field starts at the
                // empty record's values.
                _vehicle = new Scout.SystemTables.BusinessObjects.Vehicle();
            }
        }

        /// <summary>
        /// Builds a MonitoringObject from the flat AvailableObject. The default icon names are set
        /// first, so Update, which looks up icons only when they are null, makes no per-vehicle
        /// icon query. RegNumber starts as a copy of GosNumber.
        /// </summary>
        private void Init(AvailableObject ao)
        {
            var mo = new MonitoringObject();

            mo.MoveImage = _icons.DefaultMoveImageName;
            mo.StopImage = _icons.DefaultStopImageName;
            mo.ViewModel = this;

            mo.Vehicle = new ZalbeNex.Database.DAO.Entities.Vehicle
            {
                GosNumber = ao.GosNumber,
                RegNumber = ao.GosNumber,
                UnitId = ao.UnitId
            };

            mo.Terminal = new ZalbeNex.Database.DAO.Entities.Terminal
            {
                LastDateTime = ao.LastDateTime,
                Serial = ao.SerialNo,
                SimNumber = ao.SimNumber,
                ProtocolCode = ao.ProtocolId
            };

            _groupName = ao.GroupName;
            Init(mo);
        }

        /// <summary>
        /// Filled once by the static constructor and shared by every instance through Protocols.
        /// </summary>
        private static readonly List<Protocol> DeviceProtocols;

        /// <summary>
        /// IsInit is raised before Groups is built, and Update later clears it. The subscription
        /// added here keeps this instance reachable from the editor's collection until Dispose
        /// removes it.
        /// </summary>
        private void Init(MonitoringObject mo)
        {
            IsInit = true;

            // The editor's first group is left out, so a local index is always the editor's index
            // minus one.
            Groups = new ObservableCollection<MonitoringObjectGroup>(_editor.Groups.Skip(1)); //skip root group
            _editor.Groups.CollectionChanged += GroupsChanged;
            Update(mo);
        }

        /// <summary>
        /// Keeps Groups in step with the editor's collection. Added items go in at NewStartingIndex
        /// minus one to account for the skipped first group; for example, a group added at editor
        /// index 3 lands at local index 2. Removed items are matched by reference with Remove.
        /// </summary>
        private void GroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var toAdd = e.NewItems;
            var index = e.NewStartingIndex;
            var toRemove = e.OldItems;

            if (toAdd != null && toAdd.Count > 0)
            {
                foreach (var item in toAdd.OfType<MonitoringObjectGroup>())
                {
                    Groups.Insert(index - 1, item); //skip root group
                }
            }

            if (toRemove != null && toRemove.Count > 0)
            {
                foreach (var item in toRemove.OfType<MonitoringObjectGroup>())
                {
                    Groups.Remove(item);
                }
            }
        }

        /// <summary>
        /// Exposes the same record that the plain detail properties below read and write.
        /// </summary>
        public Scout.SystemTables.BusinessObjects.Vehicle NewVehicle { get { return _vehicle; } }

        /// <summary>
        /// Pass-through to Object, so it is usable only after Update has assigned Object.
        /// </summary>
        public ZalbeNex.Database.DAO.Entities.Vehicle Vehicle
        {
            get { return Object.Vehicle; }
            set { Object.Vehicle = value; }
        }

        public ZalbeNex.Database.DAO.Entities.Terminal Terminal
        {
            get { return Object.Terminal; }
            set { Object.Terminal = value; }
        }

        public List<Protocol> Protocols
        {
            get { return DeviceProtocols; }
        }

        /// <summary>
        /// The terminal is editable only while its Id has no value.
        /// </summary>
        public bool CanChangeTerminal
        {
            get { return !Object.Terminal.Id.HasValue; }
        }

        public int? UnitId { get; private set; }

        /// <summary>
        /// Set by ChangeImage when an icon is chosen and cleared by UpdateView.
        /// </summary>
        public bool IsMoveImageChanged { get; private set; }

        public bool IsStopImageChanged { get; private set; }

        public MonitoringObject Object { get; set; }

        public ObservableCollection<MonitoringObjectGroup> Groups { get; private set; }

        public bool IsFullView { get; set; }

        /// <summary>
        /// An explicit group name from the AvailableObject path wins. Otherwise the name of
        /// CurrentGroup is used, and null is returned only when both are missing.
        /// </summary>
        public string VehicleGroupName
        {
            get
            {
                if (string.IsNullOrEmpty(_groupName) && CurrentGroup != null)
                    return CurrentGroup.GroupName;
                return _groupName;
            }
        }

        /// <summary>
        /// Raises only "Functionality". SelectFunctionality raises "FunctionalityName" itself after
        /// assigning.
        /// </summary>
        public Functionality Functionality
        {
            get { return _vehicle.Functionality; }
            set
            {
                _vehicle.Functionality = value;
                OnPropertyChanged("Functionality");
            }
        }

        public string FunctionalityName
        {
            get
            {
                if (_vehicle.Functionality != null)
                {
                    return _vehicle.Functionality.Name;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Properties registered with IsPropertyChangedCallback push edits back into Object.
        /// MoveImage, StopImage and Checked have no callback, so setting them leaves Object
        /// untouched.
        /// </summary>
        public static readonly DependencyProperty DeviceProtocolProperty =
           DependencyProperty.Register(DeviceProtocolPropertyName, typeof(Protocol), typeof(VehicleViewModel),
               new PropertyMetadata(Protocol.Default, IsPropertyChangedCallback));
        public static readonly DependencyProperty GosNumberProperty =
            DependencyProperty.Register(GosNumberPropertyName, typeof(string), typeof(VehicleViewModel),
                new PropertyMetadata(string.Empty, IsPropertyChangedCallback));

        public static readonly DependencyProperty TerminalSerialProperty =
            DependencyProperty.Register(TerminalSerialPropertyName, typeof(string), typeof(VehicleViewModel),
                new PropertyMetadata(string.Empty, IsPropertyChangedCallback));

        public static readonly DependencyProperty RegNumberProperty =
            DependencyProperty.Register(RegNumberPropertyName, typeof(string), typeof(VehicleViewModel),
                new PropertyMetadata(string.Empty, IsPropertyChangedCallback));

        public static readonly DependencyProperty MoveImageProperty =
            DependencyProperty.Register(MoveImagePropertyName, typeof(string), typeof(VehicleViewModel),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty StopImageProperty =
            DependencyProperty.Register(StopImagePropertyName, typeof(string), typeof(VehicleViewModel),
                new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty SimNumberProperty =
            DependencyProperty.Register(SimNumberPropertyName, typeof(string), typeof(VehicleViewModel),
                new PropertyMetadata(string.Empty, IsPropertyChangedCallback));

        /// <summary>
        /// DateTime.Today is read once, when the registration runs, and every instance shares that
        /// default.
        /// </summary>
        public static readonly DependencyProperty LastDateTimeProperty =
            DependencyProperty.Register(LastDateTimePropertyName, typeof(DateTime), typeof(VehicleViewModel),
                new PropertyMetadata(DateTime.Today, IsPropertyChangedCallback));

        /// <summary>
        /// This default group is created once at registration and is the shared default for every
        /// instance until Update assigns mo.Group.
        /// </summary>
        public static readonly DependencyProperty CurrentGroupProperty =
          DependencyProperty.Register(CurrentGroupPropertyName, typeof(MonitoringObjectGroup), typeof(VehicleViewModel),
              new PropertyMetadata(new MonitoringObjectGroup(), IsPropertyChangedCallback));

        public string GosNumber
        {
            get { return (string)GetValue(GosNumberProperty); }
            set { SetValue(GosNumberProperty, value); }
        }

        public string TerminalSerial
        {
            get { return (string)GetValue(TerminalSerialProperty); }
            set { SetValue(TerminalSerialProperty, value); }
        }

        public string RegNumber
        {
            get { return (string)GetValue(RegNumberProperty); }
            set { SetValue(RegNumberProperty, value); }
        }

        public string MoveImage
        {
            get { return (string)GetValue(MoveImageProperty); }
            set { SetValue(MoveImageProperty, value); }
        }

        public string StopImage
        {
            get { return (string)GetValue(StopImageProperty); }
            set { SetValue(StopImageProperty, value); }
        }

        public string SimNumber
        {
            get { return (string)GetValue(SimNumberProperty); }
            set { SetValue(SimNumberProperty, value); }
        }

        public DateTime LastDateTime
        {
            get { return (DateTime)GetValue(LastDateTimeProperty); }
            set { SetValue(LastDateTimeProperty, value); }
        }

        public MonitoringObjectGroup CurrentGroup
        {
            get { return (MonitoringObjectGroup)GetValue(CurrentGroupProperty); }
            set { SetValue(CurrentGroupProperty, value); }
        }

        /// <summary>
        /// Registered without a callback, so this flag never reaches Object or the editor.
        /// </summary>
        public static DependencyProperty CheckedProperty = DependencyProperty.Register("Checked", typeof(bool), typeof(VehicleViewModel), new PropertyMetadata(false));
        public bool Checked
        {
            get { return (bool)GetValue(CheckedProperty); }
            set { SetValue(CheckedProperty, value); }
        }

        public string Specialization
        {
            get
            {
                return _vehicle.Functionality == null ? "" : _vehicle.Functionality.Name;
            }
            set
            {
                // The setter renames the Functionality object itself, and does nothing to it when
                // Functionality is null. The getter returns an empty string when it is null.
                if (_vehicle.Functionality != null)
                    _vehicle.Functionality.Name = value;
                OnPropertyChanged("Specialization");
            }
        }

        /// <summary>
        /// This property and those below map to differently named record fields: Mark to Model,
        /// Year to CarYear, IdentNumber to VIN, EngineNumber to MotorNumber, ChasisNumber to
        /// CarriageNumber, CurrentMileage to CurrentRun. Each raises its own view-model name.
        /// </summary>
        public string Mark
        {
            get { return _vehicle.Model; }
            set
            {
                _vehicle.Model = value;
                OnPropertyChanged("Mark");
            }
        }
        
        public long Year
        {
            get { return _vehicle.CarYear; }
            set
            {
                _vehicle.CarYear = value;
                OnPropertyChanged("Year");
            }
        }

        public string IdentNumber
        {
            get { return _vehicle.VIN; }
            set
            {
                _vehicle.VIN = value;
                OnPropertyChanged("IdentNumber");
            }
        }

        public string EngineNumber
        {
            get { return _vehicle.MotorNumber; }
            set
            {
                _vehicle.MotorNumber = value;
                OnPropertyChanged("EngineNumber");
            }
        }

        public string BodyNumber
        {
            get { return _vehicle.BodyNumber; }
            set
            {
                _vehicle.BodyNumber = value;
                OnPropertyChanged("BodyNumber");
            }
        }

        public string ChasisNumber
        {
            get { return _vehicle.CarriageNumber; }
            set
            {
                _vehicle.CarriageNumber = value;
                OnPropertyChanged("ChasisNumber");
            }
        }

        public string TrailerGosNumber
        {
            get { return _vehicle.TrailerGosNumber; }
            set
            {
                _vehicle.TrailerGosNumber = value;
                OnPropertyChanged("TrailerGosNumber");
            }
        }

        public long TrailerGarageNumber
        {
            get { return _vehicle.TrailerGarageNumber; }
            set
            {
                _vehicle.TrailerGarageNumber = value;
                OnPropertyChanged("TrailerGarageNumber");
            }
        }

        public long CurrentMileage
        {
            get { return _vehicle.CurrentRun; }
            set
            {
                _vehicle.CurrentRun = value;
                OnPropertyChanged("CurrentMileage");
            }
        }

        /// <summary>
        /// Its registration name is "DeviceProtocolProperty", and the callback's switch uses that
        /// name.
        /// </summary>
        public Protocol DeviceProtocol
        {
            get { return (Protocol)GetValue(DeviceProtocolProperty); }
            set { SetValue(DeviceProtocolProperty, value); }
        }


        /// <summary>
        /// Writes a changed dependency property back into Object. It returns early while IsInit is
        /// set, so the bulk assignments in Update neither touch Object nor call the editor. The
        /// equality test uses reference comparison of the boxed values.
        /// </summary>
        public static void IsPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vm = (VehicleViewModel)d;

            if (e.OldValue == e.NewValue || vm.IsInit)
                return;

            var mo = vm.Object;
            switch (e.Property.Name)
            {
                case CurrentGroupPropertyName:
                    {
                        // Reassigning the old group re-enters this callback with OldValue null and
                        // NewValue the old group. That inner call passes the old group to
                        // _editor.ChangeGroup before the outer call returns.
                        if (e.NewValue == null) //при отсутствии категории в списке
                        {
                            vm.CurrentGroup = (MonitoringObjectGroup)e.OldValue;
                            return;
                        }

                        vm._editor.ChangeGroup(mo, (MonitoringObjectGroup)e.NewValue);
                        break;
                    }

                case GosNumberPropertyName:
                    {
                        var val = (string)e.NewValue;
                        // Editing GosNumber also updates DisplayName.
                        vm.DisplayName = val;

                        // RegNumber follows GosNumber only while it still matched the old value or
                        // was empty. For example, with both set to "A1", changing GosNumber to
                        // "B2" sets RegNumber to "B2" as well, which re-enters this callback and
                        // writes mo.Vehicle.RegNumber. A RegNumber of "X9" would stay as it is.
                        var regNumber = vm.RegNumber;
                        if (regNumber == (string)e.OldValue || string.IsNullOrEmpty(regNumber))
                            vm.RegNumber = val;

                        mo.Vehicle.GosNumber = val;
                        // The editor is notified only after the new GosNumber is stored on the
                        // Vehicle.
                        vm._editor.UpdateObject(mo);
                        break;
                    }
                case TerminalSerialPropertyName:
                    {
                        mo.Terminal.Serial = (string)e.NewValue;
                        break;
                    }
                case RegNumberPropertyName:
                    {
                        mo.Vehicle.RegNumber = (string)e.NewValue;
                        break;
                    }
                case LastDateTimePropertyName:
                    {
                        mo.Terminal.LastDateTime = (DateTime)e.NewValue;
                        break;
                    }
                case SimNumberPropertyName:
                    {
                        mo.Terminal.SimNumber = (string)e.NewValue;
                        break;
                    }
                case DeviceProtocolPropertyName:
                    {
                        // The protocol enum is cast to int, because Terminal stores the code as an
                        // int.
                        mo.Terminal.ProtocolCode = (int)((Protocol)e.NewValue).ProtocolCode;
                        break;
                    }
            }
        }



        /// <summary>
        /// These three commands are the shared instances passed in through VehicleCommands, not
        /// ones created per view model.
        /// </summary>
        public System.Windows.Input.ICommand ViewVehicleCommand { get; private set; }
        public System.Windows.Input.ICommand SaveCommand { get; private set; }
        public System.Windows.Input.ICommand CancelCommand { get; private set; }


        /// <summary>
        /// Created on first access and cached, so bindings always get the same command instance.
        /// </summary>
        public System.Windows.Input.ICommand ChangeMoveImageCommand
        {
            get
            {
                return _changeMoveImageCommand ?? (_changeMoveImageCommand =
                           new RelayCommand(param => ChangeImage(true)));
            }
        }

        public System.Windows.Input.ICommand ChangeStopImageCommand
        {
            get
            {
                return _changeStopImageCommand ?? (_changeStopImageCommand =
                           new RelayCommand(param => ChangeImage(false)));
            }
        }

        private RelayCommand _selectFunctionalityCommand;
        public System.Windows.Input.ICommand SelectFunctionalityCommand
        {
            get
            {
                return
                    _selectFunctionalityCommand ??
                    (_selectFunctionalityCommand = new RelayCommand(param => SelectFunctionality()));
            }
        }

        /// <summary>
        /// LoadIcon returns an icon name. A null or empty result means nothing was chosen, and then
        /// neither the image nor its changed flag is touched. Only the dependency property is set
        /// here, and Object.MoveImage and Object.StopImage keep their old names.
        /// </summary>
        private void ChangeImage(bool isMoveImage)
        {
            var img = _selector.LoadIcon();
            if (string.IsNullOrEmpty(img))
                return;

            if (isMoveImage)
            {
                MoveImage = img;
                IsMoveImageChanged = true;
            }
            else
            {
                StopImage = img;
                IsStopImageChanged = true;
            }
        }

        /// <summary>
        /// Clears both image-changed flags. ChangeImage sets them again on the next icon choice.
        /// </summary>
        public void UpdateView()
        {
            IsMoveImageChanged = false;
            IsStopImageChanged = false;
        }

        /// <summary>
        /// Copies a MonitoringObject into the dependency properties with IsInit raised, so none of
        /// the assignments write back. Object is assigned near the end, and IsInit must stay set
        /// until then, because the callback reads vm.Object.
        /// </summary>
        public void Update(MonitoringObject mo)
        {
            IsInit = true;

            GosNumber = mo.Vehicle.GosNumber;
            TerminalSerial = mo.Terminal.Serial ?? "";
            var regNumber = mo.Vehicle.RegNumber;
            // An empty registration number falls back to GosNumber.
            RegNumber = string.IsNullOrEmpty(regNumber) ? GosNumber : regNumber;
            DisplayName = GosNumber;

            // Missing icon names are fetched by Vehicle.Id and stored on mo, so a later Update of
            // the same object skips the lookup.
            if (mo.MoveImage == null)
                mo.MoveImage = _icons.GetVehicleMoveIconName(mo.Vehicle.Id);
            if (mo.StopImage == null)
                mo.StopImage = _icons.GetVehicleStopIconName(mo.Vehicle.Id);

            MoveImage = mo.MoveImage;
            StopImage = mo.StopImage;

            SimNumber = mo.Terminal.SimNumber;
            LastDateTime = mo.Terminal.LastDateTime;
            CurrentGroup = mo.Group;

            // Finds the protocol by its int code. A code that is not in the list selects
            // Protocol.Default.
            var currProtocol = Protocols.FirstOrDefault(o => (int) o.ProtocolCode == mo.Terminal.ProtocolCode);
            DeviceProtocol = currProtocol ?? Protocol.Default;

            //for saving protocol for new terminal
            mo.Terminal.ProtocolCode = (int) DeviceProtocol.ProtocolCode;

            // Object is assigned only after every dependency property has been set.
            UnitId = mo.Vehicle.UnitId;
            Object = mo;

            mo.ViewModel = this;

            // From here on, every property edit reaches IsPropertyChangedCallback.
            IsInit = false;
        }

        private bool IsInit { get; set; }

        /// <summary>
        /// The protocols' codes are those of the server's contract (Scout.Common's ProtocolCode); Navis CH-4713 has none
        /// there and stands as Unknown.
        /// Builds the protocol list: Scout protocols first in their fixed order, with Default
        /// third, and then all other protocols sorted by Name.
        /// </summary>
        static VehicleViewModel()
        {
            // The order of this first list is kept as written, including Default in third place.
            var scout = new List<Protocol>
            {
                new Protocol(ProtocolCode.ScoutMT500, "Scout MT500"),
                new Protocol(ProtocolCode.ScoutMT510, "Scout MT500 series"),
                Protocol.Default,
                new Protocol(ProtocolCode.ScoutMt700, "Scout MT700"),
                new Protocol(ProtocolCode.ScoutMt700_285, "Scout MT700 285"),
                new Protocol(ProtocolCode.ScoutNavigator, "Scout Navigator"),
                new Protocol(ProtocolCode.ScoutNavigatorLite, "Scout Navigator Lite"),
                new Protocol(ProtocolCode.ScoutRx, "Scout RX"),
                new Protocol(ProtocolCode.ScoutRxExtended, "ScoutOpen"),
            };

            var other = new List<Protocol>
            {
                new Protocol(ProtocolCode.Asc, "ASC 5"),
                new Protocol(ProtocolCode.Asc6, "ASC 6"),
                new Protocol(ProtocolCode.Autograph, "АвтоГРАФ GSM"),
                new Protocol(ProtocolCode.Autograph2, "АвтоГРАФ GSM 2"),
                new Protocol(ProtocolCode.AutographWiFi, "АвтоГРАФ WiFi"),
                new Protocol(ProtocolCode.AvtofonM, "Avtofon Mayak 5.6"),
                new Protocol(ProtocolCode.Azimut, "Azimut GSM"),
                new Protocol(ProtocolCode.Autoscan, "Autoscan"),
                new Protocol(ProtocolCode.FalcomStepp2, "Falcom STEPP II"),
                new Protocol(ProtocolCode.Galileo, "Galileo"),
                new Protocol(ProtocolCode.Gelix, "Gelix 2"),
                new Protocol(ProtocolCode.Genlock31E, "Genlock31E"),
                new Protocol(ProtocolCode.Tr102, "Globalsat TR-102, TR-151"),
                new Protocol(ProtocolCode.Tr203, "Globalsat TR-203, TR-206"),
                new Protocol(ProtocolCode.Granit4, "Granit 4"),
                new Protocol(ProtocolCode.Granit7, "Granit 7"),
                new Protocol(ProtocolCode.Hiton, "Hiton"),
                new Protocol(ProtocolCode.IgevskST270, "IRZ ST270"),
                new Protocol(ProtocolCode.IgevskTM4, "IRZ TM4"),
                new Protocol(ProtocolCode.LineGuard, "Lineguard"),
                new Protocol(ProtocolCode.M2M, "M2M retranslator"),
                new Protocol(ProtocolCode.Meitrack, "Meitrack VT310,GT30,GT60"),
                new Protocol(ProtocolCode.Unknown, "Navis CH-4713"),
                new Protocol(ProtocolCode.NaviTechUTP4, "NaviTech UTP4"),
                new Protocol(ProtocolCode.NovacomGns, "Novacom Track"),
                new Protocol(ProtocolCode.Omega, "Omega"),
                new Protocol(ProtocolCode.OmnicomFas, "OmnicommFAS"),
                new Protocol(ProtocolCode.Portman, "Portman GT-2000NP"),
                new Protocol(ProtocolCode.Quectel, "Quectel GL100"),
                new Protocol(ProtocolCode.ReportSystems, "Report Systems Zenit, Drive"),
                new Protocol(ProtocolCode.Voyager, "RITM Voyager"),
                new Protocol(ProtocolCode.Voyager2, "RITM Voyager 2"),
                new Protocol(ProtocolCode.Ruptela, "Ruptela FM3"),
                new Protocol(ProtocolCode.Skipper, "Shkiper 01, 01E, 01M"),
                new Protocol(ProtocolCode.Signal, "Signal"),
                new Protocol(ProtocolCode.TaxoRus, "SHTRIH-TaxoRUS 1.2"),
                new Protocol(ProtocolCode.SkyWave, "SkyWave 8100C"),
                new Protocol(ProtocolCode.STATT, "STATT"),
                new Protocol(ProtocolCode.TeltonikaFM4XXX, "Teltonika FM"),
                new Protocol(ProtocolCode.TeltonikaGH1201, "Teltonika GH1201"),
                new Protocol(ProtocolCode.TeltonikaGh3000, "Teltonika GH3000"),
                new Protocol(ProtocolCode.Kasby, "Kasby DT-20"),
                new Protocol(ProtocolCode.Mercury, "Incotex Mercury TA-001"),
                new Protocol(ProtocolCode.Egts, "EGTS"),
                new Protocol(ProtocolCode.SpaceteamStabliner, "Spaceteam Stabliner")
            };

            // OrderBy uses the default string comparer, which is culture-sensitive, so the order
            // of the entries can depend on the current culture.
            other = other.OrderBy(x => x.Name).ToList();

            // The first list goes in unsorted, ahead of the sorted remainder.
            DeviceProtocols = new List<Protocol>();
            DeviceProtocols.AddRange(scout);
            DeviceProtocols.AddRange(other);
        }

        /// <summary>
        /// Opens the WPF selection view inside a WinForms dialog through ElementHost. The dialog is
        /// shown modelessly, so this method returns at once. The chosen value is applied only in
        /// the Apply handler, and Closing just closes the form.
        /// </summary>
        private void SelectFunctionality()
        {
            var window = new FunctionalitySelectView();
            FunctionalitySelectViewModel viewModel = new FunctionalitySelectViewModel();
            window.DataContext = viewModel;
            // The dialog starts with the current Functionality preselected.
            viewModel.SelectedFunctionality = Functionality;
            DialogBaseForm form = new DialogBaseForm();
            form.Width = 400;
            form.Height = 400;
            form.Text = "Выбор назначений тс";
            form.TopMost = true;
            ElementHost host = new ElementHost { Child = window, Dock = DockStyle.Fill };
            viewModel.Closing += delegate { form.Close(); };
            viewModel.Apply += delegate {
                // The setter raises "Functionality", and the next line raises "FunctionalityName"
                // so the displayed name refreshes too.
                Functionality = viewModel.SelectedFunctionality;
                OnPropertyChanged("FunctionalityName");
                form.Close(); };
            form.Controls.Add(host);
            form.Show();
        }

        /// <summary>
        /// Removes the handler added in Init, so the editor's group collection no longer references
        /// this instance.
        /// </summary>
        public void Dispose()
        {
            _editor.Groups.CollectionChanged -= GroupsChanged;
        }


    }
}
