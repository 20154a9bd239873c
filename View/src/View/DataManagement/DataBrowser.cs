/*
 * Answers visibility queries for boxed objects by passing storage and spatial lookup to a
 * SplittedDataCollection. Each query sets the collection's bounding box and enumerator type,
 * enumerates the sub-lists inside that box and copies them into a new read-only list. A minimum
 * thickness set beforehand removes objects whose box is too thin on either axis.
 */
namespace View.DataManagement
{
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;

  using Data;

  using SplitTree;
  
  public class DataBrowser<DataT> : IDataBrowser<DataT> where DataT : IBoxed
  {
    public DataBrowser()
    {
      this.initialize();
    }

    public void AddData(ReadOnlyCollection<DataT> dataList)
    {
      _splittedData.AddData(dataList);
    }

    public void AddData(DataT data)
    {
      _splittedData.AddData(data);
    }

    /// <summary>
    /// The box and enumerator type are stored on the shared collection, so each query leaves them
    /// set for any later enumeration.
    /// </summary>
    private void getVisibleObjects(out ReadOnlyCollection<DataT> visibleObjects, BoundingBox actualBox)
    {
      _splittedData.MapBoundingBoxMetres = actualBox;

      _splittedData.EnumeratorType = EnumeratorType.WithinBoundingBox;

      List<DataT> visibleObjectList = new List<DataT>();

      foreach (LinkedList<DataT> subList in _splittedData)
      {
        foreach (DataT data in subList)
        {
          visibleObjectList.Add(data);
        }
      }

      visibleObjects = new ReadOnlyCollection<DataT>(visibleObjectList);
    }

    private void getVisibleObjects(out ReadOnlyCollection<DataT> visibleObjects,
                                   BoundingBox actualBox, double minThickness)
    {
      _splittedData.MapBoundingBoxMetres = actualBox;

      _splittedData.EnumeratorType = EnumeratorType.WithinBoundingBox;

      List<DataT> visibleObjectList = new List<DataT>();

      foreach (LinkedList<DataT> subList in _splittedData)
      {
        foreach (DataT data in subList)
        {
          BoundingBox objBox = data.BoundingBox;
          Vector extent = objBox.Extent;

          // For example, with minThickness 5 an object whose box is 10 by 3 is skipped because 3
          // is less than 5, while a 6 by 5 box is kept.
          if (extent.X < minThickness || data.BoundingBox.Extent.Y < minThickness)
          {
            continue;
          }

          visibleObjectList.Add(data);
        }
      }

      visibleObjects = new ReadOnlyCollection<DataT>(visibleObjectList);
    }

    public void GetVisibleObjects(out ReadOnlyCollection<DataT> visibleObjects, BoundingBox actualBox)
    {
      // The default of 0, or any negative value, skips the thickness check entirely.
      if (_minVisibleThickness > 0)
      {
        this.getVisibleObjects(out visibleObjects, actualBox, _minVisibleThickness);
      }
      else
      {
        this.getVisibleObjects(out visibleObjects, actualBox);
      }
    }

    private void initialize()
    {
      _splittedData = new SplittedDataCollection<DataT>();
    }

    public void SetMinVisibleThickness(double thickness)
    {
      _minVisibleThickness = thickness;
    }

    public void Split()
    {
      _splittedData.Split();
    }
    
    double _minVisibleThickness;

    SplittedDataCollection<DataT> _splittedData;
  }
}
