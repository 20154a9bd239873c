/*
 * Wraps one GeoZone for WPF lists and for the geo point editor. The constructor copies the zone's
 * Name, copies its IdOnServer into Id, and keeps the entity in Zone. Id and IsSelected raise
 * OnPropertyChanged through their callbacks; Name has none, so changes to it reach bindings only
 * through the dependency property system.
 */
using System.Windows;
using ZalbeNex.Database.DAO.Entities;
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.Wpf.RouteTaskEditor.ViewModels
{
    public class GeoZoneVm : ViewModelBase
    {
        /// <summary>
        /// Binds two-way by default and starts null. The constructor fills it from the zone's
        /// IdOnServer, so a zone without a server id keeps null.
        /// </summary>
        public static readonly DependencyProperty IdProperty =
            DependencyProperty.Register("ID", typeof (int?), typeof (GeoZoneVm), new FrameworkPropertyMetadata((object) null,
                                                                   FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                                                   IsIdChanged));

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof (string), typeof (GeoZoneVm), new PropertyMetadata(null));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof (bool), typeof (GeoZoneVm), new PropertyMetadata(false,
                                                                                                              IsSelectedChangedCallback));
        public bool IsInit { get; set; }
        public GeoZoneVm(GeoZone zone)
        {
            // IsInit is true only while the constructor copies values, and false once it returns.
            IsInit = true;
            Zone = zone;
            Name = zone.Name;
            // Id takes the zone's IdOnServer, the same value GeoPointVm compares with ID_GEO_ZONE
            // when choosing a zone.
            Id = zone.IdOnServer;
            IsInit = false;
        }


        public GeoZone Zone { get; set; }

        public int? Id
        {
            get { return (int?) GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }

        private static void IsIdChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = (GeoZoneVm) d;

            if (e.NewValue != e.OldValue)
            {
                o.OnPropertyChanged("ID");
            }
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
        /// IsSelected is registered with PropertyMetadata, not BindsTwoWayByDefault, so a binding
        /// that should write selection back needs Mode=TwoWay. Each change that reaches here is
        /// forwarded as "IsSelected".
        /// </summary>
        private static void IsSelectedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var o = (GeoZoneVm) d;
            o.OnPropertyChanged("IsSelected");
        }
    }
}
