/*
 * Declares callback signatures for handing received messages, new tasks, task status changes, the
 * local user's code and user lists to subscribers.
 */
using NLog;

namespace ZalbeNex.MessageServiceClient
{
    public delegate void AddMessageDelegate(ScoutMessageService.MessageInfo message);
    public delegate void AddTaskDelegate(ScoutMessageService.TaskInfo task);
    /// <summary>
    /// Identifies the changed task by its integer code, not by a TaskInfo.
    /// </summary>
    public delegate void UpdateTaskStatusDelegate(int taskCode, ScoutMessageService.TaskStatus status);
    public delegate void GetOwnUserCodeDelegate(int userCode);
    public delegate void GetUserList(System.Collections.Generic.List<ScoutMessageService.UserInfo> users);


}
