/*
 * Routes conversions between entity objects and business objects by testing runtime types against
 * twelve known pairs and calling the matching overload of Mapper.Map. The one-argument Map builds
 * a business object from an entity. The two-argument Map passes an entity and a business object to
 * the paired overload. RepositoryBase uses the two-argument form in Insert, Update and Remove to
 * carry business values onto entities before saving. Types outside the twelve pairs fall through:
 * the first Map returns null and the second does nothing.
 */
using Scout.SystemTables.BusinessObjects;
using System.Data.Objects.DataClasses;

namespace Scout.SystemTables.Mapper
{
    public static class MapperGeneric<TBusinessObjectType, TDaoObjectType>
        where TBusinessObjectType : Scout.SystemTables.BusinessObjects.BusinessObject
        where TDaoObjectType : System.Data.Objects.DataClasses.EntityObject
    {
        /// <summary>
        /// Tests the entity's runtime type in a fixed order and returns from the first match. A
        /// null entity matches no is test and reaches the final null. The result is cast with as,
        /// so if the overload returns something that is not TBusinessObjectType, the caller also
        /// gets null.
        /// </summary>
        public static TBusinessObjectType Map(TDaoObjectType daoObject)
        {
            if (daoObject is Drivers) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as Drivers) as TBusinessObjectType;
            if (daoObject is Functionalities) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as Functionalities) as TBusinessObjectType;
            if (daoObject is Messages) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as Messages) as TBusinessObjectType;
            if (daoObject is Tasks) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as Tasks) as TBusinessObjectType;
            if (daoObject is TaskCheckPoints) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as TaskCheckPoints) as TBusinessObjectType;
            if (daoObject is TaskControlAreas) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as TaskControlAreas) as TBusinessObjectType;
            if (daoObject is Vehicles) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as Vehicles) as TBusinessObjectType;
            if (daoObject is WayBills) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as WayBills) as TBusinessObjectType;
            if( daoObject is WayBillFactPoints) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as WayBillFactPoints) as TBusinessObjectType;
            if (daoObject is GeoZones) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as GeoZones) as TBusinessObjectType;
            if (daoObject is GeoPoints) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as GeoPoints) as TBusinessObjectType;
            if (daoObject is GeoZoneGroups) return Scout.SystemTables.Mapper.Mapper.Map(daoObject as GeoZoneGroups) as TBusinessObjectType;

            // Reached for a null entity or for any entity type not listed above.
            return null;
        }

        /// <summary>
        /// Chooses the overload from the business object's type, not the entity's. The entity is
        /// cast with as, so an entity of another type than the pair expects reaches the overload as
        /// null. The checks have no else, so each one is evaluated, and an unlisted business type
        /// leaves the entity untouched without any error.
        /// </summary>
        public static void Map(TDaoObjectType daoObject, TBusinessObjectType businessObject)
        {
            if (businessObject is Driver) Scout.SystemTables.Mapper.Mapper.Map(daoObject as Drivers, businessObject as Driver);
            if (businessObject is Functionality) Scout.SystemTables.Mapper.Mapper.Map(daoObject as Functionalities, businessObject as Functionality);
            if (businessObject is Message) Scout.SystemTables.Mapper.Mapper.Map(daoObject as Messages, businessObject as Message);
            if (businessObject is Task) Scout.SystemTables.Mapper.Mapper.Map(daoObject as Tasks, businessObject as Task);
            if (businessObject is TaskCheckPoint) Scout.SystemTables.Mapper.Mapper.Map(daoObject as TaskCheckPoints, businessObject as TaskCheckPoint);
            if (businessObject is TaskControlArea) Scout.SystemTables.Mapper.Mapper.Map(daoObject as TaskControlAreas, businessObject as TaskControlArea);
            if (businessObject is Vehicle) Scout.SystemTables.Mapper.Mapper.Map(daoObject as Vehicles, businessObject as Vehicle);
            if (businessObject is WayBill) Scout.SystemTables.Mapper.Mapper.Map(daoObject as WayBills, businessObject as WayBill);
            if (businessObject is WayBillFactPoint) Scout.SystemTables.Mapper.Mapper.Map(daoObject as WayBillFactPoints, businessObject as WayBillFactPoint);
            if (businessObject is GeoZone) Scout.SystemTables.Mapper.Mapper.Map(daoObject as GeoZones, businessObject as GeoZone);
            if (businessObject is GeoPoint) Scout.SystemTables.Mapper.Mapper.Map(daoObject as GeoPoints, businessObject as GeoPoint);
            if (businessObject is GeoZoneGroup) Scout.SystemTables.Mapper.Mapper.Map(daoObject as GeoZoneGroups, businessObject as GeoZoneGroup);
        }
    }
}
