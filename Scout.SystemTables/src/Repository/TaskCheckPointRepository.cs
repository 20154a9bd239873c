/*
 * Reads task check points and maps each row to a business object whose GeoZone comes from a
 * GeoZoneRepository built on the same context. GetAll, GetCheckPointListByTaskId and GetObjectById
 * all go through MapTaskCheckPoint, so each returned check point costs one extra zone lookup.
 * WriteObject inserts or updates depending on whether a row with the same UniqueId already exists.
 */
using System;
using System.Collections.Generic;
using Scout.SystemTables.BusinessObjects;
using System.Linq;
using TaskCheckPoint = Scout.SystemTables.BusinessObjects.TaskCheckPoint;
using daoTaskCheckPoint = Scout.SystemTables.TaskCheckPoints;
using GeoZone = Scout.SystemTables.GeoZones;

namespace Scout.SystemTables.Repository
{
    using Mapper = Scout.SystemTables.Mapper.Mapper;

    public class TaskCheckPointRepository : RepositoryBase<TaskCheckPoint, daoTaskCheckPoint>
    {
        public TaskCheckPointRepository(SystemTablesEntities context) : base(context)
        {
            
        }

        public override List<TaskCheckPoint> GetAll()
        {
            var taskCheckPoints = new List<TaskCheckPoint>();
            foreach (var daoTaskCheckPoint in ObjectSet)
            {
                taskCheckPoints.Add(MapTaskCheckPoint(daoTaskCheckPoint));
            }
            return taskCheckPoints;
        }
        public List<TaskCheckPoint> GetCheckPointListByTaskId(Guid taskId)
        {
            var taskCheckPoints = new List<TaskCheckPoint>();
            // Filters on the row's TaskId. A task with no check points yields an empty list rather
            // than null.
            foreach (var daoTaskCheckPoint in ObjectSet.Where(x => x.TaskId == taskId))
            {
                taskCheckPoints.Add(MapTaskCheckPoint (daoTaskCheckPoint ));
            }
            return taskCheckPoints;
        }
        public override void WriteObject(TaskCheckPoint taskCheckPoint, long userHash)
        {
            // Upsert keyed on UniqueId: when no row matches, the object goes to Insert, and when
            // any row matches it goes to Update. Both are base-class calls that receive the
            // userHash.
            var presenceInDataBase = ObjectSet.FirstOrDefault(x => x.UniqueId == taskCheckPoint.UniqueId);
            if (presenceInDataBase == null)
            {
                Insert(taskCheckPoint, userHash);
            }
            else
            {
                Update(taskCheckPoint, userHash);
            }
        }

        public override TaskCheckPoint GetObjectById(Guid id)
        {
            var daoTaskCheckPoint = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            // An unknown id returns null rather than throwing, so callers such as the fact point
            // mapper can receive a null check point.
            if (daoTaskCheckPoint == null)
            {
                return null;
            }
            return  MapTaskCheckPoint(daoTaskCheckPoint);  
        }
        
        private TaskCheckPoint MapTaskCheckPoint(daoTaskCheckPoint daoTaskCheckPoint)
        {
            var taskCheckPoint = Mapper.Map(daoTaskCheckPoint); 
            // The new GeoZoneRepository shares this repository's Context, so the zone is read
            // through the same entities instance as the check point.
            taskCheckPoint.GeoZone = new GeoZoneRepository(Context).GetObjectById(taskCheckPoint.GeoZoneId);
            return taskCheckPoint;
        }

        protected override daoTaskCheckPoint GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            // Unlike the FirstOrDefault lookups above, SingleOrDefault throws if two rows share
            // the UniqueId.
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
