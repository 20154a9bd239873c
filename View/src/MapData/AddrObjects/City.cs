/*
 * Immutable city record holding an index, a name and a region index, each fixed at construction
 * behind private setters.
 */
using System;

namespace MapData.AddrObjects
{
  public class City
  {
    //--- Constructor
    public City(int index, int regionIndex, string name)
    {
      Index = index;
      RegionIndex = regionIndex;
      Name = name;
    }
    
    //--- Public
    public int    Index { get; private set; }
    public string Name { get; private set; }
    public int    RegionIndex { get; private set; }
  }
}
