/*
 * Typed list of VehicleParams used by VehicleParamsFile; Length gives the item count, the same as
 * Count.
 */
using System.Collections;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleParamsCollection : CollectionBase
    {
        public int Length
        {
            get { return List.Count; }
        }

        public void Add(VehicleParams item)
        {
            List.Add(item);
        }

        public VehicleParams this[int index]
        {
            get { return (VehicleParams)List[index]; }
            set { List[index] = value; }
        }

        public void Remove(VehicleParams vehicle)
        {
            List.Remove(vehicle);
        }
    }
}
