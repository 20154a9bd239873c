/*
 * Wraps a single GeoZone for WPF binding and copies its name, color, visibility, address-search
 * flag, comments and width into view-model properties in the constructor. Most of these are
 * dependency properties whose change callbacks pass changes on to OnPropertyChanged. Width is a
 * plain field whose setter notifies directly. IsInit is set around the first four assignments so
 * the Color, IsVisible and IsAddressSearch callbacks stay quiet while loading. Values only flow in
 * from the model, since nothing in this class writes back to Zone, and zones compare by Name.
 */
using System;
using System.Windows;
using ZalbeNex.Wpf.GeoZoneEditor.Helpers;
using Scout.SystemTables.BusinessObjects;
using System.Windows.Media;
using System.ComponentModel;
using Scout.SystemTables.Enums;

namespace ZalbeNex.Wpf.GeoZoneEditor.ViewModels
{
    public class GeoZoneViewModel : ViewModelBase, IComparable<GeoZoneViewModel>
    {
        #region DependencyProperties

        /// <summary>
        /// True only during the first part of the constructor; the Color, IsVisible and
        /// IsAddressSearch callbacks return early while it is set.
        /// </summary>
        public bool IsInit { get; set; }
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool), typeof(GeoZoneViewModel),
            new UIPropertyMetadata(false, IsInEditModeChanged));

        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof (String), typeof (GeoZoneViewModel), new PropertyMetadata(""));

        /// <summary>
        /// Shares IsInEditModeChanged with IsInEditMode, so setting IsDescriptionInEditMode to
        /// false raises a notification named IsInEditMode, not IsDescriptionInEditMode.
        /// </summary>
        public static readonly DependencyProperty IsDescriptionInEditModeProperty =
            DependencyProperty.Register("IsDescriptionInEditMode", typeof(bool), typeof(GeoZoneViewModel),
                new UIPropertyMetadata(false, IsInEditModeChanged));

        public static readonly DependencyProperty NameProperty = 
            DependencyProperty.Register("Name", typeof(String), typeof(GeoZoneViewModel), new PropertyMetadata(""));

        public static readonly DependencyProperty ColorProperty = 
            DependencyProperty.Register("Color", typeof(Color), typeof(GeoZoneViewModel), 
            new UIPropertyMetadata(Colors.LightGreen, ColorChangedCallback));

        /// <summary>
        /// Unlike the group's nullable versions, zone visibility and address search are plain
        /// bools.
        /// </summary>
        public static readonly DependencyProperty VisibleProperty = 
            DependencyProperty.Register("IsVisible", typeof(Boolean), typeof(GeoZoneViewModel), new UIPropertyMetadata(true, IsVisibleChangedCallback));

        public static readonly DependencyProperty IsAddressSearchProperty =
            DependencyProperty.Register("IsAddressSearch", typeof(Boolean), typeof(GeoZoneViewModel), new UIPropertyMetadata(true, IsAddressSearchChangedCallback));

        public static readonly DependencyProperty IsThreeStateProperty =
            DependencyProperty.Register("IsThreeState", typeof(Boolean), typeof(GeoZoneViewModel));

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(Boolean), typeof(GeoZoneViewModel),
                new PropertyMetadata(false, IsSelectedChangedCallback));

        #endregion
        
        /// <summary>
        /// Starts at 10, which is also the fallback the constructor uses when the model's width is
        /// 0.
        /// </summary>
        private int _width = 10;

        #region Constructor

        /// <summary>
        /// zone must be non-null, since its members are read directly.
        /// </summary>
        public GeoZoneViewModel(GeoZone zone)
        {
            IsInit = true;
            Zone = zone;
            // Name, Color, IsVisible and IsAddressSearch are assigned while IsInit is true, so
            // none of their callbacks notify here.
            Name = zone.Name;
            Color = zone.Color;
            IsVisible = zone.Visible;
            IsAddressSearch = zone.IsAddressSearch;
            // Cleared before IsThreeState, Description and Width are set. Those have no IsInit
            // check, and the Width setter raises Width once during construction.
            IsInit = false;
            IsThreeState = false;
            Description = zone.Comments;
            // Example: a model Width of 0 yields 10 from the field initializer, while 25 stays 25;
            // negative values pass through unchanged.
            Width = zone.Width == 0 ? _width : zone.Width;
        }

        #endregion

        #region Width

        /// <summary>
        /// True only for zones whose shape is Tunnel. It is false when Zone is null or the shape is
        /// anything else.
        /// </summary>
        public bool ShowWidth
        {
            get
            {
                if (this.Zone != null)
                {
                    if (Zone.Shape != GeoZoneShapeType.Tunnel) { return false; }
                    else { return true; }
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set in the constructor and read by ShowWidth on every get. Reassigning it raises no
        /// notification from this property, so ShowWidth is not announced again.
        /// </summary>
        public GeoZone Zone { get; set; }

        #endregion

        #region Callbacks

        #region IsInEditmode

        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }

        

        private static void IsInEditModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneViewModel zone = (GeoZoneViewModel)d;

            // Only the transition to false is announced; entering edit mode raises nothing here.
            if ((bool)e.NewValue == false)
            {
                 zone.OnPropertyChanged("IsInEditMode");
            }
        }

        #endregion

        #region Description

        public String Description
        {
            get { return (String)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        #endregion

        #region IsDescriptionInEditMode

        public bool IsDescriptionInEditMode
        {
            get { return (bool)GetValue(IsDescriptionInEditModeProperty); }
            set { SetValue(IsDescriptionInEditModeProperty, value); }
        }
        #endregion

        #region Width

        /// <summary>
        /// Kept in a field rather than a dependency property. The setter raises Width on every
        /// assignment, even when the value is unchanged.
        /// </summary>
        public int Width
        {
            get { return _width; }

            set { _width = value; OnPropertyChanged("Width"); }
        }

        #endregion

        #region Name

        public String Name
        {
            get { return (String)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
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
            GeoZoneViewModel geoZone = (GeoZoneViewModel)d;
            // Suppresses the Color notification while the constructor is loading model values.
            if (geoZone.IsInit)
            {
                return;
            }
            if (e.OldValue != e.NewValue) { geoZone.OnPropertyChanged("Color"); }
        }

        #endregion

        #region Visibility

        public Boolean IsVisible
        {
            get { return (Boolean)GetValue(VisibleProperty); }
            set { SetValue(VisibleProperty, value); }
        }

        private static void IsVisibleChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneViewModel geoZone = (GeoZoneViewModel)d;

            if (geoZone.IsInit)
            {
                return;
            }

            // The visibility notification fires only after construction, and only when the
            // callback reports a change.
            if (e.OldValue != e.NewValue) 
            {
                geoZone.OnPropertyChanged("IsVisible"); 
            }
        }

        #endregion

        #region AddressSearch

        public Boolean IsAddressSearch
        {
            get { return (Boolean)GetValue(IsAddressSearchProperty); }
            set { SetValue(IsAddressSearchProperty, value); }
        }

        private static void IsAddressSearchChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneViewModel geoZone = (GeoZoneViewModel)d;

            // Same IsInit guard as Color and IsVisible, so the constructor's copy of the model
            // flag stays silent.
            if (geoZone.IsInit)
            {
                return;
            }

            if (e.OldValue != e.NewValue)
            {
                geoZone.OnPropertyChanged("IsAddressSearch");
            }
        }

        #endregion

        #region Three state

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
            set { SetValue(IsSelectedProperty, value);}
        }

        private static void IsSelectedChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GeoZoneViewModel geoZone = (GeoZoneViewModel)d;
            // Unconditional, unlike the other callbacks in this class: no IsInit check and no
            // old/new comparison.
            geoZone.OnPropertyChanged("IsSelected");
        }

        #endregion

        #endregion

        /// <summary>
        /// This explicit interface implementation can be reached only through
        /// IComparable&lt;GeoZoneViewModel&gt;. It uses culture-sensitive string comparison and
        /// throws if this Name or other is null.
        /// </summary>
        int IComparable<GeoZoneViewModel>.CompareTo(GeoZoneViewModel other)
        {
            return this.Name.CompareTo(other.Name);
        }
    }
}
