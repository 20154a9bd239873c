/*
 * Wraps an image and a busy-content element behind three dependency properties. Each property has
 * a change callback that copies the new value straight onto the matching named element, so
 * bindings on this control reach the inner image source and the content size. The named elements
 * come from InitializeComponent, so the callbacks rely on it having run before any value changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ZalbeNex.Wpf.Controls.ScoutBusyIndicator
{
    public partial class ScoutIndicatorComponent
    {
        /// <summary>
        /// Defaults to null; the callback runs only when the value changes, so until it is set the
        /// image keeps whatever source its markup gives it.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof (ImageSource), typeof (ScoutIndicatorComponent),
                                        new PropertyMetadata(DefaultValueChanged));


        /// <summary>
        /// Defaults to 0.0, and WPF skips the callback when a set leaves the value unchanged, so
        /// assigning 0 first never shrinks BusyContent and its markup height stays.
        /// </summary>
        public static readonly DependencyProperty BusyContentHeightProperty
            = DependencyProperty.Register("BusyContentHeight", typeof (double), typeof (ScoutIndicatorComponent),
                                          new PropertyMetadata(BusyContentHeightPropertyChanged));

        public static readonly DependencyProperty BusyContentWidthProperty
            = DependencyProperty.Register("BusyContentWidth", typeof (double), typeof (ScoutIndicatorComponent),
                                          new PropertyMetadata(BusyContentWidthPropertyChanged));

        public ScoutIndicatorComponent()
        {
            InitializeComponent();
        }

        private static void DefaultValueChanged(DependencyObject dependencyObject,
                                                DependencyPropertyChangedEventArgs
                                                    dependencyPropertyChangedEventArgs)
        {
            // The property is registered on this type, so the instance here is a
            // ScoutIndicatorComponent; the new value is read back through the property instead of
            // the event arguments, which carry the same value.
            var scoutIndicatorComponent = (ScoutIndicatorComponent) dependencyObject;
            scoutIndicatorComponent.img.Source = scoutIndicatorComponent.ImageSource;
        }

        public ImageSource ImageSource
        {
            get { return (ImageSource) GetValue(ImageSourceProperty); }
            set { SetValue(ImageSourceProperty, value); }
        }

        private static void BusyContentHeightPropertyChanged(DependencyObject dependencyObject,
                                                             DependencyPropertyChangedEventArgs
                                                                 dependencyPropertyChangedEventArgs)
        {
            var scoutIndicatorComponent = (ScoutIndicatorComponent) dependencyObject;
            scoutIndicatorComponent.BusyContent.Height = scoutIndicatorComponent.BusyContentHeight;
        }

        public double BusyContentHeight
        {
            get { return (double) GetValue(BusyContentHeightProperty); }
            set { SetValue(BusyContentHeightProperty, value); }
        }

        private static void BusyContentWidthPropertyChanged(DependencyObject dependencyObject,
                                                            DependencyPropertyChangedEventArgs
                                                                dependencyPropertyChangedEventArgs)
        {
            var scoutIndicatorComponent = (ScoutIndicatorComponent) dependencyObject;
            scoutIndicatorComponent.BusyContent.Width = scoutIndicatorComponent.BusyContentWidth;
        }

        public double BusyContentWidth
        {
            get { return (double) GetValue(BusyContentWidthProperty); }
            set { SetValue(BusyContentWidthProperty, value); }
        }
    }
}
