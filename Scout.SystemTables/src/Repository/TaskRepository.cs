/*
 * Reads and writes tasks together with their check points, control areas and notification
 * messages. Each read maps a stored Tasks row and then fills the child lists through
 * TaskCheckPointRepository, TaskControlAreaRepository and MessageRepository, all built on the same
 * context. Writing inserts or updates the task and then deletes the check point and control area
 * rows linked to its UniqueId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Scout.SystemTables.BusinessObjects;
using TaskControlArea = Scout.SystemTables.BusinessObjects.TaskControlArea;
using Task = Scout.SystemTables.BusinessObjects.Task;

namespace Scout.SystemTables.Repository
{
    public class TaskRepository : RepositoryBase<Task, Tasks>
    {
        public TaskRepository(SystemTablesEntities context) : base(context)
        {
        }

        public override List<Task> GetAll()
        {
            var tasksList = new List<Task>();
            // Rows flagged IsDeleted are skipped here. GetObjectById has no such filter.
            foreach (var queryResultItem in ObjectSet.Where(x=> x.IsDeleted == false))
            {
                tasksList.Add(MapTask(queryResultItem));
            }
            return tasksList;
        }

        public override void WriteObject(Task task, long userHash)
        {
            if (ObjectSet.FirstOrDefault(x => x.UniqueId == task.UniqueId) == null)
            {
                Insert(task, userHash);
            }
            else
            {
                Update(task, userHash);
            }
            CheckDeletedCheckPontsAndControlAreas(task.UniqueId);
        }

        /// <summary>
        /// Deletes every TaskCheckPoints and TaskControlAreas row whose TaskId equals the given
        /// UniqueId, then saves. It runs after both the Insert and the Update path.
        /// </summary>
        private void CheckDeletedCheckPontsAndControlAreas(Guid taskUniqueId)
        {
            // The queries are enumerated while their objects are marked for deletion. Nothing
            // leaves the store until SaveChanges.
            var existTaskCheckPonts = Context.TaskCheckPoints.Where(x => x.TaskId == taskUniqueId);
            foreach (var existTaskCheckPont in existTaskCheckPonts)
                Context.TaskCheckPoints.DeleteObject(existTaskCheckPont);
            var existTaskControlAreas = Context.TaskControlAreas.Where(x => x.TaskId == taskUniqueId);
            foreach (var existTaskControlArea in existTaskControlAreas)
                Context.TaskControlAreas.DeleteObject(existTaskControlArea);
            Context.SaveChanges();
        }

        public override Task GetObjectById(Guid id)
        {
            var task = ObjectSet.FirstOrDefault(x => x.UniqueId == id);
            if (task == null)
                return null;
            return MapTask(task);
        }

        private Task MapTask(Tasks daoTask)
        {
            var bTask  =  Mapper.Mapper.Map(daoTask);
            // Each mapping creates three repositories and runs three more queries, so GetAll
            // issues them once per task.
            var taskCheckPointRepository = new TaskCheckPointRepository(Context);
            // Check points are sorted by Position, so callers receive them in order.
            bTask.TaskCheckPoints = taskCheckPointRepository.GetCheckPointListByTaskId(bTask.UniqueId).OrderBy(x => x.Position).ToList();
            var taskControlAreaRepository = new TaskControlAreaRepository(Context);
            bTask.TaskControlAreas = taskControlAreaRepository.GetControlAreasListByTaskId(bTask.UniqueId);
            var messageRepository = new MessageRepository(Context);
            bTask.Messages = messageRepository.GetMessageByTypeAndObjectId(MessageType.TaskNotifiсation, bTask.UniqueId);
            return bTask;
        }

        protected override Tasks GetDaoObjectByUniqueId(SystemTablesEntities context, Guid uniqueId)
        {
            return ObjectSet.SingleOrDefault(c => c.UniqueId == uniqueId);
        }

    }
	
}
