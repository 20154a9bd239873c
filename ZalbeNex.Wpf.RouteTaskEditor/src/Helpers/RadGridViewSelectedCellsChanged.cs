/*
 * Lets XAML attach a command, and an optional parameter, to a Telerik RadGridView so that it runs
 * whenever the grid's selected cells change. The first time either attached property is set on a
 * grid, a behaviour object is created, subscribed to SelectedCellsChanged and stored in a private
 * attached property. Later sets reuse that stored object and only update its Command or
 * CommandParameter. Each cell-selection change then calls the base class's ExecuteCommand.
 */
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	/// <summary>
	/// One instance per RadGridView, created only through GetOrCreateBehavior below.
	/// </summary>
	public class RadGridViewSelectedCellsChangedCommandBehaviour : CommandBehaviourBase<RadGridView> {
		public RadGridViewSelectedCellsChangedCommandBehaviour(RadGridView targetObject) : base(targetObject) {
			// Subscribing in the constructor ties the event hookup to object creation, so reusing
			// the stored instance avoids duplicate calls.
			targetObject.SelectedCellsChanged += OnSelectedCellsChanged;
		}

		private void OnSelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs gridViewSelectedCellsChangedEventArgs) {
			// The cell-change arguments are ignored; any added or removed cell triggers the
			// command.
			ExecuteCommand();
		}
	}
	public static class RadGridViewSelectedCellsChanged {
		/// <summary>
		/// Setting this first still creates the behaviour, so attribute order in XAML does not
		/// matter.
		/// </summary>
		public static readonly DependencyProperty CommandParameterProperty =
			DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(RadGridViewSelectedCellsChanged),
				new PropertyMetadata(OnSetCommandParameterCallback));

		public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand),
			typeof(RadGridViewSelectedCellsChanged), new PropertyMetadata(OnSetCommandCallback));

		/// <summary>
		/// Private storage that binds the behaviour's lifetime to its grid and keeps one per grid.
		/// </summary>
		private static readonly DependencyProperty ClickCommandBehaviorProperty =
			DependencyProperty.RegisterAttached("ClickCommandBehavior", typeof(RadGridViewSelectedCellsChangedCommandBehaviour), typeof(RadGridViewSelectedCellsChanged), null);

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

		private static RadGridViewSelectedCellsChangedCommandBehaviour GetOrCreateBehavior(RadGridView radGridView) {
			var behavior = radGridView.GetValue(ClickCommandBehaviorProperty) as RadGridViewSelectedCellsChangedCommandBehaviour;
			// Without this check every property change would subscribe a fresh behaviour and run
			// the command repeatedly.
			if (behavior == null) {
				behavior = new RadGridViewSelectedCellsChangedCommandBehaviour(radGridView);
				radGridView.SetValue(ClickCommandBehaviorProperty, behavior);
			}

			return behavior;
		}

		private static void OnSetCommandCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var radGridView = dependencyObject as RadGridView;
			// Attaching to a non-RadGridView does nothing.
			if (radGridView != null) {
				var behavior = GetOrCreateBehavior(radGridView);
				// A non-command value becomes null through the as cast.
				behavior.Command = e.NewValue as ICommand;
			}
		}

		private static void OnSetCommandParameterCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e) {
			var radGridView = dependencyObject as RadGridView;
			if (radGridView != null) {
				var behavior = GetOrCreateBehavior(radGridView);
				// Stored unchanged, null included, for use when the command next runs.
				behavior.CommandParameter = e.NewValue;
			}
		}
	}
}
