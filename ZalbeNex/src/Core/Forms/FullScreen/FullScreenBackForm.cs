using System.Windows.Forms;

namespace ZalbeNex.Core.Forms.FullScreen
{
	/// <summary>
	/// The window that FullScreen closes behind the form when full screen ends.
	/// </summary>
	public class FullScreenBackForm : Form
	{
	}
}
