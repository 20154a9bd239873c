/*
 * Reads and writes way-bill task rows as business objects over the shared context. GetAll maps
 * each row through MapWayBillTask, which also loads the associated task and fact points through
 * other repositories on the same context, while GetObjectById maps the row alone. WriteObject
 * chooses insert or update by whether the UniqueId already exists.
 */
using System;
using System.Collections.Generic;
using System.Data.Objects;
using System.Linq;
using BusinessObjects = Scout.SystemTables.BusinessObjects;
using Scout.SystemTables.Mapper;
using BO = Scout.SystemTables.BusinessObjects.WayBillTask;
using Dao = Scout.SystemTables.WayBillTasks;

namespace Scout.SystemTables.Repository
{
    public class WayBillTaskRepository : RepositoryBase<BO,Dao>
    {
        public WayBillTaskRepository( SystemTablesEntities context ) : base( context ) {}

        public override List<BO> GetAll()
        {
            var boContainer = new List<BO>();
            BO wayBillTask;

            foreach( var daoWayBillTask in ObjectSet )
            {
                wayBillTask = MapWayBillTask(daoWayBillTask);
                boContainer.Add(wayBillTask);
            }
            return boContainer;
        }

        /// <summary>
        /// Unlike GetAll, this does not fill AssociatedTask or FactPoints.
        /// </summary>
        public override BO GetObjectById(Guid id)
        {
            var daoWayBillTask = ObjectSet.FirstOrDefault( x => x.UniqueId == id );
            if( daoWayBillTask == null ) return null;

            return Mapper.Mapper.Map( daoWayBillTask );
        }

        public override void WriteObject(BO wayBillTask, long userHash)
        {
            // Existence is checked by UniqueId on every write, so a caller need not know whether
            // the task is new.
            if( ObjectSet.FirstOrDefault( x => x.UniqueId == wayBillTask.UniqueId ) == null )
                Insert( wayBillTask, userHash );
            else
                Update( wayBillTask, userHash );
        }

        /// <summary>
        /// If the associated task is not found, AssociatedTask is null; the fact points are still
        /// read by the link's task id.
        /// </summary>
        private BO MapWayBillTask(Dao daoWayBillFactPoint)
        {
            var wayBillTask = Mapper.Mapper.Map(daoWayBillFactPoint);
            // A new TaskRepository is built for each row, but it shares Context, so these reads go
            // through the one connection the factory opened.
            wayBillTask.AssociatedTask = new TaskRepository(Context).GetObjectById(wayBillTask.AssociatedTaskId);
            wayBillTask.FactPoints = new WayBillFactPointRepository(Context).GetPoints(daoWayBillFactPoint.TaskId, daoWayBillFactPoint.WaybillId);
            return wayBillTask;
        }

        protected override Dao GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            // SingleOrDefault throws if two rows share the UniqueId, while the FirstOrDefault
            // lookups above take the first match.
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
