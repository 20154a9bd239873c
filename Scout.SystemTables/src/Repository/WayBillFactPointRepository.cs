/*
 * Reads waybill fact points and enriches each one with the notification messages stored for it and
 * with its task check point. GetAll and the three GetPoints overloads map through
 * MapWayBillFactPoint, while GetObjectById returns only the plainly mapped row. The helper
 * repositories share this Context, so one point leads to a message query, a check point query and,
 * through TaskCheckPointRepository, a zone query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.SystemTables.BusinessObjects;
using WayBill = Scout.SystemTables.WayBills;
using TaskCheckPoint = Scout.SystemTables.TaskCheckPoints;
using FactPoint = Scout.SystemTables.WayBillFactPoints;
using Message = Scout.SystemTables.BusinessObjects.Message;
using Driver = Scout.SystemTables.Drivers;

namespace Scout.SystemTables.Repository
{
    using Mapper = Scout.SystemTables.Mapper.Mapper;

    public class WayBillFactPointRepository : RepositoryBase<WayBillFactPoint, FactPoint>
    {
        public WayBillFactPointRepository(SystemTablesEntities context) : base(context)
        {
            
        }
        public override List<WayBillFactPoint> GetAll()
        {
            var points = new List<WayBillFactPoint>();

            foreach (var daoPoint in ObjectSet)
            {
                var point = MapWayBillFactPoint(Context, daoPoint);
                points.Add(point);
            }
            return points;
        }

        public override WayBillFactPoint GetObjectById(Guid id)
        {
            // Uses FirstOrDefault, so with duplicate ids the first row returned wins.
            var daoWayBillFactPoint = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (daoWayBillFactPoint==null)
            {
                return null;
            }
            // Only Mapper.Map is applied here, so messages and TaskCheckPoint are not loaded,
            // unlike in the list methods.
            return Mapper.Map(daoWayBillFactPoint);
        }

        public List<WayBillFactPoint> GetPoints(Guid taskId, Guid wayBillId, Guid taskCheckPointId)
        {
            var points = new List<WayBillFactPoint>();
            // The query filters on waybill and check point only. taskId is not part of the filter
            // and is stamped onto each result below. Example: with task T, waybill W and check
            // point C, every row having WaybillId W and TaskCheckPointId C is returned, each
            // tagged with TaskId T.
            var daoPoints = ObjectSet.Where(x => x.WaybillId == wayBillId && x.TaskCheckPointId == taskCheckPointId);
            foreach (var daoPoint in daoPoints)
            {
                var point = MapWayBillFactPoint(Context, daoPoint);
                // These assignments overwrite the mapped ids with the caller's values.
                point.TaskId = taskId;
                point.WayBillId = wayBillId;
                points.Add(point);

            }
            return points;
        }

        public List<WayBillFactPoint> GetPoints(Guid wayBillId)
        {
            var points = new List<WayBillFactPoint>();
            // Returns all points of one waybill regardless of task. WayBillRepository uses this
            // overload when assembling a waybill's fact points and messages.
            var daoPoints = ObjectSet.Where(x => x.WaybillId == wayBillId);
            foreach (var daoPoint in daoPoints)
            {
                var point = MapWayBillFactPoint(Context, daoPoint);
                points.Add(point);

            }
            return points;
        }

        public List<WayBillFactPoint> GetPoints(Guid taskId, Guid wayBillId)
        {
            var points = new List<WayBillFactPoint>();
            // This is narrower than the one-argument overload because both TaskId and WaybillId
            // must match.
            var daoPoints = ObjectSet.Where(x => x.TaskId == taskId && x.WaybillId == wayBillId);
            foreach (var daoPoint in daoPoints)
            {
                var point = MapWayBillFactPoint(Context, daoPoint);
                points.Add(point);

            }
            return points;
        }

        public override void WriteObject(WayBillFactPoint factPoint, long userHash)
        {
            
            // Upsert keyed on UniqueId: no match means Insert, a match means Update.
            var presenceInTable = ObjectSet.FirstOrDefault(x => x.UniqueId == factPoint.UniqueId);
            if (presenceInTable == null)
            {
                Insert(factPoint, userHash);
            }
            else
            {
                Update(factPoint, userHash);
            }
        }
        private WayBillFactPoint MapWayBillFactPoint(SystemTablesEntities systemTablesEntities, FactPoint daoWayBillFactPoint)
        {
            // Messages are selected by the fact point notification message type, with the point's
            // own UniqueId as the object id.
            var wayBillFactPoint = Mapper.Map(daoWayBillFactPoint);
            wayBillFactPoint.WayBillsFactPointMessages = new MessageRepository(Context).GetMessageByTypeAndObjectId(MessageType.WayBillFactPointNotifiсation, daoWayBillFactPoint.UniqueId);
            // Can be null when the stored TaskCheckPointId matches no check point.
            wayBillFactPoint.TaskCheckPoint = new TaskCheckPointRepository(Context).GetObjectById(wayBillFactPoint.TaskCheckPointId);
            return wayBillFactPoint;
        }


        protected override FactPoint GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            // SingleOrDefault throws when more than one row carries the UniqueId.
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
