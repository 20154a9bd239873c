/*
 * Reads task control areas and maps each row to a business object whose GeoZone is loaded by a
 * GeoZoneRepository over the same context. Every read path funnels through MapTaskControlArea, so
 * each area costs one additional zone query. WriteObject chooses Insert or Update by checking for
 * an existing row with the same UniqueId.
 */
using System;
using System.Collections.Generic;
using Scout.SystemTables.BusinessObjects;
using System.Linq;
using TaskControlArea = Scout.SystemTables.BusinessObjects.TaskControlArea;
using daoTaskControlArea = Scout.SystemTables.TaskControlAreas;

namespace Scout.SystemTables.Repository
{
    using Mapper = Scout.SystemTables.Mapper.Mapper;

    public class TaskControlAreaRepository : RepositoryBase<TaskControlArea, daoTaskControlArea>
    {
        public TaskControlAreaRepository(SystemTablesEntities context) : base(context)
        {
            
        }
        public override List<TaskControlArea> GetAll()
        {
            var taskControlAreas = new List<TaskControlArea>();
            foreach (var daoTaskControlArea in ObjectSet)
            {
                taskControlAreas.Add(MapTaskControlArea(daoTaskControlArea));
            }
            return taskControlAreas;
        }

        public List<TaskControlArea> GetControlAreasListByTaskId(Guid taskId)
        {
            var taskControlAreas = new List<TaskControlArea>();
            // Only rows whose TaskId equals the argument are mapped. WayBillRepository calls this
            // for each linked task to build a waybill's control areas.
            foreach (var daoTaskControlArea in ObjectSet.Where(x => x.TaskId == taskId))
            {
                taskControlAreas.Add(MapTaskControlArea(daoTaskControlArea));
            }
            return taskControlAreas;
        }

        public override void WriteObject(TaskControlArea taskControlArea, long userHash)
        {
            // Upsert keyed on UniqueId: when no row matches, the object is inserted, otherwise it
            // is updated. Both paths pass the userHash to the base class.
            var presenceInDataBase = ObjectSet.FirstOrDefault(x => x.UniqueId == taskControlArea.UniqueId);
            if (presenceInDataBase == null)
            {
                Insert(taskControlArea, userHash);
            }
            else
            {
                Update(taskControlArea, userHash);
            }
        }

        public override TaskControlArea GetObjectById(Guid id)
        {
            var daoTaskControlArea = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            // A missing id returns null instead of an empty object.
            if (daoTaskControlArea == null)
            {
                return null;
            }
            return MapTaskControlArea(daoTaskControlArea);
        }

        private TaskControlArea MapTaskControlArea(daoTaskControlArea daoTaskControlArea)
        {
            var taskControlArea = Mapper.Map(daoTaskControlArea);
            // The zone lookup uses the same Context, so it sees the same entities instance as the
            // area itself.
            taskControlArea.GeoZone = new GeoZoneRepository(Context).GetObjectById(taskControlArea.GeoZoneId);
            return taskControlArea;
        }

        protected override daoTaskControlArea GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            // SingleOrDefault throws when more than one row has this UniqueId, while the public
            // lookups use FirstOrDefault and take the first match.
            var daoTaskControlArea = ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
            return daoTaskControlArea ;
        }
    }
}
