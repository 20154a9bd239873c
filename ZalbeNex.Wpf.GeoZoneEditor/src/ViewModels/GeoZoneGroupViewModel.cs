/*
 * Wraps a GeoZoneGroup business object for WPF binding. It exposes the group's name, color,
 * visibility and address-search flag as dependency properties and keeps one GeoZoneViewModel for
 * each contained zone in a SortedObservableCollection. Initialize copies the model's values into
 * these properties and builds the zone view models, with IsInit set for the whole run so the Color
 * callback stays quiet while loading. Each property callback passes a change on to
 * OnPropertyChanged, and the conditions differ from property to property. Groups order by Name,
 * and GeoZoneGroup keeps the source model for callers.
 */
using System;
using System.Windows;
using ZalbeNex.Wpf.GeoZoneEditor.Helpers;
using Scout.SystemTables.BusinessObjects;
using System.Windows.Media;
using Scout.SystemTables.Enums;

namespace ZalbeNex.Wpf.GeoZoneEditor.ViewModels
{
    public class GeoZoneGroupViewModel : ViewModelBase, IComparable<GeoZoneGroupViewModel>
    {
        #region DependencyProperties

        public static readonly DependencyProperty NameProperty =
            DependencyProperty.Register("Name", typeof(String), typeof(GeoZoneGroupViewModel), new PropertyMetadata(""));

        /// <summary>
        /// Registered as IsVisible with a nullable bool type and a default of true, whereas the
        /// zone view model uses a plain bool for the same name.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty =
            DependencyProperty.Register("IsVisible", typeof(Boolean?), typeof(GeoZoneGroupViewModel), new UIPropertyMetadata(true, IsVisibleChangedCallback));

        public static readonly DependencyProperty ColorProperty =
        DependencyProperty.Register("Color", typeof(Color), typeof(GeoZoneGroupViewModel),
            new UIPropertyMetadata(Colors.LightGreen, ColorChangedCallback));

        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(GeoZoneGroupViewModel), new UIPropertyMetadata(false, IsInEditModeChanged));

        /// <summary>
        /// Registers the name IsAddressSearch; the IsAddressSearch wrapper property below reads and
        /// writes through this field.
        /// </summary>
        public static readonly DependencyProperty IsAddressSerachProperty =
            DependencyProperty.Register("IsAddressSearch", typeof(Boolean?), typeof(GeoZoneGroupViewModel), new UIPropertyMetadata(true, IsAddressSearchChangedCallback));

