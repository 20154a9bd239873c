/*
 * Collects one map level's POIs, polygons and polylines in separate data browsers and answers
 * visibility queries for them. Objects are added through AddData, then PrepareDataToWork splits
 * each browser. Queries use the bounding box last passed to SetActualRect, so it should be set
 * before GetVisibleObjects is called. The polygon and polyline queries first set the browser's
 * minimum visible thickness.
 */
using View.DataObjects;
using View.DataManagement;
using MyLib;
using System;
using System.Collections.ObjectModel;
using Data;

namespace View.Levels
{
  public class Level : ILevel
  {
    // Действительная область
    BoundingBox _actualBoundingBox;
    // Номер уровня
    readonly int _levelNumber;

    bool _allowAddingData = true;
    IDataBrowser<DataPoi> _poiDataBrowser = new DataBrowser<DataPoi>();

    IDataBrowser<DataPolygon> _polygonDataBrowser = new DataBrowser<DataPolygon>();

    IDataBrowser<DataPolyline> _polylineDataBrowser = new DataBrowser<DataPolyline>();

    /// <summary>
    /// Stays NaN until SetActualScale is called.
    /// </summary>
    double _scaleMPerMm = double.NaN;
    public Level(int levelNumber)
    {
      _levelNumber = levelNumber;
      initialize();
    }
    public void AddData(DataPoi data)
    {
      validateAddingData();
      _poiDataBrowser.AddData(data);
    }
    public void AddData(DataPolygon data)
    {
      validateAddingData();
      _polygonDataBrowser.AddData(data);
    }
    public void AddData(DataPolyline data)
    {
      validateAddingData();
      this._polylineDataBrowser.AddData(data);
    }
    public void GetVisibleObjects(out ReadOnlyCollection<DataPoi> poiData)
    {
      _poiDataBrowser.GetVisibleObjects(out poiData, _actualBoundingBox);
    }
    public void GetVisibleObjects(out ReadOnlyCollection<DataPolygon> polygons, double minVisLength)
    {
      _polygonDataBrowser.SetMinVisibleThickness(minVisLength);
      _polygonDataBrowser.GetVisibleObjects(out polygons, _actualBoundingBox);
    }
    public void GetVisibleObjects(out ReadOnlyCollection<DataPolyline> polylines, double minVisLength)
    {
      _polylineDataBrowser.SetMinVisibleThickness(minVisLength);
      _polylineDataBrowser.GetVisibleObjects(out polylines, _actualBoundingBox);
    }
    void initialize()
    {
      // Пустая реализация
    }
    public void PrepareDataToWork()
    {
      splitLevelObjects();
    }
    public void SetActualRect(BoundingBox rect)
    {
      _actualBoundingBox = rect;
    }
    public void SetActualScale(double mPerMm)
    {
      _scaleMPerMm = mPerMm;
    }
    void splitLevelObjects()
    {
      _poiDataBrowser.Split();
      _polygonDataBrowser.Split();
      _polylineDataBrowser.Split();
    }
    void validateAddingData()
    {
      if (!_allowAddingData)
        throw new AssertException("DataManagement cannot be added now!");
    }
 }//class
}
