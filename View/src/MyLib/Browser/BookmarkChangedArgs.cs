/*
 * Event data for UrlBookmark.BookmarkChanged, carrying the new bookmark string.
 */
using System;

namespace MyLib.Browser
{
	public class BookmarkChangedArgs : EventArgs
	{
		public string NewBookmark;
	}
}
