/*
 * Code-behind for a user control that creates an AddTaskViewModel as its data context. When the
 * view model raises OnCloseView, it asks the parent tasks view model, if one is set, to show the
 * task list panel again.
 */
using System.Windows;
using System.Windows.Controls;
using ZalbeNex.Data.ClientMessages;

namespace ZalbeNex.Wpf.MessageClient.Views
{
    /// <summary>
    /// Interaction logic for AddTaskView.xaml
    /// </summary>
    public partial class AddTaskView : UserControl
    {
        private readonly AddTaskViewModel _vm;

        /// <summary>
        /// This is set from outside after construction; while it is null, closing the view leaves
        /// the panels unchanged.
        /// </summary>
        public TasksViewModel ParentVm { get; set; }

        public AddTaskView()
        {
            InitializeComponent();
            _vm = new AddTaskViewModel();

            DataContext = _vm;
            _vm.OnCloseView += () =>
                               {
                                  if (ParentVm != null)
                                  {
                                      ParentVm.SetPanelVisible(TasksViewModel.PanelsTypes.ListTask);
                                  }
                               };
        }
    }
}
