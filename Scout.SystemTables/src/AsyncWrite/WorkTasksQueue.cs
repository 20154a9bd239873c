/*
 * A FIFO of actions whose Enqueue and Dequeue are serialized by one lock. Enqueue ignores actions
 * while CanApplyTasks is false.
 */
using System;
using System.Collections.Generic;

namespace Scout.SystemTables.AsyncWrite
{
	public class WorkTasksQueue
	{
		public void Enqueue(Action task)
		{
			if (!CanApplyTasks)
			{
				return;
			}

			lock (_syncObject)
			{
				_workTasks.Enqueue(task);
			}
		}

		/// <summary>
		/// As Queue&lt;T&gt;.Dequeue does, this throws on an empty queue, so callers check HasItems
		/// first.
		/// </summary>
		public Action Dequeue()
		{
			Action action;
			lock (_syncObject)
			{
				action = _workTasks.Dequeue();
			}

			return action;
		}

		public bool HasItems => _workTasks.Count > 0;

		public bool CanApplyTasks { get; set; }

		private readonly Queue<Action> _workTasks = new Queue<Action>();
		private readonly object _syncObject = new object();
	}
}
