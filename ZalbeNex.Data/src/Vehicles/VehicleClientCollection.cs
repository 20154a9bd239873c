/*
 * A typed list of VehicleClient over CollectionBase. The indexer casts with as, so an item of
 * another type reads as null.
 */
using System.Collections;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleClientCollection : CollectionBase
    {
        public VehicleClient this[int index]
        {
            get {return List[index] as VehicleClient; }
            set { List[index] = value; }
        }

        public void Add(VehicleClient client)
        { List.Add(client); }

        public void Remove(VehicleClient client)
        { List.Remove(client); }
    }

}
