/*
 * Wraps a service ROUTE record for WPF editing, mirroring its ID, description and geo points into
 * bindable properties and copying edits back into the record. The constructor builds a GeoPointVm
 * per GEO_POINT and types the points that have no geo zone. A collection-changed handler hooks
 * each added point so that its property edits are copied into its own Point.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using ZalbeNex.Mvvm.Core;
using ZalbeNex.RouteMonitorService;
using ZalbeNex.RouteMonitorService.RouteMonitorReference;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class RouteVm : ViewModelBase
    {
        /// <summary>
        /// Two-way by default, so a selection in a bound view flows back here without an explicit
        /// binding mode.
        /// </summary>
        public static readonly DependencyProperty SelectedPointProperty = DependencyProperty.Register("SelectedPoint", typeof (GeoPointVm), typeof (RouteVm), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty IdProperty = DependencyProperty.Register("ID", typeof(int?), typeof(RouteVm), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsIdChanged));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("DESCRIPTION", typeof(string), typeof(RouteVm), new FrameworkPropertyMetadata(String.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, IsDescriptionChanged));
        
        /// <summary>
        /// The ID and DESCRIPTION callbacks write into this record, so it must be set before either
        /// property is assigned.
        /// </summary>
        public ROUTE Route { get; set; }

        private ObservableCollection<GeoPointVm> _geoPoints;
        public ObservableCollection<GeoPointVm> GeoPoints
        {
            get
            { 
                // Created lazily, with the handler attached at once, so every point added later,
                // including those added by the constructor, gets hooked.
                if (_geoPoints == null)
                {
                    _geoPoints = new ObservableCollection<GeoPointVm>();
                    _geoPoints.CollectionChanged += OnGeoPointsChanged;
                }
                return _geoPoints;
            }
        }

        public GeoPointVm SelectedPoint
        {
            get { return (GeoPointVm)GetValue(SelectedPointProperty); }
            set { SetValue(SelectedPointProperty, value); }
        }

        public RouteVm(ROUTE route)
        {
            // Assigned before ID because setting ID runs IsIdChanged, which writes into vm.Route.
            Route = route;
            ID = route.ID;
            if (route.GEO_POINTS != null)
            {
                foreach (GEO_POINT gp in route.GEO_POINTS)
                {
                    var newGeoPointVm = new GeoPointVm(gp);
                    int pointsCount = route.GEO_POINTS.Length;
                    // Points with a geo zone keep the PointType GeoPointVm gave them. Free points
                    // with orders 0, 1, 2 become start, checkpoint and end. A single point with
                    // order 0 becomes start because that test comes first. A null order matches
                    // neither test and becomes a checkpoint.
                    if (newGeoPointVm.GeoZone == null)
                    {
                        if (newGeoPointVm.POINT_ORDER == 0 && newGeoPointVm.POINT_ORDER != null)
                        {
                            newGeoPointVm.PointType = RoutesEditorVm.RoutesEditorMode.SetStartMode;
                        } else if (newGeoPointVm.POINT_ORDER == pointsCount - 1)
                        {
                            newGeoPointVm.PointType = RoutesEditorVm.RoutesEditorMode.SetEndMode;
                        }
                        else 
                        {
                            newGeoPointVm.PointType = RoutesEditorVm.RoutesEditorMode.SetCheckPointMode;
                        }
                    }
                    GeoPoints.Add(newGeoPointVm);
                }
            }
            // When route.DESCRIPTION is null, IsDescriptionChanged skips the write-back.
            DESCRIPTION = route.DESCRIPTION;
        }

        public int? ID
        {
            get { return (int?) GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        private static void IsIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vm = (RouteVm)d;
            // Null values are never written back, so clearing ID leaves Route.ID at its previous
            // value.
            if (e.NewValue != null && (int?)e.NewValue != (int?)e.OldValue)
            {
                vm.OnPropertyChanged("ID");
                vm.Route.ID = (int?)e.NewValue;
            }
        }

        public string DESCRIPTION
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        private static void IsDescriptionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var vm = (RouteVm)d;
            // As with ID, a null description is not copied, so Route keeps its last non-null text.
            if (e.NewValue != null && (string)e.NewValue != (string)e.OldValue)
            {
                vm.OnPropertyChanged("DESCRIPTION");
                vm.Route.DESCRIPTION = (string) e.NewValue;
            }
        }

        #region GEO_POINTS observable collection and public methods

        void OnGeoPointsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removed points are unhooked below, so they stop updating their Point through this
            // handler.
            if (e.NewItems != null && e.NewItems.Count != 0)
            {
                foreach (GeoPointVm newItem in e.NewItems)
                {
                    newItem.PropertyChanged += GeoPointPropertyChanged;
                }
            }

            if (e.OldItems != null && e.OldItems.Count != 0)
            {
                foreach (GeoPointVm item in e.OldItems)
                {//Removed items
                    item.PropertyChanged -= GeoPointPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Copies only the property named in the event from the view model into its wrapped Point.
        /// Unknown names are ignored. ID_GEO_ZONE reads GeoZone.Id, so GeoZone must be non-null
        /// when that name is raised.
        /// </summary>
        internal void GeoPointPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var gp = (GeoPointVm)sender;
            switch (e.PropertyName)
            {
                case "DESCRIPTION":
                    gp.Point.DESCRIPTION = gp.DESCRIPTION;
                    break;
                case "LAT":
                    gp.Point.LAT = gp.LAT;
                    break;
                case "LON":
                    gp.Point.LON = gp.LON;
                    break;
                case "POINT_ORDER":
                    gp.Point.POINT_ORDER = gp.POINT_ORDER;
                    break;
                case "RADIUS":
                    gp.Point.RADIUS = gp.RADIUS;
                    break;
                case "ADDRESS":
                    gp.Point.ADDRESS = gp.ADDRESS;
                    break;
                case "ID_GEO_ZONE":
                    gp.Point.ID_GEO_ZONE = gp.GeoZone.Id;
                    break;
                default: 
                    break;
            }
        }

        public void RecalcPointsOrder()
        {
            // Numbers the points from zero in collection order on both the view model and the
            // Point. For example, after the second of four points is removed, orders 0, 2, 3
            // become 0, 1, 2.
            int pointOrder = 0;
            foreach (GeoPointVm geoPointVm in GeoPoints)
            {
                geoPointVm.POINT_ORDER = pointOrder;
                geoPointVm.Point.POINT_ORDER = pointOrder;
                pointOrder++;
            }
        }

        #endregion
    }
}
