/*
 * Base for object geometry: keeps the node list and builds Borders from it once in the
 * constructor, while callers assign BoundingBox themselves.
 */
using System.Collections.Generic;

namespace MapData.ObjectData
{
  public abstract class AData: Data.IBoxed
  {
    protected Data.Borders     _borders;
    private   List<Data.Node>  _nodes;
    
    //--- Constructor ---
    public AData(List<Data.Node> nodes)
    {
      _nodes = nodes;
      Borders = new Data.Borders(nodes);
    }
    
    //--- Public
    public Data.Borders     Borders { get; private set; }
    public Data.BoundingBox BoundingBox { get; set; }
    public List<Data.Node>  Nodes
    {
      get
      {
        return _nodes;
      }
    }
  }
}
