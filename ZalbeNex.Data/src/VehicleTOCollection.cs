/*
 * Typed list of VehicleTO milestones, kept in VehicleParams and walked by Vehicle.CheckTO, built
 * on CollectionBase with typed add, remove, indexer and enumeration.
 */
using System.Collections;
using System.Collections.Generic;
using ZalbeNex.Data.Vehicles;

namespace ZalbeNex.Data
{
    [System.Serializable]
    public class VehicleTOCollection : CollectionBase, IEnumerable<VehicleTO>
    {
        public void Add(VehicleTO item)
        {
            List.Add(item); 
        }

        public VehicleTO this[int index]
        {
            get { return List[index] as VehicleTO; }
            set { List[index] = value; }
        }

        public void Remove(VehicleTO to)
        {
            List.Remove(to);
        }

        #region IEnumerable<VehicleTO> Members

        /// <summary>
        /// Hides the non-generic enumerator so foreach yields typed items.
        /// </summary>
        public new IEnumerator<VehicleTO> GetEnumerator()
        {
            foreach (var vehicleTO in List)
                yield return (VehicleTO) vehicleTO;
        }

        #endregion
    }
}
