/*
 * Lets XAML bind an ICommand, plus an optional parameter, that runs whenever a DataGrid's selected
 * cells change. Setting either attached property fires a callback that lazily creates one
 * behaviour object per grid, keeps it in a private attached property and copies the new value onto
 * it. The behaviour subscribes to SelectedCellsChanged once, in its constructor, and calls the
 * base class's ExecuteCommand on each change.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	/// <summary>
	/// Wraps one DataGrid and forwards each SelectedCellsChanged notification to the command held
	/// by the base class.
	/// </summary>
	public class DataGridSelectedCellsChangedCommandBehaviour : CommandBehaviourBase<DataGrid> {
		public DataGridSelectedCellsChangedCommandBehaviour(DataGrid targetObject) : base(targetObject) {
			// Subscribed once per instance; because the grid stores a single instance, the command
			// fires once per change, not once per property assignment.
			targetObject.SelectedCellsChanged += OnSelectedCellsChanged;
		}

		private void OnSelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e) {
			// The event arguments are not inspected, so adding or removing cells both trigger the
			// command.
			ExecuteCommand();
		}
	}
	public static class DataGridSelectedCellsChanged {
		/// <summary>
		/// Setting the parameter alone already creates the behaviour, so XAML may set Command and
		/// CommandParameter in either order.
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(DataGridSelectedCellsChanged),
				new PropertyMetadata(OnSetCommandParameterCallback));

		public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand),
			typeof(DataGridSelectedCellsChanged), new PropertyMetadata(OnSetCommandCallback));

		/// <summary>
		/// Private slot that keeps the behaviour on its grid, so later Command or CommandParameter
		/// changes reuse it.
		/// </summary>
		private static readonly DependencyProperty ClickCommandBehaviorProperty =
			DependencyProperty.RegisterAttached("ClickCommandBehavior", typeof(DataGridSelectedCellsChangedCommandBehaviour), typeof(DataGridSelectedCellsChanged), null);

		public static ICommand GetCommand(DataGrid dataGrid) {
			return dataGrid.GetValue(CommandProperty) as ICommand;
		}

		public static object GetCommandParameter(DataGrid dataGrid) {
			return dataGrid.GetValue(CommandParameterProperty);
		}

		public static void SetCommand(DataGrid dataGrid, ICommand command) {
			dataGrid.SetValue(CommandProperty, command);
		}

		public static void SetCommandParameter(DataGrid dataGrid, object parameter) {
			dataGrid.SetValue(CommandParameterProperty, parameter);
		}

		private static DataGridSelectedCellsChangedCommandBehaviour GetOrCreateBehavior(DataGrid dataGrid) {
			var behavior = dataGrid.GetValue(ClickCommandBehaviorProperty) as DataGridSelectedCellsChangedCommandBehaviour;
			// A new behaviour is built only when none is stored; without storing it, each set
			// would add another event subscription and the command would run several times.
			if (behavior == null) {
				behavior = new DataGridSelectedCellsChangedCommandBehaviour(dataGrid);
				dataGrid.SetValue(ClickCommandBehaviorProperty, behavior);
			}

			return behavior;
		}

		private static void OnSetCommandCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var dataGrid = dependencyObject as DataGrid;
			// Setting the property on anything other than a DataGrid is ignored.
			if (dataGrid != null) {
				var behavior = GetOrCreateBehavior(dataGrid);
				// A value that is not an ICommand becomes null here.
				behavior.Command = e.NewValue as ICommand;
			}
		}

		private static void OnSetCommandParameterCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var dataGrid = dependencyObject as DataGrid;
			if (dataGrid != null) {
				var behavior = GetOrCreateBehavior(dataGrid);
				behavior.CommandParameter = e.NewValue;
			}
		}
	}
}
