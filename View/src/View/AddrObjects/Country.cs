/*
 * Holds the top of the address hierarchy: a country's name, its index and its regions keyed by
 * region name. The dictionary is created once, and its contents are filled from outside.
 */
namespace View.AddrObjects
{
  using System;
  using System.Collections.Generic;

  public class Country
  {
    public Country(string countryName, int countryIndex)
    {
      this.Name           = countryName;
      this.Index          = countryIndex;
      this.RegionsByName  = new Dictionary<string, Region>();
    }

    public int Index { get; private set; }
    public string Name { get; private set; }
    public Dictionary<string, Region> RegionsByName { get; private set; }
  }
}
