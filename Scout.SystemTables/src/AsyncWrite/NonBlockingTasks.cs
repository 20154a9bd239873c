/*
 * Runs queued actions one at a time on a single background thread that polls a WorkTasksQueue
 * every 250 ms. Start enables the queue and launches the thread only if none is running, and Stop
 * only turns off enqueueing. The thread exits once enqueueing is off and the queue is empty. Each
 * action is wrapped so that _isBusy is set while it runs.
 */
using System;
using System.Threading;

namespace Scout.SystemTables.AsyncWrite
{
	public class NonBlockingTasks
	{
		public NonBlockingTasks()
		{
			_working = false;
			_workTasks = new WorkTasksQueue();
		}

		private void Work()
		{
			while (true)
			{
				Thread.Sleep(250);
				if (!_isBusy)
				{
					if (_workTasks.HasItems)
					{
						var workAction = _workTasks.Dequeue();
						workAction();
					}

					lock (_sync)
					{
						// This check runs under _sync, which Start also takes. A concurrent Start
						// therefore either sees _working still true and keeps this thread, or sees
						// it false after the break and starts a new thread.
						if (!_workTasks.CanApplyTasks && !_workTasks.HasItems)
						{
							_working = false;
							break;
						}
					}
				}
			}
		}

		public void Start()
		{
			lock (_sync)
			{
				// Must be set before the thread starts, or Enqueue would silently drop actions;
				// a worker still running after Stop goes on.
				_workTasks.CanApplyTasks = true;

				if (_working)
				{
					return;
				}

				_working = true;
				_workerThread = new Thread(Work);
				_workerThread.Start();
			}
		}

		public void Stop()
		{
			_workTasks.CanApplyTasks = false;
		}

		public void AddNewBusinessObjects(Action action)
		{
			_workTasks.Enqueue(CreateManagerAction(action));
		}

		private Action CreateManagerAction(Action a)
		{
			Action action = () =>
			                {
				                _isBusy = true;
				                a();
				                _isBusy = false;
			                };
			return action;
		}

		private readonly object _sync = new object();

		private Thread _workerThread;
		private bool _working;
		private bool _isBusy;
		private readonly WorkTasksQueue _workTasks;
	}
}
