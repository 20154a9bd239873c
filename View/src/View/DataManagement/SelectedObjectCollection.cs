/*
 * Holds the currently selected map objects, keyed by Map_Id, and reports the ID list to the
 * BookmarkManager after each add or remove. This keeps its selected-objects mark in step with the
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using View.Bookmarks;
using MyLib;
using View.Objects;

namespace View.DataManagement
{
  public class SelectedObjectCollection
  {
    public SelectedObjectCollection(BookmarkManager bookmarkManager)
    {
      _bookmarkManager = bookmarkManager;
    }

    /// <summary>
    /// Returns a fresh snapshot each call, so later changes do not affect it. The order follows
    /// dictionary enumeration.
    /// </summary>
    public ReadOnlyCollection<Int32> ObjectIds
    {
      get { return new ReadOnlyCollection<Int32>(new List<Int32>(_selectedObjects.Keys)); }
    }

    /// <summary>
    /// A duplicate Map_Id throws before anything changes, so the bookmark is not updated.
    /// </summary>
    public void Add(BaseObject obj)
    {
      if (_selectedObjects.ContainsKey(obj.Map_Id))
        throw new AssertException("Object ID = " + obj.Map_Id + " has been already added to SELECTED OBJECTS.");

      _selectedObjects.Add(obj.Map_Id, obj);

      updateBookmarks();
    }

    /// <summary>
    /// An ID that is not present throws, and the bookmark is left unchanged.
    /// </summary>
    public void Remove(BaseObject obj)
    {
      if (!_selectedObjects.ContainsKey(obj.Map_Id))
        throw new AssertException("Object ID = " + obj.Map_Id + " was not found in SELECTED OBJECTS.");

      _selectedObjects.Remove(obj.Map_Id);

      updateBookmarks();
    }

    private void updateBookmarks()
    {
      var ids = new List<Int32>(_selectedObjects.Keys);
      _bookmarkManager.UpdateSelectedObjectsMark(new ReadOnlyCollection<int>(ids));
    }

    private Dictionary<Int32, BaseObject> _selectedObjects = new Dictionary<Int32, BaseObject>();

    private BookmarkManager _bookmarkManager;
  }
}
