/*
 * Represents a street, the lowest level of the address hierarchy, with a reference back to its
 * city, its address objects and its polyline objects.
 */
using View.Objects;

namespace View.AddrObjects
{
  using System.Collections.Generic;

  public class Street
  {
    public Street(string streetName, City city)
    {
      this.StreetName   = streetName;
      this.City         = city;
      this.AddrObjects = new List<BaseObject>();
      this.StreetPolylines = new List<PolylineObject>();
    }

    public List<BaseObject> AddrObjects { get; private set; }
    public City City { get; private set; }
    public string StreetName { get; private set; }
    public List<PolylineObject> StreetPolylines { get; private set; }
  }
}
