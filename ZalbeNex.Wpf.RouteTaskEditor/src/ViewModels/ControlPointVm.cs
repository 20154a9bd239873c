using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    // ViewModel для контрольной точки маршрута
    public class ControlPointVm : ViewModelBase
    {
        // Данные контрольной точки
        private CONTROL_POINT _point;

        // Доступные значения времени стоянки
        private readonly ObservableCollection<TimeSpan> _times = new ObservableCollection<TimeSpan>
                                                                     {
                                                                         new TimeSpan(0, 0, 0),
                                                                         new TimeSpan(0, 1, 0),
                                                                         new TimeSpan(0, 3, 0),
                                                                         new TimeSpan(0, 5, 0),
                                                                         new TimeSpan(0, 10, 0),
                                                                         new TimeSpan(0, 15, 0),
                                                                         new TimeSpan(0, 20, 0),
                                                                         new TimeSpan(0, 25, 0),
                                                                         new TimeSpan(0, 30, 0),
                                                                         new TimeSpan(0, 35, 0),
                                                                         new TimeSpan(0, 40, 0),
                                                                         new TimeSpan(0, 45, 0),
                                                                         new TimeSpan(0, 50, 0),
                                                                         new TimeSpan(0, 50, 0),
                                                                         new TimeSpan(1, 0, 0),
                                                                         new TimeSpan(1, 30, 0)
                                                                     };

        /// <summary>
        /// Создает ViewModel по данным контрольной точки
        /// </summary>
        public ControlPointVm(CONTROL_POINT point)
        {
            // Assigning Point first runs its setter, which already copies every field from the
            // entity. The assignments below then write the same values again, so SetValue sees no
            // change and raises no extra notifications.
            Point = point;
            Id = point.ID;
            RouteTask = point.ROUTE_TASK;
            DESCRIPTION = point.DESCRIPTION;
            LAT = point.LAT;
            LON = point.LON;
            RADIUS = point.RADIUS;
            BRANCH_ID = point.BRANCH_ID;
            CONTRACTOR_ID = point.CONTRACTOR_ID;
            ADDRESS = point.ADDRESS;
            PARKING_TIME = point.PARKING_TIME;
            // Each stored time is converted to local time for display. ToLocalTime treats a
            // DateTime of Kind Unspecified as UTC and leaves a Kind Local value unchanged. A null
            // column stays null instead of becoming a default date.
            TIME_IN_FROM = point.TIME_IN_FROM == null ? (DateTime?)null : point.TIME_IN_FROM.Value.ToLocalTime();
            TIME_IN_TO = point.TIME_IN_TO == null ? (DateTime?)null : point.TIME_IN_TO.Value.ToLocalTime();
            TIME_OUT_FROM = point.TIME_OUT_FROM == null ? (DateTime?)null : point.TIME_OUT_FROM.Value.ToLocalTime();
            TIME_OUT_TO = point.TIME_OUT_TO == null ? (DateTime?)null : point.TIME_OUT_TO.Value.ToLocalTime();
            ACTUAL_TIME_IN = point.ACTUAL_TIME_IN == null ? (DateTime?)null : point.ACTUAL_TIME_IN.Value.ToLocalTime();
            ACTUAL_TIME_OUT = point.ACTUAL_TIME_OUT == null ? (DateTime?)null : point.ACTUAL_TIME_OUT.Value.ToLocalTime();
            ID_GEO_ZONE = point.ID_GEO_ZONE;
        }

        /// <summary>
        /// Возвращает список доступных значений времени стоянки
        /// </summary>
        public ObservableCollection<TimeSpan> Times
        {
            // The same collection instance is returned on every call, so a bound list keeps one
            // source for the life of this view model. Entries are built as TimeSpan(hours,
            // minutes, seconds); for example, TimeSpan(1, 30, 0) is 90 minutes.
            get { return _times; }
        }

        /// <summary>
        /// Возвращает или задает Зону
        /// </summary>
        public GeoZone Zone { get; set; }

        /// <summary>
        /// Возвращает или задает информацию о кнтрольной точке
        /// </summary>
        public CONTROL_POINT Point
        {
            get { return _point; }
            set
            {
                // The entity reference is stored before its fields are copied, so the getter
                // returns the new point even while change handlers run. A null value throws at the
                // first field read below, after _point has already been replaced.
                _point = value;
                // Fields are copied one at a time. Each SetValue that changes a value raises its
                // handler at once, so listeners may see a mix of old and new fields until the last
                // assignment finishes.
                Id = _point.ID;
                RouteTask = _point.ROUTE_TASK;
                DESCRIPTION = _point.DESCRIPTION;
                LAT = _point.LAT;
                LON = _point.LON;
                POINT_ORDER = _point.CP_ORDER;
                RADIUS = _point.RADIUS;
                BRANCH_ID = _point.BRANCH_ID;
                CONTRACTOR_ID = _point.CONTRACTOR_ID;
                ADDRESS = _point.ADDRESS;
                PARKING_TIME = _point.PARKING_TIME;
                // These are the same local-time conversions as in the constructor and must stay
                // identical. Otherwise a point passed in through the constructor and one assigned
                // later would show different times.
                TIME_IN_FROM = _point.TIME_IN_FROM == null ? (DateTime?)null : _point.TIME_IN_FROM.Value.ToLocalTime();
                TIME_IN_TO = _point.TIME_IN_TO == null ? (DateTime?)null : _point.TIME_IN_TO.Value.ToLocalTime();
                TIME_OUT_FROM = _point.TIME_OUT_FROM == null ? (DateTime?)null : _point.TIME_OUT_FROM.Value.ToLocalTime();
                TIME_OUT_TO = _point.TIME_OUT_TO == null ? (DateTime?)null : _point.TIME_OUT_TO.Value.ToLocalTime();
                ACTUAL_TIME_IN = _point.ACTUAL_TIME_IN == null ? (DateTime?)null : _point.ACTUAL_TIME_IN.Value.ToLocalTime();
                ACTUAL_TIME_OUT = _point.ACTUAL_TIME_OUT == null ? (DateTime?)null : _point.ACTUAL_TIME_OUT.Value.ToLocalTime();
                // ID_GEO_ZONE is the only zone field copied from the entity. GEO_ZONE_NAME and
                // Zone keep whatever value they had before.
                ID_GEO_ZONE = _point.ID_GEO_ZONE;
            }
        }

        #region Well Known Properties

        /// <summary>
        /// Required backing property for the Id Property.
        /// </summary>
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register(
            "ID",
            typeof(int?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsIdChanged));

        /// <summary>
        /// Id
        /// <see cref="IdProperty"/>
        /// </summary>
        public int? Id
        {
            // Reading and writing a dependency property goes through GetValue and SetValue. This
            // requires ViewModelBase to derive from DependencyObject, and that restricts access to
            // the thread that created the instance.
            get { return (int?)GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>
        /// IdProperty property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its Id.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The cast holds because the property is registered with ControlPointVm as its owner
            // type, so WPF only calls this handler for instances of that class.
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                // The name raised here is the registered name "ID", not the CLR property name Id.
                // Any listener keyed on the name must use "ID".
                source.OnPropertyChanged("ID");
            }
        }

        /// <summary>
        /// Registered as "ROUTE_TASK" with a null default. The route task is held by reference, so
        /// a two-way binding replaces the whole object rather than editing it.
        /// </summary>
        public static readonly DependencyProperty RouteProperty = DependencyProperty.Register(
            "ROUTE_TASK",
            typeof(ROUTE_TASK),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata((ROUTE_TASK)null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsRouteTaskChanged));

        /// <summary>
        /// The CLR name RouteTask differs from the registered name "ROUTE_TASK" and from the field
        /// name RouteProperty. The change notification uses "ROUTE_TASK".
        /// </summary>
        public ROUTE_TASK RouteTask
        {
            get { return (ROUTE_TASK)GetValue(RouteProperty); }
            set { SetValue(RouteProperty, value); }
        }

        private static void IsRouteTaskChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                // WPF calls this handler only when the stored value actually changes. Setting the
                // same route task again raises nothing.
                source.OnPropertyChanged("ROUTE_TASK");
            }
        } 

        /// <summary>
        /// Required backing property for the Description Property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register(
            "DESCRIPTION",
            typeof(string),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsDescriptionChanged));

        /// <summary>
        /// DESCRIPTION
        /// <see cref="DescriptionProperty"/>
        /// </summary>
        public string DESCRIPTION
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// DESCRIPTION property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its DESCRIPTION.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                // The notification name matches the registered name, which is also the CLR
                // property name here.
                source.OnPropertyChanged("DESCRIPTION");
            }
        }        

        /// <summary>
        /// Required backing property for the Lat Property.
        /// </summary>
        public static readonly DependencyProperty LatProperty = DependencyProperty.Register(
            "LAT",
            typeof(double?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsLatChanged));

        /// <summary>
        /// LAT
        /// <see cref="LatProperty"/>
        /// </summary>
        public double? LAT
        {
            // Latitude and longitude are nullable, and a point may have neither. Consumers must
            // handle null before using them as coordinates.
            get { return (double?)GetValue(LatProperty); }
            set { SetValue(LatProperty, value); }
        }

        /// <summary>
        /// LAT property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its LAT.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsLatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("LAT");
            }
        }

        /// <summary>
        /// Required backing property for the Lon Property.
        /// </summary>
        public static readonly DependencyProperty LonProperty = DependencyProperty.Register(
            "LON",
            typeof(double?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsLonChanged));

        /// <summary>
        /// LON
        /// <see cref="LonProperty"/>
        /// </summary>
        public double? LON
        {
            get { return (double?)GetValue(LonProperty); }
            set { SetValue(LonProperty, value); }
        }

        /// <summary>
        /// LON property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its LON.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsLonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("LON");
            }
        } 

        /// <summary>
        /// Required backing property for the Radius Property.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty = DependencyProperty.Register(
            "RADIUS",
            typeof(double?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsRadiusChanged));

        /// <summary>
        /// RADIUS
        /// <see cref="RadiusProperty"/>
        /// </summary>
        public double? RADIUS
        {
            // RADIUS is nullable with a null default. No range is enforced here, so zero or
            // negative values pass through unchanged.
            get { return (double?)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        /// <summary>
        /// RADIUS property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its RADIUS.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsRadiusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("RADIUS");
            }
        }        

        /// <summary>
        /// Required backing property for the PointOrder Property.
        /// </summary>
        public static readonly DependencyProperty PointOrderProperty = DependencyProperty.Register(
            "POINT_ORDER",
            typeof(int?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsPointOrderChanged));

        /// <summary>
        /// POINT_ORDER
        /// <see cref="PointOrderProperty"/>
        /// </summary>
        public int? POINT_ORDER
        {
            // POINT_ORDER is copied from the entity's CP_ORDER in the Point setter.
            get { return (int?)GetValue(PointOrderProperty); }
            set { SetValue(PointOrderProperty, value); }
        }

        /// <summary>
        /// POINT_ORDER property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its POINT_ORDER.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsPointOrderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("POINT_ORDER");
            }
        }             

        /// <summary>
        /// BRANCH_ID and CONTRACTOR_ID are plain nullable keys copied from the entity. No lookup or
        /// validation is done in this class.
        /// </summary>
        public static readonly DependencyProperty BranchIdProperty = DependencyProperty.Register(
            "BRANCH_ID",
            typeof(int?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsBranchIdChanged));

        /// <summary>
        /// BranchId
        /// <see cref="BranchIdProperty"/>
        /// </summary>
        public int? BRANCH_ID
        {
            get { return (int?)GetValue(BranchIdProperty); }
            set { SetValue(BranchIdProperty, value); }
        }

        /// <summary>
        /// BranchIdProperty property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its BranchId.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsBranchIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("BRANCH_ID");
            }
        } 

        public static readonly DependencyProperty ContractorIdProperty = DependencyProperty.Register(
            "CONTRACTOR_ID",
            typeof(int?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsContractorIdChanged));

        /// <summary>
        /// ContractorId
        /// <see cref="ContractorIdProperty"/>
        /// </summary>
        public int? CONTRACTOR_ID
        {
            get { return (int?)GetValue(ContractorIdProperty); }
            set { SetValue(ContractorIdProperty, value); }
        }

        /// <summary>
        /// ContractorIdProperty property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its ContractorId.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsContractorIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("CONTRACTOR_ID");
            }
        } 

        /// <summary>
        /// Required backing property for the Address Property.
        /// </summary>
        public static readonly DependencyProperty AddressProperty = DependencyProperty.Register(
            "ADDRESS",
            typeof(string),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsAddressChanged));

        /// <summary>
        /// Address
        /// <see cref="AddressProperty"/>
        /// </summary>
        public string ADDRESS
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        /// <summary>
        /// Address property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its Address.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("ADDRESS");
            }
        }

        /// <summary>
        /// Required backing property for the ParkingTime Property.
        /// </summary>
        public static readonly DependencyProperty ParkingTimeProperty = DependencyProperty.Register(
            "PARKING_TIME",
            typeof(int),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsParkingTimeChanged));

        /// <summary>
        /// ParkingTime
        /// <see cref="ParkingTimeProperty"/>
        /// </summary>
        public int PARKING_TIME
        {
            // The unbox to int requires the stored value to stay an int. Assigning any other boxed
            // type through SetValue is rejected by WPF type validation.
            get { return (int)GetValue(ParkingTimeProperty); }
            set { SetValue(ParkingTimeProperty, value); }
        }

        /// <summary>
        /// ParkingTime property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its ParkingTime.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsParkingTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != null && e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("PARKING_TIME");
            }
        }

        /// <summary>
        /// Required backing property for the TimeInFrom Property.
        /// </summary>
        public static readonly DependencyProperty TimeInFromProperty = DependencyProperty.Register(
            "TIME_IN_FROM",
            typeof(DateTime?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsTimeInFromChanged));

        /// <summary>
        /// TimeInFrom
        /// <see cref="TimeInFromProperty"/>
        /// </summary>
        public DateTime? TIME_IN_FROM
        {
            get { return (DateTime?)GetValue(TimeInFromProperty); }
            // The window bounds TIME_IN_FROM, TIME_IN_TO, TIME_OUT_FROM and TIME_OUT_TO are
            // independent properties. No ordering between them is checked here, so a "from" later
            // than a "to" is stored as given.
            set { SetValue(TimeInFromProperty, value); }
        }

        /// <summary>
        /// TimeInFrom property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its TimeInFrom.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsTimeInFromChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("TIME_IN_FROM");
            }
        }

        /// <summary>
        /// Required backing property for the TimeInTo Property.
        /// </summary>
        public static readonly DependencyProperty TimeInToProperty = DependencyProperty.Register(
            "TIME_IN_TO",
            typeof(DateTime?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsTimeInToChanged));

        /// <summary>
        /// TimeInTo
        /// <see cref="TimeInToProperty"/>
        /// </summary>
        public DateTime? TIME_IN_TO
        {
            get { return (DateTime?)GetValue(TimeInToProperty); }
            // TIME_IN_TO holds local time once it has been loaded from the entity. Values written
            // back through the binding are also treated as local, with no conversion to UTC in
            // this class.
            set { SetValue(TimeInToProperty, value); }
        }

        /// <summary>
        /// TimeInTo property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its TimeInTo.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsTimeInToChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("TIME_IN_TO");
            }
        }

        /// <summary>
        /// Required backing property for the TimeOutFrom Property.
        /// </summary>
        public static readonly DependencyProperty TimeOutFromProperty = DependencyProperty.Register(
            "TIME_OUT_FROM",
            typeof(DateTime?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsTimeOutFromChanged));

        /// <summary>
        /// TimeOutFrom
        /// <see cref="TimeOutFromProperty"/>
        /// </summary>
        public DateTime? TIME_OUT_FROM
        {
            get { return (DateTime?)GetValue(TimeOutFromProperty); }
            set { SetValue(TimeOutFromProperty, value); }
        }

        /// <summary>
        /// TimeOutFrom property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its TimeOutFrom.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsTimeOutFromChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("TIME_OUT_FROM");
            }
        }

        /// <summary>
        /// Required backing property for the TimeOutTo Property.
        /// </summary>
        public static readonly DependencyProperty TimeOutToProperty = DependencyProperty.Register(
            "TIME_OUT_TO",
            typeof(DateTime?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsTimeOutToChanged));

        /// <summary>
        /// TimeOutTo
        /// <see cref="TimeOutToProperty"/>
        /// </summary>
        public DateTime? TIME_OUT_TO
        {
            get { return (DateTime?)GetValue(TimeOutToProperty); }
            // Like the other window bounds, TIME_OUT_TO may be null, which leaves that side of the
            // departure window open in this view model.
            set { SetValue(TimeOutToProperty, value); }
        }

        /// <summary>
        /// TimeOutTo property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its TimeOutTo.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsTimeOutToChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("TIME_OUT_TO");
            }
        }

        /// <summary>
        /// Required backing property for the ActualTimeIn Property.
        /// </summary>
        public static readonly DependencyProperty ActualTimeInProperty = DependencyProperty.Register(
            "ACTUAL_TIME_IN",
            typeof(DateTime?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsActualTimeInChanged));

        /// <summary>
        /// ActualTimeIn
        /// <see cref="ActualTimeInProperty"/>
        /// </summary>
        public DateTime? ACTUAL_TIME_IN
        {
            // The actual arrival and departure are loaded as local time, just like the planned
            // windows. This lets them be compared directly with those windows on screen.
            get { return (DateTime?)GetValue(ActualTimeInProperty); }
            set { SetValue(ActualTimeInProperty, value); }
        }

        /// <summary>
        /// ActualTimeIn property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its ActualTimeIn.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsActualTimeInChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("ACTUAL_TIME_IN");
            }
        }

        /// <summary>
        /// Required backing property for the ActualTimeOut Property.
        /// </summary>
        public static readonly DependencyProperty ActualTimeOutProperty = DependencyProperty.Register(
            "ACTUAL_TIME_OUT",
            typeof(DateTime?),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsActualTimeOutChanged));

        /// <summary>
        /// ActualTimeOut
        /// <see cref="ActualTimeOutProperty"/>
        /// </summary>
        public DateTime? ACTUAL_TIME_OUT
        {
            get { return (DateTime?)GetValue(ActualTimeOutProperty); }
            // ACTUAL_TIME_OUT may be set while ACTUAL_TIME_IN is null. This class does not require
            // an arrival before a departure.
            set { SetValue(ActualTimeOutProperty, value); }
        }

        /// <summary>
        /// Color property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its Color.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                source.OnPropertyChanged("Color");
            }
        }

        /// <summary>
        /// ActualTimeOut property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its ActualTimeOut.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsActualTimeOutChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                // The notification uses the registered name "ACTUAL_TIME_OUT" so bindings keyed on
                // that name refresh.
                source.OnPropertyChanged("ACTUAL_TIME_OUT");
            }
        }
        

        #region Color

        /// <summary>
        /// The point's colour by when it was visited against its time windows, which the monitoring sets.
        /// </summary>
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color",
            typeof(Brush),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsColorChanged));

        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        #endregion

        #region GeoZone

        /// <summary>
        /// Required backing property for the GeoZoneId Property.
        /// </summary>
        public static readonly DependencyProperty GeoZoneIdProperty =
            DependencyProperty.Register(
                "ID_GEO_ZONE",
                typeof(int?),
                typeof(ControlPointVm),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsGeoZoneIdChanged));

        /// <summary>
        /// GeoZoneId
        /// <see cref="GeoZoneIdProperty"/>
        /// </summary>
        public int? ID_GEO_ZONE
        {
            get { return (int?)GetValue(GeoZoneIdProperty); }
            set { SetValue(GeoZoneIdProperty, value); }
        }

        /// <summary>
        /// GeoZoneId property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its GeoZoneId.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsGeoZoneIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                // Changing the zone key raises only "ID_GEO_ZONE". GEO_ZONE_NAME and Zone are not
                // updated from it in this class.
                source.OnPropertyChanged("ID_GEO_ZONE");
            }
        }

        /// <summary>
        /// Required backing property for the GeoZoneName Property.
        /// </summary>
        public static readonly DependencyProperty GeoZoneNameProperty = DependencyProperty.Register(
            "GEO_ZONE_NAME",
            typeof(string),
            typeof(ControlPointVm),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsGeoZoneNameChanged));

        /// <summary>
        /// GeoZoneName
        /// <see cref="GeoZoneNameProperty"/>
        /// </summary>
        public string GEO_ZONE_NAME
        {
            get { return (string)GetValue(GeoZoneNameProperty); }
            set { SetValue(GeoZoneNameProperty, value); }
        }

        /// <summary>
        /// GeoZoneName property changed handler.
        /// </summary>
        /// <param name="d">ControlPointVm that changed its GeoZoneName.</param>
        /// <param name="e">Event arguments.</param>
        private static void IsGeoZoneNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var source = (ControlPointVm)d;
            if (e.NewValue != e.OldValue)
            {
                // The notification name matches the registered name "GEO_ZONE_NAME", which is also
                // the CLR property name.
                source.OnPropertyChanged("GEO_ZONE_NAME");
            }
        }

        #endregion
        #endregion
    }
}
