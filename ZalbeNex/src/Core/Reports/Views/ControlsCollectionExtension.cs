using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalbeNex.Core.Reports.Views
{
	/// <summary>
	/// Расширения для набора контролов.
	/// </summary>
	internal static class ControlsCollectionExtension
	{
		/// <summary>
		/// Включает или выключает все контролы набора.
		/// </summary>
		internal static void SetEnabled( this IEnumerable<Control> controls, bool enabled )
		{
			// A null sequence and null entries are skipped without throwing.
			if( controls == null )
				return;
			foreach( var control in controls )
			{
				if( control != null )
					control.Enabled = enabled;
			}
		}
	}
}
