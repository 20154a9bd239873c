/*
 * Declares the storage contract for client messages, tasks and users. Each of the three kinds is
 * saved through its own Write overload and read back through filtered queries. MessageChangeOrAdd
 * and TaskChangeOrAdd pass both the old and the new view object, so a listener can compare them.
 * The highest message id and the own user code are also available through this contract.
 */
using System;
using System.Collections.Generic;
using ZalbeNex.Data.ClientMessages;
using TaskStatus = ZalbeNex.MessageServiceClient.ScoutMessageService.TaskStatus;
using MessageType = ZalbeNex.MessageServiceClient.ScoutMessageService.MessageType;

namespace ZalbeNex.Wpf.MessageClient.Database
{
    public delegate void MessageChangeDelegate(MessageViewInfo oldMessage, MessageViewInfo newMessage);
    public delegate void TaskChangeDelegate(TaskViewInfo oldTask, TaskViewInfo newTask);

    public interface IMessageClientStorage
    {
        event MessageChangeDelegate MessageChangeOrAdd;
        event TaskChangeDelegate TaskChangeOrAdd;

        void Write(MessageViewInfo message);

        List<MessageViewInfo> GetMessages(DateTime dateFrom, DateTime dateTo);
        List<MessageViewInfo> GetMessages(DateTime dateFrom);
        List<MessageViewInfo> GetMessages(int codeFrom);
        List<MessageViewInfo> GetMessages(MessageStatus messageStatus);
        /// <summary>
        /// Combines a single message type, a list of statuses and a start date in one query.
        /// </summary>
        List<MessageViewInfo> GetMessagesByType(MessageType type, List<MessageStatus> statuses, DateTime dateFrom);

        TaskViewInfo GetTask(int id);
        List<TaskViewInfo> GetTasks();
        List<MessageViewInfo> GetTaskMessages(int taskId);
        List<TaskViewInfo> GetTasks(DateTime dateFrom);
        List<TaskViewInfo> GetTasks(DateTime dateFrom, TaskState state);
        /// <summary>
        /// TaskStatus here is the message-service type aliased above, distinct from TaskState, so
        /// this overload and the one before differ only by parameter type.
        /// </summary>
        List<TaskViewInfo> GetTasks(DateTime dateFrom, TaskStatus status);
        bool HasTasks(DateTime dateFrom, TaskState state);
        void Write(TaskViewInfo task);

        UserViewInfo GetUser(int id);
        List<UserViewInfo> GetUsers();
        /// <summary>
        /// Returns one task for a date bound and a user rather than a list.
        /// </summary>
        TaskViewInfo GetCurrentTask(DateTime dateBefore, int userId);
        void Write(UserViewInfo user);

        void RecreateDatabase();

        /// <summary>
        /// Возвращает код сообщения с максимальным значеним
        /// </summary>
        /// <returns>Код сообщения</returns>
        int GetMaxMessageId();

        /// <summary>
        /// Возвращает код своего пользователя
        /// </summary>
        /// <returns>Код своего пользователя</returns>
        int GetOwnUserCode();

        /// <summary>
        /// Устанавливает код своего пользователя
        /// </summary>
        /// <param name="ownUserCode">Код своего пользователя</param>
        void SetOwnUserCode(int ownUserCode);
    }
}
