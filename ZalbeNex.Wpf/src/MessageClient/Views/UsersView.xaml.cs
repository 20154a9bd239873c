/*
 * Code-behind for the users grid control. It is built like the messages view: theme setup, then
 * XAML loading, then a UsersViewModel as the data context. Grouping events forward the grouped
 * member or column unique name to MessageClientView.ShowCollapseColumnWhenGrouping.
 * Double-clicking a row sends the row's item to the view model's SelectUserCommand.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ZalbeNex.Wpf.VehiclesDatabaseEditor.Base;
using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.MessageClient.Views
{
    /// <summary>
    /// Interaction logic for UsersView.xaml
    /// </summary>
    public partial class UsersView : UserControl
    {
        private readonly UsersViewModel _vm;

        public UsersView()
        {
            var themeName = Telerik.WinControls.ThemeResolutionService.ApplicationThemeName;
            // A theme name containing "Default" is replaced by an empty string before Init.
            if (themeName.Contains("Default")) themeName = string.Empty;
            TelerikInitialize.Instance.Init(themeName);

            InitializeComponent();
            _vm = new UsersViewModel();
            DataContext = _vm;
        }

        private void RgvTelerikGrouping(object sender, GridViewGroupingEventArgs e)
        {
            var rgv = sender as RadGridView;
            // Null descriptors and descriptor kinds other than the two checked below are ignored.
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

        private void RgvUsersMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Without a current cell and its parent row, there is no row to select.
            if (rgvUsers.CurrentCell == null) return;
            if (rgvUsers.CurrentCell.ParentRow == null) return;

            // The cast gives null for items that are not a UserViewInfoWithReport, and that null
            // is still offered to CanExecute, so the command decides whether to act on it.
            var task = rgvUsers.CurrentCell.ParentRow.Item as ZalbeNex.Data.ClientMessages.UserViewInfoWithReport;
            if (_vm.SelectUserCommand.CanExecute(task))
            {
                _vm.SelectUserCommand.Execute(task);
            }
        }
    }
}
