/*
 * Runs the behaviour's command whenever the wrapped DataGrid is double-clicked, then marks the
 * event handled.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	/// <summary>
	/// Defines the Behavoir of the command.
	/// </summary>
	public class DataGridMouseDoubleClickCommandBehaviour : CommandBehaviourBase<DataGrid> {
		public DataGridMouseDoubleClickCommandBehaviour(DataGrid targetObject) : base(targetObject) {
			targetObject.MouseDoubleClick += OnSelectionChanged;
		}

		private void OnSelectionChanged(object sender, MouseButtonEventArgs e) {
			ExecuteCommand();
			// Handled stops the routed event from reaching handlers further up the visual tree.
			e.Handled = true;
		}
	}
}
