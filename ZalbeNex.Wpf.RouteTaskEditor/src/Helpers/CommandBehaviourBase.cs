using System.Windows.Input;

namespace ZalbeNex.Wpf.RouteTaskEditor.Helpers {
	/// <summary>
	/// Base of the attached command behaviours: the control it is attached to, the command and its parameter
	/// that the attached properties set, and the run of that command when the control's event fires.
	/// </summary>
	public abstract class CommandBehaviourBase<T> where T : class {
		protected CommandBehaviourBase(T targetObject) {
			TargetObject = targetObject;
		}

		public T TargetObject { get; private set; }

		public ICommand Command { get; set; }

		public object CommandParameter { get; set; }

		/// <summary>
		/// Runs the command with its parameter, when there is one and it can run.
		/// </summary>
		protected void ExecuteCommand() {
			if (Command != null && Command.CanExecute(CommandParameter)) {
				Command.Execute(CommandParameter);
			}
		}
	}
}
