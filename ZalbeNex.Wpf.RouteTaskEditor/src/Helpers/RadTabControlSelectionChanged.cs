/*
 * Lets XAML bind a command, and an optional parameter, that runs when a Telerik RadTabControl
 * changes its selected tab. Setting either attached property triggers a callback that creates one
 * behaviour per tab control, stores it in a private attached property and copies the value onto
 * it. The behaviour subscribes to SelectionChanged in its constructor, runs the base class's
 * ExecuteCommand on each change and marks the event handled.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	/// <summary>
	/// Defines the behavior of the command.
	/// </summary>
	public static class RadTabControlSelectionChanged {

		/// <summary>
		/// Its callback also creates the behaviour, so Command and CommandParameter may be set in
		/// either order.
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(RadTabControlSelectionChanged),
				new PropertyMetadata(OnSetCommandParameterCallback));

		public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand),
			typeof(RadTabControlSelectionChanged), new PropertyMetadata(OnSetCommandCallback));

		/// <summary>
		/// Private slot that keeps the single behaviour on its tab control.
		/// </summary>
		private static readonly DependencyProperty ClickCommandBehaviorProperty =
			DependencyProperty.RegisterAttached("ClickCommandBehavior", typeof(RadTabControlSelectionChangedCommandBehaviour), typeof(RadTabControlSelectionChanged), null);

		public static ICommand GetCommand(RadTabControl tabControl) {
			return tabControl.GetValue(CommandProperty) as ICommand;
		}

		public static object GetCommandParameter(RadTabControl tabControl) {
			return tabControl.GetValue(CommandParameterProperty);
		}

		public static void SetCommand(RadTabControl tabControl, ICommand command) {
			tabControl.SetValue(CommandProperty, command);
		}

		public static void SetCommandParameter(RadTabControl tabControl, object parameter) {
			tabControl.SetValue(CommandParameterProperty, parameter);
		}

		private static RadTabControlSelectionChangedCommandBehaviour GetOrCreateBehavior (RadTabControl tabControl) {
			var behavior = tabControl.GetValue(ClickCommandBehaviorProperty) as RadTabControlSelectionChangedCommandBehaviour;

			// A behaviour is built only when none is stored yet; otherwise each property change
			// would add another SelectionChanged subscription.
			if ( behavior == null ) {
				behavior = new RadTabControlSelectionChangedCommandBehaviour(tabControl);
				tabControl.SetValue(ClickCommandBehaviorProperty, behavior);
			}

			return behavior;
		}

		private static void OnSetCommandCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var tabControl = dependencyObject as RadTabControl;

			// Setting the property on anything other than a RadTabControl does nothing.
			if ( tabControl != null ) {
				var behavior = GetOrCreateBehavior(tabControl);
				// A value that is not an ICommand becomes null.
				behavior.Command = e.NewValue as ICommand;
			}
		}

		private static void OnSetCommandParameterCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var tabControl = dependencyObject as RadTabControl;

			if ( tabControl != null ) {
				var behavior = GetOrCreateBehavior(tabControl);
				// The parameter is stored as given, null included.
				behavior.CommandParameter = e.NewValue;
			}
		}
	}

	/// <summary>
	/// Instances are created only through GetOrCreateBehavior above, one per tab control.
	/// </summary>
	public class RadTabControlSelectionChangedCommandBehaviour : CommandBehaviourBase<RadTabControl> {
		public RadTabControlSelectionChangedCommandBehaviour(RadTabControl targetObject) : base(targetObject) {
			// The handler is attached once, when the behaviour is built.
			targetObject.SelectionChanged += OnSelectionChanged;
		}

		private void OnSelectionChanged( object sender, RoutedEventArgs routedEventArgs) {
			ExecuteCommand();
			// Handled stops the selection event from travelling on to handlers further up the
			// tree.
			routedEventArgs.Handled = true;
		}
	}

}
