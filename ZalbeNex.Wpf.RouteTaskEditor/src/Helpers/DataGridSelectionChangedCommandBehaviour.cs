/*
 * Hooks a DataGrid's SelectionChanged event so that each selection change runs the command held by
 * the base behaviour.
 */
using System.Windows.Controls;
using DataGrid = System.Windows.Controls.DataGrid;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers
{
    public class DataGridSelectionChangedCommandBehaviour : CommandBehaviourBase<DataGrid>
    {
        public DataGridSelectionChangedCommandBehaviour(DataGrid targetObject)
            : base(targetObject)
        {
            targetObject.SelectionChanged += OnSelectionChanged;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ExecuteCommand();

            // Marks the routed event handled so elements further up the tree do not also react to
            // this selection change.
            e.Handled = true;
        }
    }
}
