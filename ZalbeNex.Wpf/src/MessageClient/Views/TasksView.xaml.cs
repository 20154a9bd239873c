/*
 * A WPF user control hosts a Telerik task grid and wires it to a view model that the control
 * creates itself. The constructor initializes the Telerik theme and sets the data context. It then
 * hands the grid's filter descriptors and its "MainReceiver" column to the view model, and shares
 * the view model with the add and show child views. A property-changed handler keeps the show
 * view's task in step with the current task. Grid events forward double-clicks, grouping changes
 * and header check-box actions to view model commands or static helpers.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.WinControls;

using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;


namespace ZalbeNex.Wpf.MessageClient.Views 
{
    /// <summary>
    /// Interaction logic for TasksView.xaml
    /// </summary>
    public partial class TasksView : UserControl 
    {
        #region ViewModel
    
     
        private readonly TasksViewModel _vm;

        #endregion    
        

        #region Constructors


        public TasksView () 
		{
            string theme = ThemeResolutionService.ApplicationThemeName;
            // A theme whose name contains "Default" is passed to the Telerik initializer as an
            // empty string.
            if (theme.Contains("Default"))
            {
                theme = string.Empty;
            }
            TelerikInitialize.Instance.Init(theme);
            _vm = new TasksViewModel();
            DataContext = _vm;
            InitializeComponent();

            // These steps read named elements created by InitializeComponent, so they must come
            // after it; before that call those fields are still null.
            _vm.TasksFilterDescriptors = rgvTasks.FilterDescriptors;
            _vm.TasksMainReceiverColumn = rgvTasks.Columns["MainReceiver"] as GridViewDataColumn;

            myAddTaskView.ParentVm = _vm;
            myShowTaskView.ParentVm = _vm;
            // This seeds the show view once. Later changes arrive through VmPropertyChanged, which
            // is subscribed only after this line.
            myShowTaskView.Vm.Task = _vm.CurrentTask;
            _vm.PropertyChanged += VmPropertyChanged;
		}

        void VmPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "CurrentTask":
                    myShowTaskView.Vm.Task = _vm.CurrentTask;
                    break;
            }
        }

        void RgvTasksMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (_vm != null && _vm.ShowTaskCommand != null && _vm.ShowTaskCommand.CanExecute(null))
            {
                _vm.ShowTaskCommand.Execute(null);
            }
        }

        
        private void RgvTelerikGrouping(object sender, GridViewGroupingEventArgs e)
        {
            var rgv = sender as RadGridView;
            if (e.GroupDescriptor == null || rgv == null)
            {
                return;
            }
            // A plain group descriptor names its member directly, while a column descriptor
            // supplies its column's unique name instead; any other descriptor type is ignored.
            if (e.GroupDescriptor is GroupDescriptor)
            {
                MessageClientView.ShowCollapseColumnWhenGrouping(rgv, e.Action, ((GroupDescriptor)e.GroupDescriptor).Member);
            }
            else if (e.GroupDescriptor is ColumnGroupDescriptor)
            {
                MessageClientView.ShowCollapseColumnWhenGrouping(rgv, e.Action, ((ColumnGroupDescriptor) e.GroupDescriptor).Column.UniqueName);
            }
        }

        #endregion

        #region CheckBox Header Actions
        private void CheckAllChecked(object sender, RoutedEventArgs e)
        {
            // The grid's current item filter is the command parameter for both the CanExecute
            // check and the execution.
            if (_vm.SetAllCheckedCommand.CanExecute(rgvTasks.Items.Filter))
            {
                _vm.SetAllCheckedCommand.Execute(rgvTasks.Items.Filter);
            }
        }

        private void CheckAllUnchecked(object sender, RoutedEventArgs e)
        {
            if (_vm.SetAllUncheckedCommand.CanExecute(null))
            {
                _vm.SetAllUncheckedCommand.Execute(null);
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking a single box both refresh the map in the same way, passing
            // null.
            WorkWithMap.UpdateVisibleObjects(null);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            WorkWithMap.UpdateVisibleObjects(null);
        }
        #endregion
    }
}
