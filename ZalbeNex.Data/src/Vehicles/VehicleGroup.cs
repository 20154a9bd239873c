/*
 * Groups vehicles by group name. VehicleGroup pairs a name, which defaults to a resource string,
 * with a VehicleCollection. VehicleGroupCollection holds the groups and looks them up by index or
 * name, and FromList builds it from a flat vehicle list.
 */
using System.Collections;
using System.Collections.Generic;
using ZalbeNex.Data.Properties;

namespace ZalbeNex.Data.Vehicles
{

    public class VehicleGroup
    {
        public string Name = Resources.VehicleGroup_Name_General;

        public VehicleCollection Vehicles = new VehicleCollection();

        public VehicleGroup()
        {}

        public VehicleGroup(string name)
        {
            Name = name;
        }
    }

    public class VehicleGroupCollection : CollectionBase, IEnumerable<VehicleGroup>
    {
        public void Add(VehicleGroup group)
        { List.Add(group); }
        
        public VehicleGroup this[int index]
        {
            get { return List[index] as VehicleGroup; }
            set { List[index] = value; }
        }

        /// <summary>
        /// A linear, case-sensitive search that returns the first group with exactly that name, or
        /// null when none matches.
        /// </summary>
        public VehicleGroup this[string name]
        {
            get 
			{ 
				VehicleGroup group = null;
				for (var i = 0; i < Count; i ++)
				{
					if (this[i].Name == name)
					{
						group = this[i];
						break;
					}
				}
				return group; 
			}
        }

        public IEnumerator<VehicleGroup> GetEnumerator()
        {
            foreach (VehicleGroup g in List)
            {
                yield return g;
            }
        }

        /// <summary>
        /// Groups appear in the order each name is first seen, and vehicles keep list order inside
        /// them. Vehicles A in g1, B in g2 and C in g1 give g1 {A, C} and then g2 {B}.
        /// </summary>
        public static VehicleGroupCollection FromList(List<Vehicle> vehicles)
        {
            VehicleGroupCollection groups = new VehicleGroupCollection();

            for (int i = 0; i < vehicles.Count; i++)
            {
                Vehicle vehicle = vehicles[i];
                VehicleGroup group = groups[vehicle.GroupName];
                if (group == null)
                {
                    group = new VehicleGroup(vehicle.GroupName);
                    groups.Add(group);
                }
                group.Vehicles.Add(vehicle);
            }

            return groups;
        }
    }
}
