/*
 * Loads vehicles and attaches each vehicle's Functionality, which is found in
 * Context.Functionalities by the vehicle's FunctionalityId and mapped separately. GetAll,
 * GetObjectById and GetVehicleByTerminalId repeat the same steps: map the vehicle row, look up its
 * functionality row, map it and assign it. Writes are upserts keyed on UniqueId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Vehicle = Scout.SystemTables.BusinessObjects.Vehicle;
using daoVehicle = Scout.SystemTables.Vehicles;

namespace Scout.SystemTables.Repository
{
    using Mapper = Scout.SystemTables.Mapper.Mapper;

    public class VehicleRepository : RepositoryBase<Vehicle, daoVehicle>
    {
        public VehicleRepository(SystemTablesEntities context) : base(context)
        {
            
        }
        public override List<Vehicle> GetAll()
        {
            var vehicles = new List<Vehicle>();
            // Each vehicle triggers its own functionality query, so N vehicles cost N+1 queries.
            foreach (var daoVehicle in ObjectSet)
            {
                var vehicle = Mapper.Map(daoVehicle);
                var daoVehicleId = daoVehicle.UniqueId;
                // Functionality is looked up by the vehicle's FunctionalityId, as in
                // GetVehicleByTerminalId.
                var daoFunctionality =
                    Context.Functionalities.FirstOrDefault(x => x.UniqueId == daoVehicle.FunctionalityId);
                var functionality = Mapper.Map(daoFunctionality);
                vehicle.Functionality = functionality;
                vehicles.Add(vehicle);
            }
            return vehicles;
        }

        public override void WriteObject(Vehicle vehicle, long userHash)
        {
            // When no row has this UniqueId, the vehicle is inserted, otherwise it is updated. The
            // userHash goes to either base call.
            var presenceInDataBase = ObjectSet.FirstOrDefault(x => x.UniqueId == vehicle.UniqueId);
            if (presenceInDataBase == null)
            {
                Insert(vehicle, userHash);
            }
            else
            {
                Update(vehicle, userHash);
            }
        }

        public override Vehicle GetObjectById(Guid id)
        {
            // Returns null for an unknown id before any functionality lookup is made.
            var daoVehicle = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (daoVehicle == null)
            {
                return null;
            }
            var vehicle = Mapper.Map(daoVehicle);
            var daoVehicleId = daoVehicle.UniqueId;
           var daoFunctionality =  Context.Functionalities.FirstOrDefault(x=>x.UniqueId==daoVehicle.FunctionalityId);
            var functionality = Mapper.Map(daoFunctionality);
            vehicle.Functionality = functionality;
            return vehicle;
        }
        public Vehicle GetVehicleByTerminalId(string terminalId)
        {
            // TerminalId is compared for exact string equality. If several vehicles share a
            // terminal id, the first row the query returns is used, and the query imposes no
            // order.
            var daoVehicle = ObjectSet.FirstOrDefault(x => x.TerminalId == terminalId);
            if (daoVehicle == null)
            {
                return null;
            }
            var vehicle = Mapper.Map(daoVehicle);
            var vehicleId = daoVehicle.UniqueId;
            // This is the same functionality lookup as in GetAll and GetObjectById, keyed on the
            // vehicle row's FunctionalityId.
            var daoFunctionality = Context.Functionalities.FirstOrDefault(x => x.UniqueId == daoVehicle.FunctionalityId);
            var functionality = Mapper.Map(daoFunctionality);
            vehicle.Functionality = functionality;
            return vehicle;
        } 
        protected override daoVehicle GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            // SingleOrDefault throws when two rows share the UniqueId.
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
