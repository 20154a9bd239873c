using System.Collections.Generic;
using MapData.Objects;

namespace MapData.ObjectData
{
  public class DataPOLYLINE: AData, Data.IBoxed
  {
    /// <summary>
    /// Back reference to the POLYLINE that owns this geometry.
    /// </summary>
    POLYLINE _owner;
    
    //--- Constructor
    public DataPOLYLINE(List<Data.Node> nodes, POLYLINE owner)
      : base(nodes)
    {
      _owner = owner;
    }
  }
}
