/*
 * Loads waybills as fully assembled object graphs and saves them together with their task links.
 * MapWayBill, used by every read, attaches the vehicle, the driver, the waybill notification
 * messages, the WayBillTask links with their tasks, the control areas of each linked task and all
 * fact points. Each of these comes from a repository sharing this Context. Messages from tasks and
 * fact points are merged into the waybill's list and sorted by date. WriteObject upserts the
 * waybill row and then reconciles the WayBillTasks rows against wayBill.Tasks.
 */
using System;
using System.Collections.Generic;
using Scout.SystemTables.BusinessObjects;
using System.Linq;
using WayBill = Scout.SystemTables.BusinessObjects.WayBill;
using WayBillTask = Scout.SystemTables.BusinessObjects.WayBillTask;
using Vehicle = Scout.SystemTables.Vehicles;
using Driver = Scout.SystemTables.Drivers;

namespace Scout.SystemTables.Repository
{
    using Mapper = Scout.SystemTables.Mapper.Mapper;

    public class WayBillRepository : RepositoryBase<WayBill,WayBills>
    {
        public WayBillRepository(SystemTablesEntities context) : base(context)
        {
            
        }
        public override List<WayBill> GetAll()
        {
            var wayBills = new List<WayBill>();
            foreach (var daoWayBill in ObjectSet)
            {
                wayBills.Add(MapWayBill(daoWayBill));
            }
            return wayBills;
        }

        /// <summary>
        /// Online means not deleted and in Actual or Awaiting status.
        /// </summary>
        public List<WayBill> GetOnline()
        {
            var wayBills = new List<WayBill>();
            foreach (var daoWayBill in ObjectSet.Where(x=>!x.IsDeleted && (x.StatusId == (int)WayBillStatus.Actual || x.StatusId == (int)WayBillStatus.Awaiting)))
            {
                wayBills.Add(MapWayBill(daoWayBill));
            }
            return wayBills;
        }
        public List<WayBill> GetByBeginEndDate(DateTime beginDt, DateTime endDt)
        {
            var wayBills = new List<WayBill>();
            // Both bounds are inclusive on StartTime, and deleted waybills are not excluded.
            // Example: with begin 08:00 and end 18:00, a waybill starting at exactly 18:00:00 is
            // returned.
            foreach (var daoWayBill in ObjectSet.Where(x => x.StartTime >= beginDt && x.StartTime <= endDt))
            {
                wayBills.Add(MapWayBill(daoWayBill));
            }
            return wayBills;
        }

        public List<WayBill> GetPlannedAndActual()
        {
            var wayBills = new List<WayBill>();
            // Same shape as GetOnline, but it selects Planned instead of Awaiting alongside
            // Actual.
            foreach (var daoWayBill in ObjectSet.Where(x => !x.IsDeleted && (x.StatusId == (int)WayBillStatus.Planned || x.StatusId == (int)WayBillStatus.Actual)))
            {
                wayBills.Add(MapWayBill(daoWayBill));
            }
            return wayBills;
        }

        public override void WriteObject(WayBill wayBill, long userHash)
        {
            // Upsert keyed on UniqueId: no match inserts the waybill, any match updates it.
            var presenceInDataBase = ObjectSet.FirstOrDefault(x => x.UniqueId == wayBill.UniqueId);            
            if (presenceInDataBase == null)
            {
                Insert(wayBill, userHash);
            }
            else
            {
                Update(wayBill, userHash);
            }
            // Runs on both paths, so task links are reconciled for new waybills too. Inserted
            // links use wayBill.UniqueId as their WaybillId.
            UpdateWayBillTasks(wayBill);
        }
        /// <summary>
        /// Обновление связей путевого листа с заданиями: недостающие связи добавляются, связи с заданиями, которых нет в путевом листе, удаляются.
        /// </summary>
        /// <param name="wayBill"></param>
        private void UpdateWayBillTasks(WayBill wayBill)
        {
            foreach (var wayBillTask in wayBill.Tasks)
            { 
                // Links are matched by the link's own UniqueId, not by task id. A link with a new
                // UniqueId that points at an already linked task is inserted as another row.
                var daoWayBillTask = Context.WayBillTasks.Where(x => x.UniqueId == wayBillTask.UniqueId);
                if (!daoWayBillTask.Any())
                {
                    var wayBillTaskToInsert = new WayBillTasks();
                    wayBillTaskToInsert.TaskId = wayBillTask.AssociatedTaskId;
                    wayBillTaskToInsert.WaybillId = wayBill.UniqueId;
                    wayBillTaskToInsert.UniqueId = wayBillTask.UniqueId;
                    Context.WayBillTasks.AddObject(wayBillTaskToInsert);
                    // SaveChanges runs per inserted link, so earlier inserts stay saved if a later
                    // one fails.
                    Context.SaveChanges();
                }
            }
            // Ids to remove are collected first and deleted in a second loop, so rows are not
            // deleted while the query over WayBillTasks is still being enumerated. Example: if
            // stored links are A and B and wayBill.Tasks holds B and C, then C is inserted above,
            // A is collected here and deleted below, and B is left alone.
            var notArchivedTasksIdInWayBill = new List<Guid>();
            foreach (var task in Context.WayBillTasks.Where(x=>x.WaybillId==wayBill.UniqueId))
            {
                if (!wayBill.Tasks.Exists(x => x.UniqueId == task.UniqueId))
                {
                    notArchivedTasksIdInWayBill.Add(task.UniqueId);
                }
            }
            foreach (var wayBillTaskId in notArchivedTasksIdInWayBill)
            {
                // Re-reads the link by id so the tracked entity can be passed to DeleteObject.
                var taskToDelete = Context.WayBillTasks.Where(c => c.UniqueId == wayBillTaskId).FirstOrDefault();
                if (taskToDelete == null)
                {
                    return;
                }
                Context.WayBillTasks.DeleteObject(taskToDelete);
                // Each deletion is saved on its own, as the inserts are.
                Context.SaveChanges();
            } 
        }

