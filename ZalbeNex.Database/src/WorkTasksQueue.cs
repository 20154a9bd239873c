/*
 * Queues actions first in, first out for a consumer to pull and run, with enqueue and dequeue
 * guarded by one lock.
 */
using System;
using System.Collections.Generic;

namespace ZalbeNex.Database
{
    public class WorkTasksQueue
    {
        private readonly Queue<Action> _workTasks = new Queue<Action>();
        private readonly Object _syncObject = new Object();

        public void Enqueue(Action task)
        {
            // Until CanApplyTasks is set to true, offered tasks are silently dropped rather than
            // held.
            if (!CanApplyTasks)
                return;

            lock (_syncObject)
            {
                _workTasks.Enqueue(task);
            }
        }

        public Action Dequeue()
        {
            Action result;
            lock (_syncObject)
            {
                // This throws on an empty queue, so check HasItems first.
                result = _workTasks.Dequeue();
            }
            return result;
        }

        public bool HasItems
        {
            get { return _workTasks.Count>0;}
        }

        public bool CanApplyTasks
        {
            get; set;
        }
    }
}
