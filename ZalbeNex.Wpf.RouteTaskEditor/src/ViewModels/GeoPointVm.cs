/*
 * Presents one GEO_POINT entity to WPF bindings. The constructor copies the entity's fields into
 * dependency properties of the same names, then looks up the point's geo zone in
 * GeoZoneGroupsDs.Model and wraps the match in a GeoZoneVm. Every dependency property binds
 * two-way by default and has a static callback that raises OnPropertyChanged with the property's
 * name, so both WPF bindings and PropertyChanged listeners see each change. IsInit is true only
 * while the constructor loads values. The entity itself stays in Point, and nothing in this class
 * copies edited values back to it.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ZalbeNex.Wpf.RouteTaskEditor.Models;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    /// <summary>
    /// Each bound field follows one pattern: a registered DependencyProperty, a CLR wrapper calling
    /// GetValue and SetValue, and a static change callback. Adding a field means adding all three
    /// and using the same name string in each.
    /// </summary>
    public class GeoPointVm : ViewModelBase
    {
        /// <summary>
        /// The registered name "ID" matches both the CLR wrapper and the string passed to
        /// OnPropertyChanged. BindsTwoWayByDefault lets a binding write edits back without setting
        /// Mode explicitly. The null default remains until the constructor copies the entity's ID.
        /// </summary>
        public static readonly DependencyProperty IdProperty =
            DependencyProperty.Register("ID", typeof (int?), typeof (GeoPointVm), new FrameworkPropertyMetadata((object) null,
                                                              FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                              IsIdChanged));



        public static readonly DependencyProperty RouteProperty =
            DependencyProperty.Register("ROUTE", typeof (ROUTE), typeof (GeoPointVm), new FrameworkPropertyMetadata((object) null,
                                                                     FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                     IsRouteChanged));



        // Using a DependencyProperty as the backing store for DESCRIPTION.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("DESCRIPTION", typeof (string), typeof (GeoPointVm), new FrameworkPropertyMetadata(string.Empty,
                                                                       FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsDescriptionChanged));

        // Using a DependencyProperty as the backing store for LAT.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LatProperty =
            DependencyProperty.Register("LAT", typeof (double?), typeof (GeoPointVm), new FrameworkPropertyMetadata(null,
                                                                  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsLatChanged));

        // Using a DependencyProperty as the backing store for LON.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty LonProperty =
            DependencyProperty.Register("LON", typeof (double?), typeof (GeoPointVm), new FrameworkPropertyMetadata(null,
                                                                  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsLonChanged));

        // Using a DependencyProperty as the backing store for RADIUS.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register("RADIUS", typeof (double?), typeof (GeoPointVm), new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsRadiusChanged));

        // Using a DependencyProperty as the backing store for POINT_ORDER.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty PointOrderProperty =
            DependencyProperty.Register("POINT_ORDER", typeof (int?), typeof (GeoPointVm), new FrameworkPropertyMetadata(null,
                                                                         FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsPointOrderChanged));

        // Using a DependencyProperty as the backing store for BRANCH_ID.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty BranchIdProperty =
            DependencyProperty.Register("BRANCH_ID", typeof (int?), typeof (GeoPointVm), new FrameworkPropertyMetadata(null,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsBranchIdChanged));

        // Using a DependencyProperty as the backing store for CONTRACTOR_ID.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty ContractorIdProperty =
            DependencyProperty.Register("CONTRACTOR_ID", typeof (int?), typeof (GeoPointVm), new FrameworkPropertyMetadata(null,
                                                                           FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsContractorIdChanged));

        // Using a DependencyProperty as the backing store for ADDRESS.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty AddressProperty =
            DependencyProperty.Register("ADDRESS", typeof (string), typeof (GeoPointVm), new FrameworkPropertyMetadata(string.Empty,
                                                                      FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsAddressChanged));

        // Using a DependencyProperty as the backing store for IS_PRECISE.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty IsPreciseProperty =
            DependencyProperty.Register("IS_PRECISE", typeof (bool), typeof (GeoPointVm), new FrameworkPropertyMetadata(false,
                                                                       FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsPreciseChanged));

        /// <summary>
        /// Unlike the other properties, this holds a view model rather than an entity value. The
        /// constructor sets it only when ID_GEO_ZONE is non-null and a matching zone is found;
        /// otherwise it stays null.
        /// </summary>
        public static readonly DependencyProperty GeoZoneProperty =
            DependencyProperty.Register("GeoZone", typeof (GeoZoneVm), typeof (GeoPointVm), new FrameworkPropertyMetadata((object) null,
                                                                       FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsGeoZoneChanged));

        private ObservableCollection<ROUTE_POINT> _routePoints;

        public GeoPointVm(GEO_POINT point)
        {
            // The flag is raised before any property is assigned, so the change callbacks fired by
            // the copying below run while IsInit reads true. If point is null, reading point.ID
            // throws and the flag is left true.
            IsInit = true;
            // Keeps the entity itself. The properties below hold their own values, so assigning
            // them later does not change the fields of Point.
            Point = point;
            ID = point.ID;

            // Each assignment that differs from the registered default fires that property's
            // callback and a PropertyChanged notification. For example, LAT = 55.7 replaces the
            // null default and raises "LAT", while a null LAT leaves the value unchanged and
            // raises nothing.
            ROUTE = point.ROUTE;
            DESCRIPTION = point.DESCRIPTION;
            LAT = point.LAT;
            LON = point.LON;
            RADIUS = point.RADIUS;
            POINT_ORDER = point.POINT_ORDER;
            BRANCH_ID = point.BRANCH_ID;
            CONTRACTOR_ID = point.CONTRACTOR_ID;
            ADDRESS = point.ADDRESS;

            // A null ID_GEO_ZONE skips the search entirely and leaves GeoZone null.
            if (point.ID_GEO_ZONE != null)
            {
                // Groups whose IdOnServer is 0 are skipped, so their zones are never matched even
                // if a zone's id equals ID_GEO_ZONE.
                foreach (
                    var zoneGroup in
                        GeoZoneGroupsDs.Model.Where(zoneGroup1 => zoneGroup1.IdOnServer != 0))
                {
                    // Every match creates a new GeoZoneVm and overwrites the previous one, so
                    // among duplicates the last match in group and zone order wins. For example,
                    // with ID_GEO_ZONE 7 found first in group B and then in group C, GeoZone ends
                    // up wrapping C's zone.
                    foreach (GeoZone zone in zoneGroup.GeoZones.Where(zone1 => zone1.IdOnServer == point.ID_GEO_ZONE))
                    {
                        GeoZone = new GeoZoneVm(zone);
                    }
                }
            }
            IsInit = false;
        }
        /// <summary>
        /// Public and settable, so code outside the class can change it too. Within this class only
        /// the constructor sets it, to true at the start and false at the end.
        /// </summary>
        public bool IsInit { get; set; }

        public RoutesEditorVm.RoutesEditorMode PointType { get; set; }
        public GEO_POINT Point { get; set; }
        public ObservableCollection<ROUTE_POINT> RoutePoints
        {
            // Created on first read, so the getter never returns null and later reads return the
            // same instance. It starts empty and is not filled from Point here.
            get { return _routePoints ?? (_routePoints = new ObservableCollection<ROUTE_POINT>()); }
        }


        public int? ID
        {
            get { return (int?) GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        /// <summary>
        /// WPF calls this only after the effective value of IdProperty has changed, passing the
        /// owning object as d. Because old and new values arrive boxed as object, the != test
        /// compares references before the change is forwarded to OnPropertyChanged.
        /// </summary>
        private static void IsIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("ID");
            }
        }


        public ROUTE ROUTE
        {
            get { return (ROUTE) GetValue(RouteProperty); }
            set { SetValue(RouteProperty, value); }
        }

        /// <summary>
        /// Same pattern as IsIdChanged. The string passed on must stay equal to the registered
        /// name, or listeners watching PropertyChanged for "ROUTE" will not be notified.
        /// </summary>
        private static void IsRouteChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("ROUTE");
            }
        }

        public string DESCRIPTION
        {
            get { return (string) GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        private static void IsDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("DESCRIPTION");
            }
        }

        /// <summary>
        /// LAT and LON are nullable, so an entity without a value keeps null here rather than 0.
        /// </summary>
        public double? LAT
        {
            get { return (double?) GetValue(LatProperty); }
            set { SetValue(LatProperty, value); }
        }

        private static void IsLatChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("LAT");
            }
        }

        public double? LON
        {
            get { return (double?) GetValue(LonProperty); }
            set { SetValue(LonProperty, value); }
        }

        private static void IsLonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("LON");
            }
        }

        public double? RADIUS
        {
            get { return (double?) GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        private static void IsRadiusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("RADIUS");
            }
        }

        public int? POINT_ORDER
        {
            get { return (int?) GetValue(PointOrderProperty); }
            set { SetValue(PointOrderProperty, value); }
        }

        private static void IsPointOrderChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("POINT_ORDER");
            }
        }

        public int? BRANCH_ID
        {
            get { return (int?) GetValue(BranchIdProperty); }
            set { SetValue(BranchIdProperty, value); }
        }

        private static void IsBranchIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("BRANCH_ID");
            }
        }

        public int? CONTRACTOR_ID
        {
            get { return (int?) GetValue(ContractorIdProperty); }
            set { SetValue(ContractorIdProperty, value); }
        }

        private static void IsContractorIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("CONTRACTOR_ID");
            }
        }

        public string ADDRESS
        {
            get { return (string) GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        private static void IsAddressChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("ADDRESS");
            }
        }

        /// <summary>
        /// The constructor does not copy this from the entity, so it keeps its false default until
        /// something assigns it.
        /// </summary>
        public bool IS_PRECISE
        {
            get { return (bool) GetValue(IsPreciseProperty); }
            set { SetValue(IsPreciseProperty, value); }
        }

        private static void IsPreciseChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("IS_PRECISE");
            }
        }


        public GeoZoneVm GeoZone
        {
            get { return (GeoZoneVm) GetValue(GeoZoneProperty); }
            set { SetValue(GeoZoneProperty, value); }
        }

        /// <summary>
        /// Raises "GeoZone", the name the property was registered with, whenever another zone view
        /// model or null replaces the current one.
        /// </summary>
        private static void IsGeoZoneChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var obj = (GeoPointVm) d;

            if (e.NewValue != e.OldValue)
            {
                obj.OnPropertyChanged("GeoZone");
            }
        }
    }
}
