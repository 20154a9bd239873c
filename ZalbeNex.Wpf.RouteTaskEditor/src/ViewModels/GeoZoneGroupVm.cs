/*
 * Presents one GeoZoneGroup to WPF. Initialize copies the group's name and wraps each zone that
 * has a server id in a GeoZoneVm in the Zones collection. Name is a plain dependency property with
 * no change callback, while IsSelected forwards every change to OnPropertyChanged.
 */
using System.Collections.ObjectModel;
using System.Windows;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class GeoZoneGroupVm : ViewModelBase
    {
        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof (string), typeof (GeoZoneGroupVm), new PropertyMetadata(null));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof (bool), typeof (GeoZoneGroupVm), new PropertyMetadata(false,
                                                                                                                IsSelectedChangedCallback));

        private ObservableCollection<GeoZoneVm> _zones;

        /// <summary>
        /// Leaves Zones empty and GeoZoneGroup null; call Initialize afterwards to fill them.
        /// </summary>
        public GeoZoneGroupVm()
        {
            _zones = new ObservableCollection<GeoZoneVm>();
        }

        public GeoZoneGroupVm(GeoZoneGroup zoneGroup)
        {
            _zones = new ObservableCollection<GeoZoneVm>();
            Initialize(zoneGroup);
        }
        public bool IsInit { get; set; }
        /// <summary>
        /// Appends to the existing collection without clearing it, so calling Initialize twice on
        /// one instance lists each zone twice. Zones whose IdOnServer is null are skipped; for
        /// example, a group of three zones where one has no server id yields two GeoZoneVm items.
        /// </summary>
        public void Initialize(GeoZoneGroup zoneGroup)
        {
            IsInit = true;
            GeoZoneGroup = zoneGroup;
            Name = zoneGroup.Name;
            foreach (GeoZone zone in zoneGroup.GeoZones)
            {
                if (zone.IdOnServer != null)
                {
                    _zones.Add(new GeoZoneVm(zone));
                }
            }
            IsInit = false;
        }


        public GeoZoneGroup GeoZoneGroup { get; set; }
        public ObservableCollection<GeoZoneVm> Zones
        {
            get { return _zones ?? (_zones = new ObservableCollection<GeoZoneVm>()); }
        }


        public string Name
        {
            get { return (string) GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }


        public bool IsSelected
        {
            get { return (bool) GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        /// <summary>
        /// Unlike the GeoPointVm callbacks, this does not compare old and new values, relying on
        /// WPF to invoke it only when the effective value changes.
        /// </summary>
        private static void IsSelectedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = (GeoZoneGroupVm) d;
            o.OnPropertyChanged("IsSelected");
        }
    }
}
