using System.Collections.ObjectModel;
using System.Linq;

namespace ZalbeNex.Data.ClientMessages
{
    /// <summary>
    /// A driver with what the users' list reports of him: the tasks given to him among the tasks shown.
    /// </summary>
    public class UserViewInfoWithReport
    {
        public UserViewInfoWithReport(UserViewInfo user)
        {
            User = user;
        }

        public UserViewInfo User { get; private set; }

        public ObservableCollection<TaskViewInfo> Tasks { get; set; }

        /// <summary>
        /// How many of the tasks shown are given to the user.
        /// </summary>
        public int UserTasksCount
        {
            get { return Tasks == null ? 0 : Tasks.Count(t => t.TaskWorkers.Contains(User)); }
        }
    }
}
