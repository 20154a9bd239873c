using System.Windows.Controls;

using Microsoft.Win32;

namespace MyLib.Browser
{
	/// <summary>
	/// Announces a new bookmark of the page's address; BookmarkManager applies it to the map.
	/// </summary>
	public class UrlBookmark
	{
		public static event System.EventHandler<BookmarkChangedArgs> BookmarkChanged;
    }
}
