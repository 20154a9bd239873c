using System.Windows.Controls;

using Microsoft.Win32;

namespace MyLib.Browser
{
	/// <summary>
	/// Has no members.
	/// </summary>
	public class UrlBookmark
	{
    }
}
