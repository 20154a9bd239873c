/*
 * Hosts a busy indicator whose text and busy flag are plain dependency properties, and resizes
 * itself to a fixed 160 by 100 area or to nothing as its visibility handler reports.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalbeNex.Wpf.Controls.ScoutBusyIndicator
{
    public partial class CircularScoutBusy
    {
        public static readonly DependencyProperty BusyTextProperty =
            DependencyProperty.Register("BusyText", typeof (string), typeof (CircularScoutBusy));

        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof (bool), typeof (CircularScoutBusy));

        public CircularScoutBusy()
        {
            InitializeComponent();
        }

        public string BusyText
        {
            get { return (string) GetValue(BusyTextProperty); }
            set { SetValue(BusyTextProperty, value); }
        }

        public bool IsBusy
        {
            get { return (bool) GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        private void UIElement_OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A sender that is not a Grid, or a Grid whose Visibility is Hidden or Collapsed,
            // falls through to zero size so the control takes no layout space.
            var grid = sender as Grid;
            if (grid != null && grid.Visibility == Visibility.Visible)
            {
                Width = 160;
                Height = 100;
                return;
            }
            Width = 0;
            Height = 0;
        }
    }
}
