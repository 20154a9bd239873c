/*
 * Represents a region inside a country, holding its cities keyed by name and a reference back to
 * its country.
 */
namespace View.AddrObjects
{
  using System;
  using System.Collections.Generic;

  public class Region
  {
    public Region(string regionName, int regionIndex, Country country)
    {
      this.Name         = regionName;
      this.Index        = regionIndex;
      this.Country      = country;
      this.CitiesByName = new Dictionary<string, City>();
    }

    public Dictionary<string, City> CitiesByName { get; private set; }
    public Country Country { get; private set; }
    public int Index { get; private set; }
    public string Name { get; private set; }

    /// <summary>
    /// Adds up each city's ObjectsSumm, which gives the total of street address objects across all
    /// cities; a region with no cities gives 0.
    /// </summary>
    public int ObjectsSumm()
    {
      int resultCount  = 0;

      foreach (City city in this.CitiesByName.Values)
      {
        resultCount += city.ObjectsSumm();
      }

      return resultCount;
    }
  }
}
