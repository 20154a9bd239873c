using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// Interaction logic for ZoneInfoWindow.xaml
    /// </summary>
    public partial class ZoneInfoWindow : Window
    {
        public string ZoneName
        {
            set
            {
                zoneName.Content = value;
            }
        }

        public string ZoneDescription
        {
            set
            {
                zoneDescription.Text = value;
            }
        }

        public ZoneInfoWindow()
        {
            InitializeComponent();
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            Close();
        }
    }
}
