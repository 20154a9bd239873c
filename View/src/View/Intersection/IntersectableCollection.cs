/*
 * Holds screen rectangles keyed by integer id so labels can reserve space and check for overlaps;
 * TryAdd reserves a rectangle only when it overlaps none already held.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MyLib;

namespace View.Intersection
{
  public class IntersectableCollection
  {
    private Dictionary<int, Rect> _rectCollection = new Dictionary<int, Rect>();
    public void Add(int id, Rect newRect)
    {
      if (_rectCollection.ContainsKey(id))
        throw new AssertException("Rect id = " + id + " has been added already!");
      _rectCollection.Add(id, newRect);
    }
    public void Clear()
    {
      _rectCollection.Clear();
    }
    public bool Intersect(Rect newRect)
    {
      if (newRect.Width == 0 || newRect.Height == 0)
        throw new AssertException("Empty Rect?");
      foreach (var rect in _rectCollection.Values)
      {
        var rect2 = rect;
        // Rect.Intersect changes the copy to Rect.Empty when there is no overlap. Rects that only
        // share an edge leave a zero-size but non-empty rect, so they count as intersecting.
        rect2.Intersect(newRect);
        if (!rect2.IsEmpty)
          return true;
      }
      return false;
    }
    public void Remove(int id)
    {
      _rectCollection.Remove(id);
    }
    public bool TryAdd(int id, Rect newRect)
    {
      if (!Intersect(newRect))
      {
        Add(id, newRect);
        return true;
      }
      return false;
    }
    public List<Rect> CopyOf_Rects
    {
      get
      {
        return new List<Rect>(_rectCollection.Values);
      }
    }
  }
}
