using System.Collections.Generic;
using MapData.Objects;

namespace MapData.ObjectData
{
  public class DataPOLYGON: AData, Data.IBoxed
  {
    /// <summary>
    /// Back reference to the POLYGON that owns this geometry.
    /// </summary>
    POLYGON _owner;
    
    //--- Constructor
    public DataPOLYGON(List<Data.Node> nodes, POLYGON owner)
      : base(nodes)
    {
      _owner = owner;
    }
  }
}
