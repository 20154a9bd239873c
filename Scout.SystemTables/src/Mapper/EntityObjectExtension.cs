/*
 * Extension methods read the numeric key and the Guid key from an EntityObject whose concrete type
 * is one of thirteen entity classes. Each method tests the object against those types in turn with
 * is, casts on the first match and returns that type's property. Both methods list the same types
 * in the same order. Anything else, including null because is yields false for null, ends in an
 * exception rather than a default value.
 */
using System;
using System.Data.Objects.DataClasses;
using Scout.SystemTables.BusinessObjects;

namespace Scout.SystemTables.Mapper
{
    /// <summary>
    /// The two type chains are kept in step: a type added to one method but not the other makes the
    /// other method throw for it.
    /// </summary>
    public static class EntityObjectExtension
    {
        /// <summary>
        /// GeoPoints is the one type whose key is read from a lowercase id property; every other
        /// branch reads Id. Example: a Vehicles entity fails the first six tests and returns its Id
        /// from the seventh branch.
        /// </summary>
        public static Int64 GetId(this EntityObject entityObject)
        {
            if (entityObject is Scout.SystemTables.Drivers)
                return ((Scout.SystemTables.Drivers)entityObject).Id;
            if (entityObject is Scout.SystemTables.Functionalities)
                return ((Scout.SystemTables.Functionalities)entityObject).Id;
            if (entityObject is Scout.SystemTables.Messages)
                return ((Scout.SystemTables.Messages)entityObject).Id;
            if (entityObject is Scout.SystemTables.Tasks)
                return ((Scout.SystemTables.Tasks)entityObject).Id;
            if (entityObject is Scout.SystemTables.TaskCheckPoints)
                return ((Scout.SystemTables.TaskCheckPoints)entityObject).Id;
            if (entityObject is Scout.SystemTables.TaskControlAreas)
                return ((Scout.SystemTables.TaskControlAreas)entityObject).Id;
            if (entityObject is Scout.SystemTables.Vehicles)
                return ((Scout.SystemTables.Vehicles)entityObject).Id;
            if (entityObject is Scout.SystemTables.WayBills)
                return ((Scout.SystemTables.WayBills)entityObject).Id;
            if (entityObject is Scout.SystemTables.WayBillFactPoints)
                return ((Scout.SystemTables.WayBillFactPoints)entityObject).Id;
            if (entityObject is Scout.SystemTables.GeoZones)
                return ((Scout.SystemTables.GeoZones)entityObject).Id;
            if (entityObject is Scout.SystemTables.GeoZoneGroups)
                return ((Scout.SystemTables.GeoZoneGroups)entityObject).Id;
            if (entityObject is Scout.SystemTables.GeoPoints)
                return ((Scout.SystemTables.GeoPoints)entityObject).id;
            if (entityObject is Scout.SystemTables.WayBillTasks)
                return ((Scout.SystemTables.WayBillTasks)entityObject).Id;
            // Reached for null and for any EntityObject subtype not listed above; the plain
            // Exception names no type, so the caller sees only the message.
            throw new Exception("Unknown entity type");
        }

        /// <summary>
        /// Same type chain as GetId, but returns the UniqueId Guid property of the matched entity.
        /// </summary>
        public static Guid GetUniqueId(this EntityObject entityObject)
        {
            if (entityObject is Scout.SystemTables.Drivers)
                return ((Scout.SystemTables.Drivers)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.Functionalities)
                return ((Scout.SystemTables.Functionalities)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.Messages)
                return ((Scout.SystemTables.Messages)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.Tasks)
                return ((Scout.SystemTables.Tasks)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.TaskCheckPoints)
                return ((Scout.SystemTables.TaskCheckPoints)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.TaskControlAreas)
                return ((Scout.SystemTables.TaskControlAreas)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.Vehicles)
                return ((Scout.SystemTables.Vehicles)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.WayBills)
                return ((Scout.SystemTables.WayBills)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.WayBillFactPoints)
                return ((Scout.SystemTables.WayBillFactPoints)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.GeoZones)
                return ((Scout.SystemTables.GeoZones)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.GeoZoneGroups)
                return ((Scout.SystemTables.GeoZoneGroups)entityObject).UniqueId;
            if (entityObject is Scout.SystemTables.GeoPoints)
                return ((Scout.SystemTables.GeoPoints)entityObject).UniqueId;
            // For WayBillTasks the entity is not read at all: every such object yields Guid.Empty.
            if (entityObject is Scout.SystemTables.WayBillTasks)
                return Guid.Empty;
            // As in GetId, null and unlisted types throw here.
            throw new Exception("Unknown entity type");
        }
    }
}
