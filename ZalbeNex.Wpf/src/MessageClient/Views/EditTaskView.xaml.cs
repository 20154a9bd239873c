/*
 * Code-behind for the task editing control. It sets up the Telerik theme, builds an
 * EditTaskViewModel as its data context and returns the parent to the task list panel when the
 * view model raises OnCloseView. It also forwards button clicks to the status-change command.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;

namespace ZalbeNex.Wpf.MessageClient.Views
{
    /// <summary>
    /// Interaction logic for EditTaskView.xaml
    /// </summary>
    public partial class EditTaskView : UserControl
    {
        public TasksViewModel ParentVm { get; set; }

        public EditTaskViewModel Vm { get; private set; }

        public EditTaskView()
        {
            // Theme setup runs before InitializeComponent, so Telerik is initialized before the
            // XAML controls are created.
            var themeName = Telerik.WinControls.ThemeResolutionService.ApplicationThemeName;
            // A theme name containing "Default" is replaced by an empty string; any other name
            // goes to Init unchanged.
            if (themeName.Contains("Default")) themeName = string.Empty;
            TelerikInitialize.Instance.Init(themeName);

            InitializeComponent();
            Vm = new EditTaskViewModel();
            DataContext = Vm;
            Vm.OnCloseView += () =>
                              {
                                  if (ParentVm != null)
                                  {
                                      ParentVm.SetPanelVisible(TasksViewModel.PanelsTypes.ListTask);
                                  }
                              };
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is the command parameter, and Execute runs without
            // a CanExecute check.
            Vm.ChangeStatusCommand.Execute(((Button)sender).DataContext);
        }
    }
}
