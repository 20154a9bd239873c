using System.Windows.Controls;
using System.Windows.Input;

namespace ZalbeNex.Wpf.RouteWizard
{
    /// <summary>
    /// The route wizard's view: the vehicle (VehicleBox, on the wizard's vehicles), the period, and the places of the
    /// route built (LocationBox, on the wizard's locations); a double-click on a place runs the wizard's double-click
    /// command on it.
    /// </summary>
    public partial class RouteWizardView : UserControl
    {
        public RouteWizardView()
        {
            InitializeComponent();
        }

        private void LocationBoxMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var vm = DataContext as RouteWizardViewModel;
            if (vm != null && vm.DoubleClickCommand != null && vm.DoubleClickCommand.CanExecute(LocationBox.SelectedItem))
            {
                vm.DoubleClickCommand.Execute(LocationBox.SelectedItem);
            }
        }
    }
}
