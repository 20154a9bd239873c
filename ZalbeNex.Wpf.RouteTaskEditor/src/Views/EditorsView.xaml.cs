/*
 * Creates its own EditorsVm and sets it as DataContext after InitializeComponent, so the view's
 * XAML bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;
using ZalbeNex.RouteMonitorService;
using ZalbeNex.Wpf.RouteTaskEditor.ViewModels;

namespace ZalbeNex.Wpf.RouteTaskEditor.Views
{
    /// <summary>
    /// Interaction logic for EditorsView.xaml
    /// </summary>
    public partial class EditorsView
    {
        private readonly EditorsVm _vm;

        public EditorsView()
        {
            InitializeComponent();
            _vm = new EditorsVm();
            DataContext = _vm;
        }
    }
}
