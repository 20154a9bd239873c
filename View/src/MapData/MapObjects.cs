/*
 * Keyed collections of map objects and address records, each starting empty and filled by callers.
 * InitializeAllData runs the Initialize step of each POI, polygon and polyline. GetCenterLat and
 * GetCenterLon give the midpoint of the smallest and largest POI coordinate. They switch to the
 * polygons when that result is exactly 0.0, and return 0.0 on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MapData.Objects;
using MapData.AddrObjects;

namespace MapData
{
  public class MapObjects
  {
    //--- Public
    public Dictionary<Int32, City>     Cities { get; private set; }
    public Dictionary<Int32, Country>  Countries { get; private set; }
    public Dictionary<Int32, ORG>      ORGs { get; private set; }
    public Dictionary<Int32, POI>      POIs { get; private set; }
    public Dictionary<Int32, POLYGON>  POLYGONs { get; private set; }
    public Dictionary<Int32, POLYLINE> POLYLINEs { get; private set; }
    public Dictionary<Int32, Region>   Regions { get; private set; }

    //--- Constructor ---
    public MapObjects()
    {
      POIs = new Dictionary<Int32, POI>();
      POLYGONs = new Dictionary<Int32, POLYGON>();
      POLYLINEs = new Dictionary<Int32, POLYLINE>();
      ORGs = new Dictionary<Int32, ORG>();
      Countries = new Dictionary<Int32, Country>();
      Cities = new Dictionary<Int32, City>();
      Regions = new Dictionary<Int32, Region>();
    }
    
    //--- Public
    public void InitializeAllData()
    {
      // Only POIs, polygons and polylines are initialized here; ORGs are left untouched.
      foreach(POI p in POIs.Values)
      {
        p.Initialize();
      }

      foreach(POLYGON p in POLYGONs.Values)
      {
        p.Initialize();
      }

      foreach(POLYLINE p in POLYLINEs.Values)
      {
        p.Initialize();
      }
    }
    
    public double GetCenterLat()
    {
      try
      {
        List<double> list = POIs.Select(
          (KeyValuePair<Int32, POI> poi) =>
          {
            return poi.Value.Lat;
          }).ToList();
        // Sorting puts the minimum first and the maximum last.
        list.Sort();

        double res = 0.0;
        if(list.Count > 0)
        {
          // Midpoint of the extremes: latitudes 10, 20 and 50 give 50 + (10 - 50) / 2 = 30.
          res = list.Last() + (list.First() - list.Last()) / 2;
        }
          
        // Runs when there are no POIs or their midpoint is exactly zero, e.g. latitudes -10 and
        // 10; the polygons then decide.
        if(res == 0.0)
        {
          list = POLYGONs.Select(
          (KeyValuePair<Int32, POLYGON> poly) =>
          {
            return poly.Value.Lat;
          }).ToList();
          list.Sort();
          if(list.Count > 0)
          {
            res = list.Last() + (list.First() - list.Last()) / 2;
          }
        }
        return res;
      }
      catch
      {
        // Any exception while collecting coordinates yields 0.0, the same as an empty map.
        return 0.0;
      }
    }
    
    public double GetCenterLon()
    {
      try
      {
        List<double> list = POIs.Select(
          (KeyValuePair<Int32, POI> poi) =>
          {
            return poi.Value.Lon;
          }).ToList();
        list.Sort();

        double res = 0.0;
        if(list.Count > 0)
        {
          // Same midpoint written from the minimum side: longitudes 30 and 40 give 30 + (40 - 30)
          // / 2 = 35.
          res = list.First() + (list.Last() - list.First()) / 2;
        }
          
        if(res == 0.0)
        {
          list = POLYGONs.Select(
          (KeyValuePair<Int32, POLYGON> poly) =>
          {
            return poly.Value.Lon;
          }).ToList();
          list.Sort();
          if(list.Count > 0)
          {
            res = list.First() + (list.Last() - list.First()) / 2;
          }
        }
        return res;
      }
      catch
      {
        return 0.0;
      }
    }
  }
}
