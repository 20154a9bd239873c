/*
 * Shows a time, speed and mileage readout as a WPF control. CurrentDateTime, CurrentSpeed and
 * CurrentMileage are dependency properties whose change callbacks write formatted text straight
 * into the named text elements. The caption and color properties have no callbacks and reach the
 * screen only through bindings. IsSpeedDouble picks the speed format that CurrentSpeedChanged
 * reads, so it has to be set before the speed value it should apply to.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// Логика взаимодействия для RouteIndicatorBarControl.xaml
    /// </summary>
    public partial class RouteIndicatorBarControl
    {
        /// <summary>
        /// Chooses between "0.#" and "0" for speed, so 42.56 becomes "42.6 км/ч" or "43 км/ч".
        /// Changing it does not redraw the speed already shown; it affects only the next changed
        /// CurrentSpeed.
        /// </summary>
        public bool IsSpeedDouble
        {
            get
            {
                return _isSpeedDouble;
            }

            set
            {
                _isSpeedDouble = value;
                _speedFormat = _isSpeedDouble ? "0.#" : "0";
            }
        }

        public RouteIndicatorBarControl()
        {
            InitializeComponent();

            // Points bindings without an explicit source at this control's own properties. Setting
            // DataContext here also stops the parent's DataContext from being inherited.
            DataContext = this;
        }

        #region Color Property
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// Defaults to blue and has no change callback, so a new color shows only where markup
        /// binds to it.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty =
            DependencyProperty.Register("TextColor", typeof(Color),
                typeof(RouteIndicatorBarControl), new UIPropertyMetadata(Colors.Blue));
        #endregion

        #region CurrentDateTimeLabel Property
        public string CurrentDateTimeLabel
        {
            get { return (string)GetValue(CurrentDateTimeLabelProperty); }
            set { SetValue(CurrentDateTimeLabelProperty, value); }
        }

        /// <summary>
        /// The caption defaults are Russian: "Время:" (time), "Скорость:" (speed) and "Пробег:"
        /// (mileage).
        /// </summary>
        public static readonly DependencyProperty CurrentDateTimeLabelProperty =
            DependencyProperty.Register("CurrentDateTimeLabel", typeof(string), typeof(RouteIndicatorBarControl),
            new UIPropertyMetadata("Время:"));
        #endregion
        
        #region CurrentSpeedLabel Property
        public string CurrentSpeedLabel
        {
            get { return (string)GetValue(CurrentSpeedLabelProperty); }
            set { SetValue(CurrentSpeedLabelProperty, value); }
        }

        public static readonly DependencyProperty CurrentSpeedLabelProperty =
            DependencyProperty.Register("CurrentSpeedLabel", typeof(string), typeof(RouteIndicatorBarControl),
            new UIPropertyMetadata("Скорость:"));
        #endregion

        #region CurrentMileageLabel Property
        public string CurrentMileageLabel
        {
            get { return (string)GetValue(CurrentMileageLabelProperty); }
            set { SetValue(CurrentMileageLabelProperty, value); }
        }

        public static readonly DependencyProperty CurrentMileageLabelProperty =
            DependencyProperty.Register("CurrentMileageLabel", typeof(string), typeof(RouteIndicatorBarControl),
            new UIPropertyMetadata("Пробег:"));
        #endregion

        #region CurrentDateTime Property
        public DateTime CurrentDateTime
        {
            get { return (DateTime)GetValue(CurrentDateTimeProperty); }
            set { SetValue(CurrentDateTimeProperty, value); }
        }

        /// <summary>
        /// The callbacks here and for speed and mileage run only when the value actually changes.
        /// While CurrentDateTime stays at DateTime.MinValue, the text element keeps its markup
        /// content.
        /// </summary>
        public static readonly DependencyProperty CurrentDateTimeProperty =
            DependencyProperty.Register("CurrentDateTime", typeof(DateTime), typeof(RouteIndicatorBarControl),
            new FrameworkPropertyMetadata(DateTime.MinValue, CurrentDateTimeChanged));

        private static void CurrentDateTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (RouteIndicatorBarControl)d;
            // Plain ToString uses the current culture's general date and time pattern.
            control._currentDateTime.Text = ((DateTime)e.NewValue).ToString();
        }
        #endregion
        
        #region CurrentSpeed Property
        public double CurrentSpeed
        {
            get { return (double)GetValue(CurrentSpeedProperty); }
            set { SetValue(CurrentSpeedProperty, value); }
        }

        public static readonly DependencyProperty CurrentSpeedProperty =
            DependencyProperty.Register("CurrentSpeed", typeof(double), typeof(RouteIndicatorBarControl),
            new FrameworkPropertyMetadata(0.0, CurrentSpeedChanged));

        /// <summary>
        /// Starts as "0" to match _isSpeedDouble being false, and only the IsSpeedDouble setter
        /// keeps the two in step.
        /// </summary>
        private string _speedFormat = "0";

        private bool _isSpeedDouble;

        private static void CurrentSpeedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (RouteIndicatorBarControl)d;

            // The unit is appended to the format string, where the space and the letters are
            // literal text. With "0.#", 12.34 gives "12.3 км/ч", using the current culture's
            // decimal separator.
            control._currentSpeed.Text = ((double)e.NewValue).ToString(control._speedFormat + " км/ч");
        }
        #endregion
        
        #region CurrentMileage Property
        public double CurrentMileage
        {
            get { return (double)GetValue(CurrentMileageProperty); }
            set { SetValue(CurrentMileageProperty, value); }
        }

        public static readonly DependencyProperty CurrentMileageProperty =
            DependencyProperty.Register("CurrentMileage", typeof(double), typeof(RouteIndicatorBarControl),
            new FrameworkPropertyMetadata(0.0, CurrentMileageChanged));

        private static void CurrentMileageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (RouteIndicatorBarControl)d;

            // Mileage always uses one optional decimal, independent of IsSpeedDouble: 1234.56
            // gives "1234.6 км" and 80.0 gives "80 км".
            control._currentMileage.Text = ((double)e.NewValue).ToString("0.# км");
        }


        #endregion
    }
}
