/*
 * Reads and writes drivers. Each stored row becomes a business object with the vehicles linked to
 * it through the DriverVehicles table. Every read goes through MapDriver, which looks up each
 * linked vehicle with a VehicleRepository on the same context. WriteObject saves the driver row
 * first and then brings the link rows in line with the driver's VehicleGuids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.SystemTables.BusinessObjects;
using Dao = Scout.SystemTables.Drivers;
using BO = Scout.SystemTables.BusinessObjects.Driver;
using mapper=Scout.SystemTables.Mapper.Mapper;
    
namespace Scout.SystemTables.Repository
{
    public class DriverRepository : RepositoryBase<BO, Dao>
    {
        public DriverRepository(SystemTablesEntities context) : base(context) {}

        /// <summary>
        /// Maps every driver row, so each one costs a query for its links plus one vehicle lookup
        /// per link.
        /// </summary>
        public override List<BO> GetAll()
        {
            var boContainer = new List<BO>();
            BO bo;
            
            foreach (var item in ObjectSet)
            {
                bo = MapDriver(Context, item);
                boContainer.Add(bo);
            }
            return boContainer;
        }

        public List<BO> GetDriversByVehicleId(Guid id)
        {
            var result = new List<BO>();
            BO bo;

            // A driver row is mapped once for each link row that points to the vehicle, so the
            // result has one entry per link and not one per distinct driver.
            foreach (var driverVehicle in Context.DriverVehicles.Where(x => x.VechicleId == id))
            {
                foreach (var driver in Context.Drivers.Where(x => x.UniqueId == driverVehicle.DriverId))
                {
                    bo = MapDriver(Context, driver);
                    result.Add(bo);
                }
            }
            return result;
        }

        public override void WriteObject(BO driver, long userHash)
        {
            // Whether the driver is inserted or updated depends only on whether a row with the
            // same UniqueId is already stored.
            if( ObjectSet.FirstOrDefault( x => x.UniqueId == driver.UniqueId ) == null )
                Insert(driver,userHash);
            else
                Update(driver,userHash);

            // The links are reconciled after the driver row is written. VehicleGuids must not be
            // null, because UpdateDriverVehicles calls Exists on it.
            UpdateDriverVehicles(Context, driver.UniqueId, driver.VehicleGuids);
        }

        /// <summary>
        /// Works in three passes: collect the stored links whose vehicle is absent from the new
        /// list, insert the missing links, then delete the collected ones. SaveChanges runs after
        /// every single add or delete. For example, stored {A, B} with new {B, C} inserts C,
        /// deletes A and leaves B alone. The stale links are collected before any insert, so a
        /// freshly added row can never be picked for deletion.
        /// </summary>
        private void UpdateDriverVehicles(SystemTablesEntities context, Guid driverUniqueId, List<Guid> newDriverVehicles)
        {
            var oldDriverVehicles = context.DriverVehicles.Where(x => x.DriverId == driverUniqueId);
            var driverVehiclesToDelete = new List<DriverVehicles>();
            foreach (var vehicle in oldDriverVehicles)
            {
                if (newDriverVehicles.Exists(x => x == vehicle.VechicleId))
                    continue;

                driverVehiclesToDelete.Add(vehicle);
            }

            foreach (var newVehicle in newDriverVehicles)
            {
                // The check queries the store for each Guid. If a Guid appears twice in the new
                // list, the first occurrence is saved right away and the second finds it and is
                // skipped.
                if (context.DriverVehicles.Where(x => x.DriverId == driverUniqueId && x.VechicleId == newVehicle).Count() == 0)
                {
                    DriverVehicles driverVehicles = context.DriverVehicles.CreateObject();
                    driverVehicles.VechicleId = newVehicle;
                    driverVehicles.DriverId = driverUniqueId;

                    context.DriverVehicles.AddObject(driverVehicles);
                    context.SaveChanges();
                }
            }

            foreach (var v in driverVehiclesToDelete)
            {
                context.DriverVehicles.DeleteObject(v);
                context.SaveChanges();;
            }
        }

        public override BO GetObjectById(Guid id)
        {
            Dao dao = ObjectSet.FirstOrDefault(x => x.UniqueId==id);
            if (dao==null) return null;
            return MapDriver(Context, dao);
        }

        private BO MapDriver(SystemTablesEntities systemTablesEntities, Dao daoDriver)
        {
            var driver = mapper.Map(daoDriver);

            // The query goes through the Context property rather than the passed-in entities.
            foreach (var driverVehiclesDao in Context.DriverVehicles.Where(x => x.DriverId == driver.UniqueId))
            {
                // A link whose vehicle no longer exists returns null and is skipped, so Vehicles
                // can hold fewer entries than there are link rows.
                var driverVehicles = new VehicleRepository(Context).GetObjectById(driverVehiclesDao.VechicleId);
                if (driverVehicles != null)
                    driver.Vehicles.Add(driverVehicles);
            }

            driver.FillVehivleGuids();
            return driver;
        }

        /// <summary>
        /// SingleOrDefault throws if two rows share the id, while the other lookups here take the
        /// first match.
        /// </summary>
        protected override Dao GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            return ObjectSet.SingleOrDefault( c => c.UniqueId == uniqueId );
        }
    }
}
