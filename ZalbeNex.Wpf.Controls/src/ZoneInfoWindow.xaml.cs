/*
 * Shows a zone's name and description in a window that closes on a mouse press in its grid or when
 * it loses activation. A flag set during closing keeps a deactivation raised mid-close from
 * calling Close again.
 */
using System;
using System.ComponentModel;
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
        private bool isClosing;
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
            if (!isClosing)
                Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            isClosing = true;
            base.OnClosing(e);
            // Closing handlers may set Cancel, so the flag stays set only if the close goes ahead.
            // A cancelled close clears it, so a later deactivation can still close the window.
            isClosing = !e.Cancel;
        }
    }
}
