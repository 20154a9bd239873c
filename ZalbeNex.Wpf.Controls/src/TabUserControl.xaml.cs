/*
 * Backs an information tab. The string properties forward to the Content of named labels, the
 * constructor fills a grid with two fixed Product rows, and hyperlink clicks start a process for
 * the link target. The getters call ToString on the label content, so that content must be set
 * first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace ZalbeNex.Wpf.Controls
{
    /// <summary>
    /// Логика взаимодействия для TabUserControl.xaml
    /// </summary>
    public partial class TabUserControl
    {
        /// <summary>
        /// The getter is private and returns false whatever was set. Setting true hides
        /// tiRouteGeoPoints2 with Hidden, which keeps its layout space.
        /// </summary>
        public bool IsDemo
        {
            private get { return false; }
            set { tiRouteGeoPoints2.Visibility = value ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible; }
        }

        public string ProductName
        {
            get { return productName.Content.ToString(); }
            set { productName.Content = value; }
        }

        public string Ver
        {
            get { return ver.Content.ToString(); }
            // The setter adds a colon, so setting "v" makes the getter return "v:".
            set { ver.Content = value + ":"; }
        }

        public string Version 
        {
            get { return version.Content.ToString(); }
            set { version.Content = value; }
        }

        public string Copyright
        {
            get { return copyright.Content.ToString(); }
            set { copyright.Content = value; }
        }

        public string Tel
        {
            get { return tel.Content.ToString(); }
            set { tel.Content = value; }
        }

        public TabUserControl()
        {
            InitializeComponent();
            // The same two hard-coded entries are created on every construction. A List has no
            // change notification, so later additions would not reach the grid.
            List<Product> productList = new List<Product>() 
            {
                new Product( )
                {
                    Name = "SE",
                    Status = "active",
                    ExpirationDate = "no"
                },
                new Product( )
                {
                    Name = "SS",
                    Status = "InActive",
                    ExpirationDate = "yes"
                }
            };
            installedProductsGrid.ItemsSource = productList;
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            // Marking the event handled stops the navigation request from bubbling on to other
            // handlers.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Plain string holder for grid rows. It has no property change notification, so edits made
    /// after binding do not refresh the grid.
    /// </summary>
    public class Product
    {
        /// <summary>
        /// Gets or sets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary> 
        /// Gets or sets Status 
        /// </summary>
        public string Status { get; set; }

        /// <summary> 
        /// Gets or sets ExpirationDate
        /// </summary>
        public string ExpirationDate { get; set; }
    }
}