        public static readonly DependencyProperty IsThreeStateProperty =
            DependencyProperty.Register("IsThreeState", typeof(Boolean), typeof(GeoZoneGroupViewModel));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(Boolean), typeof(GeoZoneGroupViewModel),
                new PropertyMetadata(false, IsSelectedChangedCallback));

        /// <summary>
        /// IsExpanded has no change callback, so setting it never calls OnPropertyChanged.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
            DependencyProperty.Register("IsExpanded", typeof(Boolean), typeof(GeoZoneGroupViewModel),
                new UIPropertyMetadata(false));

        #endregion

        /// <summary>
        /// Both constructors create this, so it is non-null unless the Zones setter is given null.
        /// </summary>
        private SortedObservableCollection<GeoZoneViewModel> _zones;

        #region Constructors

        /// <summary>
        /// Leaves GeoZoneGroup null and every property at its registered default until Initialize
        /// is called.
        /// </summary>
        public GeoZoneGroupViewModel()
        {
            _zones = new SortedObservableCollection<GeoZoneViewModel>();
        }

        public int CompareTo(GeoZoneGroupViewModel other)
        {
            // Orders by Name with string.CompareTo, which is culture-sensitive. A null Name on
            // this instance or a null other throws; a null other.Name sorts before any non-null
            // name.
            return this.Name.CompareTo(other.Name);
        }

        public GeoZoneGroupViewModel(GeoZoneGroup zoneGroup)
        {
            _zones = new SortedObservableCollection<GeoZoneViewModel>();
            Initialize(zoneGroup);
        }

        /// <summary>
        /// True only while Initialize runs; ColorChangedCallback checks it to skip its
        /// notification.
        /// </summary>
        public bool IsInit { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// zoneGroup must be non-null, since its Name is read right after the assignment. _zones is
        /// not cleared, so calling this again on the same instance appends a second set of zone
        /// view models.
        /// </summary>
        public void Initialize(GeoZoneGroup zoneGroup)
        {
            IsInit = true;
            GeoZoneGroup = zoneGroup;
            this.Name = zoneGroup.Name;
            this.Color = zoneGroup.Color;
            // The IsVisible and IsAddressSearch callbacks do not check IsInit, so these two
            // assignments can still raise notifications during initialization.
            this.IsVisible = zoneGroup.Visible;
            this.IsAddressSearch = zoneGroup.IsAddressSearch;
            IsThreeState = true;
            if (zoneGroup.GeoZones != null)
            {
                
                foreach (GeoZone zone in zoneGroup.GeoZones)
                {
                    // Each zone's back-reference is set to the group being loaded before the zone
                    // is wrapped.
                    zone.GeoZoneGroup = zoneGroup;
                    var geoZoneViewModel = new GeoZoneViewModel(zone);
                    
                    _zones.Add(geoZoneViewModel);
                }
                
            }
            // Cleared only at the end, with no finally block, so if a zone constructor throws,
            // IsInit stays true and later Color changes stay silent.
            IsInit = false;
        }

        #endregion
        
        #region Properties

        public GeoZoneGroup GeoZoneGroup { get; set; }

        public SortedObservableCollection<GeoZoneViewModel> Zones
        {
            // Recreates an empty collection if _zones was set to null, so the getter never returns
            // null.
            get { return _zones ?? (_zones = new SortedObservableCollection<GeoZoneViewModel>()); }

            set
            {
                _zones = value;
                OnPropertyChanged("Zones");
            }
        }

        #endregion

        #region Callbacks

        #region Name

        public String Name
        {
            get { return (String)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }

        #endregion

        #region Visibility

        public Boolean? IsVisible
        {
            get { return (Boolean?)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        private static void IsVisibleChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneGroupViewModel geoZoneGroup = (GeoZoneGroupViewModel)d;
            // Raises IsVisible whenever the callback reports a change, including changes made
            // during Initialize.
            if (e.OldValue != e.NewValue) { geoZoneGroup.OnPropertyChanged("IsVisible"); }
        }

        #endregion

        #region Color

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        private static void ColorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneGroupViewModel geoZoneGroup = (GeoZoneGroupViewModel)d;
            // Skips the notification while Initialize is copying values from the model.
            if (geoZoneGroup.IsInit)
            {
                return;
            }
            if (e.OldValue != e.NewValue) { geoZoneGroup.OnPropertyChanged("Color"); }
        }

        #endregion

        #region Width

        public bool ShowWidth
        {
            get
            {
                
                // A group never shows a width; only GeoZoneViewModel can return true for this.
                return false;
            }
        }

        #endregion
        
        #region IsInEditmode

        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }

        private static void IsInEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneGroupViewModel zone = (GeoZoneGroupViewModel)d;

            // Only the switch to false, meaning leaving edit mode, is announced; setting true
            // raises nothing from this callback.
            if ((bool)e.NewValue == false)
            {
                zone.OnPropertyChanged("IsInEditMode");
            }
        }

        #endregion

        #region AddressSearch

        public Boolean? IsAddressSearch
        {
            get { return (Boolean?)GetValue(IsAddressSerachProperty); }
            set { SetValue(IsAddressSerachProperty, value); }
        }

        private static void IsAddressSearchChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneGroupViewModel geoZoneGroup = (GeoZoneGroupViewModel)d;
            if (e.OldValue != e.NewValue) { geoZoneGroup.OnPropertyChanged("IsAddressSearch"); }
        }

        #endregion
        
        #region Three state

        /// <summary>
        /// Initialize sets this to true for every group, while each GeoZoneViewModel constructor
        /// sets it to false for zones.
        /// </summary>
        public bool IsThreeState
        {
            get { return (bool)GetValue(IsThreeStateProperty); }
            set { SetValue(IsThreeStateProperty, value); }
        }

        #endregion

        #region IsSelected

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void IsSelectedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneGroupViewModel geoZoneGroup = (GeoZoneGroupViewModel)d;
            // Raised on every callback, without the old/new comparison or the IsInit check that
            // the other callbacks use.
            geoZoneGroup.OnPropertyChanged("IsSelected");
        }

        #endregion

        #region IsExpanded

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }
        #endregion

        #endregion
    }
}
