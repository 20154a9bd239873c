/*
 * Represents a city in the country, region, city and street address hierarchy. It keeps its
 * streets keyed by name, a list of named objects and its own rubricator, and it can count the
 * address objects held by its streets.
 */
using View.Objects;

namespace View.AddrObjects
{
  using System;
  using System.Collections.Generic;

  using View.Rubrication;

  public class City
  {
    public City(string cityName, int cityIndex, Region region)
    {
      this.Name         = cityName;
      this.Index        = cityIndex;
      this.Region       = region;
      this.StreetsByName = new Dictionary<string, Street>();
      this.NamedObjects = new List<BaseObject>();
      this.Rubricator   = new Rubricator();
    }

    public int Index { get; private set; }
    public string Name { get; private set; }
    public List<BaseObject> NamedObjects { get; private set; }
    public Region Region { get; private set; }
    public Rubricator Rubricator { get; private set; }
    public Dictionary<string, Street> StreetsByName { get; private set; }

    /// <summary>
    /// Counts only each street's AddrObjects; NamedObjects is left out, and a city with no streets
    /// gives 0.
    /// </summary>
    public int ObjectsSumm()
    {
      int resultCount  = 0;

      foreach (Street street in this.StreetsByName.Values)
      {
        resultCount += street.AddrObjects.Count;
      }

      return resultCount;
    }
  }
}
