/*
 * Code-behind for the messages grid control. The constructor sets up the Telerik theme, loads the
 * XAML and then sets a MessagesViewModel as the data context. Grouping events pass the grouped
 * member or column unique name to MessageClientView.ShowCollapseColumnWhenGrouping.
 * Double-clicking a row hands its message info to the view model, the check-all handlers run view
 * model commands behind a CanExecute check, and each checkbox toggle calls
 * WorkWithMap.UpdateVisibleObjects with null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalbeNex.Data.ClientMessages;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ZalbeNex.Wpf.MessageClient.Views
{
    /// <summary>
    /// Interaction logic for MessagesView.xaml
    /// </summary>
    public partial class MessagesView : UserControl
    {
        private readonly MessagesViewModel _vm;

        public MessagesView()
        {
            var themeName = Telerik.WinControls.ThemeResolutionService.ApplicationThemeName;
            if (themeName.Contains("Default")) themeName = string.Empty;
            TelerikInitialize.Instance.Init(themeName);

            InitializeComponent();

            _vm = new MessagesViewModel();
            DataContext = _vm;
        }

        private void RgvTelerikGrouping(object sender, GridViewGroupingEventArgs e)
        {
            // rgv is null when the sender is not a RadGridView, and it is passed on as it is.
            var rgv = sender as RadGridView;
            // Two descriptor kinds are handled: a data GroupDescriptor is identified by its
            // Member, and a ColumnGroupDescriptor by its column's UniqueName. Any other kind, or a
            // null descriptor, does nothing.
            if (e.GroupDescriptor != null)
            {
                if (e.GroupDescriptor is Telerik.Windows.Data.GroupDescriptor)
                {
                    MessageClientView.ShowCollapseColumnWhenGrouping(rgv, e.Action, ((Telerik.Windows.Data.GroupDescriptor)e.GroupDescriptor).Member);
                }
                else if (e.GroupDescriptor is Telerik.Windows.Controls.GridView.ColumnGroupDescriptor)
                {
                    MessageClientView.ShowCollapseColumnWhenGrouping(rgv, e.Action, ((Telerik.Windows.Controls.GridView.ColumnGroupDescriptor)e.GroupDescriptor).Column.UniqueName);
                }
            }
        }

        private void RgvMessagesMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The current cell and its parent row must both exist, or the double-click is ignored.
            if (rgvMessages.CurrentCell == null) return;
            if (rgvMessages.CurrentCell.ParentRow == null) return;

            // Rows whose item is not a MessageViewInfoWhithTask are skipped, and only the wrapped
            // MessageInfo reaches CheckMessage.
            var messageViewInfoWhithTask = rgvMessages.CurrentCell.ParentRow.Item as MessageViewInfoWhithTask;
            if (messageViewInfoWhithTask != null)
            {
                _vm.CheckMessage(messageViewInfoWhithTask.MessageInfo);
            }
        }

        private void CheckAllChecked(object sender, RoutedEventArgs e)
        {
            // The grid's current Items.Filter is passed as the parameter to both CanExecute and
            // Execute.
            if (_vm.SetAllCheckedCommand.CanExecute(rgvMessages.Items.Filter))
            {
                _vm.SetAllCheckedCommand.Execute(rgvMessages.Items.Filter);
            }
        }

        private void CheckAllUnchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking all takes no parameter, so null is passed to both calls.
            if (_vm.SetAllUncheckedCommand.CanExecute(null))
            {
                _vm.SetAllUncheckedCommand.Execute(null);
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking make the same call with a null argument.
            WorkWithMap.UpdateVisibleObjects(null);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            WorkWithMap.UpdateVisibleObjects(null);
        }
    }
}
