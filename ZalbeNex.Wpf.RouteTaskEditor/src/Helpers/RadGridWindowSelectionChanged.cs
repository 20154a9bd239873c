/*
 * Lets XAML attach a command, and an optional parameter, to a Telerik RadGridView so it runs when
 * the row selection changes. Setting either attached property lazily creates a single behaviour
 * per grid, kept in a private attached property, and copies the value onto it. The behaviour hooks
 * SelectionChanged in its constructor, runs the command on each change and marks the event
 * handled.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	/// <summary>
	/// Created only by GetOrCreateBehavior, so each grid has at most one subscription.
	/// </summary>
	public class RadGridViewSelectionChangedCommandBehaviour : CommandBehaviourBase<RadGridView> {
		public RadGridViewSelectionChangedCommandBehaviour(RadGridView targetObject) : base(targetObject) {
			targetObject.SelectionChanged += OnSelectionChanged;
		}

		private void OnSelectionChanged( object sender, SelectionChangeEventArgs e) {
			ExecuteCommand();
			// Marking the event handled keeps it from reaching handlers further up the element
			// tree.
			e.Handled = true;
		}
	}
	public static class RadGridViewSelectionChanged {

		/// <summary>
		/// Assigning the parameter alone already creates the behaviour, so Command may follow
		/// later.
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(RadGridViewSelectionChanged),
				new PropertyMetadata(OnSetCommandParameterCallback));

		public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand),
			typeof(RadGridViewSelectionChanged), new PropertyMetadata(OnSetCommandCallback));

		/// <summary>
		/// Private per-grid holder for the behaviour between property changes.
		/// </summary>
		private static readonly DependencyProperty ClickCommandBehaviorProperty =
			DependencyProperty.RegisterAttached("ClickCommandBehavior", typeof(RadGridViewSelectionChangedCommandBehaviour), typeof(RadGridViewSelectionChanged), null);

		public static ICommand GetCommand(RadGridView radGridView) {
			return radGridView.GetValue(CommandProperty) as ICommand;
		}

		public static object GetCommandParameter(RadGridView radGridView) {
			return radGridView.GetValue(CommandParameterProperty);
		}

		public static void SetCommand(RadGridView radGridView, ICommand command) {
			radGridView.SetValue(CommandProperty, command);
		}

		public static void SetCommandParameter(RadGridView radGridView, object parameter) {
			radGridView.SetValue(CommandParameterProperty, parameter);
		}

		private static RadGridViewSelectionChangedCommandBehaviour GetOrCreateBehavior (RadGridView radGridView) {
			var behavior = radGridView.GetValue(ClickCommandBehaviorProperty) as RadGridViewSelectionChangedCommandBehaviour;
			// The first Command or CommandParameter set constructs and stores the behaviour; later
			// sets reuse it, so one selection change never runs the command twice.
			if ( behavior == null ) {
				behavior = new RadGridViewSelectionChangedCommandBehaviour(radGridView);
				radGridView.SetValue(ClickCommandBehaviorProperty, behavior);
			}

			return behavior;
		}

		private static void OnSetCommandCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var radGridView = dependencyObject as RadGridView;
			// Values set on elements other than a RadGridView are ignored.
			if ( radGridView != null ) {
				var behavior = GetOrCreateBehavior(radGridView);
				// A value that is not an ICommand, or null, leaves the behaviour with no command.
				behavior.Command = e.NewValue as ICommand;
			}
		}

		private static void OnSetCommandParameterCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var radGridView = dependencyObject as RadGridView;
			if ( radGridView != null ) {
				var behavior = GetOrCreateBehavior(radGridView);
				// The parameter is replaced as given, null included.
				behavior.CommandParameter = e.NewValue;
			}
		}
	}

}
