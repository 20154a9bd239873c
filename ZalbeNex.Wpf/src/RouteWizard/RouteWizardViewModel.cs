using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using NLog;
using ZalbeNex.Data.Interfaces;
using ZalbeNex.Data.Routes;
using ZalbeNex.Data.Vehicles;
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.Wpf.RouteWizard
{
    /// <summary>
    /// The route wizard: a vehicle's route over a period, built by the program (and drawn on its map), listed as the
    /// places the vehicle was at (its moves and stops, with their addresses). The place chosen shows the route's totals
    /// up to it (RefreshSelectedRow, RefreshBonuses); a double-click opens the reports' parameters on its period; a
    /// route that cannot be built is told (ErrorRowHandling, ShowErroRow). The program's calls go through its window's
    /// thread.
    /// </summary>
    public class RouteWizardViewModel : ViewModelBase
    {
        private const string Caption = "Мастер маршрутов";

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IPluginHost _host;
        private readonly ISynchronizeInvoke _synchronizer;
        private Vehicle _selectedVehicle;
        private RouteWizardLocation _selectedLocation;
        private DateTime _beginDate;
        private DateTime _endDate;
        private string _bonuses;

        public RouteWizardViewModel(IPluginHost host, ISynchronizeInvoke synchronizer)
        {
            _host = host;
            _synchronizer = synchronizer;
            DisplayName = Caption;
            Vehicles = new ObservableCollection<Vehicle>(host.Vehicles.Cast<Vehicle>());
            Locations = new ObservableCollection<RouteWizardLocation>();
            _beginDate = DateTime.Today;
            _endDate = DateTime.Today.AddDays(1);
            GetRoutePoints = new RelayCommand(param => BuildRoute(), param => SelectedVehicle != null && BeginDate < EndDate);
            OpenReportProperties = new RelayCommand(param => OpenReport(param as RouteWizardLocation ?? SelectedLocation));
        }

        /// <summary>
        /// A place chosen.
        /// </summary>
        public event Action<RouteWizardLocation> RefreshSelectedRow;

        /// <summary>
        /// A route could not be built: what to tell.
        /// </summary>
        public event Action<string> ErrorRowHandling;

        public ObservableCollection<Vehicle> Vehicles { get; private set; }

        public ObservableCollection<RouteWizardLocation> Locations { get; private set; }

        public Vehicle SelectedVehicle
        {
            get { return _selectedVehicle; }
            set
            {
                _selectedVehicle = value;
                OnPropertyChanged("SelectedVehicle");
            }
        }

        public DateTime BeginDate
        {
            get { return _beginDate; }
            set
            {
                _beginDate = value;
                OnPropertyChanged("BeginDate");
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                OnPropertyChanged("EndDate");
            }
        }

        public RouteWizardLocation SelectedLocation
        {
            get { return _selectedLocation; }
            set
            {
                _selectedLocation = value;
                OnPropertyChanged("SelectedLocation");
                var handler = RefreshSelectedRow;
                if (handler != null)
                    handler(value);
            }
        }

        /// <summary>
        /// The route's totals up to the place chosen.
        /// </summary>
        public string Bonuses
        {
            get { return _bonuses; }
            private set
            {
                _bonuses = value;
                OnPropertyChanged("Bonuses");
            }
        }

        /// <summary>
        /// Builds the chosen vehicle's route over the period and lists its places.
        /// </summary>
        public RelayCommand GetRoutePoints { get; private set; }

        /// <summary>
        /// What a double-click on a place runs.
        /// </summary>
        public ICommand DoubleClickCommand { get; set; }

        /// <summary>
        /// Opens the reports' parameters on the vehicle and a place's period.
        /// </summary>
        public ICommand OpenReportProperties { get; private set; }

        public void SetSelectedVehicle(Vehicle vehicle)
        {
            if (vehicle != null && !Vehicles.Contains(vehicle))
                Vehicles.Add(vehicle);
            SelectedVehicle = vehicle;
        }

        /// <summary>
        /// Sums the route's places up to the one given: the distance, the time moving and the time stopped.
        /// </summary>
        public void RefreshBonuses(RouteWizardLocation location)
        {
            var index = Locations.IndexOf(location);
            if (index < 0)
            {
                Bonuses = string.Empty;
                return;
            }
            var passed = Locations.Take(index + 1).ToList();
            Bonuses = string.Format("Пробег {0:0.##} км, в движении {1}, на стоянках {2}",
                passed.Sum(l => l.Distance),
                TimeSpan.FromTicks(passed.Where(l => l.IsMove).Sum(l => l.Duration.Ticks)),
                TimeSpan.FromTicks(passed.Where(l => !l.IsMove).Sum(l => l.Duration.Ticks)));
        }

        public void ShowErroRow(string message)
        {
            MessageBox.Show(message, Caption, MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void BuildRoute()
        {
            var vehicle = SelectedVehicle;
            var begin = BeginDate;
            var end = EndDate;
            Locations.Clear();
            Bonuses = string.Empty;
            try
            {
                var built = (bool)OnHostThread(new Func<bool>(() => _host.BuildRoute(vehicle, begin, end, true, false, true)));
                var route = built ? _host.Routes.Cast<Route>().LastOrDefault(r => r.Terminal == vehicle.Terminal) : null;
                if (route == null)
                {
                    OnErrorRow(string.Format("Не удалось построить маршрут {0} с {1:g} по {2:g}: нет данных", vehicle, begin, end));
                    return;
                }
                foreach (RoutePeriodBase period in route.Periods)
                {
                    var point = period.Points.FirstOrDefault();
                    var address = point == null ? string.Empty
                        : (string)OnHostThread(new Func<string>(() => _host.GetPointAddress(point.Lat, point.Lon, true)));
                    Locations.Add(new RouteWizardLocation(period, address));
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                OnErrorRow(string.Format("Не удалось построить маршрут {0}: {1}", vehicle, ex.Message));
            }
        }

        private void OpenReport(RouteWizardLocation location)
        {
            if (SelectedVehicle == null)
                return;
            var begin = location == null ? BeginDate : location.Begin;
            var end = location == null ? EndDate : location.End;
            var vehicle = SelectedVehicle;
            OnHostThread(new Action(() =>
            {
                _host.SetReportParams(vehicle, begin, end);
                _host.ShowReportWizard();
            }));
        }

        private void OnErrorRow(string message)
        {
            var handler = ErrorRowHandling;
            if (handler != null)
                handler(message);
        }

        private object OnHostThread(Delegate call)
        {
            return _synchronizer != null && _synchronizer.InvokeRequired ? _synchronizer.Invoke(call, null) : call.DynamicInvoke();
        }
    }

    /// <summary>
    /// A place of the route: a move or a stop, its time, its distance and the address where it began.
    /// </summary>
    public class RouteWizardLocation
    {
        public RouteWizardLocation(RoutePeriodBase period, string address)
        {
            Begin = period.BeginDateTime;
            End = period.EndDateTime;
            Duration = period.Duration;
            IsMove = period.PeriodType == RoutePeriodType.Move;
            Kind = IsMove ? "Движение" : "Стоянка";
            Distance = IsMove ? period.CalcStage() : 0;
            Address = address;
        }

        public DateTime Begin { get; private set; }

        public DateTime End { get; private set; }

        public TimeSpan Duration { get; private set; }

        public bool IsMove { get; private set; }

        public string Kind { get; private set; }

        public double Distance { get; private set; }

        public string Address { get; private set; }
    }
}
