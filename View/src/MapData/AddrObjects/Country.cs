/*
 * Immutable country record of an index and a name, both set only by the constructor.
 */
using System;

namespace MapData.AddrObjects
{
  public class Country
  {
    //--- Constructor
    public Country(int index, string name)
    {
      Index = index;
      Name = name;
    }
    
    //--- Public
    public int    Index { get; private set; }
    public string Name { get; private set; }
  }
}
