using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using NLog;
using Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Repository;
using Task = Scout.SystemTables.BusinessObjects.Task;

namespace Scout.SystemTables.Synchronization
{
    /// <summary>
    /// Writes changed business objects into a firm's system tables, each through the repository of
    /// its kind; objects of a kind that has no repository are skipped and logged.
    /// </summary>
    public static class DbSyncHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Writes every object (insert or update, as its repository's WriteObject decides) in the
        /// order given, with userHash in the history rows. With isGroupWrite, objects of one kind are
        /// handed to WriteObjects together, in one transaction per kind.
        /// </summary>
        public static void WriteObjectToSystemTable(List<BusinessObject> businessObjects, Guid firmGuid, long userHash, bool isGroupWrite)
        {
            using (var factory = new RepositoryFactory(firmGuid))
            {
                if (isGroupWrite)
                {
                    foreach (var group in businessObjects.GroupBy(x => x.GetType()))
                        WriteObjects(factory, group.ToList(), userHash);
                    return;
                }

                foreach (var businessObject in businessObjects)
                    WriteObjects(factory, new List<BusinessObject> { businessObject }, userHash);
            }
        }

        /// <summary>
        /// A changed object as it travels between a client and the server: its type's full name,
        /// and its XML (references to other objects travel as their UniqueIds).
        /// </summary>
        public static ChangedObject ToChangedObject(BusinessObject businessObject)
        {
            var type = businessObject.GetType();
            using (var writer = new StringWriter())
            {
                new XmlSerializer(type).Serialize(writer, businessObject);
                return new ChangedObject(type.FullName, writer.ToString(), businessObject.UniqueId);
            }
        }

        /// <summary>
        /// The business object that a ChangedObject carries; a type that this library does not hold
        /// throws.
        /// </summary>
        public static BusinessObject FromChangedObject(ChangedObject changedObject)
        {
            var type = typeof(BusinessObject).Assembly.GetType(changedObject.TypeName, true);
            using (var reader = new StringReader(changedObject.Content))
            {
                return (BusinessObject)new XmlSerializer(type).Deserialize(reader);
            }
        }

        private static void WriteObjects(RepositoryFactory factory, List<BusinessObject> objects, long userHash)
        {
            var first = objects[0];
            if (first is Driver) Write(factory.GetDriverRepository(), objects, userHash);
            else if (first is Functionality) Write(factory.GetFunctionalityRepository(), objects, userHash);
            else if (first is Message) Write(factory.GetMessageRepository(), objects, userHash);
            else if (first is Task) Write(factory.GetTaskRepository(), objects, userHash);
            else if (first is TaskCheckPoint) Write(factory.GetTaskCheckPointRepository(), objects, userHash);
            else if (first is TaskControlArea) Write(factory.GetTaskControlAreaRepository(), objects, userHash);
            else if (first is Vehicle) Write(factory.GetVehicleRepository(), objects, userHash);
            else if (first is WayBill) Write(factory.GetWayBillRepository(), objects, userHash);
            else if (first is WayBillFactPoint) Write(factory.GetWayBillFactPointRepository(), objects, userHash);
            else if (first is WayBillTask) Write(factory.GetWayBillTaskRepository(), objects, userHash);
            else if (first is GeoZoneGroup) Write(factory.GetGeoZoneGroupRepository(), objects, userHash);
            else if (first is GeoZone) Write(factory.GetGeoZoneRepository(), objects, userHash);
            else if (first is GeoPoint) Write(factory.GetGeoPointRepository(), objects, userHash);
            else Logger.Error("No system table for " + first.GetType());
        }

        /// <summary>
        /// One object goes through WriteObject; several through WriteObjects, where the repository
        /// has it, and else one by one.
        /// </summary>
        private static void Write<TBusinessObject, TDao>(RepositoryBase<TBusinessObject, TDao> repository, List<BusinessObject> objects, long userHash)
            where TBusinessObject : BusinessObject
            where TDao : System.Data.Objects.DataClasses.EntityObject
        {
            var typed = objects.Cast<TBusinessObject>().ToList();
            if (typed.Count > 1 && (repository is GeoZoneRepository || repository is GeoPointRepository))
            {
                repository.WriteObjects(typed, userHash);
                return;
            }
            foreach (var item in typed)
                repository.WriteObject(item, userHash);
        }
    }
}
