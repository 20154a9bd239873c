using Telerik.WinControls.UI.Docking;

namespace ZalbeNex.Data.Interfaces
{
	/// <summary>
	/// A module that also owns a dockable tool window for playback.
	/// </summary>
	public interface IRoutePlayer : IModule
	{
		/// <summary>
		/// Форма, используемая плеером
		/// </summary>
		ToolWindow PlayerForm { get; }
	}
}
