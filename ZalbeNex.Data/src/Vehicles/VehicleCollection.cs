/*
 * Builds vehicles from database rows, links them to terminals, and finds them by id, GosNumber,
 * RegNumber or terminal. LoadVehicles turns each row into a Vehicle through CreateVehicle, which
 * resolves the group name and adds it. SetTerminals must follow, since it sets each vehicle's
 * Terminal and each terminal's Vehicle and then raises Initialized. Only the full LoadVehicles
 * publishes the collection as Instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Scout.Common.DeepCopy;
using ZalbeNex.Data.Helpers;
using ZalbeNex.Data.Properties;
using ZalbeNex.Data.Terminals;

namespace ZalbeNex.Data.Vehicles
{
    public class VehicleCollection : CollectionBase, IEnumerable<Vehicle>, ICopyable
    {
        #region delegregate
        public delegate void VehiclesInit();
        /// <summary>
        /// Raised at the end of every SetTerminals call, whether or not any terminal was linked.
        /// </summary>
        public event VehiclesInit Initialized;
        #endregion

        public static string GroupAllName { get { return Resources.GroupAll; } }

        /// <summary>
        /// The vehicles that the program loaded from its database last.
        /// </summary>
        public static VehicleCollection Instance { get; private set; }

        public Vehicle this[int index]
        {
            get { return (Vehicle)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// A vehicle whose GosNumber is already listed is ignored, so the first one stays; a null
        /// item throws when GosNumber is read.
        /// </summary>
        public void Add(Vehicle item)
        {
            if (FindByNomer(item.GosNumber) < 0)
            {
                List.Add(item);
            }
        }

        /// <summary>
        /// Adds the vehicle even when its GosNumber is listed already.
        /// </summary>
        public void AddWithoutCheck(Vehicle item)
        {
            List.Add(item);
        }

        public void Remove(Vehicle vehicle)
        {
            List.Remove(vehicle);
        }

        public Vehicle GetById(int id)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Id == id)
                {
                    return this[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Index of the first vehicle with this GosNumber, or -1.
        /// </summary>
        public int FindByNomer(string nomer)
        {
            int res = -1;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].GosNumber == nomer)
                {
                    res = i;
                    break;
                }
            }

            return res;
        }

        public Vehicle FindByRegNomer(string regNumber)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].RegNumber == regNumber)
                {
                    return this[i];
                }
            }

            return null;
        }

        #region ICopyable Members

        /// <summary>
        /// Returns the first vehicle whose Terminal equals the given one by ==, or null.
        /// </summary>
        public Vehicle FindByTerminal(Terminal terminal)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Terminal == terminal)
                {
                    return this[i];
                }
            }

            return null;
        }


        public void LoadVehicles(Interfaces.IDatabaseManager databaseManager)
        {
            // Instance is set before reading, so it already points here while rows are being
            // added.
            Instance = this;
            var groups = databaseManager.Groups;

            foreach (var v in databaseManager.Vehicles)
            {
                CreateVehicle(v, groups);
            }
        }

        public void LoadVehicles(Interfaces.IDatabaseManager databaseManager, int max)
        {
            // Takes at most max rows from the start of the list; a max of zero or below adds none.
            // This overload leaves Instance unchanged.
            int count = System.Math.Min(max, databaseManager.Vehicles.Count);
            var groups = databaseManager.Groups;

            for (int i = 0; i < count; i++)
            {
                var v = databaseManager.Vehicles[i];
                CreateVehicle(v, groups);
            }
        }

        public Vehicle CreateVehicle(Database.DAO.Entities.Vehicle v, List<Database.DAO.Entities.Group> groups)
        {
            // A null UnitId is stored as 0.
            int unitId = v.UnitId ?? 0;
            var item = new Vehicle
            {
                AddingSummerKfuel = v.FuelAddSummer,
                AddingWinterKfuel = v.FuelAddWinter,
                GosNumber = v.GosNumber,
                Id = v.Id,
                IdlingSummerKfuel = v.FuelIdleSummer,
                IdlingWinterKfuel = v.FuelIdleWinter,
                Kfuel_summer = v.FuelMoveSummer,
                Kfuel_winter = v.FuelMoveWinter,
                RegNumber = v.RegNumber,
                TerminalId = v.TerminalId,
                UnitId = unitId,
                WorkingSummerKfuel = v.FuelWorkSummer,
                WorkingWinterKfuel = v.FuelWorkWinter
            };

            // The flag stays true unless a group with GroupId is found; no GroupId, or an id
            // missing from groups, gives the undefined group name.
            bool hasGroup = true;

            if (v.GroupId.HasValue)
            {
                var g = groups.Where(gr => gr.Id == v.GroupId).FirstOrDefault();
                if (g != null)
                {
                    item.GroupName = g.Name;
                    hasGroup = false;
                }
            }

            if (hasGroup)
                item.GroupName = Resources.GroupUndefined;

            // The item is returned even when Add skipped it for a repeated GosNumber, so the
            // caller may hold a vehicle that is not in the collection.
            Add(item);
            return item;
        }

        public void SetTerminals(TerminalCollection terminals)
        {
            foreach (var v in this)
            {
                // Matched on TerminalId; a vehicle whose id matches no terminal keeps its current
                // Terminal.
                var t = terminals.GetById(v.TerminalId);
                if (t != null)
                {
                    v.Terminal = t;
                    t.Vehicle = v;
                }
            }

            if (Initialized != null)
                Initialized();
        }

        /// <summary>
        /// Same test as FindByNomer, returning the vehicle instead of its index.
        /// </summary>
        public Vehicle GetByGosNo(string gosNo)
        {
            for (int i = 0; i < Count; i++)
            {
                if (this[i].GosNumber == gosNo)
                {
                    return this[i];
                }
            }

            return null;
        }

        #endregion

        public IEnumerator<Vehicle> GetEnumerator()
        {
            foreach (var v in List)
                yield return (Vehicle)v;
        }
    }
}
