/*
 * POI geometry data that adds only a stored reference to the owning POI.
 */
using System.Collections.Generic;
using MapData.Objects;

namespace MapData.ObjectData
{
  public class DataPOI: AData, Data.IBoxed
  {
    POI _owner;
    
    //--- Constructor
    public DataPOI(List<Data.Node> nodes, POI owner)
      : base(nodes)
    {
      _owner = owner;
    }
  }
}
