using System.Collections.Generic;
using Scout.SystemTables.BusinessObjects;
using ZalbeNex.Mvvm.Core;

namespace ZalbeNex.ViewModel
{
    /// <summary>
    /// A task of the system tables as its info view shows it: whether the order of its check points and their times
    /// count, its check points and its control areas.
    /// </summary>
    public class TaskInfoViewModel : ViewModelBase
    {
        public TaskInfoViewModel(Task task)
        {
            Task = new TaskOptions(task);
            CheckPoints = task.TaskCheckPoints;
            ControlAreas = task.TaskControlAreas;
            DisplayName = task.Description;
        }

        public TaskOptions Task { get; private set; }

        public List<TaskCheckPoint> CheckPoints { get; private set; }

        public List<TaskControlArea> ControlAreas { get; private set; }

        /// <summary>
        /// A task's settings: its check points in their order, their planned times.
        /// </summary>
        public class TaskOptions
        {
            private readonly Task _task;

            public TaskOptions(Task task)
            {
                _task = task;
            }

            public bool ConsiderOrder
            {
                get { return _task.IsOrder; }
                set { _task.IsOrder = value; }
            }

            public bool ConsiderTime
            {
                get { return _task.TimeType == TaskTimeType.DayTime; }
                set { _task.TimeType = value ? TaskTimeType.DayTime : TaskTimeType.NotUsed; }
            }
        }
    }
}
