/*
 * Immutable region record holding its own index, a country index and a name, each set only by the
 * constructor.
 */
using System;

namespace MapData.AddrObjects
{
  public class Region
  {
    //--- Constructor
    public Region(int index, int countryIndex, string name)
    {
      Index = index;
      CountryIndex = countryIndex;
      Name = name;
    }

    //--- Public
    public int    CountryIndex { get; private set; }
    public int    Index { get; private set; }
    public string Name { get; private set; }
  }
}
