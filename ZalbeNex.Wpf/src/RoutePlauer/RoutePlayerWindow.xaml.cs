/*
 * Builds the route player window from its XAML, then gives its _ddButton element a chart image
 * path.
 */
using System.Windows;

namespace ZalbeNex.Wpf.RoutePlauer
{
    /// <summary>
    /// Interaction logic for RoutePlayerWindow.xaml
    /// </summary>
    public partial class RoutePlayerWindow : Window
    {
        public RoutePlayerWindow()
        {
            InitializeComponent();

            // Set after InitializeComponent, which loads the XAML that _ddButton belongs to.
            _ddButton.ImageSource = "../Resources/chart.png";
        }
    }
}