        public override WayBill GetObjectById(Guid id)
        {
            var daoWayBill = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (daoWayBill == null)
            {
                return null;
            }
            return MapWayBill(daoWayBill);
        }

        private WayBill MapWayBill(WayBills daoWayBill)
        {
            // Tasks are loaded before the loop and Messages before the AddRange calls, because
            // both loops below depend on them.
            var wayBill = Mapper.Map(daoWayBill);
            wayBill.Vehicle = new VehicleRepository(Context).GetObjectById(wayBill.VehicleId);
            wayBill.Driver = new DriverRepository(Context).GetObjectById(wayBill.DriverId);
            wayBill.Messages = new MessageRepository(Context).GetMessageByTypeAndObjectId(MessageType.WayBillNotifiсation, wayBill.UniqueId);
            wayBill.Tasks = GetWayBillTasks(wayBill.UniqueId);
            foreach (var wayBillTask in wayBill.Tasks)
            {
                // A link whose task id resolves to no task adds neither messages nor control
                // areas.
                if (wayBillTask.AssociatedTask != null)
                {
                    wayBill.Messages.AddRange(wayBillTask.AssociatedTask.Messages);
                    // Control areas are queried by AssociatedTaskId and each is wrapped in a
                    // WayBillControlArea, so a task with two areas adds two entries.
                    var taskControlAreas = new TaskControlAreaRepository(Context).GetControlAreasListByTaskId(wayBillTask.AssociatedTaskId);
                    foreach (var taskControlArea in taskControlAreas)
                    {

                        var controlArea = new WayBillControlArea { ControArea = taskControlArea };
                        wayBill.ControlAreas.Add(controlArea);
                    }
                }
            }
            // Fetches every fact point of the waybill across all of its tasks, each already
            // carrying its own messages.
            var points = new WayBillFactPointRepository(Context).GetPoints(wayBill.UniqueId);
            wayBill.FactPoints = points;
            foreach (var factPoint in points)
            {
                wayBill.Messages.AddRange(factPoint.WayBillsFactPointMessages);
            }
            // Sorting runs last so that waybill, task and fact point messages end up interleaved
            // by Date. OrderBy is stable, so messages with equal dates keep their insertion order.
            wayBill.Messages = wayBill.Messages.OrderBy(x => x.Date).ToList();
            return wayBill;
        }
        private List<WayBillTask> GetWayBillTasks(Guid wayBillId)
        {
            var wayBillTasks = new List<WayBillTask>();
            foreach (var daoWayBillTask in Context.WayBillTasks.Where(x=>x.WaybillId==wayBillId))
            {
                var wayBillTask = Mapper.Map(daoWayBillTask);
                // TaskRepository shares this Context. AssociatedTask is null when TaskId matches
                // no task, which the check in MapWayBill relies on.
                wayBillTask.AssociatedTask = new TaskRepository(Context).GetObjectById(daoWayBillTask.TaskId);
                wayBillTasks.Add(wayBillTask);
            }
            return wayBillTasks;
        }


        protected override WayBills GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            // SingleOrDefault throws when two waybills share the UniqueId.
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }
    }
}
