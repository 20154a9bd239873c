/*
 * Attached Command and CommandParameter properties for a DataGrid, backed by a
 * DataGridSelectionChangedCommandBehaviour. Setting either value creates that behaviour once per
 * grid, stores it in a private attached property and hands it the new value. The behaviour itself
 * decides when the command runs.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	public static class DataGridSelectionChanged {

		/// <summary>
		/// Its change callback also creates the behaviour, so the parameter may be assigned before
		/// the command.
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(DataGridSelectionChanged),
				new PropertyMetadata(OnSetCommandParameterCallback));

		public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand),
			typeof(DataGridSelectionChanged), new PropertyMetadata(OnSetCommandCallback));

		/// <summary>
		/// Private per-grid slot that holds the behaviour between property changes.
		/// </summary>
		private static readonly DependencyProperty ClickCommandBehaviorProperty =
			DependencyProperty.RegisterAttached("ClickCommandBehavior", typeof(DataGridSelectionChangedCommandBehaviour), typeof(DataGridSelectionChanged), null);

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

		private static DataGridSelectionChangedCommandBehaviour GetOrCreateBehavior (DataGrid dataGrid) {
			var behavior = dataGrid.GetValue(ClickCommandBehaviorProperty) as DataGridSelectionChangedCommandBehaviour;
			// Only the first Command or CommandParameter set on a grid constructs a behaviour;
			// later sets find it here and reuse it.
			if ( behavior == null ) {
				behavior = new DataGridSelectionChangedCommandBehaviour(dataGrid);
				dataGrid.SetValue(ClickCommandBehaviorProperty, behavior);
			}

			return behavior;
		}

		private static void OnSetCommandCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var dataGrid = dependencyObject as DataGrid;
			// Values set on elements other than a DataGrid are dropped.
			if ( dataGrid != null ) {
				var behavior = GetOrCreateBehavior(dataGrid);
				// Anything that is not an ICommand, including null, clears the command.
				behavior.Command = e.NewValue as ICommand;
			}
		}

		private static void OnSetCommandParameterCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var dataGrid = dependencyObject as DataGrid;
			if ( dataGrid != null ) {
				var behavior = GetOrCreateBehavior(dataGrid);
				// The new parameter replaces the old one even when it is null.
				behavior.CommandParameter = e.NewValue;
			}
		}
	}

}
