/*
 * Keeps two bookmark strings in step with the map: a plane mark of the form "scale;lat;lon" and a
 * semicolon-joined list of selected object IDs. Incoming URL bookmarks go the other way:
 * Initialize subscribes to UrlBookmark.BookmarkChanged, and each new bookmark is parsed into a
 * scale, a camera position and object IDs, which are pushed to the object manager and the plane
 * controller. Initialize must run before any bookmark event can be applied, because it supplies
 * the plane controller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using MyLib.Browser;
using Data;
using View.PlaneControl;
using View.DataManagement;

namespace View.Bookmarks
{
  public class BookmarkManager
  {

    public BookmarkManager(IMapObjectManager mapObjectManager)
    {
      _mapObjectManager = mapObjectManager;
    }

    public void Initialize(IMapPlaneController mapPlaneController)
    {
      _mapPlaneController = mapPlaneController;
      UrlBookmark.BookmarkChanged += this.UrlBookmark_BookmarkChanged;
    }

    private IMapObjectManager _mapObjectManager;
    private IMapPlaneController _mapPlaneController;

    public string PlaneMark = "";

    public string SelectedObjectsMark = "";

    /// <summary>
    /// For example, scale 2 with the camera at lat 50.5 and lon 14 gives "2;50.5;14". ToString uses
    /// the current culture, so the decimal separator depends on it.
    /// </summary>
    public void UpdatePlaneMark(double scale, Data.Node camera)
    {
      var scaleS = scale.ToString();
      var latS = ((double)camera.Lat).ToString();
      var lonS = ((double)camera.Lon).ToString();

      var newPlaneMark = scaleS + ';' + latS + ';' + lonS;

      PlaneMark = newPlaneMark;

      updateBrowserBookmark();
    }

    /// <summary>
    /// IDs are joined with ';' and no leading or trailing separator, so an empty collection yields
    /// "".
    /// </summary>
    public void UpdateSelectedObjectsMark(ReadOnlyCollection<Int32> objectIds)
    {
      var newSelObjectsMark = "";
      foreach (var id in objectIds)
      {
        if (newSelObjectsMark.Length > 0)
          newSelObjectsMark += ';';

        newSelObjectsMark += id.ToString();
      }


      SelectedObjectsMark = newSelObjectsMark;

      updateBrowserBookmark();
    }


    private void updateBrowserBookmark()
    {
      var bookmark = PlaneMark;

      if (SelectedObjectsMark.Length > 0)
        bookmark += ';';

    }

    private void UrlBookmark_BookmarkChanged(object sender, BookmarkChangedArgs e)
    {
      applyUrlBookmark(e.NewBookmark);
    }

    /// <summary>
    /// The first three fields are scale, lat and lon, and any further fields are object IDs. For
    /// example, "2;50.5;14;7;9" selects objects 7 and 9. Fewer than three fields returns false
    /// without a warning. Selection is changed before the camera, so if a later call throws, the
    /// new selection stays in place.
    /// </summary>
    private bool applyUrlBookmark(String newBookmark)
    {
      var strs = newBookmark.Split(new char[] { ';' });
      if (strs.Length < 3)
        return false;

      try
      {
        double scale = double.Parse(strs[0]);
        double lat = double.Parse(strs[1]);
        double lon = double.Parse(strs[2]);

        var newSelectedObjectIds = new List<Int32>();

        for (int i = 3; i < strs.Length; i++)
          newSelectedObjectIds.Add(int.Parse(strs[i]));

        _mapObjectManager.SelectObjects(new ReadOnlyCollection<int>(newSelectedObjectIds));

        _mapPlaneController.SetCamera(new Node((Lat)lat, (Lon)lon));
        // Equal bounds pin the range to the single bookmarked scale.
        _mapPlaneController.SetLargerScaleFromRange(new Range<double>(scale, scale));
        _mapPlaneController.ApplyChanges();

        return true;

      }
      catch (Exception)
      {
        // Covers parse failures and any exception from the manager and controller calls above.
        warnInvalidBookmark(newBookmark);
        return false;
      }
    }

    private void warnInvalidBookmark(string bookmark)
    {
      MessageBox.Show("Invalid bookmark: " + bookmark);
    }
    public void ForceUpdateMap()
    {

    }

  }
}
