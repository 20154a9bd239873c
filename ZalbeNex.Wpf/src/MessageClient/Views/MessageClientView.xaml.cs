using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.MessageClient.Views
{
    /// <summary>
    /// The dispatcher's message client: the tabs of its tasks, messages and users, on the one MessageClientManager,
    /// which the first view makes and connects to the message service.
    /// </summary>
    public partial class MessageClientView : UserControl
    {
        public MessageClientView()
        {
            // The tabs' view models take the manager as they are made, in InitializeComponent
            if (MessageClientManager.Instance == null)
            {
                MessageClientManager.Instance = new MessageClientManager();
                MessageClientManager.Instance.Start();
            }
            InitializeComponent();
            DataContext = MessageClientManager.Instance;
        }

        /// <summary>
        /// A column that the grid's rows are grouped by is hidden while they are, and shown again when the grouping is
        /// taken off.
        /// </summary>
        public static void ShowCollapseColumnWhenGrouping(RadGridView grid, GroupingEventAction action, string columnName)
        {
            if (grid == null)
                return;
            var column = grid.Columns[columnName];
            if (column == null)
                return;
            if (action == GroupingEventAction.Place)
                column.IsVisible = false;
            else if (action == GroupingEventAction.Remove)
                column.IsVisible = true;
        }
    }
}
