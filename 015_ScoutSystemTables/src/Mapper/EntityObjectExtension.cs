using System;
using System.Data.Objects.DataClasses;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.Mapper
{
    /// <summary>
    /// Reads keys from any mapped entity without knowing its concrete type, for example for generic
    /// history or sync code. A new entity type must be added to both methods here, or calls on it
    /// throw.
    /// </summary>
    public static class EntityObjectExtension
    {
        /// <summary>
        /// Returns the numeric primary key. GeoPoints exposes it as lower-case id. Any entity type
        /// not listed throws.
        /// </summary>
        public static Int64 GetId(this EntityObject entityObject)
        {
            if (entityObject is Scout.SystemTables.DAL.Drivers)
                return ((Scout.SystemTables.DAL.Drivers)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.Functionalities)
                return ((Scout.SystemTables.DAL.Functionalities)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.Messages)
                return ((Scout.SystemTables.DAL.Messages)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.Tasks)
                return ((Scout.SystemTables.DAL.Tasks)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.TaskCheckPoints)
                return ((Scout.SystemTables.DAL.TaskCheckPoints)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.TaskControlAreas)
                return ((Scout.SystemTables.DAL.TaskControlAreas)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.Vehicles)
                return ((Scout.SystemTables.DAL.Vehicles)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.WayBills)
                return ((Scout.SystemTables.DAL.WayBills)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.WayBillFactPoints)
                return ((Scout.SystemTables.DAL.WayBillFactPoints)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.GeoZones)
                return ((Scout.SystemTables.DAL.GeoZones)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.GeoZoneGroups)
                return ((Scout.SystemTables.DAL.GeoZoneGroups)entityObject).Id;
            if (entityObject is Scout.SystemTables.DAL.GeoPoints)
                return ((Scout.SystemTables.DAL.GeoPoints)entityObject).id;
            if (entityObject is Scout.SystemTables.DAL.WayBillTasks)
                return ((Scout.SystemTables.DAL.WayBillTasks)entityObject).Id;
            // Thrown for a null argument as well, because a null reference fails every "is" test.
            throw new Exception("Unknown entity type");
        }

        /// <summary>
        /// Returns the entity's UniqueId. WayBillTasks always gives Guid.Empty even though the
        /// entity has a UniqueId column, so callers must not use this value to tell waybill tasks
        /// apart.
        /// </summary>
        public static Guid GetUniqueId(this EntityObject entityObject)
        {
            if (entityObject is Scout.SystemTables.DAL.Drivers)
                return ((Scout.SystemTables.DAL.Drivers)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.Functionalities)
                return ((Scout.SystemTables.DAL.Functionalities)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.Messages)
                return ((Scout.SystemTables.DAL.Messages)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.Tasks)
                return ((Scout.SystemTables.DAL.Tasks)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.TaskCheckPoints)
                return ((Scout.SystemTables.DAL.TaskCheckPoints)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.TaskControlAreas)
                return ((Scout.SystemTables.DAL.TaskControlAreas)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.Vehicles)
                return ((Scout.SystemTables.DAL.Vehicles)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.WayBills)
                return ((Scout.SystemTables.DAL.WayBills)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.WayBillFactPoints)
                return ((Scout.SystemTables.DAL.WayBillFactPoints)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.GeoZones)
                return ((Scout.SystemTables.DAL.GeoZones)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.GeoZoneGroups)
                return ((Scout.SystemTables.DAL.GeoZoneGroups)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.GeoPoints)
                return ((Scout.SystemTables.DAL.GeoPoints)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.DAL.WayBillTasks)
                return Guid.Empty;
            throw new Exception("Unknown entity type");
        }
    }
}
